using System;
using System.Reflection;
using UnityEngine;

// The levels that the Unity scenes held, made in code: just the objects, components and public field values that
// the scripts use. The art is missing: every texture is a blank placeholder, and the words that were drawn on a
// board or message are a GUIText, so that the host can print them.
public static class Levels
{
	/// <summary>
	/// Each builder is keyed by the level name that Application.LoadLevel is given, and no level
	/// exists under a name not registered here.
	/// </summary>
	public static void Register()
	{
		Engine.levels["LoadMainMenu"] = () => new GameObject("LoadMainMenu").AddComponent<LoadMainMenu>();
		// The foreach variable is new on each pass (C# 5 and later), so each Main lambda keeps its
		// own device rather than the last one.
		foreach (string device in new string[] { "Android", "iPad", "iPhone", "iPhone4" })
		{
			string prefix = "Menu_" + device + "_";
			Engine.levels[prefix + "Main"] = () => MainScreen(device != "Android");
			Engine.levels[prefix + "Difficulty"] = Difficulty;
			Engine.levels[prefix + "Level"] = Level;
			Engine.levels[prefix + "Players"] = Players;
			Engine.levels[prefix + "Tutorial"] = Tutorial;
			// Only iPhone and iPad menus get a Network screen, and it has the connect button. Only
			// the iPhone models also get a Game Center screen.
			if (device != "Android")
			{
				Engine.levels[prefix + "Network"] = () => Network(true);
			}
			if (device.StartsWith("iPhone"))
			{
				Engine.levels[prefix + "GameCenter"] = () => Network(false);
			}
		}
		Engine.levels["Loading"] = Loading;
		// Both courses build the same layout.
		Engine.levels["GamePlay_Backyard"] = Course;
		Engine.levels["GamePlay_Desert"] = Course;
		Engine.levels["HUD_Android"] = Hud;
	}

	// Every menu holds the Game Music object and the MainMenu script.
	private static MainMenu Menu()
	{
		Music();
		return new GameObject("MainMenu").AddComponent<MainMenu>();
	}

