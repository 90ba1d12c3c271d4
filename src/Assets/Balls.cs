using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Balls : MonoBehaviour
{
	public static Balls theBalls;
	
	// The balls in play, in play order: every turn, label and message reads them by index.
	public static Ball[] allBalls = new Ball[0];
	
	private static List<Ball> addedBalls = new List<Ball>();
	
	public virtual void Awake()
	{
		Balls.theBalls = this;
	}
	
	public static void addBall(Ball ball)
	{
		Balls.addedBalls.Add(ball);
	}
	
	public static void convertToBuiltInArray()
	{
		Balls.allBalls = Balls.addedBalls.ToArray();
	}
	
	public static void clearOldBalls()
	{
		foreach (Ball ball in Balls.addedBalls)
		{
			UnityEngine.Object.Destroy(ball.gameObject);
		}
		Balls.addedBalls.Clear();
		Balls.convertToBuiltInArray();
	}
	
	// A ball that is out of the game.
	public static void removeBall(Ball ball)
	{
		Balls.addedBalls.Remove(ball);
		Balls.convertToBuiltInArray();
		UnityEngine.Object.Destroy(ball.gameObject);
	}
}
