using System;
using System.Collections.Generic;
using UnityEngine;

// The start of the project: it does the Unity engine's and the device's part for the game's scripts. It builds
// each level (Levels), runs the frames, and turns commands typed on standard input into touches; after each
// command it prints the loaded level and the texts on screen.
public static class Program
{
	public static void Main(string[] args)
	{
		RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		int width = 480;
		int height = 320;
		string model = "iPhone";
		bool gameCenter = false;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--platform":
					// Each option with a value consumes the next argument, and one given last
					// without its value throws IndexOutOfRangeException. Enum.Parse and int.Parse
					// throw on a bad value.
					platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]);
					break;
				case "--width":
					width = int.Parse(args[++i]);
					break;
				case "--height":
					height = int.Parse(args[++i]);
					break;
				case "--model":
					model = args[++i];
					break;
				case "--gamecenter":
					gameCenter = true;
					break;
				default:
					Console.Error.WriteLine("usage: [--platform IPhonePlayer|Android] [--width W] [--height H] [--model NAME] [--gamecenter]");
					return;
			}
		}
		Host.Boot(platform, width, height, model, gameCenter);
		Console.WriteLine(Host.Describe());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length > 0)
			{
				// Command gives null on success, and then the screen is printed; otherwise its
				// error is printed instead.
				Console.WriteLine(Host.Command(line.Trim()) ?? Host.Describe());
			}
		}
	}
}

public static class Host
{
	private const string Usage = "commands: tap NAME, drag X1 Y1 X2 Y2, type TEXT, frames N, orient left|right, peer OBJECT METHOD ARG";

	// The device; with Game Center there is a second player for its matchmaker to find.
	public static void Boot(RuntimePlatform platform, int width, int height, string model, bool gameCenter)
	{
		Application.platform = platform;
		Screen.width = width;
		Screen.height = height;
		iPhoneSettings.model = model;
		if (gameCenter)
		{
			GameCenterBinding.available = true;
			GameCenterBinding.localPlayerId = "G:2000001";
			GameCenterBinding.localPlayerAlias = "You";
			GameCenterBinding.otherPlayerId = "G:1000001";
			GameCenterBinding.otherPlayerAlias = "Rival";
		}
		Levels.Register();
		Application.LoadLevel("LoadMainMenu");
		Frames(3);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
	}

	// Runs one command; returns what was wrong with it, or null.
	public static string Command(string line)
	{
		string[] words = line.Split(' ');
		// rest is everything after the first word, so names and typed text may hold spaces.
		// Split(' ') yields an empty word for each extra space, and drag and peer count those.
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "tap":
				GUITexture button = Button(rest);
				if (button == null)
				{
					return "no button " + rest + " on screen";
				}
				Rect inset = button.pixelInset;
				// This is the arithmetic Levels.Ui uses to place a texture: the screen fraction
				// times the screen size, plus the centre of the inset.
				Vector2 centre = new Vector2(button.transform.position.x * Screen.width + inset.x + inset.width / 2f, button.transform.position.y * Screen.height + inset.y + inset.height / 2f);
				// Press runs one frame per phase, so tap and drag return without the extra frame
				// at the end.
				Press(TouchPhase.Began, centre);
				Press(TouchPhase.Ended, centre);
				return null;
			case "drag":
				float x1, y1, x2, y2;
				if (words.Length != 5 || !float.TryParse(words[1], out x1) || !float.TryParse(words[2], out y1) || !float.TryParse(words[3], out x2) || !float.TryParse(words[4], out y2))
				{
					return Usage;
				}
				Vector2 from = new Vector2(x1, y1);
				Vector2 to = new Vector2(x2, y2);
				Press(TouchPhase.Began, from);
				Press(TouchPhase.Moved, to);
				Press(TouchPhase.Ended, to);
				return null;
			case "type":
				if (iPhoneKeyboard.current == null)
				{
					return "no keyboard open";
				}
				iPhoneKeyboard.current.text = rest;
				iPhoneKeyboard.current.done = true;
				break;
			case "frames":
				int count;
				if (!int.TryParse(rest, out count))
				{
					return Usage;
				}
				Frames(count);
				return null;
			case "orient":
				// Any word other than left turns the device right.
				Input.deviceOrientation = rest == "left" ? DeviceOrientation.LandscapeLeft : DeviceOrientation.LandscapeRight;
				break;
			case "peer":
				// The object's name may hold spaces ("GUI Scripts"); the method and its argument do not.
				if (words.Length < 4)
				{
					return Usage;
				}
				// Words 1..Length-3 form the name. For example, "peer GUI Scripts buttonPushed
				// roquetYes" sends buttonPushed with "roquetYes" to "GUI Scripts".
				string name = string.Join(" ", words, 1, words.Length - 3);
				GameObject receiver = GameObject.Find(name);
				if (receiver == null)
				{
					return "no object " + name;
				}
				receiver.SendMessage(words[words.Length - 2], words[words.Length - 1]);
				break;
			default:
				return Usage;
		}
		// Only type, orient and peer reach this point; tap, drag and frames have already run their
		// frames.
		Frames(1);
		return null;
	}

	public static GUITexture Button(string name)
	{
		// This finds the first active object of that name with a GUITexture. Buttons in hidden
		// groups are inactive, so they are not found.
		GameObject element = Engine.scene.Find(o => o.active && o.name == name && o.GetComponent<GUITexture>());
		return element ? element.GetComponent<GUITexture>() : null;
	}

	// The loaded level and the texts of the GUITexts on screen.
	public static string Describe()
	{
		List<string> texts = new List<string>();
		foreach (GameObject element in Engine.scene)
		{
			GUIText text = element.GetComponent<GUIText>();
			if (element.active && text && text.text.Length > 0)
			{
				// Newlines are flattened so that each command prints a single line.
				texts.Add(text.text.Replace("\n", " "));
			}
		}
		return "[" + Application.loadedLevelName + "] " + string.Join(" | ", texts);
	}

	private static void Press(TouchPhase phase, Vector2 position)
	{
		Input.touches = new Touch[] { new Touch(phase, position) };
		Engine.Frame();
		// Touches are cleared after the one frame, so each phase is seen in one frame only.
		Input.touches = new Touch[0];
	}
}