	private static void Music()
	{
		GameObject music = new GameObject("Game Music");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "Music/menu" };
		music.AddComponent<GameMusic>();
	}

	private static void MainScreen(bool network)
	{
		MainMenu menu = Menu();
		Ui(menu, "guiSinglePlayerButton", 0.5f, 0.7f);
		Ui(menu, "guiMultiPlayerButton", 0.5f, 0.55f);
		Ui(menu, "guiViewTutorial", 0.5f, 0.4f);
		Ui(menu, "guiVolumeButton", 0.1f, 0.1f);
		if (network)
		{
			Ui(menu, "guiNetworkButton", 0.5f, 0.25f);
		}
	}

	private static void Difficulty()
	{
		MainMenu menu = Menu();
		Ui(menu, "guiEasyButton", 0.5f, 0.7f);
		Ui(menu, "guiMediumButton", 0.5f, 0.5f);
		Ui(menu, "guiHardButton", 0.5f, 0.3f);
	}

	private static void Level()
	{
		MainMenu menu = Menu();
		Ui(menu, "guiLevel1Button", 0.3f, 0.5f);
		Ui(menu, "guiLevel2Button", 0.7f, 0.5f);
	}

	// The ball buttons rest half off the right edge (playerButtonOffLocation) and slide in when a ball is on.
	private static void Players()
	{
		MainMenu menu = Menu();
		Ui(menu, "guiPlayButton", 0.85f, 0.1f);
		Ui(menu, "guiPlayerReturnButton", 0.1f, 0.1f);
		string[] colours = { "Blue", "Red", "Black", "Yellow" };
		for (int i = 0; i < colours.Length; i++)
		{
			// Rows fall by 0.17 from the top: y is 0.85, 0.68, 0.51 and 0.34 for Blue, Red, Black
			// and Yellow.
			float y = 0.85f - 0.17f * i;
			// These composed names must match MainMenu's public fields exactly, since Ui looks
			// each field up by name.
			Ui(menu, "guiPlayer" + colours[i] + "Button", menu.playerButtonOffLocation, y);
			Ui(menu, "guiPlayer" + colours[i] + "ClearButton", menu.playerClearButtonOffLocation, y);
			Ui(menu, "guiPlayer" + colours[i] + "Label", 0.4f, y);
		}
		// Group runs first, as an argument, so the hidden group exists before the OK button, and
		// the button takes its inactive state.
		Ui(menu, "guiAtLeastOneOkButton", 0.5f, 0.3f, Group(menu, "guiGroupAtLeastOne", false), "Choose at least one ball.");
		Ui(menu, "guiAtLeastTwoOkButton", 0.5f, 0.3f, Group(menu, "guiGroupAtLeastTwo", false), "Choose at least two balls.");
	}

	// The Network screen (a Bluetooth connect button too) and the Game Center screen.
	private static void Network(bool connect)
	{
		MainMenu menu = Menu();
		if (connect)
		{
			Ui(menu, "guiNetworkConnectButton", 0.5f, 0.85f);
		}
		Ui(menu, "guiGameCenterPlayButton", 0.5f, 0.65f);
		Ui(menu, "guiAchievementsButton", 0.3f, 0.45f);
		Ui(menu, "guiLeaderboardsButton", 0.7f, 0.45f);
		Ui(menu, "guiNetworkReturnButton", 0.1f, 0.1f);
	}

	// The back arrow is hidden on the first page. The tutorial has music of its own.
	private static void Tutorial()
	{
		Music();
		new GameObject("Music Manager").AddComponent<MusicManager>().NewMusic = new AudioClip { name = "Music/tutorial" };
		Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
		Ui(tutorial, "pageBackground", 0.5f, 0.5f);
		Ui(tutorial, "navBackArrow", 0.1f, 0.1f).gameObject.active = false;
		Ui(tutorial, "navNextArrow", 0.9f, 0.1f);
		Ui(tutorial, "navMenuButton", 0.1f, 0.9f);
		Ui(tutorial, "navRulesButton", 0.9f, 0.9f);
	}

	private static void Loading()
	{
		Loading loading = new GameObject("Loading").AddComponent<Loading>();
		foreach (string device in new string[] { "iPhone", "iPhone4", "iPad" })
		{
			GameObject group = Group(loading, device + "Group", false);
			Ui(loading, device + "BG", 0.5f, 0.5f, group);
			Ui(loading, device + "Tip", 0.5f, 0.3f, group);
		}
	}

	// The course, at the height of the balls' centres: targets 0-6 are wickets out toward +z, 7 the turning stake, 8-14 wickets back toward -z in the
	// lane beside them, 15 the end stake. A wicket is run through its "Front" trigger, then its "Back" one.
	private static void Course()
	{
		new GameObject("StartPoint").transform.position = new Vector3(0.95f, 0.25f, -3f);
		GameObject wickets = new GameObject("Wickets");
		wickets.AddComponent<Wickets>();
		for (int i = 0; i < 16; i++)
		{
			// i runs 0..15. back is true from 8 on, which covers the return lane and the end stake
			// at 15.
			bool back = i > 7;
			GameObject target;
			if (i == 7 || i == 15)
			{
				target = new GameObject(back ? "EndStake" : "TurningStake");
				target.transform.position = back ? new Vector3(-0.95f, 0.25f, -1f) : new Vector3(0f, 0.25f, 31f);
				target.AddComponent<BoxCollider>().size = new Vector3(0.4f, 1f, 0.4f);
			}
			else
			{
				// Numbers skip the turning stake. i 0..6 gives Wicket 1..7, and i 8..14 keeps its
				// own number, so the wickets run 1..14 without a gap.
				target = new GameObject("Wicket " + (back ? i : i + 1));
				// Outward z is 3 + 4i (3..27). On the way back 14 - i mirrors it, so i = 8 sits at
				// z 27 and i = 14 at z 3, beside Wicket 1. The turning stake at z 31 is 4 beyond
				// the last outward wicket.
				target.transform.position = new Vector3(back ? -0.95f : 0.95f, 0.25f, 3f + 4f * (back ? 14 - i : i));
				// Front is always on the side the ball comes from: -z on the way out, +z on the
				// way back.
				Trigger(target, "Front", back ? 0.25f : -0.25f);
				Trigger(target, "Back", back ? -0.25f : 0.25f);
			}
			target.transform.parent = wickets.transform;
		}
		// The four walls are 1 high and leave x -20..20 and z -9..39 open. The side walls are 50
		// deep, centred on z 15, so they meet the end walls at z -10 and 40.
		Boundary(0f, -10f, 44f, 2f);
		Boundary(0f, 40f, 44f, 2f);
		Boundary(-21f, 15f, 2f, 50f);
		Boundary(21f, 15f, 2f, 50f);
		new GameObject("Balls").AddComponent<Balls>();
		GameObject controller = new GameObject("CamController");
		GamePlay gamePlay = controller.AddComponent<GamePlay>();
		// The controller stays at the balls' height (GamePlay places balls at its position), 1.5 behind the ball it
		// follows; its child camera is above.
		SmoothFollow follow = controller.AddComponent<SmoothFollow>();
		follow.height = 0f;
		follow.distance = 1.5f;
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		// The controller is still at the origin here, so this world position equals the local
		// offset once it is parented.
		camera.transform.position = new Vector3(0f, 1.5f, -2.5f);
		camera.transform.parent = controller.transform;
		gamePlay.camController = controller;
		gamePlay.blueBall = BallPrefab("Blue Ball");
		gamePlay.redBall = BallPrefab("Red Ball");
		gamePlay.blackBall = BallPrefab("Black Ball");
		gamePlay.yellowBall = BallPrefab("Yellow Ball");
		GameObject marker = new GameObject("Marker");
		marker.AddComponent<LookAtCamera>();
		GameObject arrow = new GameObject("Arrow");
		arrow.AddComponent<ChildLookTowardsCam>();
		arrow.transform.parent = marker.transform;
		gamePlay.bouncyPrefab = Engine.Prefab(marker);
		GameObject clouds = new GameObject("Clouds");
		clouds.transform.position = new Vector3(-40f, 12f, 60f);
		clouds.AddComponent<MoveMe>();
	}

	private static void Trigger(GameObject wicket, string name, float offset)
	{
		GameObject trigger = new GameObject(name);
		trigger.transform.position = wicket.transform.position + new Vector3(0f, 0f, offset);
		BoxCollider box = trigger.AddComponent<BoxCollider>();
		box.size = new Vector3(1f, 1f, 0.5f);
		box.isTrigger = true;
		trigger.transform.parent = wicket.transform;
	}

	private static void Boundary(float x, float z, float width, float depth)
	{
		GameObject edge = new GameObject("Boundary");
		edge.transform.position = new Vector3(x, 0.5f, z);
		edge.AddComponent<BoxCollider>().size = new Vector3(width, 1f, depth);
	}

	// A mass and drag that roll a ball about one metre for each 220 of shot strength.
	private static GameObject BallPrefab(string name)
	{
		GameObject ball = new GameObject(name);
		Rigidbody body = ball.AddComponent<Rigidbody>();
		body.mass = 4.4f;
		body.drag = 1f;
		ball.AddComponent<SphereCollider>().radius = 0.25f;
		ball.AddComponent<Renderer>();
		ball.AddComponent<Ball>();
		ball.AddComponent<BallCollider>();
		GameObject camTarget = new GameObject("CamTarget");
		camTarget.AddComponent<CamTargetMove>();
		camTarget.transform.parent = ball.transform;
		return Engine.Prefab(ball);
	}

	private static void Hud()
	{
		GameObject scripts = new GameObject("GUI Scripts");
		GamePlayGUI gui = scripts.AddComponent<GamePlayGUI>();
		TouchMoveView view = scripts.AddComponent<TouchMoveView>();
		GameObject header = Group(gui, "hudHeader", true);
		string[] colours = { "blue", "red", "black", "yellow" };
		for (int i = 0; i < colours.Length; i++)
		{
			Ui(gui, colours[i] + "Ball", 0.05f + 0.22f * i, 0.93f, header);
			Ui(gui, "player" + (i + 1) + "Label", 0.1f + 0.22f * i, 0.93f, header);
		}
		Ui(gui, "playerUnderline", 0.095f, 0.87f, header);
		Ui(gui, "pauseButton", 0.93f, 0.93f, header);
		Ui(gui, "messageLabel", 0.5f, 0.6f, Group(gui, "hudTurn", false));
		GameObject paused = Group(gui, "hudPaused", false);
		Ui(gui, "menuButton", 0.35f, 0.4f, paused, "Paused");
		Ui(gui, "resumeButton", 0.65f, 0.4f, paused);
		GameObject roquet = Group(gui, "hudRoquet", false);
		Ui(gui, "roquetYesButton", 0.35f, 0.4f, roquet, "Roquet! Take a croquet shot?");
		Ui(gui, "roquetNoButton", 0.65f, 0.4f, roquet);
		GameObject victory = Group(gui, "hudVictory", false);
		Ui(gui, "victoryLabel", 0.5f, 0.6f, victory);
		Ui(gui, "victoryMenuButton", 0.5f, 0.4f, victory);
		Ui(gui, "otherPlayersTurn", 0.5f, 0.75f, null, "Other player's turn");
		Ui(gui, "behindWicketMessage", 0.5f, 0.75f, null, "Behind the wicket").gameObject.active = false;
		Ui(gui, "poisonMessage", 0.5f, 0.2f, null, "Poison!").gameObject.active = false;
		view.hudCompass = Group(gui, "hudCompass", true);
		Ui(view, "compass", 0.5f, 0.1f, view.hudCompass);
		Ui(view, "powerMeter", 0.9f, 0.3f);
		Ui(view, "powerBall", 0.9f, 0.5f);
		Ui(view, "downArrow", 0.9f, 0.2f);
	}

	// An empty object that holds a screen's elements, set into the script's field of that name.
	private static GameObject Group(MonoBehaviour script, string field, bool active)
	{
		GameObject group = new GameObject(field);
		group.active = active;
		// GetField sees public fields only. A name with no such field gives null, and SetValue
		// then throws NullReferenceException.
		script.GetType().GetField(field).SetValue(script, group);
		return group;
	}

	// A GUIText, or a GUITexture 80x40 pixels around its position, on an object named after the script's field,
	// set into that field; words are what its art showed.
	private static Component Ui(MonoBehaviour script, string field, float x, float y, GameObject group = null, string words = null)
	{
		// The same rule as Group applies: the field must exist and be public, or info is null and
		// the next use of it throws.
		FieldInfo info = script.GetType().GetField(field);
		GameObject element = new GameObject(field);
		// x and y are fractions of the screen size. Host.Command multiplies them by Screen.width
		// and Screen.height.
		element.transform.position = new Vector3(x, y, 0f);
		Component component;
		if (info.FieldType == typeof(GUIText))
		{
			component = element.AddComponent<GUIText>();
		}
		else
		{
			GUITexture texture = element.AddComponent<GUITexture>();
			texture.texture = new Texture2D { name = field };
			// This centres an 80x40 box on the position. For example, guiPlayButton at (0.85, 0.1)
			// on a 480x320 screen spans x 368..448 and y 12..52, and "tap" presses its centre,
			// (408, 32).
			texture.pixelInset = new Rect(-40f, -20f, 80f, 40f);
			component = texture;
		}
		if (words != null)
		{
			element.AddComponent<GUIText>().text = words;
		}
		if (group != null)
		{
			element.transform.parent = group.transform;
			// Describe and Button check only an object's own active flag, not its parent's, so a
			// hidden group must hide each of its elements too.
			element.active = group.active;
		}
		// A field of type GameObject takes the element itself; any other field takes the GUIText
		// or GUITexture.
		info.SetValue(script, info.FieldType == typeof(GameObject) ? (object)element : component);
		return component;
	}
}
