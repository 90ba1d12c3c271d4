/*
 * Runs a croquet match as a Unity component: it creates the coloured balls, walks the turn order
 * through Balls.allBalls, picks each ball's target wicket or ball, and applies shots as physics
 * forces. setupGame resets shared state and branches on theGameType into single-player (one human
 * against the computer), local multiplayer, or two-ball network setup. Each of these ends by
 * calling getCurrentBall, resetAllKinematics and getCurrentTarget. Every shot, whether from the
 * player, the AI or a network peer, arrives as a strength string in firePlayerShot. startNextTurn
 * then advances playerTurnIndex and, in single-player, hands the turn to the AI. Much state is
 * static (gmPlayScript, myTurn, theBalls, currentBouncy), so one instance is assumed to be active
 * at a time.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GamePlay : MonoBehaviour
{
	public GameObject blueBall;
	
	public GameObject redBall;
	
	public GameObject blackBall;
	
	public GameObject yellowBall;
	
	public Ball currentBall;
	
	public Transform currentTarget;
	
	private GamePlayGUI gamePlayGUI;
	
	public GameObject camController;
	
	public int playerTurnIndex;
	
	/// <summary>
	/// Selects the setup path in setupGame: 0 single-player against the AI, 1 local multiplayer, 2
	/// network; any other value falls back to single-player.
	/// </summary>
	public static int theGameType;
	
	public const int gmNormal = 0;
	
	public const int gmNetworkNormal = 2;
	
	public static bool myTurn;
	
	/// <summary>
	/// Base spacing for the starting row; createNewBall multiplies it by the square of the colour
	/// index.
	/// </summary>
	public float distanceBetweenStartBalls = 1.5f;
	
	public bool firstTurn;
	
	public static int numBalls;
	
	public bool shootingMode = true;
	
	public bool moveCamera = true;
	
	public Ball curBallScript;
	
	public Wickets curWicketScript;
	
	public bool perfectGame = true;
	
	/// <summary>
	/// Extra shots the current ball keeps; while above zero, startNextTurn keeps the same ball, and
	/// firePlayerShot spends one per shot.
	/// </summary>
	public int bonusStrokes;
	
	public bool networkProceed;
	
	public static Balls theBalls;
	
	public static GamePlay gmPlayScript;
	
	public static int playerIndex;
	
	public static int computerIndex;
	
	public static int numPlayers = 4;
	
	public bool shotTaken;
	
	public float threshold = 1.25f;
	
	public GameObject startPosition;
	
	public GameObject bouncyPrefab;
	
	/// <summary>
	/// Parallel to boundaryHitBalls: entry i is the position that ball i is put back to in
	/// stopBalls.
	/// </summary>
	public UnityScript.Lang.Array pointOfHit = new UnityScript.Lang.Array();
	
	public UnityScript.Lang.Array boundaryHitBalls = new UnityScript.Lang.Array();
	
	/// <summary>
	/// The single target marker; moveBouncy destroys the old one before creating a new one, and
	/// firePlayerShot destroys it when a shot is fired.
	/// </summary>
	public static GameObject currentBouncy;
	
	public Vector3 collisionPoint;
	
	public GameObject lastBallHit;
	
	public bool croquetOn;
	
	private float distanceToTarget;
	
	private float hitStrength;
	
	/// <summary>
	/// Converts distance into force in calculateHitStrength, and also sets the range of random
	/// spread for AI shots.
	/// </summary>
	private float shotMultipler = 220f;
	
	private float longShotSubtractor = 25f;
	
	/// <summary>
	/// Floor for computed and randomised shot strength; weaker results are replaced or their extra
	/// is dropped.
	/// </summary>
	private float minimumStrength = 1000f;
	
	private BallCollider colliderScript;
	
	public virtual void Awake()
	{
		// Sets the static handle early, so other scripts can reach this instance during their own
		// Start.
		GamePlay.gmPlayScript = this;
		MainMenu.screenWidth = UnityEngine.Screen.width;
		MainMenu.screenHeight = UnityEngine.Screen.height;
		// The HUD scene is loaded on top of the game scene without unloading it.
		Application.LoadLevelAdditive("HUD_Android");
	}
	
	public virtual void Start()
	{
		GamePlay.gmPlayScript = this;
		this.setupGame();
		MainMenu.oneSession = true;
	}
	
	public virtual void DestroyObjectsFromOldGame()
	{
		Balls.clearOldBalls();
	}
	
	public virtual void setupGame()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GameCenterBinding.LogToFlurry("Started Game");
		}
		Input.multiTouchEnabled = true;
		this.perfectGame = true;
		GamePlay.theBalls = Balls.theBalls;
		// Balls from a previous game are cleared before any new ones are created, so
		// Balls.allBalls only holds this game's balls.
		this.DestroyObjectsFromOldGame();
		this.curWicketScript = Wickets.theWickets;
		this.shootingMode = true;
		this.moveCamera = true;
		GamePlayGUI.isPaused = false;
		this.playerTurnIndex = 0;
		GamePlayGUI.gameState = 0;
		this.networkProceed = false;
		// Requires a scene object named StartPoint; the controller and each unplayed ball are
		// placed there.
		this.startPosition = GameObject.Find("StartPoint");
		transform.position = this.startPosition.transform.position;
		UnityEngine.Debug.Log("IN: setupGame AAA");
		// Wickets must be populated before the per-mode setup, because getCurrentTarget indexes
		// Wickets.allWickets.
		Wickets.populateWickets();
		UnityEngine.Debug.Log(RuntimeServices.op_Addition("IN: setupGame. wickets = ", Wickets.allWickets.Length));
		if (GamePlay.theGameType == GamePlay.gmNormal)
		{
			this.setupSinglePlayerGame();
		}
		else
		{
			if (GamePlay.theGameType == 1)
			{
				this.setupMultiPlayerGame();
			}
			else
			{
				if (GamePlay.theGameType == GamePlay.gmNetworkNormal)
				{
					this.setupNetworkGame();
				}
				else
				{
					this.setupSinglePlayerGame();
				}
			}
		}
		UnityEngine.Debug.Log("IN: setupGame");
		// Runs after every setup path, so the 2 written by setupNetworkGame is replaced by the
		// real ball count.
		GamePlay.numBalls = Balls.allBalls.Length;
		UnityEngine.Debug.Log(RuntimeServices.op_Addition("IN: setupGame. numBalls = ", GamePlay.numBalls));
	}
	
	public virtual void randomizeComputer()
	{
		// The integer overload excludes the upper bound, so the draw is 0 to 3; it repeats
		// recursively until it differs from playerIndex.
		GamePlay.computerIndex = UnityEngine.Random.Range(0, 4);
		if (GamePlay.computerIndex == GamePlay.playerIndex)
		{
			this.randomizeComputer();
		}
	}
	
	public virtual void setupSinglePlayerGame()
	{
		UnityEngine.Debug.Log("BEGIN: setupSinglePlayerGame");
		if (GamePlay.computerIndex == GamePlay.playerIndex)
		{
			this.randomizeComputer();
		}
		// The lower colour index is created first, so it gets slot 0 and shoots first. For
		// example, player 2 and computer 0 puts the computer's blue ball first with myTurn false,
		// and the AI shoots at once below.
		if (GamePlay.computerIndex > GamePlay.playerIndex)
		{
			this.createNewBall(GamePlay.playerIndex);
			this.createNewBall(GamePlay.computerIndex);
			GamePlay.myTurn = true;
		}
		else
		{
			this.createNewBall(GamePlay.computerIndex);
			this.createNewBall(GamePlay.playerIndex);
			GamePlay.myTurn = false;
		}
		// Marks only the two colours in play as on; the other two are turned off in MainMenu.
		if (GamePlay.playerIndex == 0 || GamePlay.computerIndex == 0)
		{
			MainMenu.blueOn = true;
		}
		else
		{
			MainMenu.blueOn = false;
		}
		if (GamePlay.playerIndex == 1 || GamePlay.computerIndex == 1)
		{
			MainMenu.redOn = true;
		}
		else
		{
			MainMenu.redOn = false;
		}
		if (GamePlay.playerIndex == 2 || GamePlay.computerIndex == 2)
		{
			MainMenu.blackOn = true;
		}
		else
		{
			MainMenu.blackOn = false;
		}
		if (GamePlay.playerIndex == 3 || GamePlay.computerIndex == 3)
		{
			MainMenu.yellowOn = true;
		}
		else
		{
			MainMenu.yellowOn = false;
		}
		// Must run before getCurrentBall, which reads Balls.allBalls rather than the list filled
		// by addBall.
		Balls.convertToBuiltInArray();
		this.getCurrentBall(0);
		this.currentBall.transform.position = this.startPosition.transform.position;
		this.resetAllKinematics();
		this.firstTurn = true;
		this.getCurrentTarget();
		if (!GamePlay.myTurn && GamePlay.theGameType == GamePlay.gmNormal)
		{
			this.updatePosition();
			this.AITurn();
		}
	}
	
	public virtual void setupMultiPlayerGame()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer && GameCenterBinding.isGameCenterAvailable())
		{
			GameCenterBinding.reportAchievement("2", 100f);
		}
		// Balls are created in fixed colour order, so turn order follows blue, red, black, yellow
		// among the enabled colours.
		if (MainMenu.blueOn)
		{
			this.createNewBall(0);
		}
		if (MainMenu.redOn)
		{
			this.createNewBall(1);
		}
		if (MainMenu.blackOn)
		{
			this.createNewBall(2);
		}
		if (MainMenu.yellowOn)
		{
			this.createNewBall(3);
		}
		Balls.convertToBuiltInArray();
		this.getCurrentBall(0);
		this.currentBall.transform.position = this.startPosition.transform.position;
		this.resetAllKinematics();
		this.getCurrentTarget();
		this.firstTurn = true;
		GamePlay.myTurn = true;
	}
	
	public virtual void setupNetworkGame()
	{
		UnityEngine.Debug.Log("BEGIN: setupNetworkGame");
		if (Application.platform == RuntimePlatform.IPhonePlayer && GameCenterBinding.isGameCenterAvailable())
		{
			GameCenterBinding.reportAchievement("3", 100f);
		}
		GamePlay.numBalls = 2;
		this.createNewBall(0);
		this.createNewBall(1);
		MainMenu.blueOn = true;
		MainMenu.redOn = true;
		Balls.convertToBuiltInArray();
		this.getCurrentBall(0);
		this.currentBall.transform.position = this.startPosition.transform.position;
		this.resetAllKinematics();
		this.getCurrentTarget();
		this.firstTurn = true;
		// myTurn is not set here; it keeps the value set before the scene loaded, which decides
		// which device shoots first.
		if (!GamePlay.myTurn)
		{
			UnityEngine.Debug.Log("It is the player on the other device's turn.");
		}
	}
	
	public virtual void createNewBall(int ballIndex)
	{
		Vector3 position = transform.position;
		// The offset grows with the square of the index: index 2 gives 2*1.5*2 = 6 units along x,
		// and index 3 gives 13.5.
		position.x += ballIndex * this.distanceBetweenStartBalls * ballIndex;
		GameObject ballObject = null;
		Ball ball = null;
		switch (ballIndex)
		{
            case 0:
                {
                    ballObject = (GameObject)Instantiate(this.blueBall, position, transform.rotation);
                    ball = (Ball)ballObject.GetComponent(typeof(Ball));
                    ball.theColor = "Blue";
                    break;
                }
            case 1:
                {
                    ballObject = (GameObject)Instantiate(this.redBall, position, transform.rotation);
                    ball = (Ball)ballObject.GetComponent(typeof(Ball));
                    ball.theColor = "Red";
                    break;
                }
            case 2:
                {
                    ballObject = (GameObject)Instantiate(this.blackBall, position, transform.rotation);
                    ball = (Ball)ballObject.GetComponent(typeof(Ball));
                    ball.theColor = "Black";
                    break;
                }
            case 3:
                {
                    ballObject = (GameObject)Instantiate(this.yellowBall, position, transform.rotation);
                    ball = (Ball)ballObject.GetComponent(typeof(Ball));
                    ball.theColor = "Yellow";
                    break;
                }
            // Any index outside 0 to 3 gets a yellow ball.
            default:
                {
                    ballObject = (GameObject)Instantiate(this.yellowBall, position, transform.rotation);
                    ball = (Ball)ballObject.GetComponent(typeof(Ball));
                    ball.theColor = "Yellow";
                    break;
                }
		}
		Balls.addBall(ball);
		// Stores the colour index, which can differ from the ball's slot in allBalls when fewer
		// than four balls play.
		ball.positionInArray = ballIndex;
	}
	
	public virtual void startNextTurn()
	{
		UnityEngine.Debug.Log("BEGIN: startNextTurn");
		this.shootingMode = true;
		this.resetAllKinematics();
		this.removeFollowTarget();
		this.shotTaken = false;
		// After a poison-wicket event, the same ball shoots again: its hit count and the turn
		// index are left unchanged, and only the flag and lastBallHit are cleared.
		if (!GamePlayGUI.poisonWicket)
		{
			this.curBallScript.numberOfHits++;
			// With bonus strokes left, the turn stays with this ball and myTurn is not flipped.
			if (this.bonusStrokes <= 0)
			{
				this.lastBallHit = null;
				this.playerTurnIndex++;
				this.perfectGame = false;
				// In local multiplayer (type 1), myTurn always ends true because every turn is
				// local; in the other modes it alternates.
				if (GamePlay.myTurn && GamePlay.theGameType != 1)
				{
					GamePlay.myTurn = false;
					UnityEngine.Debug.Log("Computers Turn");
				}
				else
				{
					GamePlay.myTurn = true;
					UnityEngine.Debug.Log("My Turn Turn");
				}
			}
		}
		else
		{
			this.lastBallHit = null;
			GamePlayGUI.poisonWicket = false;
		}
		// Wraps the turn back to the first ball after the last one, e.g. with two balls index 2
		// becomes 0.
		if (this.playerTurnIndex >= Balls.allBalls.Length)
		{
			this.playerTurnIndex = 0;
		}
		this.getCurrentBall(this.playerTurnIndex);
		this.getCurrentTarget();
		// Order matters: the current ball and target are refreshed first, so updatePosition moves
		// the controller to the new ball and aims it before any AI shot.
		this.stopBalls();
		this.updatePosition();
		if (GamePlay.theGameType == GamePlay.gmNormal)
		{
			if (!GamePlay.myTurn)
			{
				this.AITurn();
			}
		}
		this.resetCamTargetPositions();
	}
	
	public virtual void resetCamTargetPositions()
	{
		UnityEngine.Debug.Log("BEGIN: resetCamTargetPositions");
		for (int i = 0; i < Balls.allBalls.Length; i++)
		{
			if (Balls.allBalls[i])
			{
				Ball ball = Balls.allBalls[i];
				// Assumes every ball has a child named CamTarget; it is snapped back onto its
				// ball.
				Transform camTarget = ball.transform.Find("CamTarget");
				camTarget.position = ball.transform.position;
			}
		}
	}
	
	public virtual void removeFollowTarget()
	{
		UnityEngine.Debug.Log("BEGIN: removeFollowTarget");
		// Assumes a SmoothFollow on this same object; clearing its target stops the camera chasing
		// the last shot.
		SmoothFollow smoothFollow = (SmoothFollow)gameObject.GetComponent(typeof(SmoothFollow));
		smoothFollow.target = null;
	}
	
	public virtual void resetAllKinematics()
	{
		UnityEngine.Debug.Log("BEGIN: resetAllKinematics");
		Ball[] balls = Balls.allBalls;
		for (int i = 0; i < balls.Length; i++)
		{
			// Null or destroyed entries test false on a Unity object and are skipped.
			if (balls[i])
			{
				// Turning kinematic off hands the balls back to physics after croquet placement
				// froze them.
				balls[i].rigidbody.isKinematic = false;
			}
		}
	}
	
	public virtual void AITurn()
	{
		UnityEngine.Debug.Log("BEGIN: AITurn");
		this.chooseTarget();
		// The shot itself is delayed inside the coroutine, so AITurn returns before any force is
		// applied.
		this.StartCoroutine_Auto(this.fireAIShot());
	}
	
	public virtual IEnumerator fireAIShot()
	{
		// Strength is computed before the wait, from the controller's current position and facing
		// toward currentTarget.
		float hitStrength = this.calculateHitStrength();
		// The ball takes the controller's yaw, because firePlayerShot pushes it with a relative
		// force along its own forward axis.
		this.currentBall.transform.eulerAngles = new Vector3(0f, this.transform.eulerAngles.y, 0f);
		yield return new WaitForSeconds(1f);
		// Passing strength as a string reuses the same entry point that UI and network shots use.
		this.StartCoroutine_Auto(this.firePlayerShot(hitStrength.ToString()));
	}
	
	public virtual void chooseTarget()
	{
		Transform savedTarget = this.currentTarget;
		if (this.lastBallHit)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("lastBallHit.name", this.lastBallHit.name));
		}
		float closestDistance = 1000f;
		int i = 0;
		while (i < Balls.allBalls.Length)
		{
			if (Balls.allBalls[i])
			{
				Ball ball = Balls.allBalls[i];
				float distance = Vector3.Distance(ball.transform.position, this.transform.position);
				if (!(distance >= closestDistance) && ball.gameObject != this.lastBallHit && ball != this.currentBall && this.curBallScript.numberOfHits >= 1)
				{
					closestDistance = distance;
					this.currentTarget = ball.transform;
				}
			}
			i++;
		}
		// currentTarget leaves this method as it was on entry, so the AI aims at the target chosen
		// by getCurrentTarget.
		this.currentTarget = savedTarget;
		if (!GamePlay.myTurn && GamePlay.theGameType == GamePlay.gmNormal)
		{
			this.transform.LookAt(this.currentTarget.transform);
		}
	}
	
	public virtual void getCurrentBall(int ballIndex)
	{
		UnityEngine.Debug.Log(RuntimeServices.op_Addition("BEGIN: getCurrentBall. index = ", ballIndex));
		// An out-of-range index only logs, and the previous currentBall stays current.
		if (ballIndex >= Balls.allBalls.Length)
		{
			UnityEngine.Debug.Log("     : Index is out of bounds. What is going on here");
			return;
		}
		this.currentBall = Balls.allBalls[ballIndex];
		this.curBallScript = (Ball)this.currentBall.GetComponent(typeof(Ball));
		// A ball that has not been hit yet is placed on the start point when its turn comes.
		if (this.curBallScript.numberOfHits == 0)
		{
			this.currentBall.transform.position = this.startPosition.transform.position;
		}
	}
	
	public virtual void getCurrentTarget()
	{
		UnityEngine.Debug.Log("BEGIN: getCurrentTarget");
		int currentWicketIndex = this.curBallScript.currentWicketIndex;
		// Once the ball has reached the last wicket index (Length - 1 or more) on a local turn, it
		// becomes poison and targets the nearest ball instead of a wicket.
		if (currentWicketIndex >= Wickets.allWickets.Length - 1 && GamePlay.myTurn)
		{
			UnityEngine.Debug.Log(" Call Make Posion");
			this.curBallScript.makePoison();
			Ball ball = this.nextClosestBall();
			this.currentTarget = ball.transform;
		}
		else
		{
			UnityEngine.Debug.Log("BEGIN: getNext Wicket");
			GameObject wicket = Wickets.allWickets[currentWicketIndex];
			this.currentTarget = wicket.transform;
			// The marker is moved only for wicket targets; the ball-target branch leaves the old
			// marker in place.
			this.moveBouncy(this.currentTarget);
		}
	}
	
	public virtual Ball nextClosestBall()
	{
		Ball closestBall = null;
		float closestDistance = 1000f;
		Ball[] balls = Balls.allBalls;
		// Picks the ball nearest to currentBall, skipping currentBall itself; returns null when no
		// other ball is nearer than 1000 units.
		for (int i = 0; i < balls.Length; i++)
		{
			if (balls[i] == this.currentBall)
			{
				continue;
			}
			float distance = Vector3.Distance(this.currentBall.transform.position, balls[i].transform.position);
			if (!(distance >= closestDistance))
			{
				closestDistance = distance;
				closestBall = balls[i];
			}
		}
		return closestBall;
	}
	
	public virtual void moveBouncy(Transform theTarget)
	{
		UnityEngine.Debug.Log("BEGIN: moveBouncy");
		if (GamePlay.currentBouncy)
		{
			UnityEngine.Object.Destroy(GamePlay.currentBouncy);
		}
		Vector3 position = theTarget.transform.position;
		// Wicket indices 7 and 15 are treated as stakes, and the marker is shifted 0.7 units along
		// x from them.
		if (this.curBallScript.currentWicketIndex == 7 || this.curBallScript.currentWicketIndex == 15)
		{
			UnityEngine.Debug.Log("It is a stake.  Offset the x");
			// The marker height is fixed at 2.3 whatever the target's own height.
			GamePlay.currentBouncy = (GameObject)Instantiate(this.bouncyPrefab, new Vector3(position.x + 0.7f, 2.3f, position.z), theTarget.transform.rotation);
		}
		else
		{
			GamePlay.currentBouncy = (GameObject)Instantiate(this.bouncyPrefab, new Vector3(position.x, 2.3f, position.z), theTarget.transform.rotation);
		}
		GamePlay.currentBouncy.transform.LookAt(this.transform);
	}
	
	public virtual void updatePosition()
	{
		UnityEngine.Debug.Log(RuntimeServices.op_Addition("BEGIN: updatePosition + ", this.currentTarget.name));
		// The controller moves to the current ball, and all later aiming and strength math
		// measures from this point.
		this.transform.position = this.currentBall.transform.position;
		if (GamePlay.currentBouncy)
		{
			GamePlay.currentBouncy.transform.LookAt(this.currentBall.transform.position);
		}
		Vector3 position = this.currentTarget.transform.position;
		float distance = Vector3.Distance(this.currentBall.transform.position, position);
		// When the target is closer than 3 units, the aim point is pushed 6 units past it along z,
		// away from the ball. For example, target z 10 and ball z 8 become aim z 16.
		if (!(distance >= 3f))
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("distance to close. wI = ", this.curBallScript.currentWicketIndex), "target.z = "), position.z), " :: ball.z = "), this.currentBall.transform.position.z));
			if (this.curBallScript.currentWicketIndex >= 9)
			{
				if (position.z > this.currentBall.transform.position.z)
				{
					position.z += 6f;
				}
				else
				{
					position.z -= 6f;
				}
			}
			else
			{
				if (position.z > this.currentBall.transform.position.z)
				{
					position.z += 6f;
				}
				else
				{
					position.z -= 6f;
				}
			}
		}
		// Only the computer's turn in single-player rotates the controller; human players aim
		// themselves.
		if (!GamePlay.myTurn && GamePlay.theGameType == GamePlay.gmNormal)
		{
			this.transform.LookAt(position);
		}
		UnityEngine.Debug.Log("end updatePosition");
	}
	
	public virtual void setUpCroquet()
	{
		this.removeFollowTarget();
		// lastBallHit must be set before this is called; the croquet spot starts at its position.
		this.collisionPoint = this.lastBallHit.transform.position;
		for (int i = 0; i < Wickets.allWickets.Length; i++)
		{
			GameObject wicket = Wickets.allWickets[i];
			this.distanceToTarget = Vector3.Distance(wicket.transform.position, this.collisionPoint);
			// A spot within 1.5 units of a wicket is moved away from it. With a distance of 0.5, a
			// temporary object facing the wicket steps back 2.0 units, so the spot ends 2.5 units
			// away.
			if (!(this.distanceToTarget >= 1.5f))
			{
				UnityEngine.Debug.Log("WARNING. WARNING. To close to wicket");
				GameObject stepBack = new GameObject();
				stepBack.transform.position = this.collisionPoint;
				stepBack.transform.LookAt(wicket.transform);
				stepBack.transform.Translate(0f, 0f, -1.5f - this.distanceToTarget);
				// Setting i to 99 ends the loop, so only the first close wicket found is handled.
				i = 99;
				this.collisionPoint = stepBack.transform.position;
				UnityEngine.Object.Destroy(stepBack);
			}
		}
		// The controller moves to the adjusted spot before moveBallsToCroquet places both balls
		// relative to it.
		this.transform.position = this.collisionPoint;
		this.stopBalls();
		this.moveBallsToCroquet();
	}
	
	public virtual IEnumerator fireAICroquet()
	{
		// Unlike fireAIShot, the ball's rotation is not set here, so it keeps the facing given by
		// moveBallsToCroquet.
		float hitStrength = this.calculateHitStrength();
		yield return new WaitForSeconds(1f);
		this.StartCoroutine_Auto(this.firePlayerShot(hitStrength.ToString()));
	}
	
	public virtual void stopBalls()
	{
		int i;
		GameObject ball;
		if (this.lastBallHit)
		{
			this.lastBallHit.rigidbody.velocity = Vector3.zero;
		}
		if (this.currentBall)
		{
			this.currentBall.rigidbody.velocity = Vector3.zero;
			// Boundary balls are restored only when both lists have the same non-zero length;
			// entry i of each list pairs up, and both are emptied afterwards.
			if (this.boundaryHitBalls.length != 0 && this.pointOfHit.length == this.boundaryHitBalls.length)
			{
				i = 0;
				while (i < this.boundaryHitBalls.length)
				{
					ball = (GameObject)RuntimeServices.Coerce(this.boundaryHitBalls[i], typeof(GameObject));
					UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(ball.name, ", "), this.pointOfHit));
					ball.transform.position = (Vector3)this.pointOfHit[i];
					i++;
				}
				this.boundaryHitBalls.clear();
				this.pointOfHit.clear();
			}
		}
	}
	
	public virtual void moveBallsToCroquet()
	{
		// Both balls become kinematic so physics does not separate them before the shot.
		this.currentBall.rigidbody.isKinematic = true;
		this.currentBall.transform.position = this.transform.position;
		this.currentBall.transform.rotation = this.transform.rotation;
		// The current ball sits 0.28 units behind the controller and the hit ball 0.28 ahead along
		// its forward axis, so the two touch in line with the aim.
		this.currentBall.transform.Translate(0f, 0f, -0.28f);
		if (this.lastBallHit)
		{
			this.lastBallHit.transform.position = this.transform.position;
			this.lastBallHit.transform.rotation = this.transform.rotation;
			this.lastBallHit.transform.Translate(0f, 0f, 0.28f);
			this.lastBallHit.rigidbody.isKinematic = true;
		}
	}
	
	public virtual float calculateHitStrength()
	{
		this.distanceToTarget = Vector3.Distance(this.currentTarget.transform.position, this.transform.position);
		UnityEngine.Debug.Log(RuntimeServices.op_Addition("DistanceToTarget = ", this.distanceToTarget));
		// When the computer is within 1 unit of its target, it turns toward the scene object
		// EndStake instead.
		if (!(this.distanceToTarget >= 1f) && !GamePlay.myTurn)
		{
			GameObject endStake = GameObject.Find("EndStake");
			this.transform.LookAt(endStake.transform);
		}
		this.hitStrength = this.distanceToTarget;
		this.hitStrength *= this.shotMultipler;
		// Scales distance by 220, then adjusts by band. For example, d = 10 gives 2200 - 250 =
		// 1950, and d = 6 gives 1320 + 220 = 1540.
		if (!(this.distanceToTarget <= 9f))
		{
			this.hitStrength -= this.distanceToTarget * this.longShotSubtractor;
		}
		else
		{
			if (!(this.distanceToTarget <= 5f))
			{
				this.hitStrength += this.shotMultipler;
			}
			else
			{
				if (!(this.distanceToTarget <= 3f))
				{
					this.hitStrength += this.shotMultipler / 2f;
				}
				else
				{
					this.hitStrength += this.shotMultipler / 3f;
				}
			}
		}
		if (!(this.hitStrength >= 0f))
		{
			this.hitStrength *= -1f;
		}
		// Results under 1000 become 1000 plus a random value from -50 to 220. For example, d = 4
		// gives 880 + 110 = 990, which is replaced by a value from 950 to 1220.
		if (!(this.hitStrength >= this.minimumStrength))
		{
			float randomStrength = UnityEngine.Random.Range(-50f, this.shotMultipler);
			this.hitStrength = this.minimumStrength + randomStrength;
		}
		return this.hitStrength;
	}
	
	public virtual IEnumerator firePlayerShot(string shotStrength)
	{
		UnityEngine.Object.Destroy(GamePlay.currentBouncy);
		UnityEngine.Debug.Log(RuntimeServices.op_Addition("firePlayerShot called. shotStrenght = ", shotStrength));
		float sideAction = 0f;
		float extraStrength = 0f;
		// Shared entry for UI, AI and network shots; the strength arrives as text and is parsed
		// here.
		float shotStrengthFloat = UnityBuiltins.parseFloat(shotStrength);
		// Only computer shots in single-player get capping and random error; human and network
		// shots use the strength as given.
		if (!GamePlay.myTurn && GamePlay.theGameType == GamePlay.gmNormal)
		{
			int maxShotStrength = 3600;
			if (shotStrengthFloat > maxShotStrength)
			{
				shotStrengthFloat = maxShotStrength;
			}
			float randomStrength = UnityEngine.Random.Range(-550f, 2f * this.shotMultipler);
			float randomSideways = UnityEngine.Random.Range(-500, 500);
			// The draw is 0 to 4. At difficulty 0 and 1, values above 1 (3 in 5) apply scaled
			// error of 2.5 and 2 times. At difficulty 2, only values above 2 (2 in 5) apply
			// unscaled error; any other difficulty always keeps the unscaled error.
			int applyRandom = UnityEngine.Random.Range(0, 5);
			this.hitStrength = this.hitStrength + randomStrength;
			if (MainMenu.difficulty == 0)
			{
				if (applyRandom > 1)
				{
					randomStrength *= 2.5f;
					randomSideways *= 2.5f;
				}
				else
				{
					randomStrength = 0f;
					randomSideways = 0f;
				}
			}
			else
			{
				if (MainMenu.difficulty == 1)
				{
					if (applyRandom > 1)
					{
						randomStrength *= 2f;
						randomSideways *= 2f;
					}
					else
					{
						randomStrength = 0f;
						randomSideways = 0f;
					}
				}
				else
				{
					if (MainMenu.difficulty == 2)
					{
						if (applyRandom > 2)
						{
							randomStrength *= 1f;
							randomSideways *= 1f;
						}
						else
						{
							randomStrength = 0f;
							randomSideways = 0f;
						}
					}
				}
			}
			// Sideways error scales with the share of maximum strength: a sideways draw of 400 at
			// strength 1800 gives 400 * 1800 / 3600 = 200.
			sideAction = randomSideways * shotStrengthFloat / maxShotStrength;
			extraStrength = randomStrength;
			// The extra is dropped when it would bring the shot under the minimum strength.
			if (extraStrength + shotStrengthFloat < this.minimumStrength)
			{
				extraStrength = 0f;
			}
			UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("sideAction = ", sideAction), " :: extraStrength = "), extraStrength));
		}
		this.colliderScript = (BallCollider)this.currentBall.GetComponent(typeof(BallCollider));
		this.colliderScript.hitBall(shotStrengthFloat + extraStrength);
		// Taking a roquet with a known hit ball pushes that ball at half force and clears the
		// flag; otherwise the current ball is pushed with full force.
		if (!GamePlayGUI.takeRoquet || this.lastBallHit == null)
		{
			UnityEngine.Debug.Log("hit ball 2");
			this.currentBall.rigidbody.freezeRotation = false;
			this.currentBall.rigidbody.isKinematic = false;
			this.currentBall.rigidbody.AddRelativeForce(sideAction, 0f, shotStrengthFloat + extraStrength);
		}
		else
		{
			UnityEngine.Debug.Log("hit ball 1");
			this.lastBallHit.rigidbody.isKinematic = false;
			this.lastBallHit.rigidbody.freezeRotation = false;
			this.lastBallHit.rigidbody.AddRelativeForce(sideAction, 0f, (shotStrengthFloat + extraStrength) * 0.5f);
			GamePlayGUI.takeRoquet = false;
		}
		// The shooting device sends the full ball state first and then the same strength string,
		// so peers replay the shot by calling firePlayerShot on CamController.
		if (GamePlay.theGameType == GamePlay.gmNetworkNormal && GamePlay.myTurn)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("Network: firePlayerShot = ", shotStrength));
			this.callSyncBalls();
			if (Application.platform == RuntimePlatform.IPhonePlayer && GameCenterBinding.isGameCenterAvailable())
			{
				GameCenterMultiplayerBinding.sendMessageToAllPeers("CamController", "firePlayerShot", shotStrength);
			}
		}
		if (this.bonusStrokes > 0)
		{
			this.bonusStrokes--;
		}
		// Game state 1 marks a shot in flight; shotTaken becomes true one second later.
		GamePlayGUI.gameState = 1;
		this.shootingMode = false;
		yield return new WaitForSeconds(1f);
		this.shotTaken = true;
	}
	
	public virtual void rotateBall(string message)
	{
		// Message format is "cameraYaw|ballYaw", both in degrees about the y axis.
		string[] angles = message.Split("|"[0]);
		this.camController.transform.eulerAngles = new Vector3(0f, UnityBuiltins.parseFloat(angles[0]), 0f);
		this.currentBall.transform.eulerAngles = new Vector3(0f, UnityBuiltins.parseFloat(angles[1]), 0f);
	}
	
	public virtual void syncBalls(string message)
	{
		string[] fields = message.Split("|"[0]);
		// The header is ball count, game state and bonus strokes; a message with fewer than three
		// fields is ignored.
		if (fields.Length < 3)
		{
			return;
		}
		int ballCount = UnityBuiltins.parseInt(fields[0]);
		GamePlayGUI.gameState = UnityBuiltins.parseInt(fields[1]);
		this.bonusStrokes = UnityBuiltins.parseInt(fields[2]);
		int count = Math.Min(ballCount, Balls.allBalls.Length);
		// Each ball uses six fields after the header: colour, poison, wicket, x, z and yaw. Field
		// 8+6i is ball i's last one, so two balls need 15 fields, and a short message stops the
		// loop.
		for (int i = 0; i < count && 8 + 6 * i < fields.Length; i++)
		{
			Ball ball = Balls.allBalls[i];
			if (!ball)
			{
				continue;
			}
			string color = fields[3 + 6 * i];
			UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("b-color :: ", ball.theColor), " :: theColor :: "), color));
			// Data is applied only when the colour matches the ball in the same slot; a mismatched
			// slot is left as is.
			if (ball.theColor == color)
			{
				UnityEngine.Debug.Log(RuntimeServices.op_Addition("SYNC-ING :: ", color));
				// Matches the text a bool produces when concatenated in callSyncBalls; anything
				// else reads as not poison.
				if (fields[4 + 6 * i] == "True")
				{
					ball.isPoison = true;
				}
				else
				{
					ball.isPoison = false;
				}
				int wicketIndex = UnityBuiltins.parseInt(fields[5 + 6 * i]);
				// Wicket indices out of range are ignored, keeping the ball's current one.
				if (wicketIndex >= 0 && wicketIndex < Wickets.allWickets.Length)
				{
					ball.currentWicketIndex = wicketIndex;
				}
				// Only x, z and yaw are synced; the ball keeps its local height.
				ball.transform.position = new Vector3(UnityBuiltins.parseFloat(fields[6 + 6 * i]), ball.transform.position.y, UnityBuiltins.parseFloat(fields[7 + 6 * i]));
				float angle = UnityBuiltins.parseFloat(fields[8 + 6 * i]);
				Vector3 eulerAngles = ball.transform.eulerAngles;
				eulerAngles.y = angle;
				ball.transform.eulerAngles = eulerAngles;
			}
		}
	}
	
	public virtual void callSyncBalls()
	{
		// Builds the message that syncBalls parses, starting with the allBalls length, then game
		// state and bonus strokes.
		string message = RuntimeServices.op_Addition(string.Empty, Balls.allBalls.Length);
		string ballFields = string.Empty;
		message = RuntimeServices.op_Addition(message, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("|", GamePlayGUI.gameState), "|"), this.bonusStrokes));
		for (int i = 0; i < Balls.allBalls.Length; i++)
		{
			if (Balls.allBalls[i])
			{
				Ball ball = Balls.allBalls[i];
				ballFields = RuntimeServices.op_Addition(ballFields, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("|", ball.theColor), "|"), ball.isPoison), "|"), ball.currentWicketIndex));
				ballFields = RuntimeServices.op_Addition(ballFields, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("|", ball.transform.position.x), "|"), ball.transform.position.z), "|"), ball.transform.eulerAngles.y));
				message = RuntimeServices.op_Addition(message, ballFields);
				ballFields = string.Empty;
			}
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer && GameCenterBinding.isGameCenterAvailable())
		{
			// Sent to the object with this object's name, calling syncBalls on each peer.
			GameCenterMultiplayerBinding.sendMessageToAllPeers(this.gameObject.name, "syncBalls", message);
		}
	}
	
	public virtual void networkProceedCall()
	{
		// Only sets the flag; setupGame resets it to false at the start of each game.
		this.networkProceed = true;
	}
}
