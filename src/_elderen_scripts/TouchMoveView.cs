/*
 * Runs the shooting touch controls and the shooting HUD from the shared GamePlay state. OnGUI
 * shows or hides the power meter, power ball, down arrow, compass and poison message. Update reads
 * the first touch. A touch that begins on the power ball starts a shot: dragging down lowers the
 * ball and records the largest pull, and lifting the finger turns that into a power string for
 * GamePlay's firePlayerShot coroutine. A touch anywhere else rotates the camera and ball by
 * horizontal drag, and in network games the rotation is sent to peers. shotStarted carries the
 * touch state from frame to frame.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TouchMoveView : MonoBehaviour
{
	public float xStart;

	public float yStart;

	public float xCurr;

	public float yCurr;

	public float rotationSpeed;

	private GamePlay gamePlayScript;

	private GamePlayGUI gamePlayGUI;

	public GameObject currentBall;

	public bool shotStarted;

	private float shotPower;

	public GUITexture powerMeter;

	public GUITexture powerBall;

	public GUITexture downArrow;

	public Texture2D blueBall;

	public Texture2D redBall;

	public Texture2D blackBall;

	public Texture2D yellowBall;

	private float powerBallStartX;

	private float powerBallStartY;

	public GameObject compass;

	public GameObject hudCompass;

	/// <summary>
	/// The speed is negative, so a rightward drag lowers the yaw.
	/// </summary>
	public TouchMoveView() => rotationSpeed = -5;

	public void Start()
	{
		gamePlayScript = GamePlay.gmPlayScript;
		gamePlayGUI = (GamePlayGUI)gameObject.GetComponent(typeof(GamePlayGUI));
		// Saves the power ball's resting height in viewport units. This is the top of the meter,
		// and the ball returns to it after each shot or cancel.
		powerBallStartX = powerBall.transform.position.x;
		powerBallStartY = powerBall.transform.position.y;
	}

	public void OnGUI()
	{
		// This OnGUI only toggles objects, so the GUILayout pass is skipped.
		useGUILayout = false;
		if (gamePlayScript)
		{
			if (gamePlayScript.shootingMode && !GamePlayGUI.isPaused)
			{
				// While it is the other player's turn, in any game type but 1, the whole shooting
				// HUD is hidden.
				if (!GamePlay.myTurn && GamePlay.theGameType != 1)
				{
					powerMeter.gameObject.active = false;
					powerBall.gameObject.active = false;
					downArrow.gameObject.active = false;
					hudCompass.SetActiveRecursively(false);
					gamePlayGUI.poisonMessage.gameObject.active = false;
					return;
				}
				// From wicket index 15 on, the poison message takes the compass's place.
				if (gamePlayScript.curBallScript.currentWicketIndex < 15)
				{
					hudCompass.SetActiveRecursively(true);
					gamePlayGUI.poisonMessage.gameObject.active = false;
				}
				else
				{
					gamePlayGUI.poisonMessage.gameObject.active = true;
					hudCompass.SetActiveRecursively(false);
				}
				powerMeter.gameObject.active = true;
				powerBall.gameObject.active = true;
				if (!shotStarted)
				{
					downArrow.gameObject.active = true;
				}
				else
				{
					downArrow.gameObject.active = false;
				}
				return;
			}
			// Outside shooting mode or while paused, everything is hidden and the power ball goes
			// back to the top of the meter.
			powerMeter.gameObject.active = false;
			powerBall.gameObject.active = false;
			downArrow.gameObject.active = false;
			hudCompass.SetActiveRecursively(false);
			gamePlayGUI.poisonMessage.gameObject.active = false;
			Vector3 position = powerBall.transform.position;
			position.y = powerBallStartY;
			powerBall.transform.position = position;
		}
	}

	public void Update()
	{
		// Retries the static lookup each frame until GamePlay has set its script.
		if (!gamePlayScript)
		{
			Debug.Log("gamePlayScript is NIL");
			gamePlayScript = GamePlay.gmPlayScript;
		}
		if (gamePlayScript)
		{
			handleGamePlayTouch();
		}
	}

	public void handleGamePlayTouch()
	{
		if (!GamePlay.myTurn && GamePlay.theGameType != 1)
		{
			return;
		}
		if (gamePlayScript.currentTarget && gamePlayScript.shootingMode)
		{
			float camAngle = gamePlayScript.camController.transform.eulerAngles.y;
			float ballX = gamePlayScript.currentBall.transform.position.x;
			float ballZ = gamePlayScript.currentBall.transform.position.z;
			float targetX = gamePlayScript.currentTarget.transform.position.x;
			float targetZ = gamePlayScript.currentTarget.transform.position.z;
			float slope = 0f;
			// Avoids dividing by zero. When the z values are equal, the slope stays 0.
			if (ballZ - targetZ != 0f)
			{
				slope = (ballX - targetX) / (ballZ - targetZ);
			}
			// Atan gives an angle from -90 to 90 degrees, and negative results are moved into
			// 0..360. Example: ball at (0,0) and target at (1,-1) give slope -1/1 = -1, so -45
			// becomes 315.
			float angleToTarget = Mathf.Atan(slope) * Mathf.Rad2Deg;
			if (!(angleToTarget >= 0f))
			{
				angleToTarget += 360f;
			}
			Vector3 compassPosition = compass.transform.position;
			// Integer division truncates Screen.width/320. A width of 480 gives 1 * -200 = -200,
			// and 960 gives 3 * -200 = -600.
			compassPosition.x = Screen.width / 320 * -200;
			compass.transform.position = compassPosition;
			// Atan cannot tell which side of the ball the target is on. So when the target is not
			// ahead in z, the needle turns another 180 degrees. Adding the camera yaw makes the
			// needle relative to the view.
			if (!(ballZ >= targetZ))
			{
				Vector3 compassAngles = compass.transform.eulerAngles;
				compassAngles.z = -angleToTarget + camAngle;
				compass.transform.eulerAngles = compassAngles;
			}
			else
			{
				Vector3 compassAngles = compass.transform.eulerAngles;
				compassAngles.z = -angleToTarget + camAngle + 180f;
				compass.transform.eulerAngles = compassAngles;
			}
		}
		// The compass above updates without any touch. From here on, only the first touch is read,
		// and only in shooting mode.
		if (!gamePlayScript.shootingMode || Input.touchCount < 1)
		{
			return;
		}
		Debug.Log("Input.touchCount == 1");
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			xStart = touch.position.x;
			yStart = touch.position.y;
			shotPower = 0f;
			// A touch that begins on the power ball starts a shot and freezes the camera. Any
			// other touch becomes a rotate drag and resets the ball.
			if (powerBall.HitTest(touch.position))
			{
				Debug.Log("Shot Started");
				shotStarted = true;
				downArrow.gameObject.active = false;
				gamePlayScript.moveCamera = false;
				GamePlayGUI.showLine = false;
			}
			else
			{
				Debug.Log("not touching ball");
				shotStarted = false;
				gamePlayScript.moveCamera = true;
				GamePlayGUI.showLine = true;
				Vector3 position = powerBall.transform.position;
				position.y = powerBallStartY;
				powerBall.transform.position = position;
			}
		}
		if (touch.phase == TouchPhase.Moved)
		{
			xCurr = touch.position.x;
			yCurr = touch.position.y;
			if (shotStarted)
			{
				// Converts the touch y to a 0..1 viewport height. It is then clamped between 0 and
				// the start height, so the ball can only move down the meter.
				float touchHeight = yCurr / MainMenu.screenHeight;
				Vector3 position = powerBall.transform.position;
				position.y = touchHeight;
				powerBall.transform.position = position;
				if (!(powerBall.transform.position.y <= powerBallStartY))
				{
					Vector3 topPosition = powerBall.transform.position;
					topPosition.y = powerBallStartY;
					powerBall.transform.position = topPosition;
				}
				if (!(powerBall.transform.position.y >= 0f))
				{
					Vector3 bottomPosition = powerBall.transform.position;
					bottomPosition.y = 0;
					powerBall.transform.position = bottomPosition;
				}
				// Pixels pulled below the start height, measured from the unclamped touch.
				// shotPower keeps the largest value, so sliding back up never lowers it. Example:
				// a start of 0.5 on a 320-high screen is 160 px, and a touch at 60 gives 100.
				int pullDistance = (int)(powerBallStartY * MainMenu.screenHeight - yCurr);
				if (!(shotPower >= pullDistance))
				{
					shotPower = pullDistance;
				}
			}
			else
			{
				// Measures the drag since the last Moved event. xStart advances below, so each
				// frame applies only the new movement, scaled by deltaTime.
				int dragDistance = (int)(xCurr - xStart);
				float rotationAmount = dragDistance * rotationSpeed;
				float camRotation = gamePlayScript.camController.transform.eulerAngles.y + Time.deltaTime * rotationAmount;
				float ballRotation = gamePlayScript.currentBall.transform.eulerAngles.y + Time.deltaTime * rotationAmount;
				// Camera and ball yaw are packed as "cam|ball". The same string goes to the local
				// rotateBall and to peers.
				string arg = RuntimeServices.op_Addition(RuntimeServices.op_Addition(camRotation, "|"), ballRotation);
				// During a roquet, the balls are moved into croquet position first and synced in
				// network normal games.
				if (GamePlayGUI.takeRoquet)
				{
					gamePlayScript.moveBallsToCroquet();
					if (GamePlay.theGameType == GamePlay.gmNetworkNormal)
					{
						gamePlayScript.callSyncBalls();
					}
				}
				gamePlayScript.rotateBall(arg);
				if (GamePlay.theGameType == GamePlay.gmNetworkNormal && GameCenterBinding.isGameCenterAvailable())
				{
					GameCenterMultiplayerBinding.sendMessageToAllPeers("CamController", "rotateBall", arg);
				}
				xStart = xCurr;
				yStart = yCurr;
				GamePlayGUI.showLine = true;
			}
		}
		if (touch.phase != TouchPhase.Ended)
		{
			return;
		}
		xCurr = touch.position.x;
		yCurr = touch.position.y;
		if (shotStarted)
		{
			Debug.Log(RuntimeServices.op_Addition("shotPower = ", shotPower));
			// Power is pull × 20, doubled on 480-wide screens or on Android, plus 200. Example: a
			// 100 px pull gives 2200, or 4200 when doubled.
			shotPower *= 20f;
			if (MainMenu.screenWidth == 480 || Application.platform == RuntimePlatform.Android)
			{
				shotPower *= 2f;
			}
			shotPower += 200f;
			// Hands the power to firePlayerShot as a string, then resets the state for the next
			// shot.
			gamePlayScript.StartCoroutine(gamePlayScript.firePlayerShot(shotPower.ToString()));
			shotStarted = false;
			shotPower = 0f;
			Vector3 position = powerBall.transform.position;
			position.y = powerBallStartY;
			powerBall.transform.position = position;
		}
		else
		{
			// A release that did not start a shot leaves the turn in shooting mode.
			gamePlayScript.shootingMode = true;
		}
	}

	public void Main()
	{
	}
}
