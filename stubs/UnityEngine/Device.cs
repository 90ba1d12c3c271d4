// Stand-in for Unity's device and runtime services (Input, Screen, Application, iPhoneSettings, iPhoneKeyboard,
// Time, Random, Debug, PlayerPrefs, Resources, WaitForSeconds): the engine and the phone are not here. What the
// device would report (touches, orientation, screen size, platform, model, the keyboard's text) is set by the
// host program; PlayerPrefs keeps its values in memory; Resources.Load gives a blank texture named by its path.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer,
		Android
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public enum DeviceOrientation
	{
		Unknown,
		LandscapeLeft,
		LandscapeRight
	}

	public enum iPhoneScreenOrientation
	{
		LandscapeLeft,
		LandscapeRight
	}

	public enum iPhoneKeyboardType
	{
		Default
	}

	public struct Touch
	{
		public TouchPhase phase;

		public Vector2 position;

		public Touch(TouchPhase phase, Vector2 position)
		{
			this.phase = phase;
			this.position = position;
		}
	}

	public static class Input
	{
		// Set by the host for each frame.
		public static Touch[] touches = new Touch[0];

		public static DeviceOrientation deviceOrientation;

		public static bool multiTouchEnabled;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public static class Screen
	{
		public static int width = 480;

		public static int height = 320;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;

		public static string loadedLevelName = string.Empty;

		// Each load takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(name, false);
		}

		public static void LoadLevelAsync(string name)
		{
			Engine.RequestLoad(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Engine.RequestLoad(name, true);
		}
	}

	public static class iPhoneSettings
	{
		public static string model = "iPhone";

		public static bool screenCanDarken;

		public static iPhoneScreenOrientation screenOrientation;
	}

	public class iPhoneKeyboard
	{
		public static bool autorotateToLandscapeLeft;

		public static bool autorotateToLandscapeRight;

		public static bool autorotateToPortrait;

		public static bool autorotateToPortraitUpsideDown;

		// The keyboard on screen, which the host types into.
		public static iPhoneKeyboard current;

		public string text = string.Empty;

		public bool done;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			current = new iPhoneKeyboard { text = text };
			return current;
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		// The largest value is left out.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(Convert.ToString(message, CultureInfo.InvariantCulture));
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			object value;
			return values.TryGetValue(key, out value) ? (int)value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			return values.TryGetValue(key, out value) ? (string)value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = path;
			return asset;
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
