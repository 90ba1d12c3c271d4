/*
 * Plays whole matches through the Play and Host helpers and checks what follows from pausing,
 * winning, Game Center matchmaking, the music, the camera and turning the device. Every test
 * starts with Play.Boot. Each test then alternates Play.Do scripts of taps, frame counts and peer
 * messages with assertions on the scene, the described screen, PlayerPrefs and the lines in
 * GameCenterBinding.sent. Taps are followed by a few frames before anything is checked, and shots
 * by a few hundred, so the balls stop and the turn logic runs before the result is read.
 */
using UnityEngine;
using Xunit;

public class PauseAndVictoryTests
{
	[Fact]
	public void PauseStopsPlayUntilResumeAndItsMenuGoesBackThroughLoading()
	{
		Play.Boot();
		Play.Game(true, "Blue");
		// While paused, the described screen shows Paused and the powerBall button is gone;
		// resuming must bring both back.
		Play.Do("tap pauseButton", "frames 15");
		Assert.Contains("Paused", Host.Describe());
		Assert.Null(Host.Button("powerBall"));
		Play.Do("tap resumeButton", "frames 15");
		Assert.DoesNotContain("Paused", Host.Describe());
		Assert.NotNull(Host.Button("powerBall"));
		// Leaving through the pause menu lands first on the Loading level, and only frames later
		// on the main menu, so both level names are checked.
		Play.Do("tap pauseButton", "frames 15", "tap menuButton", "frames 15");
		Assert.Equal("Loading", Application.loadedLevelName);
		Play.Do("frames 300");
		Assert.Equal("Menu_iPhone_Main", Application.loadedLevelName);
	}

	[Fact]
	public void AWonGameCountsForItsDifficultyAndIsReportedToGameCenter()
	{
		// With Game Center on, the win must also show up as sent score and achievement lines.
		Play.Boot(gameCenter: true);
		GamePlay game = Play.Game(true, "Blue");
		// Only the end stake, index 15, is left and the ball is set in front of it facing 180
		// degrees, the same set-up that wins in the CourseTests stake test.
		game.currentBall.currentWicketIndex = 15;
		Play.Place(game.currentBall, -0.95f, 2f, 180f);
		Play.Shoot(20);
		Play.Do("frames 250");
		Assert.Contains("Blue wins", Host.Describe());
		Play.Do("tap victoryMenuButton", "frames 15");
		// Read after the victory menu tap: the win is stored under the easy key, and
		// GameCenterBinding.sent holds the score and the achievement.
		Assert.Equal(1, PlayerPrefs.GetInt("gamesWon-easy"));
		Assert.Contains("score 1 on leaderboard 1", GameCenterBinding.sent);
		Assert.Contains("achievement 10 100", GameCenterBinding.sent);
		Play.Do("frames 300");
		Assert.Equal("Menu_iPhone_Main", Application.loadedLevelName);
	}
}

public class NetworkTests
{
	[Fact]
	public void MatchmakingStartsBlueAgainstRedAndSyncBallsPutsTheBallsWhereItSays()
	{
		Play.Boot(gameCenter: true);
		GameCenterBinding.localPlayerId = "G:20000000001";
		Play.Do("tap guiNetworkButton");
		Assert.Equal("Menu_iPhone_GameCenter", Application.loadedLevelName);
		Play.Do("tap guiGameCenterPlayButton", "frames 310");
		Assert.Equal("GamePlay_Backyard", Application.loadedLevelName);
		// A network game names the sides You and Rival, each with 16 targets to go, and this
		// device moves first.
		Assert.True(GamePlay.myTurn);
		Assert.Equal("[GamePlay_Backyard] You: 16 | Rival: 16", Host.Describe());
		GamePlay game = GamePlay.gmPlayScript;
		// A line as the peer would send it: rotateBall 270|270 must turn both the camera
		// controller and the current ball to a heading of 270 degrees.
		Play.Do("peer CamController rotateBall 270|270");
		Assert.Equal(270f, game.camController.transform.eulerAngles.y, 2);
		Assert.Equal(270f, game.currentBall.transform.eulerAngles.y, 2);
		Vector3 blue = Balls.allBalls[0].transform.position;
		// Strength 30 goes out as firePlayerShot 1400, the same 30 * 20 * 2 + 200 that ShotTests
		// expects for the ball's impulse.
		Play.Shoot(30);
		Assert.Contains("peer CamController firePlayerShot 1400", GameCenterBinding.sent);
		// The syncBalls line is taken from what was sent when the shot was fired, and Blue's
		// position was read before the shot. So replaying that line after the balls have rolled
		// must put Blue back where it started.
		string sync = GameCenterBinding.sent.Find(line => line.StartsWith("peer CamController syncBalls "));
		Play.Do("frames 300");
		Assert.False(GamePlay.myTurn);
		Assert.NotEqual(blue, Balls.allBalls[0].transform.position);
		Play.Do(sync);
		// Vector3 equality allows up to 1e-5 of difference, so small float drift still passes.
		Assert.Equal(blue, Balls.allBalls[0].transform.position);
		// Booting again as an iPad sends the same network button to the iPad's menu level instead.
		Play.Boot(model: "iPad", gameCenter: true);
		Play.Do("tap guiNetworkButton");
		Assert.Equal("Menu_iPad_Network", Application.loadedLevelName);
	}

