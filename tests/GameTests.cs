using System;
using UnityEngine;
using Xunit;

public class SetUpTests
{
	[Fact]
	public void SinglePlayerMakesThePlayerAndTheComputerInColourOrderOnSixteenTargets()
	{
		Play.Boot();
		GamePlay game = Play.Game(true, "Red");
		int first = Math.Min(1, GamePlay.computerIndex);
		Assert.Equal(2, Balls.allBalls.Length);
		Assert.Equal(first, Balls.allBalls[0].positionInArray);
		Assert.Equal(1 + GamePlay.computerIndex - first, Balls.allBalls[1].positionInArray);
		Assert.Equal(first == 1, GamePlay.myTurn);
		Assert.Equal(16, Wickets.allWickets.Length);
		Assert.Equal("EndStake", Wickets.allWickets[15].name);
		Vector3 marker = GamePlay.currentBouncy.transform.position;
		Assert.Equal(Wickets.allWickets[0].transform.position.z, marker.z);
		Assert.Equal(Wickets.allWickets[0].transform.position.x, marker.x);
		Assert.Contains("Red: 16", Host.Describe());
	}

	[Fact]
	public void MultiplayerMakesEveryBallThatIsOnAndASecondGameOnlyItsOwn()
	{
		Play.Boot();
		Play.Game(false, "Yellow", "Blue", "Black");
		Assert.Equal(new[] { "Blue", "Black", "Yellow" }, Array.ConvertAll(Balls.allBalls, b => b.theColor));
		Assert.Equal("[GamePlay_Backyard] Blue: 16 | Black: 16 | Yellow: 16", Host.Describe());
		Ball oldBall = Balls.allBalls[0];
		Play.Do("tap pauseButton", "frames 15", "tap menuButton", "frames 320");
		Assert.Equal("Menu_iPhone_Main", Application.loadedLevelName);
		Play.Game(false, "Red", "Blue");
		Assert.Equal(new[] { "Blue", "Red" }, Array.ConvertAll(Balls.allBalls, b => b.theColor));
		Assert.True(oldBall == null);
		Assert.Single(Engine.scene.FindAll(o => o.name == "Blue Ball"));
	}
}
