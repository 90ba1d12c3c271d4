/*
 * Drives a chain of touch-driven menu scenes for Android, iPhone, iPhone 4 and iPad builds: main
 * menu, difficulty, level, player colour selection, and network and Game Center screens. Static
 * fields such as gameState, the four colour flags and the player names outlive each
 * Application.LoadLevel, so each menu scene gets a new MainMenu instance that reads where the flow
 * stands and what has been chosen. Start picks a device class and loads the pressed-button
 * textures for the current scene. Update reads a touch, changes the static state, and
 * guiButtonPushed loads the scene that matches the new gameState. startGame or StartNewSession
 * passes the choices to GamePlay and Loading and then loads the Loading scene, while Game Center
 * callbacks set gameState to 11 so the current scene's Update starts a networked match.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Which of the four ball colours take part. They are static, so choices made in a Players
	/// scene are still there for SetupSinglePlayer and later scenes. resetOnFlags turns all four
	/// off before a Players scene loads.
	/// </summary>
	public static bool blackOn;
	public static bool blueOn;
	public static bool redOn;
	public static bool yellowOn;

	/// <summary>
	/// Set on the Difficulty screen: 0 for easy, 1 for medium, 2 for hard.
	/// </summary>
	public static int difficulty;
	/// <summary>
	/// When true, Update slides the play button right by 0.01 each frame while its x is above 0.75.
	/// </summary>
	public static bool playPushed = false;
	
	/// <summary>
	/// Game Center ID of the opponent. setTurn stores it and uses it to look up the opponent's
	/// alias.
	/// </summary>
	public static string otherPlayerId;
	
	/// <summary>
	/// Viewport x of a player button while its colour is off. Update slides a button that is on to
	/// playerButtonOffLocation - playerButtonTranslate, so with 1 and 0.1 it rests near 0.9, and it
	/// returns to 1 once the colour is cleared.
	/// </summary>
	public float playerButtonOffLocation = 1;
	public float playerClearButtonOffLocation = 0.9f;
	public float playerButtonTranslate = 0.1f;
	
	public static bool isAndroid;
	
	/// <summary>
	/// Full names for each colour. They start as the colour words and resetOnFlags empties them.
	/// They are then filled from the on-screen keyboard, from Game Center aliases in setTurn, or
	/// with the colour word again in SetupSinglePlayer.
	/// </summary>
	public  static string blackName = "Black";
	public  static string blueName = "Blue";
	public  static string redName = "Red";
	public  static string yellowName = "Yellow";
	
	/// <summary>
	/// Display versions of the names. A name of 8 or more characters is cut to its first 7, so
	/// "ABCDEFGHIJ" becomes "ABCDEFG", while a 7-character name is kept whole.
	/// </summary>
	public  static string blackNameShort = "Black";
	public  static string blueNameShort = "Blue";
	public  static string redNameShort = "Red";
	public  static string yellowNameShort = "Yellow";
	
	/// <summary>
	/// Update raises its volume by 0.01 per frame until it reaches 1, which fades the music in.
	/// </summary>
	public AudioSource backgroundMusic;
	
	/// <summary>
	/// Set to 1 by the level 1 button (GamePlay_Backyard) and to 2 by the level 2 button
	/// (GamePlay_Desert).
	/// </summary>
	public static int theCurrentLevel = 1;
	
	/// <summary>
	/// Cached in Start. A width of 1024 is treated as an iPad and 960 as an iPhone 4, here and
	/// again in guiButtonPushed and loadTutorialLevel.
	/// </summary>
	public static int screenWidth;
	public static int screenHeight;
	
	/// <summary>
	/// Set true in Start when the model is "iPad" or the width is 1024.
	/// </summary>
	public static bool isIPad;
	
	/// <summary>
	/// Input gate: Update reacts to a new touch only while this is true. Button handlers clear it
	/// while the pressed texture shows and the coroutines set it back. Start sets it true again in
	/// every new scene.
	/// </summary>
	public bool buttonPushProcessed = true;
	
	/// <summary>
	/// Keyboard opened when a colour button is tapped. Update copies its text into the matching
	/// name once the keyboard reports done, then drops the reference.
	/// </summary>
	public 	iPhoneKeyboard aIPhoneKeyboard;
	
	/// <summary>
	/// The colour the keyboard writes to, which is also the human's colour in single player: 0
	/// blue, 1 red, 2 black, 3 yellow, -1 before any colour is tapped.
	/// </summary>
	public int selectedPlayerIndex = -1;
	
	// GUI STUFF
	public Texture2D tempTexture;
	
	/// <summary>
	/// True while the at-least-one or at-least-two warning is shown. While it is true, every
	/// Players-screen button except the warning's OK button is ignored.
	/// </summary>
	public bool warningMessageUp = false;
	
	public GameObject guiGroupMainMenu;
	public GameObject guiGroupDifficulty;
	public GameObject guiGroupSelectPlayer;
	public GameObject guiGroupNetwork;
	public GameObject guiGroupLevel;
	/// <summary>
	/// The two AtLeast groups are switched on as warnings when Play is tapped with too few colours,
	/// and the hide coroutines switch them off again.
	/// </summary>
	public GameObject guiGroupAtLeastOne;
	public GameObject guiGroupAtLeastTwo;
	
	/// <summary>
	/// Each button pairs a GUITexture assigned in the scene with a pressed texture loaded in Start
	/// for the current device and scene. Pressed textures that the current scene name doesn't
	/// select stay null.
	/// </summary>
	public GUITexture guiPlayButton; 
	private Texture2D guiPlayButtonHighlighted;
	
	public GUITexture guiSinglePlayerButton;
	private Texture2D guiSinglePlayerHighlighted;
	
	public GUITexture guiMultiPlayerButton; 
	private Texture2D guiMultiPlayerButtonHighlighted;
	
	public GUITexture guiNetworkButton; 
	private Texture2D guiNetworkButtonHighlighted;
	
	public GUITexture guiEasyButton; 
	private Texture2D guiEasyButtonHighlighted;
	
	public GUITexture guiMediumButton; 
	private Texture2D guiMediumButtonHighlighted;
	
	public GUITexture guiHardButton; 
	private Texture2D guiHardButtonHighlighted;
	
	public GUITexture guiNetworkConnectButton; 
	private Texture2D guiNetworkConnectHighlighted;
	
	/// <summary>
	/// For each colour: a button that opens the name keyboard, a clear button that slides along
	/// with it, and a label that shows the entered name.
	/// </summary>
	public GUITexture guiPlayerBlackButton;
	public GUITexture guiPlayerBlackClearButton;
	public GUIText guiPlayerBlackLabel;
	
	public GUITexture guiPlayerBlueButton;
	public GUITexture guiPlayerBlueClearButton;
	public GUIText guiPlayerBlueLabel;
	
	public GUITexture guiPlayerRedButton;
	public GUITexture guiPlayerRedClearButton;
	public GUIText guiPlayerRedLabel;
	
	public GUITexture guiPlayerYellowButton;
	public GUITexture guiPlayerYellowClearButton;
	public GUIText guiPlayerYellowLabel;
	
	public GUITexture guiLevel1Button; 
	private Texture2D guiLevel1Highlighted;
	
	public GUITexture guiLevel2Button; 
	private Texture2D guiLevel2Highlighted;
	
	public GUITexture guiPlayerReturnButton;
	private Texture2D guiPlayerReturnHighlighted;
	
	public GUITexture guiNetworkReturnButton;
	private Texture2D guiNetworkReturnHighlighted;
	
	public GUITexture guiAtLeastOneOkButton;
	private Texture2D guiAtLeastOneOKButtonHighlighted;
	
	public GUITexture guiAtLeastTwoOkButton;
	private Texture2D guiAtLeastTwoOKButtonHighlighted;
	
	/// <summary>
	/// These highlight textures are public, so they are assigned in the Inspector. The texture
	/// loaders also overwrite guiViewTutorialHighlighted on main-menu scenes.
	/// </summary>
	public GUITexture guiViewTutorial;
	public Texture2D guiViewTutorialHighlighted;	

	public GUITexture guiAchievementsButton;
	public Texture2D guiAchievementsButtonHighlighted;

	public GUITexture guiLeaderboardsButton;
	public Texture2D guiLeaderboardsButtonHighlighted;
	
	public GUITexture guiGameCenterPlayButton; 
	public Texture2D guiGameCenterPlayButtonHighlighted;	
	
	/// <summary>
	/// Where the menu flow stands, shared across scenes. Only 0 has a name. The code also uses 8
	/// for difficulty, 7 for level, 1 for single-player Players, 2 for multiplayer Players, 3 for
	/// network, 10 for Game Center, 11 for a found match and 12 once StartNewSession has been
	/// triggered.
	/// </summary>
	public static int gameState = State.maingMenu;
	public static class State { public const int maingMenu = 0; }
	public int gameSubState;
	
	public Texture2D highlighted;
	public Texture2D defaultTexture;
	public float buttonDelay = 0.15f;

	
	/// <summary>
	/// Mirrors the saved "VolumeMuted" preference; it is false while muted.
	/// </summary>
	public bool volumeOn = false;
	
	public GUITexture guiVolumeButton;
	Texture2D guiVolumeOn;
	Texture2D guiVolumeOff;
	
	/// <summary>
	/// Set true in every Start. matchmakerFoundMatch moves gameState to 11 only while this is set.
	/// </summary>
	public static bool oneSession = false;
	/// <summary>
	/// Static guard so the Game Center event handlers are added only once per run, not again each
	/// time a menu scene starts.
	/// </summary>
	public static bool alreadyAdded = false;
	/// <summary>
	/// Passed on as GamePlay.numPlayers; startGame sets it to 0 first.
	/// </summary>
	public int numberOpponents;
	
	/// <summary>
	/// Prepares the scene. It sets the orientation rules, picks the device class, loads the pressed
	/// textures and restores the mute state. On iOS with Game Center, and only once per run, it
	/// also subscribes to Game Center events and starts authentication.
	/// </summary>
	public virtual void Start ()
	{		
		// Keeps the screen from dimming while the menus are shown.
		iPhoneSettings.screenCanDarken = false;

		// startMusic has an empty body here; it is virtual, so a subclass can supply the music
		// start.
		startMusic();
		
		useGUILayout = false; // Turn off GUI layout, we do this manually for performance
		
		// Only the Players scenes open the on-screen keyboard, so only they allow landscape
		// autorotation for it, and their name labels are drawn in black. Every other scene turns
		// all keyboard autorotation off.
		if(Application.loadedLevelName == "Menu_iPad_Players" || Application.loadedLevelName == "Menu_iPhone_Players" || Application.loadedLevelName == "Menu_iPhone4_Players" || Application.loadedLevelName == "Menu_Android_Players"){
			Debug.Log("Set auto rotate to true");
			iPhoneKeyboard.autorotateToLandscapeLeft = true;
			iPhoneKeyboard.autorotateToLandscapeRight = true;
			iPhoneKeyboard.autorotateToPortrait = false;
			iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
			guiPlayerBlueLabel.material.color = Color.black;
			guiPlayerRedLabel.material.color = Color.black;
			guiPlayerBlackLabel.material.color = Color.black;
			guiPlayerYellowLabel.material.color = Color.black;
		}else{
			Debug.Log("Set auto rotate to false");
			iPhoneKeyboard.autorotateToLandscapeLeft = false;
			iPhoneKeyboard.autorotateToLandscapeRight = false;
			iPhoneKeyboard.autorotateToPortrait = false;
			iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		}
		
		oneSession = true;
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		Debug.Log("Model is: " + iPhoneSettings.model + " :: width: " + screenWidth );
		// The order of the checks matters: Android first, then iPad by model name or a width of
		// 1024, then a width of 960 for iPhone 4, otherwise iPhone. guiButtonPushed and
		// loadTutorialLevel repeat this order, so the textures and the next scene come from the
		// same device class.
		if(Application.platform == RuntimePlatform.Android){
			LoadAndroidGUITextures();
		}else if(iPhoneSettings.model == "iPad" || screenWidth == 1024){
			Debug.Log("iPad");
			isIPad = true;
			LoadIpadGUITextures();
		}else if(screenWidth == 960){
			Debug.Log(" its an iPhone 4!!!!!!!!:");
			LoadIphone4GUITextures();
		}else{
			LoadIphoneGUITextures();
		}
		
		// A fresh scene always starts accepting touches, even if the previous scene closed the
		// gate for its button flash just before loading this one.
		buttonPushProcessed = true;
		
		
		
		// Only scenes that have a volume button restore the mute state. A stored "true" mutes and
		// shows the off texture; any other stored value leaves sound on.
		if(guiVolumeButton){
			string value = PlayerPrefs.GetString("VolumeMuted");
			
			GameMusic gameMusic = GameMusic.GetInstance();
			
			if(value == "true"){
				volumeOn = false;
				gameMusic.muteIt(true);
				guiVolumeButton.texture = guiVolumeOff;
			}else{
				volumeOn = true;
				gameMusic.muteIt(false);
				guiVolumeButton.texture = guiVolumeOn;
			}
		}
		
		// Each delegate calls a method on the MainMenu instance that subscribed. Those methods
		// change static state such as gameState and the names, so the effect still reaches
		// whichever menu scene is current when the callback arrives.
		if(Application.platform == RuntimePlatform.IPhonePlayer && !alreadyAdded){

			if(GameCenterBinding.isGameCenterAvailable()){
				alreadyAdded = true;
				
				GameCenterMultiplayerManager.matchmakerCancelled += matchmakerCancelled;
				GameCenterMultiplayerManager.matchmakerFoundMatch += delegate { matchmakerFoundMatch(); };
				GameCenterMultiplayerManager.playerConnected += delegate { playerConnected(); };
				GameCenterMultiplayerManager.playerDisconnected += delegate { playerDisconnected(); };
				GameCenterMultiplayerManager.playerConnectionFailed += delegate { playerConnectionFailed(); };
				GameCenterMultiplayerManager.findMatchFailed += delegate { findMatchFailed(); };
				GameCenterMultiplayerManager.findMatchFinished += delegate { findMatchFinished(); };
				GameCenterMultiplayerManager.retrieveMatchesBestScoresFailed += delegate { retrieveMatchesBestScoresFailed(); };
				GameCenterMultiplayerManager.retrieveMathesBestScoresFinished += delegate { retrieveMathesBestScoresFinished(); };
		
				//retrieve playerinfo
				GameCenterManager.playerAuthenticated += playerAuthenticated;
				GameCenterManager.playerFailedToAuthenticate += delegate { playerFailedToAuthenticate(); };
			
				// Sets landscape-left and then asks Game Center to authenticate the local player.
				// The result arrives through playerAuthenticated or playerFailedToAuthenticate.
				iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
			
				GameCenterBinding.authenticateLocalPlayer();
			}
		}
	}
	
	public virtual void OnDestroy (){
	}
	
	public virtual void startMusic ()
	{
	}
	
	/// <summary>
	/// Each loader sets only the pressed textures the current scene shows, chosen by exact scene
	/// name; a scene not listed loads nothing. The Android loader reads from the iPhone art
	/// folders.
	/// </summary>
	public virtual void LoadAndroidGUITextures ()
	{
		//Init Highlights 
		
		//Init Main Menu
		if(Application.loadedLevelName == "Menu_Android_Difficulty"){
			guiEasyButtonHighlighted = Resources.Load("Menus/iPhone/Main Menus/easyButtonPressed", typeof(Texture2D)) as Texture2D;
			guiMediumButtonHighlighted = Resources.Load("Menus/iPhone/Main Menus/mediumButtonPressed", typeof(Texture2D)) as Texture2D;
			guiHardButtonHighlighted = Resources.Load("Menus/iPhone/Main Menus/hardButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_Android_Level"){
			guiLevel1Highlighted = Resources.Load("Menus/iPhone/Level Select/level1ButtonPressed", typeof(Texture2D)) as Texture2D;
			guiLevel2Highlighted = Resources.Load("Menus/iPhone/Level Select/level2ButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_Android_Main"){
			guiVolumeOn = Resources.Load("Menus/iPhone/Main Menus/audioOnButton", typeof(Texture2D)) as Texture2D;
			guiVolumeOff = Resources.Load("Menus/iPhone/Main Menus/audioOffButton", typeof(Texture2D)) as Texture2D;
			
			guiSinglePlayerHighlighted = Resources.Load("Menus/iPhone/Main Menus/singlePlayerPressed", typeof(Texture2D)) as Texture2D;			
			guiMultiPlayerButtonHighlighted = Resources.Load("Menus/iPhone/Main Menus/multiPlayerPressed", typeof(Texture2D)) as Texture2D;
			guiNetworkButtonHighlighted = Resources.Load("Menus/GameCenterButtons/gameCenterPressed", typeof(Texture2D)) as Texture2D;
			guiViewTutorialHighlighted = Resources.Load("Menus/iPhone/Main Menus/tutorialPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_Android_Players") {
			guiPlayButtonHighlighted = Resources.Load("Menus/iPhone/Select Ball Screen/playButtonPressed", typeof(Texture2D)) as Texture2D;
			guiPlayerReturnHighlighted = Resources.Load("Menus/iPhone/Main Menus/menuButtonPressed", typeof(Texture2D)) as Texture2D;
			guiAtLeastOneOKButtonHighlighted = Resources.Load("Menus/iPhone/Select Ball Screen/okButtonPressed", typeof(Texture2D)) as Texture2D;
			guiAtLeastTwoOKButtonHighlighted = Resources.Load("Menus/iPhone/Select Ball Screen/okButtonPressed", typeof(Texture2D)) as Texture2D;
		}
	}
	
	/// <summary>
	/// Besides the shared menus, this loader covers the Network scene (start and menu highlights)
	/// and the GameCenter scene, which only loads the menu-button highlight.
	/// </summary>
	public virtual void LoadIphoneGUITextures ()
	{
		//Init Highlights 
		
		//Init Main Menu
		if(Application.loadedLevelName == "Menu_iPhone_Difficulty"){
			guiEasyButtonHighlighted = Resources.Load("Menus/iPhone/Main Menus/easyButtonPressed", typeof(Texture2D)) as Texture2D;
			guiMediumButtonHighlighted = Resources.Load("Menus/iPhone/Main Menus/mediumButtonPressed", typeof(Texture2D)) as Texture2D;
			guiHardButtonHighlighted = Resources.Load("Menus/iPhone/Main Menus/hardButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone_Level"){
			guiLevel1Highlighted = Resources.Load("Menus/iPhone/Level Select/level1ButtonPressed", typeof(Texture2D)) as Texture2D;
			guiLevel2Highlighted = Resources.Load("Menus/iPhone/Level Select/level2ButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone_Main"){
			guiVolumeOn = Resources.Load("Menus/iPhone/Main Menus/audioOnButton", typeof(Texture2D)) as Texture2D;
			guiVolumeOff = Resources.Load("Menus/iPhone/Main Menus/audioOffButton", typeof(Texture2D)) as Texture2D;
			
			guiSinglePlayerHighlighted = Resources.Load("Menus/iPhone/Main Menus/singlePlayerPressed", typeof(Texture2D)) as Texture2D;			
			guiMultiPlayerButtonHighlighted = Resources.Load("Menus/iPhone/Main Menus/multiPlayerPressed", typeof(Texture2D)) as Texture2D;
			guiNetworkButtonHighlighted = Resources.Load("Menus/GameCenterButtons/gameCenterPressed", typeof(Texture2D)) as Texture2D;
			guiViewTutorialHighlighted = Resources.Load("Menus/iPhone/Main Menus/tutorialPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone_Network") {
			guiNetworkConnectHighlighted = Resources.Load("Menus/iPhone/Main Menus/startButtonPressed", typeof(Texture2D)) as Texture2D;
			guiNetworkReturnHighlighted = Resources.Load("Menus/iPhone/Main Menus/menuButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone_Players") {
			guiPlayButtonHighlighted = Resources.Load("Menus/iPhone/Select Ball Screen/playButtonPressed", typeof(Texture2D)) as Texture2D;
			guiPlayerReturnHighlighted = Resources.Load("Menus/iPhone/Main Menus/menuButtonPressed", typeof(Texture2D)) as Texture2D;
			guiAtLeastOneOKButtonHighlighted = Resources.Load("Menus/iPhone/Select Ball Screen/okButtonPressed", typeof(Texture2D)) as Texture2D;
			guiAtLeastTwoOKButtonHighlighted = Resources.Load("Menus/iPhone/Select Ball Screen/okButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone_GameCenter"){
			guiNetworkReturnHighlighted = Resources.Load("Menus/iPhone/Main Menus/menuButtonPressed", typeof(Texture2D)) as Texture2D;
		}
	}
	
	public virtual void LoadIphone4GUITextures ()
	{
		//Init Highlights 
		
		//Init Main Menu
		if(Application.loadedLevelName == "Menu_iPhone4_Difficulty"){
			guiEasyButtonHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/easyButtonPressed", typeof(Texture2D)) as Texture2D;
			guiMediumButtonHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/mediumButtonPressed", typeof(Texture2D)) as Texture2D;
			guiHardButtonHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/hardButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone4_Level"){
			guiLevel1Highlighted = Resources.Load("Menus/iPhone 4/Level Select/level1ButtonPressed@2x", typeof(Texture2D)) as Texture2D;
			guiLevel2Highlighted = Resources.Load("Menus/iPhone 4/Level Select/level2ButtonPressed@2x", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone4_Main"){
			guiSinglePlayerHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/singlePlayerPressed", typeof(Texture2D)) as Texture2D;			
			guiMultiPlayerButtonHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/multiPlayerPressed", typeof(Texture2D)) as Texture2D;
			guiNetworkButtonHighlighted = Resources.Load("Menus/GameCenterButtons/gameCenterPressed@2x", typeof(Texture2D)) as Texture2D;
			guiVolumeOn = Resources.Load("Menus/iPhone 4/Main Menus/audioOnButton@2x", typeof(Texture2D)) as Texture2D;
			guiVolumeOff = Resources.Load("Menus/iPhone 4/Main Menus/audioOffButton@2x", typeof(Texture2D)) as Texture2D;
			guiViewTutorialHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/tutorialPressed@2x", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone4_Network"){
			guiNetworkConnectHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/startButtonPressed", typeof(Texture2D)) as Texture2D;
			guiNetworkReturnHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/menuButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone4_Players"){
			guiPlayButtonHighlighted = Resources.Load("Menus/iPhone 4/Select Ball Screen/playButtonPressed", typeof(Texture2D)) as Texture2D;
			guiAtLeastOneOKButtonHighlighted = Resources.Load("Menus/iPhone 4/Select Ball Screen/okButtonPressed@2x", typeof(Texture2D)) as Texture2D;
			guiAtLeastTwoOKButtonHighlighted = Resources.Load("Menus/iPhone 4/Select Ball Screen/okButtonPressed@2x", typeof(Texture2D)) as Texture2D;
			guiPlayerReturnHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/menuButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPhone4_GameCenter"){
			guiNetworkReturnHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/menuButtonPressed", typeof(Texture2D)) as Texture2D;
		}
	}
	
	public virtual void LoadIpadGUITextures ()
	{
		//Init Highlights 
		
		//Init Main Menu
		if(Application.loadedLevelName == "Menu_iPad_Difficulty"){
			guiEasyButtonHighlighted = Resources.Load("Menus/iPad/Main Menus/easyButtonPressed", typeof(Texture2D)) as Texture2D;
			guiMediumButtonHighlighted = Resources.Load("Menus/iPad/Main Menus/mediumButtonPressed", typeof(Texture2D)) as Texture2D;
			guiHardButtonHighlighted = Resources.Load("Menus/iPad/Main Menus/hardButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPad_Level"){
			guiLevel1Highlighted = Resources.Load("Menus/iPad/Level Select/level1ButtonPressed-iPad", typeof(Texture2D)) as Texture2D;
			guiLevel2Highlighted = Resources.Load("Menus/iPad/Level Select/level2ButtonPressed-iPad", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPad_Main"){
			guiSinglePlayerHighlighted = Resources.Load("Menus/iPad/Main Menus/singlePlayerPressed", typeof(Texture2D)) as Texture2D;			
			guiMultiPlayerButtonHighlighted = Resources.Load("Menus/iPad/Main Menus/multiPlayerPressed", typeof(Texture2D)) as Texture2D;
			guiNetworkButtonHighlighted = Resources.Load("Menus/iPad/Main Menus/networkPlayPressed", typeof(Texture2D)) as Texture2D;
			guiVolumeOn = Resources.Load("Menus/iPhone 4/Main Menus/audioOnButton@2x", typeof(Texture2D)) as Texture2D;
			guiVolumeOff = Resources.Load("Menus/iPhone 4/Main Menus/audioOffButton@2x", typeof(Texture2D)) as Texture2D;
			guiViewTutorialHighlighted = Resources.Load("Menus/iPhone 4/Main Menus/tutorialPressed@2x", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPad_Network") {
			guiNetworkReturnHighlighted = Resources.Load("Menus/iPad/Main Menus/menuButtonPressed", typeof(Texture2D)) as Texture2D;
			guiNetworkConnectHighlighted = Resources.Load("Menus/iPad/Main Menus/startButtonPressed", typeof(Texture2D)) as Texture2D;
		}else if(Application.loadedLevelName == "Menu_iPad_Players") {
			guiPlayButtonHighlighted = Resources.Load("Menus/iPad/Select Ball Screen/playButtonPressed", typeof(Texture2D)) as Texture2D;
			guiAtLeastOneOKButtonHighlighted = Resources.Load("Menus/iPad/Select Ball Screen/okButtonPressed-iPad", typeof(Texture2D)) as Texture2D;
			guiAtLeastTwoOKButtonHighlighted = Resources.Load("Menus/iPad/Select Ball Screen/okButtonPressed-iPad", typeof(Texture2D)) as Texture2D;
			guiPlayerReturnHighlighted = Resources.Load("Menus/iPad/Main Menus/menuButtonPressed", typeof(Texture2D)) as Texture2D;
		}
	}
	
	/// <summary>
	/// Runs every frame. It fades the music in and hides the network button when Game Center is
	/// unavailable. It then handles one touch according to gameState, and finally does the
	/// continuous work for states 11, 1 and 2: starting a session, sliding buttons and reading
	/// keyboard results.
	/// </summary>
	public virtual void Update ()
	{
		useGUILayout = false; // Turn off GUI layout, we do this manually for performance
		
		// Starting from volume 0, it reaches full volume after about 100 frames. The
		// backgroundMusic check lets scenes that have no music run this safely.
		if(backgroundMusic && backgroundMusic.volume < 1){
			backgroundMusic.volume = backgroundMusic.volume + .01f;
		}
		
		// Checked every frame, so the button disappears as soon as Game Center reports it is
		// unavailable.
		if(Application.platform == RuntimePlatform.IPhonePlayer && guiNetworkButton != null){
			if(!GameCenterBinding.isGameCenterAvailable()){
				guiNetworkButton.gameObject.active = false;
			}
		}
		
		// Only the first touch is handled, and only on the frame it begins. The
		// buttonPushProcessed gate drops taps during a button's pressed flash or while a scene
		// load is pending.
		if(Input.touchCount > 0){
			Touch aTouch = Input.GetTouch(0);
			
			if(aTouch.phase == TouchPhase.Began && buttonPushProcessed){
				// gameState decides which buttons are tested. Within a state, the else-if chain
				// means one tap triggers at most one button.
				if(gameState == State.maingMenu) {
					// Testing guiSinglePlayerButton tells whether this scene holds the main-menu
					// buttons at all. The multiplayer, volume and tutorial buttons are then used
					// without their own null checks.
					if(guiSinglePlayerButton){
						if(guiSinglePlayerButton.HitTest(aTouch.position)){ //single player
							Debug.Log("GUI Button Single Player Button");
							if(Application.platform == RuntimePlatform.IPhonePlayer){
								GameCenterBinding.LogToFlurry("Single Player");
							}
							// Single player goes to Difficulty (8) and turns every colour off
							// before the player picks one.
							GamePlay.theGameType = GamePlay.gmNormal;
							gameState = 8;
							guiButtonPushed(guiSinglePlayerButton, guiSinglePlayerHighlighted);
							
							blueOn = false;
							blackOn = false;
							yellowOn = false;
							redOn = false;
						}else if(guiMultiPlayerButton.HitTest(aTouch.position)){
							Debug.Log("GUI Button Multiple Player Pushed");
							if(Application.platform == RuntimePlatform.IPhonePlayer){
								GameCenterBinding.LogToFlurry("Multi Player");
							}
							// Multiplayer skips difficulty and goes straight to Level (7). The
							// game type 1 set here is what the Level handler tests to send the
							// flow on to state 2.
							GamePlay.theGameType = 1;
							gameState = 7;
							guiButtonPushed(guiMultiPlayerButton, guiMultiPlayerButtonHighlighted);
						}else if(guiVolumeButton.HitTest(aTouch.position)){
							GameMusic gameMusic = GameMusic.GetInstance();
							
							if(volumeOn){
								volumeOn = false;
								guiVolumeButton.texture = guiVolumeOff;
								gameMusic.muteIt(true);
								
								PlayerPrefs.SetString("VolumeMuted","true");
								
								if(Application.platform == RuntimePlatform.IPhonePlayer){
									GameCenterBinding.LogToFlurry("Volume Muted");
								}
							}else{
								volumeOn = true;
								guiVolumeButton.texture = guiVolumeOn;
								gameMusic.muteIt(false);
								
								PlayerPrefs.SetString("VolumeMuted","false");
								
								if(Application.platform == RuntimePlatform.IPhonePlayer){
									GameCenterBinding.LogToFlurry("Volume UnMuted");
								}
							}
						}else if(guiViewTutorial.HitTest(aTouch.position)){
							loadTutorialLevel();
						}else if(Application.platform == RuntimePlatform.IPhonePlayer && guiNetworkButton != null && guiNetworkButton.HitTest(aTouch.position) && GameCenterBinding.isPlayerAuthenticated()){
							Debug.Log("GUI Button Network Button");
							GamePlay.theGameType = GamePlay.gmNetworkNormal;
							if(!GameCenterBinding.isGameCenterAvailable()){
								gameState = 3;
							}else{
								gameState = 10;
							}
							guiButtonPushed(guiNetworkButton, guiNetworkButtonHighlighted);
						}
					}
				}else if(gameState == 8) {
					if(guiEasyButton){
						if(guiEasyButton.HitTest(aTouch.position)){
							Debug.Log("GUI Button Easy Button");
							if(Application.platform == RuntimePlatform.IPhonePlayer){
								GameCenterBinding.LogToFlurry("Easy");
							}						
							// Every difficulty choice leads on to Level selection (7).
							difficulty = 0;
							gameState = 7;
							guiButtonPushed(guiEasyButton, guiEasyButtonHighlighted);
						}else if(guiMediumButton.HitTest(aTouch.position)){
							Debug.Log("GUI Button Medium Pushed");
							if(Application.platform == RuntimePlatform.IPhonePlayer){
								GameCenterBinding.LogToFlurry("Medium");
							}
							difficulty = 1;
							gameState = 7;
							guiButtonPushed(guiMediumButton, guiMediumButtonHighlighted);
						}else if (guiHardButton.HitTest(aTouch.position)){
							Debug.Log("GUI Button Hard Pushed");
							if(Application.platform == RuntimePlatform.IPhonePlayer){
								GameCenterBinding.LogToFlurry("Hard");
							}
							difficulty = 2;
							gameState = 7;
							guiButtonPushed(guiHardButton, guiHardButtonHighlighted);
						}
					}
				}else if(gameState == 7) {
					if(guiLevel1Button){
						if(guiLevel1Button.HitTest(aTouch.position)){
							Debug.Log ("GUI Button Level 1 Pushed");
							
							// Game type 1, set by the multiplayer button, leads to the multiplayer
							// Players state 2; any other type leads to single-player state 1.
							// Loading.loadingLevel records which gameplay scene the Loading scene
							// opens later.
							if(GamePlay.theGameType == 1) {//multi player
								gameState = 2;
							}else{
								gameState = 1;
							}
							theCurrentLevel = 1;
							Loading.loadingLevel = "GamePlay_Backyard";
							if(Application.platform == RuntimePlatform.IPhonePlayer){
								GameCenterBinding.LogToFlurry("Suburbia");
							}
							guiButtonPushed(guiLevel1Button, guiLevel1Highlighted);
						}else if(guiLevel2Button.HitTest(aTouch.position)){
							Debug.Log ("GUI Button Level 2 Pushed");
							
							if(GamePlay.theGameType == 1) {//multi player
								gameState = 2;
							}else{
								gameState = 1;
							}
							
							theCurrentLevel = 2;
							Loading.loadingLevel = "GamePlay_Desert";
							
							if(Application.platform == RuntimePlatform.IPhonePlayer){
								GameCenterBinding.LogToFlurry("Coastal");
							}
							guiButtonPushed(guiLevel2Button, guiLevel2Highlighted);
						}
					}
				}else if(gameState == 1) {
					// While a warning is up, its OK button hides it through a coroutine. Every
					// button below is skipped until that coroutine clears warningMessageUp.
					if(guiAtLeastOneOkButton && warningMessageUp && guiAtLeastOneOkButton.HitTest(aTouch.position)){
						Debug.Log("Should hide at least one message");
						StartCoroutine(hideAtLeastOneWarning());
					}
					if(guiPlayButton){
						if(warningMessageUp && guiAtLeastTwoOkButton.HitTest(aTouch.position)){
							Debug.Log("Should hide at least two message");
							StartCoroutine(hideAtLeastTwoWarning());
						}
						
						if(!warningMessageUp){
							if(guiPlayButton.HitTest(aTouch.position)){
								// Counts the colours that are on. State 1 needs at least one and
								// state 2 at least two; with fewer, the matching warning group is
								// shown instead of starting. Example: in state 2 with only blue
								// on, testTotal is 1, so the at-least-two warning appears.
								int testTotal = 0;
								
								if(yellowOn) testTotal ++;
								if(redOn) testTotal ++;
								if(blueOn) testTotal ++;
								if(blackOn) testTotal ++;
								
								if(gameState == 1 && testTotal < 1){
									guiGroupAtLeastOne.SetActiveRecursively(true);
									warningMessageUp = true;
								}else if(gameState == 2 && testTotal < 2){
									guiGroupAtLeastTwo.SetActiveRecursively(true);
									warningMessageUp = true;
								}else{
									Debug.Log ("GUI Play Button Pushed");
									startGame();
								}
							}else if(guiPlayerBlackClearButton.HitTest(aTouch.position)){
								blackOn = false;
								guiPlayerBlackLabel.text = string.Empty;
							}else if(guiPlayerBlackButton.HitTest(aTouch.position)){
								// Turning a colour on records its index, so the keyboard result
								// lands on this colour, and opens the keyboard with empty starting
								// text.
								blackOn = true;
								selectedPlayerIndex = 2;
								aIPhoneKeyboard = iPhoneKeyboard.Open(string.Empty,iPhoneKeyboardType.Default,false,false,false,false,"Enter Name Here");
								// Single player allows only one human colour, so choosing one
								// turns the other three off and blanks their labels.
								if(gameState == 1){
									blueOn = false;
									redOn = false;
									yellowOn = false;
									guiPlayerRedLabel.text = string.Empty;
									guiPlayerBlueLabel.text = string.Empty;
									guiPlayerYellowLabel.text = string.Empty;
								}
							}else if(guiPlayerBlueClearButton.HitTest(aTouch.position)){
								blueOn = false;
								guiPlayerBlueLabel.text = string.Empty;
							}else if(guiPlayerBlueButton.HitTest(aTouch.position)){
								blueOn = true;
								selectedPlayerIndex = 0;
								aIPhoneKeyboard = iPhoneKeyboard.Open(string.Empty,iPhoneKeyboardType.Default,false,false,false,false,"Enter Name Here");
								if(gameState == 1){
									blackOn = false;
									redOn = false;
									yellowOn = false;
									guiPlayerRedLabel.text = string.Empty;
									guiPlayerBlackLabel.text = string.Empty;
									guiPlayerYellowLabel.text = string.Empty;
								}
							}else if(guiPlayerRedClearButton.HitTest(aTouch.position)){
								redOn = false;
								guiPlayerRedLabel.text = string.Empty;
							}else if(guiPlayerRedButton.HitTest(aTouch.position)){
								redOn = true;
								selectedPlayerIndex = 1;
								aIPhoneKeyboard = iPhoneKeyboard.Open(string.Empty,iPhoneKeyboardType.Default,false,false,false,false,"Enter Name Here");
								if(gameState == 1){
									blueOn = false;
									blackOn = false;
									yellowOn = false;
									guiPlayerBlueLabel.text = string.Empty;
									guiPlayerBlackLabel.text = string.Empty;
									guiPlayerYellowLabel.text = string.Empty;
								}
							}else if(guiPlayerYellowClearButton.HitTest(aTouch.position)){
								yellowOn = false;
								guiPlayerYellowLabel.text = string.Empty;
							}else if(guiPlayerYellowButton.HitTest(aTouch.position)){
								yellowOn = true;
								selectedPlayerIndex = 3;
								aIPhoneKeyboard = iPhoneKeyboard.Open(string.Empty,iPhoneKeyboardType.Default,false,false,false,false,"Enter Name Here");
								if(gameState == 1){
									blueOn = false;
									redOn = false;
									blackOn = false;
									guiPlayerRedLabel.text = string.Empty;
									guiPlayerBlackLabel.text = string.Empty;
									guiPlayerBlueLabel.text = string.Empty;
								}
							}else if(guiPlayerReturnButton.HitTest(aTouch.position)){
								Debug.Log("GUI Button Return Menu Pushed");
								gameState = State.maingMenu;
								guiButtonPushed(guiPlayerReturnButton, guiPlayerReturnHighlighted);
							}
						}
					}
				}else if(gameState == 2) {
					if(guiPlayButton){
						if(warningMessageUp && guiAtLeastTwoOkButton.HitTest(aTouch.position)){
							Debug.Log("Should hide at least two message");
							StartCoroutine(hideAtLeastTwoWarning());
						}
						
						if(!warningMessageUp){
							if(guiPlayButton.HitTest(aTouch.position)){
								int testTotal = 0;
								
								if(yellowOn) testTotal ++;
								if(redOn) testTotal ++;
								if(blueOn) testTotal ++;
								if(blackOn) testTotal ++;
								
								if(gameState == 1 && testTotal < 1){
									guiGroupAtLeastOne.SetActiveRecursively(true);
									warningMessageUp = true;
								}else if(gameState == 2 && testTotal < 2){
									guiGroupAtLeastTwo.SetActiveRecursively(true);
									warningMessageUp = true;
								}else{
									Debug.Log ("GUI Play Button Pushed");
									startGame();
								}
							}else if(guiPlayerBlackClearButton.HitTest(aTouch.position)){
								blackOn = false;
								guiPlayerBlackLabel.text = string.Empty;
							}else if(guiPlayerBlackButton.HitTest(aTouch.position)){
								blackOn = true;
								selectedPlayerIndex = 2;
								aIPhoneKeyboard = iPhoneKeyboard.Open(string.Empty,iPhoneKeyboardType.Default,false,false,false,false,"Enter Name Here");
								if(gameState == 1){
									blueOn = false;
									redOn = false;
									yellowOn = false;
									guiPlayerRedLabel.text = string.Empty;
									guiPlayerBlueLabel.text = string.Empty;
									guiPlayerYellowLabel.text = string.Empty;
								}
							}else if(guiPlayerBlueClearButton.HitTest(aTouch.position)){
								blueOn = false;
								guiPlayerBlueLabel.text = string.Empty;
							}else if(guiPlayerBlueButton.HitTest(aTouch.position)){
								blueOn = true;
								selectedPlayerIndex = 0;
								aIPhoneKeyboard = iPhoneKeyboard.Open(string.Empty,iPhoneKeyboardType.Default,false,false,false,false,"Enter Name Here");
								if(gameState == 1){
									blackOn = false;
									redOn = false;
									yellowOn = false;
									guiPlayerRedLabel.text = string.Empty;
									guiPlayerBlackLabel.text = string.Empty;
									guiPlayerYellowLabel.text = string.Empty;
								}
							}else if(guiPlayerRedClearButton.HitTest(aTouch.position)){
								redOn = false;
								guiPlayerRedLabel.text = string.Empty;
							}else if(guiPlayerRedButton.HitTest(aTouch.position)){
								redOn = true;
								selectedPlayerIndex = 1;
								aIPhoneKeyboard = iPhoneKeyboard.Open(string.Empty,iPhoneKeyboardType.Default,false,false,false,false,"Enter Name Here");
								if(gameState == 1){
									blueOn = false;
									blackOn = false;
									yellowOn = false;
									guiPlayerBlueLabel.text = string.Empty;
									guiPlayerBlackLabel.text = string.Empty;
									guiPlayerYellowLabel.text = string.Empty;
								}
							}else if(guiPlayerYellowClearButton.HitTest(aTouch.position)){
								yellowOn = false;
								guiPlayerYellowLabel.text = string.Empty;
							}else if(guiPlayerYellowButton.HitTest(aTouch.position)){
								yellowOn = true;
								selectedPlayerIndex = 3;
								aIPhoneKeyboard = iPhoneKeyboard.Open(string.Empty,iPhoneKeyboardType.Default,false,false,false,false,"Enter Name Here");
								if(gameState == 1){
									blueOn = false;
									redOn = false;
									blackOn = false;
									guiPlayerRedLabel.text = string.Empty;
									guiPlayerBlackLabel.text = string.Empty;
									guiPlayerBlueLabel.text = string.Empty;
								}
							}else if(guiPlayerReturnButton.HitTest(aTouch.position)){
								Debug.Log("GUI Button Return Menu Pushed");
								gameState = State.maingMenu;
								guiButtonPushed(guiPlayerReturnButton, guiPlayerReturnHighlighted);
							}
						}
					}
				}else if(gameState == 3) {
					if(guiNetworkConnectButton && guiNetworkConnectButton.HitTest(aTouch.position)){
						Debug.Log("GUI Button Start Pushed");
						GameKitBinding.showPeerPicker(true);
					}
					
					if(guiAchievementsButton.HitTest(aTouch.position)){
						Debug.Log("GUI AchieveMents Pushed");
						StartCoroutine(showAchievements());
					}else if(guiLeaderboardsButton.HitTest(aTouch.position)){
						Debug.Log("GUI LeaderBoards Pushed");
						StartCoroutine(showLeaderBoard());
					}else if(guiGameCenterPlayButton.HitTest(aTouch.position)){
						Debug.Log("GUI GamCenter Play Pushed");
						StartCoroutine(showGameCenterMatch());
					}else if(guiNetworkReturnButton.HitTest(aTouch.position)){
						Debug.Log("GUI Button Return Menu Pushed");
						gameState = State.maingMenu;
						guiButtonPushed(guiNetworkReturnButton, guiNetworkReturnHighlighted);
					}
				}else if(gameState == 10) {
					if(guiAchievementsButton.HitTest(aTouch.position)){
						Debug.Log("GUI AchieveMents Pushed");
						StartCoroutine(showAchievements());
					}else if(guiLeaderboardsButton.HitTest(aTouch.position)){
						Debug.Log("GUI LeaderBoards Pushed");
						StartCoroutine(showLeaderBoard());
					}else if(guiGameCenterPlayButton.HitTest(aTouch.position)){
						Debug.Log("GUI GamCenter Play Pushed");
						StartCoroutine(showGameCenterMatch());
					}else if(guiNetworkReturnButton.HitTest(aTouch.position)){
						Debug.Log("GUI Button Return Menu Pushed");
						gameState = State.maingMenu;
						guiButtonPushed(guiNetworkReturnButton, guiNetworkReturnHighlighted);
					}
				}
			}
		}
		
		// matchmakerFoundMatch sets state 11. Moving to 12 before the call makes StartNewSession
		// run only once, even though Update runs every frame.
		if(gameState == 11) {
			gameState = 12;
			StartNewSession();
		}else if(gameState == 1 || gameState == 2){
			if(guiPlayButton){
				if(playPushed){
					if(guiPlayButton.transform.position.x > 0.75f){
						guiPlayButton.transform.position += new Vector3(0.01f, 0, 0);
					}
				}
				
				// Each colour button and its clear button move 0.01 per frame. While on, they move
				// left until x is at most playerButtonOffLocation - playerButtonTranslate; while
				// off, they move right until x reaches playerButtonOffLocation. With 1 and 0.1, a
				// button at 1 needs about 10 frames to reach 0.9.
				if(blackOn){
					if(guiPlayerBlackButton.transform.position.x > playerButtonOffLocation - playerButtonTranslate){
						guiPlayerBlackButton.transform.position -= new Vector3(0.01f, 0, 0);
						guiPlayerBlackClearButton.transform.position -= new Vector3(0.01f, 0, 0);
					}
				}else if(!blackOn){	
					if(guiPlayerBlackButton.transform.position.x < playerButtonOffLocation){
						guiPlayerBlackButton.transform.position += new Vector3(0.01f, 0, 0);
						guiPlayerBlackClearButton.transform.position += new Vector3(0.01f, 0, 0);
					}
				}
				
				if(blueOn){
					if(guiPlayerBlueButton.transform.position.x > playerButtonOffLocation - playerButtonTranslate){
						guiPlayerBlueButton.transform.position -= new Vector3(0.01f, 0, 0);
						guiPlayerBlueClearButton.transform.position -= new Vector3(0.01f, 0, 0);
					}
				}else if(!blueOn){	
					if(guiPlayerBlueButton.transform.position.x < playerButtonOffLocation){
						guiPlayerBlueButton.transform.position += new Vector3(0.01f, 0, 0);
						guiPlayerBlueClearButton.transform.position += new Vector3(0.01f, 0, 0);
					}
				}
				
				if(redOn){
					if(guiPlayerRedButton.transform.position.x > playerButtonOffLocation - playerButtonTranslate){
						guiPlayerRedButton.transform.position -= new Vector3(0.01f, 0, 0);
						guiPlayerRedClearButton.transform.position -= new Vector3(0.01f, 0, 0);
					}
				}else if(!redOn){	
					if(guiPlayerRedButton.transform.position.x < playerButtonOffLocation){
						guiPlayerRedButton.transform.position += new Vector3(0.01f, 0, 0);
						guiPlayerRedClearButton.transform.position += new Vector3(0.01f, 0, 0);
					}
				}
				
				if(yellowOn){
					if(guiPlayerYellowButton.transform.position.x > playerButtonOffLocation - playerButtonTranslate){
						guiPlayerYellowButton.transform.position -= new Vector3(0.01f, 0, 0);
						guiPlayerYellowClearButton.transform.position -= new Vector3(0.01f, 0, 0);
					}
				}else if(!yellowOn){	
					if(guiPlayerYellowButton.transform.position.x < playerButtonOffLocation){
						guiPlayerYellowButton.transform.position += new Vector3(0.01f, 0, 0);
						guiPlayerYellowClearButton.transform.position += new Vector3(0.01f, 0, 0);
					}
				}
				
				// Once the keyboard is done, its text goes to the label and the full name of the
				// colour in selectedPlayerIndex, and the short name is cut to 7 characters. The
				// reference is then cleared so the text is copied only once.
				if(aIPhoneKeyboard != null && aIPhoneKeyboard.done){
					switch(selectedPlayerIndex){
						case 0:
							guiPlayerBlueLabel.text = aIPhoneKeyboard.text;
							blueName = aIPhoneKeyboard.text;
							if(blueName.Length >= 8){
								blueNameShort = blueName.Substring(0,7);
							}else{
								blueNameShort = blueName;
							}
							break;
						case 1:
							guiPlayerRedLabel.text = aIPhoneKeyboard.text;
							redName = aIPhoneKeyboard.text;
							if(redName.Length >= 8){
								redNameShort = redName.Substring(0,7);
							}else{
								redNameShort = redName;
							}
							break;
						case 2:
							guiPlayerBlackLabel.text = aIPhoneKeyboard.text;
							blackName = aIPhoneKeyboard.text;
							if(blackName.Length >= 8){
								blackNameShort = blackName.Substring(0,7);
							}else{
								blackNameShort = blackName;
							}
							break;
						case 3:
							guiPlayerYellowLabel.text = aIPhoneKeyboard.text;
							yellowName = aIPhoneKeyboard.text;
							if(yellowName.Length >= 8){
								yellowNameShort = yellowName.Substring(0,7);
							}else{
								yellowNameShort = yellowName;
							}
							break;
					}
					aIPhoneKeyboard = null;
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the OK button pressed for 0.1 s with input closed, then restores its texture and hides
	/// the warning group. Last, it reopens input and clears warningMessageUp so the Players buttons
	/// work again.
	/// </summary>
	public virtual IEnumerator hideAtLeastOneWarning ()
	{
		buttonPushProcessed = false;
		
		tempTexture = guiAtLeastOneOkButton.texture as Texture2D;
		guiAtLeastOneOkButton.texture = guiAtLeastOneOKButtonHighlighted;
		
		yield return new WaitForSeconds(0.1f);
		
		guiAtLeastOneOkButton.texture = tempTexture;				
		guiGroupAtLeastOne.SetActiveRecursively(false);
	
		buttonPushProcessed = true;
		warningMessageUp = false;
	}
	
	/// <summary>
	/// The same flow as hideAtLeastOneWarning, for the at-least-two warning.
	/// </summary>
	public virtual IEnumerator hideAtLeastTwoWarning ()
	{
		buttonPushProcessed = false;
		
		tempTexture = guiAtLeastTwoOkButton.texture as Texture2D;
		guiAtLeastTwoOkButton.texture = guiAtLeastTwoOKButtonHighlighted;
		
		yield return new WaitForSeconds(0.1f);
		
		guiAtLeastTwoOkButton.texture = tempTexture;				
		guiGroupAtLeastTwo.SetActiveRecursively(false);
	
		buttonPushProcessed = true;
		warningMessageUp = false;
	}
	
	/// <summary>
	/// Flashes the button for 0.1 s and reopens input, then asks Game Center to show achievements.
	/// </summary>
	public virtual IEnumerator showAchievements ()
	{
		buttonPushProcessed = false;
		
		tempTexture = guiAchievementsButton.texture as Texture2D;
		guiAchievementsButton.texture = guiAchievementsButtonHighlighted;
		
		yield return new WaitForSeconds(0.1f);
		
		guiAchievementsButton.texture = tempTexture;		
		
		buttonPushProcessed = true;
		
		GameCenterBinding.showAchievements();
	}
	
	/// <summary>
	/// The same flash, then shows the all-time leaderboard.
	/// </summary>
	public virtual IEnumerator showLeaderBoard ()
	{
		buttonPushProcessed = false;
		
		tempTexture = guiLeaderboardsButton.texture as Texture2D;
		guiLeaderboardsButton.texture = guiLeaderboardsButtonHighlighted;
		
		yield return new WaitForSeconds(0.1f);
		
		guiLeaderboardsButton.texture = tempTexture;				
	
		buttonPushProcessed = true;
		
		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
	}
	
	/// <summary>
	/// The same flash, then turns on reliable sending and opens the matchmaker for exactly two
	/// players. A found match comes back through matchmakerFoundMatch.
	/// </summary>
	public virtual IEnumerator showGameCenterMatch ()
	{
		buttonPushProcessed = false;
		
		tempTexture = guiGameCenterPlayButton.texture as Texture2D;
		guiGameCenterPlayButton.texture = guiGameCenterPlayButtonHighlighted;
		
		yield return new WaitForSeconds(0.1f);
		
		guiGameCenterPlayButton.texture = tempTexture;				
	
		buttonPushProcessed = true;
		
		GameCenterMultiplayerBinding.sendDataReliably(true);
		GameCenterMultiplayerBinding.showMatchmakerWithMinMaxPlayers(2,2);
	}
	
	/// <summary>
	/// Shows the pressed texture and closes the input gate, then loads the scene for the current
	/// gameState on this device class. Callers must therefore set gameState before calling it.
	/// </summary>
	public virtual void  guiButtonPushed ( GUITexture theButton ,   Texture2D theHighlightTexture  ){
		buttonPushProcessed = false;
		
		tempTexture = theButton.texture as Texture2D;
		theButton.texture = theHighlightTexture;
		
		if(Application.platform == RuntimePlatform.Android){
			switch(gameState){
				case State.maingMenu:
					Application.LoadLevel("Menu_Android_Main");
					break;
				
				// Entering a Players scene allows landscape rotation for the keyboard and clears
				// all colour flags and names, so each selection starts empty.
				case 1:
					iPhoneKeyboard.autorotateToLandscapeLeft = true;
					iPhoneKeyboard.autorotateToLandscapeRight = true;
					
					resetOnFlags();
					
					Application.LoadLevel("Menu_Android_Players");
					break;
				case 2:
					iPhoneKeyboard.autorotateToLandscapeLeft = true;
					iPhoneKeyboard.autorotateToLandscapeRight = true;
					
					resetOnFlags();
					
					Application.LoadLevel("Menu_Android_Players");
					break;

				case 7:
					Application.LoadLevel("Menu_Android_Level");
					break;
					
				case 8:
					Application.LoadLevel("Menu_Android_Difficulty");
					break;
			}
		}else if(iPhoneSettings.model == "iPad" || screenWidth == 1024){
			switch (gameState) {
				case State.maingMenu:
					Application.LoadLevel("Menu_iPad_Main");
					break;
				
				case 1:
					iPhoneKeyboard.autorotateToLandscapeLeft = true;
					iPhoneKeyboard.autorotateToLandscapeRight = true;
					
					resetOnFlags();
					
					Application.LoadLevel("Menu_iPad_Players");
					break;
				case 2:
					iPhoneKeyboard.autorotateToLandscapeLeft = true;
					iPhoneKeyboard.autorotateToLandscapeRight = true;
					
					resetOnFlags();
					
					Application.LoadLevel("Menu_iPad_Players");
					break;
				
				// On iPad, the network and Game Center states share one scene.
				case 3:
				case 10:
					Application.LoadLevel("Menu_iPad_Network");
					break;

				case 7:
					Application.LoadLevel("Menu_iPad_Level");
					break;
					
				case 8:
					Application.LoadLevel("Menu_iPad_Difficulty");
					break;
			}
		}else if(screenWidth == 960){
			switch(gameState){
				case State.maingMenu:
					Application.LoadLevel("Menu_iPhone4_Main");
					break;

				case 1:
					iPhoneKeyboard.autorotateToLandscapeLeft = true;
					iPhoneKeyboard.autorotateToLandscapeRight = true;
					
					resetOnFlags();
					
					Application.LoadLevel("Menu_iPhone4_Players");
					break;
				case 2:
					resetOnFlags();
					
					iPhoneKeyboard.autorotateToLandscapeLeft = true;
					iPhoneKeyboard.autorotateToLandscapeRight = true;
					
					Application.LoadLevel("Menu_iPhone4_Players");
					break;

				case 3:
					Application.LoadLevel("Menu_iPhone4_Network");
					break;

				case 10:
					Application.LoadLevel("Menu_iPhone4_GameCenter");
					break;

				case 7:
					Application.LoadLevel("Menu_iPhone4_Level");
					break;
					
				case 8:
					Application.LoadLevel("Menu_iPhone4_Difficulty");
					break;
			}
		}else{
			Debug.Log("   Load next menu");
			switch(gameState){
				case State.maingMenu:
					Application.LoadLevel("Menu_iPhone_Main");
					break;

				case 1:
					iPhoneKeyboard.autorotateToLandscapeLeft = true;
					iPhoneKeyboard.autorotateToLandscapeRight = true;
					
					
					resetOnFlags();
					
					Application.LoadLevel("Menu_iPhone_Players");
					break;
				
				case 2:
					iPhoneKeyboard.autorotateToLandscapeLeft = true;
					iPhoneKeyboard.autorotateToLandscapeRight = true;
					
					resetOnFlags();
					
					Application.LoadLevel("Menu_iPhone_Players");
					break;
				
				case 3:
					Application.LoadLevel("Menu_iPhone_Network");
					break;

				case 10:
					Application.LoadLevel("Menu_iPhone_GameCenter");
					break;

				case 7:
					Application.LoadLevel("Menu_iPhone_Level");
					break;
					
				case 8:
					Application.LoadLevel("Menu_iPhone_Difficulty");
					break;
			}
	    }
	}
	
	/// <summary>
	/// Turns all four colours off and empties the full and short names. SetupSinglePlayer later
	/// restores the colour word for the computer's colour, and for the human's colour if no name
	/// was typed.
	/// </summary>
	public virtual void  resetOnFlags (){
		blueOn = false;
		yellowOn = false;
		blackOn = false;
		redOn = false;
		
		blueName = string.Empty;
		yellowName = string.Empty;
		blackName = string.Empty;
		redName = string.Empty;
		blueNameShort = string.Empty;
		yellowNameShort = string.Empty;
		blackNameShort = string.Empty;
		redNameShort = string.Empty;
	}
	
	/// <summary>
	/// Shows the tutorial button pressed and loads the tutorial scene for the device class. Off
	/// Android, it also records the view and, when Game Center is available, reports an
	/// achievement.
	/// </summary>
	public virtual void  loadTutorialLevel (){
		guiViewTutorial.texture = guiViewTutorialHighlighted;
		
		if(Application.platform == RuntimePlatform.Android){
			Application.LoadLevel("Menu_Android_Tutorial");
		}else{	
			GameCenterBinding.LogToFlurry("View Tutorial");
	        if(GameCenterBinding.isGameCenterAvailable()){
	        	GameCenterBinding.reportAchievement("30",100);
			}
			
			if(iPhoneSettings.model == "iPad" || screenWidth == 1024){
				Application.LoadLevel("Menu_iPad_Tutorial");
			}else if(screenWidth == 960){
				Application.LoadLevel("Menu_iPhone4_Tutorial");
			}else{
				Application.LoadLevel("Menu_iPhone_Tutorial");
			}
		}
	}
	
	/// <summary>
	/// Shows the play button pressed and resets gameState to the main menu, so the next menu visit
	/// starts there. It then reopens input and loads gameplay with numberOpponents, which is 0.
	/// </summary>
	public virtual void  startGame (){
		Debug.Log("BEGIN: startGame");
		
		tempTexture = guiPlayButton.texture as Texture2D;
		guiPlayButton.texture = guiPlayButtonHighlighted;
		
		gameState = State.maingMenu;
		buttonPushProcessed = true;
		
		numberOpponents = 0;
		
		loadGamePlay(numberOpponents);
	}
	
	/// <summary>
	/// Stores the player count for GamePlay and stops and destroys the GameMusic instance if there
	/// is one. For single player only, it sets up the computer opponent. It then loads the Loading
	/// scene, which goes on to Loading.loadingLevel.
	/// </summary>
	public virtual void  loadGamePlay ( int numPlayers  ){
		GamePlay.numPlayers = numPlayers;
		
		Debug.Log("About to destroy objects");
		
		GameMusic gameMusic = GameMusic.GetInstance();
		
		if(gameMusic){
			Debug.Log("Stop the music please");
			
			gameMusic.TurnOffTheMusic();	
			
			Destroy(gameMusic);
		}
	
		if(GamePlay.theGameType == GamePlay.gmNormal) SetupSinglePlayer();
		
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Picks the computer's colour at random from the colours other than the human's, turns it on
	/// and gives it its colour word as a name.
	/// </summary>
	public virtual void  SetupSinglePlayer (){
		Debug.Log("BEGIN: SetupSinglePlayer");
		
		GamePlay.playerIndex = selectedPlayerIndex;
		
		int minimum = 0;
		int maximum = 4;
		// Random.Range with ints excludes the maximum, so the roll is 0 to 3 (blue, red, black,
		// yellow). A roll equal to the human's index runs the whole method again. Example: with
		// the human on red (1), a roll of 1 retries, while a roll of 3 makes yellow the computer.
		int randomChosenOpponent = UnityEngine.Random.Range(minimum, maximum);
		if ( randomChosenOpponent == selectedPlayerIndex ) {
			SetupSinglePlayer();
			return;
		}
		
		if ( randomChosenOpponent == 0 ) {
			blueOn = true;
			blueName = "Blue";
		}
		if ( randomChosenOpponent == 1 ) {
			redOn = true;
			redName = "Red";
		}
		if ( randomChosenOpponent == 2 ) {
			blackOn = true;
			blackName = "Black";
		}
		if ( randomChosenOpponent == 3 ) {
			yellowOn = true;
			yellowName = "Yellow";
		}
		
		// The human's name is still empty after resetOnFlags if no name was typed; in that case it
		// falls back to the colour word.
		if(selectedPlayerIndex == 0  && blueName == string.Empty){ //blue
			blueName = "Blue";
		}
		if(selectedPlayerIndex == 1  && redName == string.Empty){ //red
			redName = "Red";
		}
		if(selectedPlayerIndex == 2  && blackName == string.Empty){ //black
			blackName = "Black";
		}
		if(selectedPlayerIndex == 3  && yellowName == string.Empty ){ //yellow
			yellowName = "Yellow";
		}
	
		Debug.Log("PlayerIndex: " + selectedPlayerIndex + " :: computer"+randomChosenOpponent);
		
		GamePlay.computerIndex = randomChosenOpponent;
	}
	
	/// <summary>
	/// A Bluetooth connection leads straight into a networked session.
	/// </summary>
	public virtual void OnBluetoothConnected (){
		StartNewSession();
	}
	
	/// <summary>
	/// Decides turn order when on Android or when Game Center is available, then marks the game as
	/// networked. It fixes the level to GamePlay_Backyard and loads gameplay for one opponent.
	/// </summary>
	public virtual void StartNewSession (){
		
		if ( Application.platform == RuntimePlatform.Android || GameCenterBinding.isGameCenterAvailable() ) {
		    setTurn();
		}
		
		GamePlay.theGameType = GamePlay.gmNetworkNormal;
		
		Debug.Log("StartNewSession Called");
		
		Loading.loadingLevel = "GamePlay_Backyard";
		loadGamePlay(1);
	}
	
	public virtual IEnumerator OnBluetoothPickerCancel (){
		yield return new WaitForSeconds(1);
	}
	
	public virtual void OnBluetoothDisconnected (){
		return;
	}
	
	/// <summary>
	/// Orders the two players by the digits in their Game Center IDs and assigns colours: the
	/// player who moves first is blue and the other is red.
	/// </summary>
	public virtual void setTurn (){
		
		string myPlayerId = GameCenterBinding.playerID();
		
		otherPlayerId = GameCenterMultiplayerBinding.getTheirPlayerID();
		
		
		Debug.Log("myId: " + myPlayerId + " :: theirID " + otherPlayerId);
		
		string dataNumericalOnly = string.Empty;
		// Keeps only the digit characters, so "ab12c3" becomes "123". With no digits the string
		// stays empty, BigInteger.TryParse fails, and the value is 0.
		foreach ( char current in myPlayerId ) {
			if ( current >= "0"[0] && current <= "9"[0] ) {
				dataNumericalOnly += current;
			}
		}
		// BigInteger can hold digit strings longer than a long would allow.
		System.Numerics.BigInteger myIdConverted;
		System.Numerics.BigInteger.TryParse(dataNumericalOnly, out myIdConverted);
		
		Debug.Log("mine converted: " + myIdConverted);
	
		string dataNumericalOnly2 = string.Empty;
		foreach ( char current2 in otherPlayerId ) {
			if ( current2 >= "0"[0] && current2 <= "9"[0] ) {
				dataNumericalOnly2 += current2;
			}
		}
		System.Numerics.BigInteger theirIdConverted;
		System.Numerics.BigInteger.TryParse(dataNumericalOnly2, out theirIdConverted);
		
		Debug.Log("theirs converted: " + theirIdConverted);
		
	  	if ( ( myIdConverted > theirIdConverted ) && (theirIdConverted != 0) ) {
		    GamePlay.myTurn = true;
		    blueName = GameCenterBinding.playerAlias();
  			redName =  GameCenterManager.aliasOfPlayerID(otherPlayerId);
		
	  	}else{
	  		GamePlay.myTurn = false;
	  		blueName = GameCenterManager.aliasOfPlayerID(otherPlayerId);
		    redName = GameCenterBinding.playerAlias();
	  	}
	  	
	  	// The same 7-character cut as for typed names is applied to both aliases.
	  	if(blueName.Length >= 8){
			blueNameShort = blueName.Substring(0,7);
		}else{
			blueNameShort = blueName;
		}
		if(redName.Length >= 8){
			redNameShort = redName.Substring(0,7);
		}else{
			redNameShort = redName;
		}
	}
	
	/// <summary>
	/// Follows the device between the two landscape orientations; portrait or face-up readings
	/// leave the screen as it is. Comparing with the current setting first avoids setting it again
	/// on every physics step.
	/// </summary>
	public virtual void FixedUpdate(){
		if(Input.deviceOrientation == DeviceOrientation.LandscapeRight && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeRight){
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeRight;
		}else if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeLeft){
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
		}
	}
	
	/// <summary>
	/// GameCenter Events
	/// </summary>
	public virtual void matchmakerCancelled (){
		Debug.Log("matchmakerCancelled finished");  
	}
	
	/// <summary>
	/// Marks the game as networked and, once a Start has run, sets gameState to 11. The current
	/// scene's Update then starts the session.
	/// </summary>
	public virtual void matchmakerFoundMatch (){
		Debug.Log("matchmakerFoundMatch finished");  
		
		GamePlay.theGameType = GamePlay.gmNetworkNormal;
		
		if(oneSession){
			gameState = 11;
		}
	}
	
	/// <summary>
	/// As soon as a player connects, turn order and names are assigned.
	/// </summary>
	public virtual void playerConnected (){
		Debug.Log("playerConnected finished");  
		setTurn();
	}
	
	public virtual void playerDisconnected (){
		Debug.Log("playerDisconnected finished");  
	}
	
	public virtual void playerConnectionFailed (){
		Debug.Log("playerConnectionFailed finished"); 
	}
	
	public virtual void findMatchFailed (){
		Debug.Log("findMatchFailed finished");  
	}
	
	public virtual void findMatchFinished (){
		Debug.Log("findMatchFinished finished");  
	}
	
	public virtual void retrieveMatchesBestScoresFailed (){
		Debug.Log("retrieveMatchesBestScoresFailed finished"); 
	}
	
	public virtual void retrieveMathesBestScoresFinished (){
		Debug.Log("retrieveMathesBestScoresFinished finished"); 
	}
	
	/// <summary>
	/// Hides the network button, so network play can't be chosen without a signed-in player.
	/// </summary>
	public virtual void playerFailedToAuthenticate (){
		Debug.Log("BEGIN: playerFailedToAuthenticate");
		
		if(guiNetworkButton){
			guiNetworkButton.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// Shows the network button again and requests the friends list.
	/// </summary>
	public virtual void playerAuthenticated (){
		Debug.Log("BEGIN: playerAuthenticated");
		
		if(guiNetworkButton){
			guiNetworkButton.gameObject.active = true;
		}
		
		// get friends
		GameCenterBinding.retrieveFriends();
	}

	public virtual void playerAliasLoaded ( string playerAlias  ){
		Debug.Log (("BEGIN: playerAliasLoaded: ") + (playerAlias));
		
  		if ( GamePlay.myTurn ) {
    		redName = playerAlias;
  		}else{
    		blueName = playerAlias;
  		}
	}
}
