/*
 * Runs the in-game heads-up display for the croquet match and moves play between turns through one
 * static integer, gameState, which every other method reads or writes. OnGUI acts on the current
 * state each GUI pass (opening the roquet menu, advancing the turn once the balls stop, starting
 * the poison and wicket message coroutines), and Update turns screen touches into calls to the
 * buttonPushed coroutine. buttonPushed flashes a button's highlight texture, then applies its
 * effect: pausing, resuming, taking or declining a roquet, showing the next turn board, or leaving
 * for the menu. Roquet and menu choices are also relayed to Game Center peers in network games.
 * The ball icons, name labels and turn underline are laid out from the colours enabled in
 * MainMenu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GamePlayGUI : MonoBehaviour
{
	// Game States
	public static int gameState = 0;
	const int gmStateStarted = 0; // turn in play
	const int gmStateShotTaken = 1; // shot taken, waiting for the balls to stop
	const int gmStateCroquet = 2; // Roquet taken
	const int gmStateRoquetMenu = 8; // roquet mennu up
	const int gmStateOver = 5; // Victory Menu Visible
	const int gmStatePaused = 6; // Pause display
	const int gmStatePlayerPoisoned = 3; // person who got put into poison
	const int gmStatePlayerKilledPoison = 4;
	const int gmStateTurnBoard = 7; // showing whose turn is next
	const int gmStateNetworkWait = 9; // waiting for the network to proceed
	const int gmStatePoisonThroughWicket = 10;
	
	public static bool showLine = false;
	
	/// <summary>
	/// Cached once in Awake from GamePlay.gmPlayScript, so GamePlay must have set that static
	/// before this Awake runs.
	/// </summary>
	private GamePlay gamePlayScript;
	/// <summary>
	/// Holds a button's normal texture while its highlighted texture is shown, so buttonPushed can
	/// restore it after buttonHighlightLength.
	/// </summary>
	private Texture2D tempTexture;
	
	public GameObject hudHeader;
	public GameObject hudTurn;
	public GameObject hudPaused;
	public GameObject hudRoquet;
	public GameObject hudVictory;
	public GameObject hudCompass;
	
	public GUIText player1Label;
	public GUIText player2Label;
	public GUIText player3Label;
	public GUIText player4Label;
	
	public GUITexture yellowBall;
	public GUITexture redBall;
	public GUITexture blueBall;
	public GUITexture blackBall;
	
	public GUITexture playerUnderline;

	public GUITexture pauseButton;
	
	public GUIText messageLabel;
	public GUITexture menuButton;
	public GUITexture resumeButton;

	public GUIText victoryLabel;
	public GUITexture victoryMenuButton;

	public GUITexture roquetYesButton;
	public GUITexture roquetNoButton;

	public GUITexture behindWicketMessage;
	public GUITexture poisonMessage;

	// Highlight Button
	private bool buttonPushProcessed = true;
	/// <summary>
	/// Seconds a pushed button shows its highlighted texture. buttonPushProcessed is false for that
	/// time, so Update ignores all touches until the push finishes.
	/// </summary>
	private float buttonHighlightLength = 0.2f;

	public Texture2D pauseButtonHighlighted;
	public Texture2D roquetYesButtonHighlighted;
	public Texture2D roquetNoButtonHighlighted;
	public Texture2D menuButtonHighlighted;
	public Texture2D resumeButtonHighlighted;
	public Texture2D victoryMenuButtonHighlighted;
	
	/// <summary>
	/// When true, the turn board keeps playerTurnIndex as the next player instead of adding one;
	/// dispPoisonThroughWicket sets it.
	/// </summary>
	public static bool poisonWicket = false;
	public static bool isPaused = false;
	
	public GUITexture otherPlayersTurn;
	
	/// <summary>
	/// Screen x positions of the four ball icons as first laid out (blue, red, black, yellow).
	/// adjustBallLayout and moveUnderline position icons and the underline from these.
	/// </summary>
	private float slot1;
	private float slot2;
	private float slot3;
	private float slot4;
	/// <summary>
	/// Static so the Game Center handlers in Start are added once per run, even when this component
	/// is created again on later level loads.
	/// </summary>
	public static bool alreadyAdded = false;
	
	/// <summary>
	/// Index of the player shown on the turn board. It is also where the underline is placed
	/// afterwards.
	/// </summary>
	int nextTurnInd;
	/// <summary>
	/// The state to return to on resume. It is saved only when pausing from an unpaused state, so
	/// pressing pause twice does not overwrite it with gmStatePaused.
	/// </summary>
	private int stateBeforePause;
	private bool okToProceed;
	public static bool takeRoquet = false;
	
	
	/// <summary>
	/// Resets the shared statics for a new game. It also locks orientation and records the icon
	/// layout before the HUD is shown.
	/// </summary>
	public virtual void  Awake ()
	{
		print ("BEGIN: Awake inside gameplayGUI");
	
		gamePlayScript = GamePlay.gmPlayScript;
		gameState = gmStateStarted;
		messageLabel.text = string.Empty;
		buttonPushProcessed = true;
		takeRoquet = false;
		
		// Autorotation is turned off here because FixedUpdate switches between the two landscape
		// orientations itself.
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		
		// Must run before any icon is moved. A second call after adjustBallLayout would record
		// icons parked at x = 2 as slots.
		SetSlotLocations();

		useGUILayout = false;
		hudHeader.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Captures the starting x of each icon as slot1 to slot4, then re-lays them out for the
	/// enabled colours.
	/// </summary>
	public virtual void  SetSlotLocations ()
	{
		slot1 = blueBall.transform.position.x;
		slot2 = redBall.transform.position.x;
		slot3 = blackBall.transform.position.x;
		slot4 = yellowBall.transform.position.x;
		adjustBallLayout();
	}
	
	
	
	/// <summary>
	/// Unity can call OnGUI several times per frame. Each branch that starts a coroutine therefore
	/// changes gameState before its first yield, so the coroutine starts only once.
	/// </summary>
	public virtual void OnGUI()
	{
		useGUILayout = false;
		switch (gameState)
		{
		case gmStateStarted:
		{
			break;
		}
		case gmStateShotTaken:
		{
				dispNextTurn();
				break;
		}
		case gmStateCroquet:
			{
				// On this device's turn the roquet menu opens once the current ball stops. The
				// state change to gmStateRoquetMenu keeps it from opening again.
				if (GamePlay.myTurn)
				{
					if (!gamePlayScript.curBallScript.isMoving)
					{
						hudRoquet.SetActiveRecursively(true);
						gameState = gmStateRoquetMenu;
					} 
				} else if (GamePlay.theGameType == GamePlay.gmNormal)
				{
					// Off this device's turn in a normal game, the roquet is taken with no menu.
					// In a network game the peer's relayed button choice decides instead.
					takeRoquetShot();
				}
						
				break;
			}
		case gmStatePlayerPoisoned:
			{
				// Each coroutine sets gmStateTurnBoard (or decides the winner) before yielding,
				// which ends these repeated starts.
				StartCoroutine( dispPlayerPoisioned());
				break;
			}
		case gmStatePlayerKilledPoison:
			{
				StartCoroutine ( dispPoisonKilled());
				break;
			}
		case gmStatePoisonThroughWicket:
			{
				StartCoroutine ( dispPoisonThroughWicket());
				break;
			}
		case gmStateNetworkWait:
			{
				// The turn board is shown only after GamePlay reports networkProceed. The state is
				// set first so later OnGUI passes do not start turnOK again.
				if (gamePlayScript.networkProceed)
				{
					gameState = gmStateTurnBoard;
					StartCoroutine(buttonPushed("turnOK"));
				}
				break;
			}
		case gmStateOver:
			{
				break;
			}
		}
		Ball ball = null;
		// Each label shows wickets left, as 16 minus currentWicketIndex; for example, index 10
		// reads "Blue: 6". Slots beyond the number of balls keep their old text.
		if (Balls.allBalls.Length >= 1) {
			ball = Balls.allBalls[0];
			player1Label.text = getPlayerName(0, false) + ": " + (16-ball.currentWicketIndex); 
		}
		if (Balls.allBalls.Length >= 2) {
			ball = Balls.allBalls[1];
			player2Label.text = getPlayerName(1, false) + ": " + (16-ball.currentWicketIndex); 
		}
		if (Balls.allBalls.Length >= 3) {
			ball = Balls.allBalls[2];
			player3Label.text = getPlayerName(2, false)  + ": " + (16-ball.currentWicketIndex); 
		}
		if (Balls.allBalls.Length >= 4) {
			ball = Balls.allBalls[3];
			player4Label.text = getPlayerName(3, false)  + ": "  + (16-ball.currentWicketIndex); 
		}
		
		// In local games the pause button is hidden off this device's turn. The waiting sign is
		// hidden while the turn board is up, since the board names the player itself.
		if (GamePlay.myTurn == false)
		{
			if (GamePlay.theGameType != GamePlay.gmNetworkNormal)
			{
				pauseButton.gameObject.active = false;
			}
				
			if (gameState != gmStateTurnBoard)
			{
				otherPlayersTurn.gameObject.active = true;
			} else
			{
				otherPlayersTurn.gameObject.active = false;
			}
		} else
		{
			pauseButton.gameObject.active = true;
			otherPlayersTurn.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// Converts touch starts into button pushes. No touches are read while buttonPushProcessed is
	/// false.
	/// </summary>
	public virtual void  Update ()
	{
		
		if (!gamePlayScript.shootingMode && (GamePlay.theGameType != GamePlay.gmNetworkNormal))
		{
			pauseButton.gameObject.active = false;
		}
	
		// Every touch in the frame is checked, so two fingers can trigger two buttons in one
		// frame.
		if (Input.touchCount > 0 && buttonPushProcessed == true)
		{
			for (int i=0; i<Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				
				//Check the beginning of touch, this is when the finger first actually touches the screen. Internally, Unity uses this to fire events like OnMouseDown:
				if (touch.phase == TouchPhase.Began) {
					if ((GamePlay.theGameType == GamePlay.gmNetworkNormal) || 
						((GamePlay.theGameType != GamePlay.gmNetworkNormal) && gamePlayScript.shootingMode)) {
						
							// In network games pause is always available. In other games it is
							// available only while shootingMode is on. The continue stops the same
							// touch from also reaching the state buttons.
							if (pauseButton.HitTest(touch.position)){
								isPaused = true;
								StartCoroutine(buttonPushed("pause"));
								continue;
							}
					
					}
					switch (gameState)
					{
						case gmStatePaused: 
						{
							// isPaused is cleared as soon as the coroutine starts; gameState
							// changes only after the highlight delay.
							if ((resumeButton.HitTest(touch.position)) && (gameState == gmStatePaused))
							{
								StartCoroutine(buttonPushed("resume"));
								isPaused = false;
								
							} else if ((menuButton.HitTest(touch.position)) && (gameState == gmStatePaused))
							{
								StartCoroutine(buttonPushed("menu"));
							}
							break;
						}
						case gmStateStarted:
						{
							//	nothing so far..
							break;
						}
						case gmStateRoquetMenu:
						{
						
							// The two roquet buttons are tested separately, not as else-if.
							if (roquetYesButton.HitTest(touch.position))
							{
								StartCoroutine(buttonPushed("roquetYes"));
								isPaused = false;
								
							}
							
							if (roquetNoButton.HitTest(touch.position))
							{
								StartCoroutine(buttonPushed("roquetNo"));
								isPaused = false;
								
							}
							break;
						}
						case gmStateOver:
						{
							if (victoryMenuButton.HitTest(touch.position))
							{
								
								StartCoroutine(buttonPushed("victoryMenu"));
								
							} 
							break;
						}
						case gmStateShotTaken:
						{
							//nothing so far
							break;
						}
					}		
				}
			}
		} 
	}
	
	/// <summary>
	/// Moves the balls for the croquet shot and starts the turn with takeRoquet set. It reopens
	/// touch input directly because it is also reached without buttonPushed.
	/// </summary>
	public virtual void  takeRoquetShot ()
	{
		takeRoquet = true;
		gamePlayScript.shotTaken = false;
		gameState = gmStateStarted;
		gamePlayScript.moveBallsToCroquet();
		gamePlayScript.startNextTurn();
		hideAllHUDs();
		buttonPushProcessed = true;
		gameState = gmStateStarted;
		
	}
	
	/// <summary>
	/// Coroutine for every button push. Each branch shows the highlight texture for
	/// buttonHighlightLength, then acts. An unknown name only prints a message.
	/// </summary>
	public virtual IEnumerator buttonPushed(string whichButton)
	{
		print ("BUTTON PUSHED:" + whichButton);
		// Blocks touch input until the final line of this coroutine, or until takeRoquetShot or
		// the roquetNo branch reopens it.
		buttonPushProcessed = false;
		if (whichButton == "pause")
		{
				tempTexture = (Texture2D)pauseButton.texture;
				pauseButton.texture = pauseButtonHighlighted;
				yield return new WaitForSeconds(buttonHighlightLength);
				pauseButton.texture = tempTexture;
				// Sets the paused state and hides the turn, roquet and victory HUDs. Resume
				// restores what stateBeforePause needs.
				if (gameState != gmStatePaused)
				{
					stateBeforePause = gameState;
				}
				gameState = gmStatePaused;
				

				hudTurn.SetActiveRecursively(false);
				hudRoquet.SetActiveRecursively(false);
				hudVictory.SetActiveRecursively(false);
				hudPaused.SetActiveRecursively(true);
		} else if (whichButton == "roquetYes")
		{
			
			// Only the player whose turn it is relays the choice, so that peers run the same
			// branch through buttonPushed.
			if (GamePlay.theGameType == GamePlay.gmNetworkNormal && GamePlay.myTurn == true)
			{
				print ("Network: roquetYes Button");
				if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					if (GameCenterBinding.isGameCenterAvailable())
					{
							GameCenterMultiplayerBinding.sendMessageToAllPeers("GUI Scripts", "buttonPushed", "roquetYes");
					}
				}
			}
			tempTexture = (Texture2D)roquetYesButton.texture;
			roquetYesButton.texture = roquetYesButtonHighlighted;
			yield return new WaitForSeconds(buttonHighlightLength);
			roquetYesButton.texture = tempTexture;
			// setUpCroquet runs before takeRoquetShot, which moves the balls to croquet and starts
			// the turn.
			gameState = gmStateStarted;
			
			gamePlayScript.setUpCroquet();
			takeRoquetShot();
									
		} else if (whichButton == "roquetNo")
		{
			if (GamePlay.theGameType == GamePlay.gmNetworkNormal && GamePlay.myTurn == true)
			{
				print ("Network: roquetNo Button");
				if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					if (GameCenterBinding.isGameCenterAvailable())
					{
						GameCenterMultiplayerBinding.sendMessageToAllPeers("GUI Scripts", "buttonPushed", "roquetNo");
					}
				}
			}
			tempTexture = (Texture2D)roquetNoButton.texture;
			roquetNoButton.texture = roquetNoButtonHighlighted;
			yield return new WaitForSeconds(buttonHighlightLength);
			roquetNoButton.texture = tempTexture;
			
			// Declining clears takeRoquet and shotTaken, then starts the next turn with no croquet
			// shot.
			takeRoquet = false;
			
			gamePlayScript.shotTaken = false;
			
			gameState = gmStateStarted;
			
			gamePlayScript.startNextTurn();
			
			hideAllHUDs();
			buttonPushProcessed = true;
		} else if (whichButton == "menu")
		{
			if (GamePlay.theGameType == GamePlay.gmNetworkNormal && GamePlay.myTurn == true)
			{
				print ("Network: menu Button");
				if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					if (GameCenterBinding.isGameCenterAvailable())
					{
						GameCenterMultiplayerBinding.sendMessageToAllPeers("GUI Scripts", "buttonPushed", "menu");
					}
				}
			}
		
			tempTexture = (Texture2D)menuButton.texture;
			menuButton.texture = menuButtonHighlighted;
			yield return new WaitForSeconds(buttonHighlightLength);
			menuButton.texture = tempTexture;
			// Sets the static that tells the Loading scene to go to MainMenu, then loads the
			// Loading scene.
			Loading.loadingLevel = "MainMenu";
			Application.LoadLevel("Loading");
			
			hideAllHUDs();
			
		} else if (whichButton == "resume")
		{
			tempTexture = (Texture2D)resumeButton.texture;
			resumeButton.texture = resumeButtonHighlighted;
			yield return new WaitForSeconds(buttonHighlightLength);
			resumeButton.texture = tempTexture;
			// the roquet menu and the victory board that the pause hid come back with their state
			gameState = (stateBeforePause == gmStateRoquetMenu) ? gmStateCroquet : stateBeforePause;
			hideAllHUDs();
			if (gameState == gmStateOver)
			{
				hudVictory.SetActiveRecursively(true);
			}
			
		} else if (whichButton == "turnOK")
		{
			hideAllHUDs();
			
			gameState = gmStateTurnBoard;
			
			// Works out the next player. For example, with three balls and playerTurnIndex 2, the
			// index becomes 3 and wraps to 0. With poisonWicket set, it stays 2.
			if (poisonWicket == true)
			{
				nextTurnInd = gamePlayScript.playerTurnIndex;
			} else
			{
				nextTurnInd = gamePlayScript.playerTurnIndex + 1;
				
			}
			if (nextTurnInd >= Balls.allBalls.Length) 
			{
					nextTurnInd = 0;
			}
			messageLabel.text = getPlayerName(nextTurnInd, true) + "'s\nturn";
			otherPlayersTurn.gameObject.active = false;
			hudTurn.SetActiveRecursively(true);
			behindWicketMessage.gameObject.active = false;
			
			// The board stays up for 1.75 seconds. After that, shotTaken is cleared and GamePlay
			// starts the turn, and only then is the behind-wicket hint checked for the new ball.
			yield return new WaitForSeconds(1.75f);
			gamePlayScript.shotTaken = false;
			
			gameState = gmStateStarted;
			
			hideAllHUDs();
			gamePlayScript.startNextTurn();
			
			moveUnderline(nextTurnInd);
			
			displayBehindWicketMessage();
			
		} else if (whichButton == "victoryMenu") 
		{
			if (GamePlay.theGameType == GamePlay.gmNetworkNormal && GamePlay.myTurn == true)
			{
				print ("Network: victoryMenu Button");
				if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					if (GameCenterBinding.isGameCenterAvailable())
					{
						GameCenterMultiplayerBinding.sendMessageToAllPeers("GUI Scripts", "buttonPushed", "menu");
					}
				}
			}
			// Achievements and scores are sent only on iPhone with Game Center, and only from the
			// device whose turn it is.
			if (Application.platform == RuntimePlatform.IPhonePlayer) 
			{
				if (GameCenterBinding.isGameCenterAvailable()) 
				{
					if (GamePlay.myTurn == true) 
					{
						checkForAchievements();
					}
					if (GamePlay.myTurn == true && GamePlay.theGameType != 1)
					{
						processGameWon();
					}
				}
			}

			tempTexture = (Texture2D)victoryMenuButton.texture;
			victoryMenuButton.texture = victoryMenuButtonHighlighted;
			yield return new WaitForSeconds(buttonHighlightLength);
			victoryMenuButton.texture = tempTexture;
			Loading.loadingLevel = "MainMenu";
			Application.LoadLevel("Loading");
			
			hideAllHUDs();
		} else
		{
			print ("Fell into Default of buttonPushed. This shouldn't have happened");
		}
		
		buttonPushProcessed = true;
		
	}
	
	
	/// <summary>
	/// Shows the behind-wicket hint for this device's current ball, but not at wicket index 7 or at
	/// 15 and above. For indices under 7, the hint shows when the target's z is less than the
	/// ball's z; for 8 to 14, when it is greater. For example, index 3 with target z 5 and ball z 8
	/// shows it.
	/// </summary>
	public virtual void displayBehindWicketMessage()
	{
		behindWicketMessage.gameObject.active = false;
		if ((GamePlay.myTurn == true) && (gamePlayScript.curBallScript.currentWicketIndex != 7) && (gamePlayScript.curBallScript.currentWicketIndex < 15))
		{
			if (gamePlayScript.curBallScript.currentWicketIndex >= 8)
			{
				if (gamePlayScript.currentTarget.transform.position.z > gamePlayScript.currentBall.transform.position.z)
				{
					behindWicketMessage.gameObject.active = true;
				}
			} else
			{
				if (gamePlayScript.currentTarget.transform.position.z < gamePlayScript.currentBall.transform.position.z)
				{
					behindWicketMessage.gameObject.active = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Reports achievement "1", then cumulative difficulty achievements: hard (2) reports "10",
	/// "11" and "12". It also reports the stroke-count achievements and the perfect-game
	/// achievement.
	/// </summary>
	public virtual void checkForAchievements()
	{
		print ("Setting achievement");
		
		GameCenterBinding.reportAchievement("1", 100f);
		
		switch (MainMenu.difficulty)
		{
			case 0: //easy
			{
					GameCenterBinding.reportAchievement("10", 100f);
					break;
			}
			case 1: //mediun
			{
					GameCenterBinding.reportAchievement("10", 100f);
					GameCenterBinding.reportAchievement("11", 100f);
					break;
			}
			case 2: //hard
			{
					GameCenterBinding.reportAchievement("10", 100f);
					GameCenterBinding.reportAchievement("11", 100f);
					GameCenterBinding.reportAchievement("12", 100f);
					break;
			}
		}
		
		// Thresholds add up. With 25 hits, "20", "21" and "22" are reported, but not "23".
		if (gamePlayScript.curBallScript.numberOfHits < 50)
		{
			GameCenterBinding.reportAchievement("20", 100f);
		}
		if (gamePlayScript.curBallScript.numberOfHits < 40)
		{
			GameCenterBinding.reportAchievement("21", 100f);
		}
		if (gamePlayScript.curBallScript.numberOfHits < 30)
		{
			GameCenterBinding.reportAchievement("22", 100f);
		}
		if (gamePlayScript.curBallScript.numberOfHits < 20)
		{
			GameCenterBinding.reportAchievement("23", 100f);
		}
		
		if (gamePlayScript.perfectGame)
		{
			GameCenterBinding.reportAchievement("24", 100f);
		}
		
	}
	
	/// <summary>
	/// Adds one to the stored win count for the mode and difficulty and reports the new total to
	/// the matching leaderboard. PlayerPrefs.GetInt returns 0 for a missing key, so the first win
	/// reports 1.
	/// </summary>
	public virtual void processGameWon()
	{
		print ("Sending score");
		//submit the score to the leaderboard
		int wins = 0;
		if (GamePlay.theGameType == GamePlay.gmNormal)
		{
			switch (MainMenu.difficulty)
			{
				case 0: //easy
				{
						wins = PlayerPrefs.GetInt("gamesWon-easy");
						wins++;
						GameCenterBinding.reportScore(wins, "1");
						PlayerPrefs.SetInt("gamesWon-easy", wins);
						break;
				}
				case 1: //mediun
				{
						wins = PlayerPrefs.GetInt("gamesWon-medium");
						wins++;
						GameCenterBinding.reportScore(wins, "2");
						PlayerPrefs.SetInt("gamesWon-medium", wins);
						break;
				}
				case 2: //hard
				{
						wins = PlayerPrefs.GetInt("gamesWon-hard");
						wins++;
						GameCenterBinding.reportScore(wins, "3");
						PlayerPrefs.SetInt("gamesWon-hard", wins);
						break;
				}
			}
		} else if (GamePlay.theGameType == GamePlay.gmNetworkNormal)
		{
						wins = PlayerPrefs.GetInt("gamesWon-network");
						wins++;
						GameCenterBinding.reportScore(wins, "4");
						PlayerPrefs.SetInt("gamesWon-network", wins);
		}
	}
	
	/// <summary>
	/// Hides every HUD group and the behind-wicket hint. It is called before any board is shown
	/// again.
	/// </summary>
	public virtual void hideAllHUDs()
	{
		hudTurn.SetActiveRecursively(false);
		hudPaused.SetActiveRecursively(false);
		hudRoquet.SetActiveRecursively(false);
		hudVictory.SetActiveRecursively(false);
		
		behindWicketMessage.gameObject.active = false;
	}
	
	
	/// <summary>
	/// Called every OnGUI pass while a shot is running. It does nothing until the current ball has
	/// stopped and shotTaken is set, then picks victory, a bonus stroke, or the turn board.
	/// </summary>
	public virtual void dispNextTurn()
	{
		// Testing curBallScript on its own uses Unity's object-to-bool check, so a missing or
		// destroyed ball skips the whole check.
		if (gamePlayScript.curBallScript && gamePlayScript.curBallScript.isMoving == false && gamePlayScript.shotTaken)
		{
			okToProceed = true;
			if (gamePlayScript.currentBall.currentWicketIndex >= 16)
			{
				displayVictoryMenu();
				okToProceed = false;
			} else if (gamePlayScript.lastBallHit)
			{
				// A struck ball still moving faster than 0.3 holds the turn. The next OnGUI pass
				// checks again.
				if (gamePlayScript.lastBallHit.rigidbody.velocity.magnitude <= 0.3f)
				{
					// ok to proceed.
				} else
				{
					okToProceed = false;
				}
				
			}
			if (okToProceed == true)
			{
				if (Balls.allBalls.Length > 1)
				{
					// With bonus strokes left, the same player shoots again: shotTaken is cleared
					// and the turn restarts with no turn board.
					if (gamePlayScript.bonusStrokes > 0)
					{
						gamePlayScript.shotTaken = false;
						print ("player has bonusShot. Don't show next button");
						gameState = gmStateStarted;
					
						pauseButton.gameObject.active = true; 
						otherPlayersTurn.gameObject.active = false; 
						gamePlayScript.startNextTurn();
						displayBehindWicketMessage();
					} else
					{
						StartCoroutine(buttonPushed("turnOK"));
					}
				}else
				{
					// Only one ball is left, so the state becomes gmStateOver directly; this
					// branch does not show the victory HUD.
					gameState = gmStateOver;
				}
				
			}
		}
		
	}
	
	
	/// <summary>
	/// The current player, playerTurnIndex, is the one named as winner. gmStateOver makes Update
	/// listen only to the victory menu button.
	/// </summary>
	public virtual void displayVictoryMenu()
	{
		gameState = gmStateOver;
		
		victoryLabel.text = getPlayerName(gamePlayScript.playerTurnIndex, true) + "\nwins";
		hudVictory.SetActiveRecursively(true);
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GameCenterBinding.LogToFlurry("Finished Game");
		}
	}
	
	/// <summary>
	/// Shows "Poisoned player." for 1.75 seconds. If only one ball remains, the victory menu
	/// appears instead.
	/// </summary>
	public virtual IEnumerator dispPlayerPoisioned()
	{
		gameState = gmStateTurnBoard;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (GameCenterBinding.isGameCenterAvailable() && GamePlay.myTurn)
			{
				GameCenterBinding.reportAchievement("31", 100f);
			}
		}
		// Earlier in this coroutine, gameState was set to the turn board, so OnGUI will not start
		// this coroutine again while it waits.
		if (Balls.allBalls.Length == 1) 
		{
			displayVictoryMenu();
			yield break;
		}
		
		// The icons and underline are re-laid out from the MainMenu colour flags before the
		// message shows.
		adjustBallLayout();
		moveUnderline(gamePlayScript.playerTurnIndex);
		
		hudTurn.SetActiveRecursively(true);
		messageLabel.text = "Poisoned player.";
		
		yield return new WaitForSeconds(1.75f);
		
		hideAllHUDs();
		gamePlayScript.shotTaken = false;
		
		gamePlayScript.shootingMode = true;
		gameState = gmStateStarted;
	}
	
	/// <summary>
	/// Shows the killed-poison message and re-lays out the icons. When the last ball remains, the
	/// victory menu is shown instead. Afterwards shooting is turned back on.
	/// </summary>
	public virtual IEnumerator dispPoisonKilled()
	{
		gameState = gmStateTurnBoard;
		if (Balls.allBalls.Length == 1) 
		{
			displayVictoryMenu();
			yield break;
		}
		
		adjustBallLayout();
		moveUnderline(gamePlayScript.playerTurnIndex);
		hudTurn.SetActiveRecursively(true);
		messageLabel.text = "Killed Poisoned \n ball.";
	
		yield return new WaitForSeconds(1.75f);
		
		hideAllHUDs();
		gamePlayScript.shotTaken = false;
		
		gamePlayScript.shootingMode = true;
		gameState = gmStateStarted;
	}
	
	/// <summary>
	/// Shows "Passed Through Wicket" for 3 seconds in both cases. With one ball left, that ball's
	/// player wins. Otherwise the turn board runs without advancing the player index.
	/// </summary>
	public virtual IEnumerator dispPoisonThroughWicket()
	{
		if (Balls.allBalls.Length == 1)
		{
			gameState = gmStateTurnBoard;
			hudTurn.SetActiveRecursively(true);
			messageLabel.text = "Passed Through \n Wicket";
		
			yield return new WaitForSeconds(3);
			
			hideAllHUDs();
			// With one ball left, index 0 is the only valid slot, so displayVictoryMenu names that
			// ball's player.
			gamePlayScript.playerTurnIndex = 0;
			displayVictoryMenu();
		} else
		{
			gameState = gmStateTurnBoard;
			adjustBallLayout();
			hudTurn.SetActiveRecursively(true);
			messageLabel.text = "Passed Through \n Wicket";
			
			yield return new WaitForSeconds(3);
			
			hideAllHUDs();
			poisonWicket = true;
			StartCoroutine(buttonPushed("turnOK"));
		}
		
	}
	
	
	/// <summary>
	/// Leaves the game for MainMenu through the Loading scene, the same way the menu buttons do.
	/// </summary>
	public virtual void dispVictory()
	{
		Loading.loadingLevel = "MainMenu";
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Maps a HUD slot to a colour through getStandardFromSlot, then returns the full or short name
	/// set in MainMenu. An empty name falls back to the colour name; a slot with no colour gives
	/// "???".
	/// </summary>
	public virtual string getPlayerName(int slot, bool full)
	{
		string name = "???";
		int aStandard = getStandardFromSlot(slot);
		switch (aStandard)
		{
			case 0:
			{
				if (full)
					name = MainMenu.blueName;
				else 
					name = MainMenu.blueNameShort;
				if (name.Length < 1) name = "Blue";
				break;
			}
			case 1:
			{
				if (full)
					name = MainMenu.redName;
				else
					name = MainMenu.redNameShort;
				if (name.Length < 1) name = "Red";
				break;
			}
			case 2:
			{
				if (full)
					name = MainMenu.blackName;
				else
					name = MainMenu.blackNameShort;
				if (name.Length < 1) name = "Black";
				break;
			}
			case 3:
			{
				if (full)
					name = MainMenu.yellowName;
				else
					name = MainMenu.yellowNameShort;
	
				if (name.Length < 1) name = "Yellow";
				break;
			}
		}
	
		return name;
	}
	
	/// <summary>
	/// Returns the colour index (0 blue, 1 red, 2 black, 3 yellow) shown in a HUD slot, based on
	/// which colours are on. It returns -2 when no case matches.
	/// </summary>
	public virtual int getStandardFromSlot(int slot)
	{
		int standard = -2;
		switch (slot)
		{
			case 0: 
			{
				if (MainMenu.blueOn) 
					standard = 0;
				else if (MainMenu.redOn) 
					standard = 1;
				else if (MainMenu.blackOn) 
					standard = 2;
				else if (MainMenu.yellowOn) 
					standard = 3;
				break;
			}
			case 1:
			{
				// For example, with blue off and red, black and yellow on, slot 0 is red (1), slot
				// 1 is black (2) and slot 2 is yellow (3).
				if ((MainMenu.blueOn == true) && (MainMenu.redOn == true)) 
					standard = 1;
				else if ( (((MainMenu.redOn == false) && (MainMenu.blueOn == true)) ||
					      (((MainMenu.redOn == true) && (MainMenu.blueOn == false)))) &&
				    			(MainMenu.blackOn == true))
					standard = 2;
				else if (MainMenu.yellowOn == true) 
					standard = 3;
				break;
			}
			case 2:
			{
				if ((MainMenu.blueOn == true) && (MainMenu.redOn == true) && (MainMenu.blackOn == true)) 
					standard = 2;
				else if (MainMenu.yellowOn == true) 
					standard = 3;
				break;
			}
			case 3: 
			{
				if (MainMenu.yellowOn) 
					standard = 3;
				break;
			}
		}
		return standard;
	}
	
	/// <summary>
	/// Parks each disabled colour's icon at x = 2 and hides unused labels the same way. The
	/// remaining icons then move left into slot positions. With only blue off, red goes to slot1,
	/// black to slot2 and yellow to slot3.
	/// </summary>
	public virtual void adjustBallLayout()
	{
		int offset = 0;
		// offset counts disabled colours. GUITexture and GUIText positions are in viewport units,
		// so x = 2 is off screen.
		if (MainMenu.yellowOn == false)
		{
			offset++;
			Vector3 temp = yellowBall.transform.position;
			temp.x = 2;
			yellowBall.transform.position = temp;
		}
		if (MainMenu.redOn == false)
		{
			offset++;
			Vector3 temp = redBall.transform.position;
			temp.x = 2;
			redBall.transform.position = temp;
		}
		if (MainMenu.blueOn == false)
		{
			offset++;
			Vector3 temp = blueBall.transform.position;
			temp.x = 2;
			blueBall.transform.position = temp;
		}
		if (MainMenu.blackOn == false)
		{
			offset++;
			Vector3 temp = blackBall.transform.position;
			temp.x = 2;
			blackBall.transform.position = temp;
		}
		
		// One disabled colour hides the fourth label; two or more also hide the third.
		if (offset > 1)
		{
			Vector3 temp = player3Label.transform.position;
			temp.x = 2;
			player3Label.transform.position = temp;
			
			Vector3 temp2 = player4Label.transform.position;
			temp2.x = 2;
			player4Label.transform.position = temp2;
		} else if (offset > 0)
		{
			Vector3 temp2 = player4Label.transform.position;
			temp2.x = 2;
			player4Label.transform.position = temp2;
		}
		
			// Red moves to the first slot only when blue is off. Black moves to slot1 if blue and
			// red are both off, or to slot2 if exactly one of them is off.
			if ((MainMenu.blueOn == false) && (MainMenu.redOn == true))
			{
				Vector3 temp = redBall.transform.position;
				temp.x = slot1;
				redBall.transform.position = temp;
			}
			if ((MainMenu.blackOn == true) && ((MainMenu.blueOn == false) && (MainMenu.redOn == false)))
			{
				Vector3 temp = blackBall.transform.position;
				temp.x = slot1;
				blackBall.transform.position = temp;
			} else if (MainMenu.blackOn == true)
			{
				if (((MainMenu.blueOn == true) && (MainMenu.redOn == false)) || 
				    ((MainMenu.blueOn == false) && (MainMenu.redOn == true)))
				{
					Vector3 temp = blackBall.transform.position;
					temp.x = slot2;
					blackBall.transform.position = temp;
				}
			}
			// Yellow moves to slot2 when at least two colours are off, or to slot3 when exactly
			// one is off.
			if ((offset > 1) && (MainMenu.yellowOn == true))
			{
				Vector3 temp = yellowBall.transform.position;
				temp.x = slot2;
				yellowBall.transform.position = temp;
			} else if ((offset > 0) && (MainMenu.yellowOn == true))
			{
				Vector3 temp = yellowBall.transform.position;
				temp.x = slot3;
				yellowBall.transform.position = temp;
			}
		print ("END: adjustBallLayout");
	}
	
	/// <summary>
	/// Places the underline 0.045 to the right of the recorded slot x. A slot outside 0 to 3 leaves
	/// it where it is.
	/// </summary>
	public virtual void moveUnderline(int slot)
	{
		float offset = 0.045f;
		if (MainMenu.screenWidth == 480) offset = 0.045f;
		if (MainMenu.screenWidth == 960) offset = 0.045f;
		
		switch (slot)
		{
			case 0:
			{
				Vector3 temp = playerUnderline.transform.position;
				temp.x = slot1 + offset;
				playerUnderline.transform.position = temp;
				break;
			}
			case 1:
			{
				
				Vector3 temp = playerUnderline.transform.position;
				temp.x = slot2 + offset;
				playerUnderline.transform.position = temp;
				break;
			}
			case 2:
			{
				Vector3 temp = playerUnderline.transform.position;
				temp.x = slot3 + offset;
				playerUnderline.transform.position = temp;
				break;
			}
			case 3:
			{
				Vector3 temp = playerUnderline.transform.position;
				temp.x = slot4 + offset;
				playerUnderline.transform.position = temp;
				break;
			}
		}
	}
	
	/// <summary>
	/// Switches the screen between the two landscape orientations to match the device, and ignores
	/// the other orientations.
	/// </summary>
	public virtual void FixedUpdate ()
	{
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			if (iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeLeft)
			{
				iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
			}
		} else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			if (iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeRight)
			{
				iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeRight;
			}
		}
	}
	
	// Bluetooth lost..send to menu
	public virtual void OnBluetoothDisconnected() 
	{
		Loading.loadingLevel = "MainMenu";
		Application.LoadLevel("Loading");
	}
	
	
	/// <summary>
	/// Game Center events are static, so without the alreadyAdded check each level load would add
	/// another set of handlers.
	/// </summary>
	public virtual void Start ()
	{
			if( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				if( GameCenterBinding.isGameCenterAvailable() )
				{
					if (alreadyAdded == false)
					{
						alreadyAdded = true;
						GameCenterMultiplayerManager.playerDisconnected += playerId => playerDisconnected();
						GameCenterManager.reportScoreFailed += error => reportScoreFailed();
						GameCenterManager.reportScoreFinished += reportScoreFinished;
						GameCenterManager.reportAchievementFailed += error => reportAchievementFailed();
						GameCenterManager.reportAchievementFinished += reportAchievementFinished;
					}
					

				}
			}
	}
	
	public virtual void OnDestroy ()
	{
	}
	


	/// <summary>
	/// Handlers for the Game Center events hooked in Start; each only prints a message.
	/// </summary>
	public virtual void playerDisconnected()
	{
		print ("playerDisconnected finished");
	}

		
	public virtual void reportScoreFailed()
	{
		print ("reportScoreFailed finished");
	}
	
	public virtual void reportScoreFinished()
	{
		print ("reportScoreFinished finished");
	}

		
	public virtual void reportAchievementFailed()
	{
		print ("reportAchievementFailed finished");
	}
	
	public virtual void reportAchievementFinished()
	{
		print ("reportAchievementFinished finished");
	}
	// END OF Game Center
	


	virtual public void Main ()
	{}
}
