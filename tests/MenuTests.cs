/*
 * Tests drive the menus from boot to a loaded level: each test calls Play.Boot, which restores
 * every static field to its first value and boots the host for a platform, screen width and device
 * model. Taps, typing and frame waits then go through Play.Do, which asserts that each command
 * returns null. Assertions read static fields of the scripts, the loaded level name, PlayerPrefs
 * and GUI textures found through Host.Button. Because the tests share static state, Play.cs turns
 * off parallel test runs.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Android gets its own menu even with model "iPhone"; on iPhone, model "iPad" or width 1024
	/// picks the iPad menu, width 960 picks iPhone4, and 480 picks the plain iPhone menu.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.Android, 480, "iPhone", "Menu_Android_Main")]
	[InlineData(RuntimePlatform.IPhonePlayer, 480, "iPad", "Menu_iPad_Main")]
	[InlineData(RuntimePlatform.IPhonePlayer, 1024, "iPhone", "Menu_iPad_Main")]
	[InlineData(RuntimePlatform.IPhonePlayer, 960, "iPhone", "Menu_iPhone4_Main")]
	[InlineData(RuntimePlatform.IPhonePlayer, 480, "iPhone", "Menu_iPhone_Main")]
	public void BootsIntoTheMenuForTheDevice(RuntimePlatform platform, int width, string model, string menu)
	{
		// Boot passes a height of width * 2 / 3 to the host, so 480 becomes 320.
		Play.Boot(platform, width, model);
		Assert.Equal(menu, Application.loadedLevelName);
	}
}

public class MainMenuTests
{
	[Fact]
	public void ButtonsOpenTheirScreensAndSinglePlayerClearsTheBalls()
	{
		Play.Boot();
		// Boot defaults gameCenter to false, and with that the network button is not there.
		Assert.Null(Host.Button("guiNetworkButton"));
		// Blue is switched on first so that the single player tap can be seen clearing it.
		MainMenu.blueOn = true;
		Play.Do("tap guiSinglePlayerButton");
		Assert.Equal("Menu_iPhone_Difficulty", Application.loadedLevelName);
		Assert.Equal(0, GamePlay.theGameType);
		Assert.False(MainMenu.blueOn);
		// Each tap leaves the main menu, so the test boots again, which also resets theGameType
		// before the next button.
		Play.Boot();
		Play.Do("tap guiMultiPlayerButton");
		Assert.Equal("Menu_iPhone_Level", Application.loadedLevelName);
		Assert.Equal(1, GamePlay.theGameType);
		Play.Boot();
		Play.Do("tap guiViewTutorial");
		Assert.Equal("Menu_iPhone_Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void VolumeButtonMutesTheMusicAndTheNextMenuShowsItMuted()
	{
		Play.Boot();
		// The music source is kept across scene loads so the same object can be checked after the
		// menus change.
		AudioSource music = GameObject.Find("Game Music").audio;
		Play.Do("tap guiVolumeButton");
		Assert.True(music.mute);
		Assert.Equal("true", PlayerPrefs.GetString("VolumeMuted"));
		Assert.Equal("Menus/iPhone/Main Menus/audioOffButton", Host.Button("guiVolumeButton").texture.name);
		// Going to the tutorial and back reloads the main menu, which must still show the muted
		// icon.
		Play.Do("tap guiViewTutorial", "tap navMenuButton");
		Assert.Equal("Menu_iPhone_Main", Application.loadedLevelName);
		Assert.Equal("Menus/iPhone/Main Menus/audioOffButton", Host.Button("guiVolumeButton").texture.name);
		Play.Do("tap guiVolumeButton");
		Assert.False(music.mute);
		Assert.Equal("false", PlayerPrefs.GetString("VolumeMuted"));
		Assert.Equal("Menus/iPhone/Main Menus/audioOnButton", Host.Button("guiVolumeButton").texture.name);
	}

	[Fact]
	public void DifficultySetsTheLevelOfTheComputer()
	{
		Play.Boot();
		Play.Do("tap guiSinglePlayerButton", "tap guiHardButton");
		Assert.Equal(2, MainMenu.difficulty);
		Assert.Equal("Menu_iPhone_Level", Application.loadedLevelName);
	}

	[Fact]
	public void LevelScreenChoosesTheLevelToLoad()
	{
		Play.Boot();
		// The second level button maps to "GamePlay_Desert", and single player gives gameState 1
		// where multiplayer gives 2.
		Play.Do("tap guiSinglePlayerButton", "tap guiEasyButton", "tap guiLevel2Button");
		Assert.Equal("GamePlay_Desert", Loading.loadingLevel);
		Assert.Equal(1, MainMenu.gameState);
		Assert.Equal("Menu_iPhone_Players", Application.loadedLevelName);
		Play.Boot();
		Play.Do("tap guiMultiPlayerButton", "tap guiLevel1Button");
		Assert.Equal("GamePlay_Backyard", Loading.loadingLevel);
		Assert.Equal(2, MainMenu.gameState);
	}
}

public class PlayersScreenTests
{
	[Fact]
	public void BallsAreNamedAndSinglePlayerKeepsOneOn()
	{
		Play.Boot();
		// The typed name goes to the blue ball, and the short name keeps seven characters, so
		// "Alexandra" becomes "Alexand".
		Play.Do("tap guiSinglePlayerButton", "tap guiEasyButton", "tap guiLevel1Button", "tap guiPlayerBlueButton", "type Alexandra");
		Assert.True(MainMenu.blueOn);
		Assert.Equal("Alexandra", MainMenu.blueName);
		Assert.Equal("Alexand", MainMenu.blueNameShort);
		Assert.Equal("[Menu_iPhone_Players] Alexandra", Host.Describe());
		// The twenty frames let the buttons move; in single player, picking red turns blue off.
		Play.Do("tap guiPlayerRedButton", "frames 20");
		Assert.True(MainMenu.redOn);
		Assert.False(MainMenu.blueOn);
		Assert.Equal("[Menu_iPhone_Players] ", Host.Describe());
		// The chosen ball's button sits left of 0.95, and the dropped one at 1 or beyond.
		Assert.True(Host.Button("guiPlayerRedButton").transform.position.x < 0.95f);
		Assert.True(Host.Button("guiPlayerBlueButton").transform.position.x >= 1f);
		Play.Do("tap guiPlayerRedClearButton");
		Assert.False(MainMenu.redOn);
		Play.Do("tap guiPlayerReturnButton");
		Assert.Equal("Menu_iPhone_Main", Application.loadedLevelName);
	}

	[Fact]
	public void PlayWithTooFewBallsWarnsUntilOk()
	{
		Play.Boot();
		// No ball is chosen here, so Play brings up the one-ball warning.
		Play.Do("tap guiSinglePlayerButton", "tap guiEasyButton", "tap guiLevel1Button", "tap guiPlayButton");
		Assert.Equal("[Menu_iPhone_Players] Choose at least one ball.", Host.Describe());
		Play.Do("tap guiAtLeastOneOkButton", "frames 10");
		Assert.Equal("[Menu_iPhone_Players] ", Host.Describe());
		Play.Boot();
		// One ball is not enough in multiplayer, so a second ball is needed before Play loads.
		Play.Do("tap guiMultiPlayerButton", "tap guiLevel1Button", "tap guiPlayerBlackButton", "tap guiPlayButton");
		Assert.Equal("[Menu_iPhone_Players] Choose at least two balls.", Host.Describe());
		Play.Do("tap guiAtLeastTwoOkButton", "frames 10", "tap guiPlayerYellowButton", "tap guiPlayButton");
		Assert.Equal("Loading", Application.loadedLevelName);
	}
}

public class StartTests
{
	[Fact]
	public void StartingAGameStopsTheMusicAndLoadsTheLevelAfterATip()
	{
		Play.Boot();
		AudioSource music = GameObject.Find("Game Music").audio;
		Play.Do("tap guiSinglePlayerButton", "tap guiEasyButton", "tap guiLevel2Button", "tap guiPlayerRedButton", "tap guiPlayButton");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.False(music.isPlaying);
		Assert.True(GameMusic.GetInstance() == null);
		Assert.Equal(1, GamePlay.playerIndex);
		Assert.NotEqual(1, GamePlay.computerIndex);
		Play.Do("frames 1");
		Assert.StartsWith("Tips/tip", Host.Button("iPhoneTip").texture.name);
		// After 240 frames the tip still shows, and 20 more load the level.
		Play.Do("frames 240");
		Assert.Equal("Loading", Application.loadedLevelName);
		Play.Do("frames 20");
		Assert.Equal("GamePlay_Desert", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialPagesThroughTheArtOfTheDevice()
	{
		// Width 960 shows the @2x tutorial art and returns to the iPhone4 menu.
		Play.Boot(width: 960);
		Play.Do("tap guiViewTutorial");
		GUITexture page = Host.Button("pageBackground");
		Assert.Equal("Menus/Tutorial Page/tutorialPage1@2x", page.texture.name);
		// The first page has no back arrow and the rules page has no next arrow.
		Assert.Null(Host.Button("navBackArrow"));
		Play.Do("tap navNextArrow");
		Assert.Equal("Menus/Tutorial Page/tutorialPage2@2x", page.texture.name);
		Play.Do("tap navNextArrow");
		Assert.Equal("Menus/Tutorial Page/gameRules@2x", page.texture.name);
		Assert.Null(Host.Button("navNextArrow"));
		Play.Do("tap navBackArrow");
		Assert.Equal("Menus/Tutorial Page/tutorialPage2@2x", page.texture.name);
		Play.Do("tap navRulesButton");
		Assert.Equal("Menus/Tutorial Page/gameRules@2x", page.texture.name);
		Play.Do("tap navMenuButton");
		Assert.Equal("Menu_iPhone4_Main", Application.loadedLevelName);
	}
}
