using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as the program does, in a fresh process: the static fields of the scripts, the stand-ins and
// the host get back the values they first had. Then it plays through the host's commands.
public static class Play
{
	/// <summary>
	/// Filled once, on the first Boot, so every later test restores these same values.
	/// </summary>
	private static Dictionary<FieldInfo, object> firstValues;

	public static void Boot(RuntimePlatform platform = RuntimePlatform.IPhonePlayer, int width = 480, string model = "iPhone", bool gameCenter = false)
	{
		if (firstValues == null)
		{
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (Assembly assembly in new Assembly[] { typeof(GamePlay).Assembly, typeof(Host).Assembly })
			{
				foreach (Type type in assembly.GetTypes())
				{
					// Static fields of an open generic type cannot be read, so such types are
					// skipped.
					if (type.IsGenericTypeDefinition || type.Name.StartsWith("<"))
					{
						continue;
					}
					// Static constructors run first, so the recorded values are the ones they set.
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Constants and readonly fields are left out because the reset loop cannot
						// assign them.
						if (!field.IsLiteral && !field.IsInitOnly)
						{
							firstValues[field] = field.GetValue(null);
						}
					}
				}
			}
		}
		// Strings, numbers and empty arrays are kept; lists, tables and the random generator start anew.
		foreach (KeyValuePair<FieldInfo, object> first in firstValues)
		{
			object value = first.Value;
			// Every other object is replaced by a new one from its parameterless constructor.
			first.Key.SetValue(null, value == null || value is string || value is Array || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType()));
		}
		// The height is two-thirds of the width with integer division: 480 gives 320, 1024 gives
		// 682.
		Host.Boot(platform, width, width * 2 / 3, model, gameCenter);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			// Host.Command returns null on success. Any text it returns fails the test.
			Assert.Null(Host.Command(command));
		}
	}

	// From the main menu to a game on the first level; the first ball named is the single player's.
	public static GamePlay Game(bool single, params string[] balls)
	{
		Do(single ? "tap guiSinglePlayerButton" : "tap guiMultiPlayerButton");
		if (single)
		{
			// Only single player passes through the difficulty screen.
			Do("tap guiEasyButton");
		}
		Do("tap guiLevel1Button");
		foreach (string ball in balls)
		{
			Do("tap guiPlayer" + ball + "Button");
		}
		// 300 frames covers the tip and the load, which ends by frame 261.
		Do("tap guiPlayButton", "frames 300");
		return GamePlay.gmPlayScript;
	}

	// The person's shot: the power ball pulled down by that many pixels.
	public static void Shoot(int pull)
	{
		// A pull of 30 drags from y 160 to y 130 at x 432.
		Do("drag 432 160 432 " + (160 - pull));
	}

	// Puts a ball on the lawn facing the way given (degrees about y, 0 is +z).
	public static void Place(Ball ball, float x, float z, float heading)
	{
		ball.transform.position = new Vector3(x, 0.25f, z);
		ball.transform.eulerAngles = new Vector3(0f, heading, 0f);
	}
}