	[Fact]
	public void PausingWhileTheBallsRollOrTheRoquetMenuIsUpResumesWhereItWas()
	{
		Play.Boot(gameCenter: true);
		Play.Do("tap guiNetworkButton", "tap guiGameCenterPlayButton", "frames 310");
		// Red is set in Blue's path so the shot makes a roquet. Pausing and resuming while the
		// balls roll must not lose that hit.
		Play.Place(Balls.allBalls[1], 0.95f, 0f, 0f);
		Play.Shoot(20);
		Play.Do("tap pauseButton", "frames 15", "tap resumeButton", "frames 250");
		Assert.Contains("Roquet! Take a croquet shot?", Host.Describe());
		// A second pause while the roquet question is up must bring the question back on resume.
		Play.Do("tap pauseButton", "frames 15", "tap resumeButton", "frames 15");
		Assert.Contains("Roquet! Take a croquet shot?", Host.Describe());
		Play.Do("tap roquetYesButton", "frames 15");
		// In a network game the answer is also sent to the peer as a pushed button.
		Assert.Contains("peer GUI Scripts buttonPushed roquetYes", GameCenterBinding.sent);
	}
}

public class MusicCameraAndScreenTests
{
	[Fact]
	public void OneGameMusicPlaysThroughTheMenusAndTheTutorialSwapsItsClip()
	{
		Play.Boot();
		// The music object found at boot must be the very object still in the scene after the
		// tutorial opens: exactly one of that name, still playing, with only its clip swapped.
		GameObject music = GameObject.Find("Game Music");
		Play.Do("tap guiViewTutorial");
		Assert.Single(Engine.scene.FindAll(o => o.name == "Game Music"));
		Assert.True(GameObject.Find("Game Music") == music);
		Assert.True(music.audio.isPlaying);
		Assert.Equal("Music/tutorial", music.audio.clip.name);
	}

	[Fact]
	public void TheCameraFollowsTheStruckBallUntilTheNextTurnAndTheMarkerFacesIt()
	{
		Play.Boot();
		GamePlay game = Play.Game(false, "Blue", "Red");
		// SmoothFollow sits on the same object as GamePlay. Its target is compared with the
		// CamTarget child of the ball in play.
		SmoothFollow follow = (SmoothFollow)game.GetComponent(typeof(SmoothFollow));
		Transform camTarget = game.currentBall.transform.Find("CamTarget");
		Play.Shoot(20);
		Play.Do("frames 40");
		// Forty frames after the shot, the camera follows the struck ball's CamTarget from about
		// 1.5 units, checked to one decimal.
		Assert.True(follow.target == camTarget);
		Assert.Equal(1.5f, Vector3.Distance(game.transform.position, camTarget.position), 1);
		Play.Do("frames 300");
		// Once the next turn begins, the follow target is cleared.
		Assert.True(follow.target == null);
		Transform marker = GamePlay.currentBouncy.transform;
		// The marker's heading must match a look rotation from the marker toward the camera, and
		// its Arrow child must stay level.
		Vector3 camera = Camera.main.transform.position - marker.position;
		Assert.Equal(Quaternion.LookRotation(camera).eulerAngles.y, marker.eulerAngles.y, 2);
		Assert.Equal(0f, marker.Find("Arrow").eulerAngles.x, 2);
		Assert.Equal(0f, GameObject.Find("Clouds").transform.position.x);
	}

	[Fact]
	public void TurningTheDeviceTurnsTheScreenInTheMenusAndInTheGame()
	{
		Play.Boot();
		// Each orient command turns the device, and the screen orientation must follow it in the
		// menus and, after Play.Game, in the game too.
		Play.Do("orient right");
		Assert.Equal(iPhoneScreenOrientation.LandscapeRight, iPhoneSettings.screenOrientation);
		Play.Do("orient left");
		Assert.Equal(iPhoneScreenOrientation.LandscapeLeft, iPhoneSettings.screenOrientation);
		Play.Game(true, "Blue");
		Play.Do("orient right");
		Assert.Equal(iPhoneScreenOrientation.LandscapeRight, iPhoneSettings.screenOrientation);
	}
}
