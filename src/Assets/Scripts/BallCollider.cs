using System;
using UnityEngine;

// The croquet rules for one ball: only the hits of the ball whose turn it is count.
[Serializable]
public class BallCollider : MonoBehaviour
{
	private Ball ballScript;
	
	public virtual void Awake()
	{
		this.ballScript = (Ball)this.GetComponent(typeof(Ball));
	}
	
	// The stroke starts: the camera follows the struck ball until the next turn lets it go.
	public virtual void hitBall(float strength)
	{
		Debug.Log("BEGIN: hitBall. strength = " + strength);
		SmoothFollow smoothFollow = (SmoothFollow)GamePlay.gmPlayScript.GetComponent(typeof(SmoothFollow));
		smoothFollow.target = this.transform.Find("CamTarget");
		CamTargetMove.myTarget = this.gameObject;
	}
	
	// A wicket is run through its two triggers in order, "Front" then "Back". A poison ball that runs any wicket
	// is out.
	public virtual void OnTriggerEnter(Collider other)
	{
		GamePlay gamePlay = GamePlay.gmPlayScript;
		int index = this.ballScript.currentWicketIndex;
		if (gamePlay.currentBall != this.ballScript || index >= Wickets.allWickets.Length)
		{
			return;
		}
		if (!this.ballScript.isPoison && other.transform.parent != Wickets.allWickets[index].transform)
		{
			return;
		}
		if (other.name == "Front" && this.ballScript.colliderIndex % 2 == 0)
		{
			this.ballScript.colliderIndex++;
		}
		else if (other.name == "Back" && this.ballScript.colliderIndex % 2 == 1)
		{
			this.ballScript.colliderIndex = 0;
			if (this.ballScript.isPoison)
			{
				this.takeOutOfPlay(this.ballScript);
				GamePlayGUI.gameState = 10; // gmStatePoisonThroughWicket
			}
			else
			{
				this.passTarget();
			}
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		GamePlay gamePlay = GamePlay.gmPlayScript;
		GameObject other = collision.gameObject;
		if (other.name == "Boundary")
		{
			// Put back where it hit once the balls are stopped.
			gamePlay.boundaryHitBalls.Add(this.gameObject);
			gamePlay.pointOfHit.Add(this.transform.position);
			return;
		}
		if (gamePlay.currentBall != this.ballScript)
		{
			return;
		}
		Ball otherBall = (Ball)other.GetComponent(typeof(Ball));
		int index = this.ballScript.currentWicketIndex;
		if (!otherBall)
		{
			if (index < Wickets.allWickets.Length && other == Wickets.allWickets[index])
			{
				// A stake is hit, not run. After the turning stake the ball is placed beside it.
				this.passTarget();
				if (index == 7)
				{
					Vector3 beside = other.transform.position;
					beside.y = this.transform.position.y;
					beside.z -= 1f;
					this.ballScript.positionToMoveTo = beside;
				}
			}
		}
		else if (this.ballScript.isPoison)
		{
			this.takeOutOfPlay(otherBall);
			GamePlayGUI.gameState = 3; // gmStatePlayerPoisoned
		}
		else if (otherBall.isPoison)
		{
			this.takeOutOfPlay(otherBall);
			GamePlayGUI.gameState = 4; // gmStatePlayerKilledPoison
		}
		else if (other != gamePlay.lastBallHit)
		{
			gamePlay.lastBallHit = other;
			GamePlayGUI.gameState = 2; // gmStateCroquet
			this.earnStrokes(2);
		}
	}
	
	public virtual void passTarget()
	{
		this.ballScript.currentWicketIndex++;
		Debug.Log(this.ballScript.theColor + " moves on to target " + this.ballScript.currentWicketIndex);
		this.earnStrokes(1);
	}
	
	// Never more than two bonus strokes in hand.
	public virtual void earnStrokes(int strokes)
	{
		GamePlay gamePlay = GamePlay.gmPlayScript;
		this.ballScript.strokeCount = gamePlay.bonusStrokes;
		this.ballScript.addStrokes(strokes);
		gamePlay.bonusStrokes = this.ballScript.strokeCount;
	}
	
	// The ball leaves the game and its colour goes off; playerTurnIndex still names the player whose turn it is.
	public virtual void takeOutOfPlay(Ball ball)
	{
		GamePlay gamePlay = GamePlay.gmPlayScript;
		Debug.Log(ball.theColor + " is out");
		if (Array.IndexOf(Balls.allBalls, ball) < gamePlay.playerTurnIndex)
		{
			gamePlay.playerTurnIndex--;
		}
		switch (ball.positionInArray)
		{
			case 0:
				MainMenu.blueOn = false;
				break;
			case 1:
				MainMenu.redOn = false;
				break;
			case 2:
				MainMenu.blackOn = false;
				break;
			case 3:
				MainMenu.yellowOn = false;
				break;
		}
		Balls.removeBall(ball);
	}
}
