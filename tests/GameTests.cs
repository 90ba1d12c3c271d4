/*
 * Checks game set-up, shooting, the course rules and poison balls by driving games through Play
 * and Host, then reading the balls, the wickets and GamePlay's fields. Each test boots afresh and
 * starts either a single-player game against the computer (Play.Game with true) or a multiplayer
 * game (false). It then moves balls by hand with Play.Place or transform.position, so that one
 * shot reaches the case under test. The described screen doubles as a scoreboard. Each ball's
 * count is the number of targets still to go: 16 at the start, 15 after wicket 0 and 0 at the end
 * stake.
 */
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
		// Balls are ordered by colour slot, and Red sits in slot 1. If the computer takes slot 0,
		// first is 0: the computer comes first in the array, Red second (1 + 0 - 0 = 1) and myTurn
		// is false. If the computer takes slot 2, first is 1: Red comes first, the computer is at
		// 1 + 2 - 1 = 2 and myTurn is true.
		int first = Math.Min(1, GamePlay.computerIndex);
		Assert.Equal(2, Balls.allBalls.Length);
		Assert.Equal(first, Balls.allBalls[0].positionInArray);
		Assert.Equal(1 + GamePlay.computerIndex - first, Balls.allBalls[1].positionInArray);
		Assert.Equal(first == 1, GamePlay.myTurn);
		// Sixteen targets, the last being the end stake at index 15.
		Assert.Equal(16, Wickets.allWickets.Length);
		Assert.Equal("EndStake", Wickets.allWickets[15].name);
		// The target marker starts over wicket 0, matching it in x and z.
		Vector3 marker = GamePlay.currentBouncy.transform.position;
		Assert.Equal(Wickets.allWickets[0].transform.position.z, marker.z);
		Assert.Equal(Wickets.allWickets[0].transform.position.x, marker.x);
		Assert.Contains("Red: 16", Host.Describe());
		// A single-player game sends nothing to Game Center.
		Assert.Empty(GameCenterBinding.sent);
	}

	[Fact]
	public void MultiplayerMakesEveryBallThatIsOnAndASecondGameOnlyItsOwn()
	{
		Play.Boot();
		Play.Game(false, "Yellow", "Blue", "Black");
		// Balls come out in colour order, not in the order they were asked for.
		Assert.Equal(new[] { "Blue", "Black", "Yellow" }, Array.ConvertAll(Balls.allBalls, b => b.theColor));
		Assert.Equal("[GamePlay_Backyard] Blue: 16 | Black: 16 | Yellow: 16", Host.Describe());
		Ball oldBall = Balls.allBalls[0];
		// Leaving through the pause menu and waiting past Loading returns to the main menu before
		// the second game starts.
		Play.Do("tap pauseButton", "frames 15", "tap menuButton", "frames 320");
		Assert.Equal("Menu_iPhone_Main", Application.loadedLevelName);
		Play.Game(false, "Red", "Blue");
		Assert.Equal(new[] { "Blue", "Red" }, Array.ConvertAll(Balls.allBalls, b => b.theColor));
		// Compared with == rather than Assert.Null, so the engine's object equality decides: the
		// first game's ball must be destroyed, leaving a single Blue Ball in the scene.
		Assert.True(oldBall == null);
		Assert.Single(Engine.scene.FindAll(o => o.name == "Blue Ball"));
	}
}

public class ShotTests
{
	[Fact]
	public void DragTurnsCameraAndBallTogetherAndThePowerBallFires()
	{
		Play.Boot();
		GamePlay game = Play.Game(true, "Blue");
		Transform camera = game.camController.transform;
		Transform ball = game.currentBall.transform;
		float compass = ((TouchMoveView)GameObject.Find("GUI Scripts").GetComponent(typeof(TouchMoveView))).compass.transform.eulerAngles.z;
		// A drag of 100 pixels to the right leaves camera and ball both at a heading of 350
		// degrees. The compass turns by the same amount, modulo 360.
		Play.Do("drag 200 100 300 100");
		Assert.Equal(350f, camera.eulerAngles.y, 2);
		Assert.Equal(350f, ball.eulerAngles.y, 2);
		Assert.Equal((compass + 350f) % 360f, GameObject.Find("compass").transform.eulerAngles.z, 2);
		Assert.True(game.shootingMode);
		Assert.NotNull(Host.Button("powerMeter"));
		Play.Shoot(30);
		Rigidbody body = game.currentBall.rigidbody;
		// Strength 30 becomes 30 * 20 * 2 + 200 = 1400, scaled by deltaTime. The expected speed is
		// therefore 1400 * deltaTime / mass, checked to three decimals.
		Assert.Equal((30 * 20 * 2 + 200) * Time.deltaTime / body.mass, body.velocity.magnitude, 3);
		Play.Do("frames 1");
		// One frame after the shot, the power meter is gone.
		Assert.Null(Host.Button("powerMeter"));
	}

	[Fact]
	public void ComputerAimsItsBallAtItsTargetAndTakesARoquetWithoutTheMenu()
	{
		Play.Boot();
		GamePlay game = Play.Game(true, "Blue");
		Ball person = Balls.allBalls[0];
		Ball computer = Balls.allBalls[1];
		computer.numberOfHits = 1;
		// The computer's ball is moved to (8.95, -3). The person's weak shot of 5 only hands over
		// the turn.
		computer.transform.position = new Vector3(8.95f, 0.25f, -3f);
		Play.Shoot(5);
		Play.Do("frames 200");
		// Toward wicket 1 at (0.95, 3): atan2(-8, 6).
		Assert.False(GamePlay.myTurn);
		// atan2 gives -53.13 degrees, which eulerAngles wraps to 360 - 53.13 = 306.87.
		Assert.Equal(306.87f, computer.transform.eulerAngles.y, 1);
		// The offset from the computer's ball is (-0.8, 0.6), a tenth of (-8, 6). That puts the
		// person's ball on the computer's line of fire, so the shot hits it. The hit is recorded,
		// but no roquet menu is shown on the computer's turn.
		person.transform.position = new Vector3(8.15f, 0.25f, -2.4f);
		Play.Do("frames 60");
		Assert.True(game.lastBallHit == person.gameObject);
		Assert.DoesNotContain("Roquet!", Host.Describe());
	}
}

public class CourseTests
{
	/// <summary>
	/// Starts a multiplayer game with Blue and Red first and any extra colours after them.
	/// </summary>
	private static GamePlay TwoBalls(params string[] more)
	{
		Play.Boot();
		string[] balls = new string[more.Length + 2];
		balls[0] = "Blue";
		balls[1] = "Red";
		more.CopyTo(balls, 2);
		return Play.Game(false, balls);
	}

	[Fact]
	public void ARunWicketMovesTheBallOnWithABonusStrokeAndTheTurnPassesWhenNoneIsLeft()
	{
		GamePlay game = TwoBalls();
		Ball blue = Balls.allBalls[0];
		// A shot of 40 from the start runs wicket 0: Blue's target index moves to 1, Blue keeps
		// the turn and earns one bonus stroke.
		Play.Shoot(40);
		Play.Do("frames 250");
		Assert.Equal(1, blue.currentWicketIndex);
		Assert.Equal(0, game.playerTurnIndex);
		Assert.Equal(1, game.bonusStrokes);
		Assert.Equal("[GamePlay_Backyard] Blue: 15 | Red: 16", Host.Describe());
		Ball red = Balls.allBalls[1];
		red.numberOfHits = 1;
		// Red is placed away from Blue. Blue's next shot of 5 spends the bonus stroke, and the
		// turn then passes, announced first as Red's turn and then by the Behind the wicket
		// message.
		Play.Place(red, 3f, 9f, 0f);
		Play.Shoot(5);
		Play.Do("frames 150");
		Assert.Equal("[GamePlay_Backyard] Blue: 15 | Red: 16 | Red's turn", Host.Describe());
		Play.Do("frames 100");
		Assert.Equal(1, game.playerTurnIndex);
		Assert.Equal("[GamePlay_Backyard] Blue: 15 | Red: 16 | Behind the wicket", Host.Describe());
	}

	[Fact]
	public void AWicketCountsOnlyRunThroughBothTriggersInOrder()
	{
		GamePlay game = TwoBalls();
		Ball blue = Balls.allBalls[0];
		// A weaker shot of 27 crosses only the first of the wicket's two triggers (colliderIndex
		// 1) by frame 130. It does not complete the run, so colliderIndex returns to 0, no wicket
		// counts and the turn passes.
		Play.Shoot(27);
		Play.Do("frames 130");
		Assert.Equal(1, blue.colliderIndex);
		Play.Do("frames 250");
		Assert.Equal(0, blue.colliderIndex);
		Assert.Equal(0, blue.currentWicketIndex);
		Assert.Equal(1, game.playerTurnIndex);
		Ball red = game.currentBall;
		Play.Place(blue, 5f, -5f, 0f);
		// Red shoots heading 180 degrees, meeting the triggers out of order. That counts for
		// nothing and earns no bonus stroke.
		Play.Place(red, 0.95f, 5f, 180f);
		Play.Shoot(25);
		Play.Do("frames 250");
		Assert.Equal(0, red.currentWicketIndex);
		Assert.Equal(0, game.bonusStrokes);
	}

	[Fact]
	public void StakesAreHitAndTheTurningStakePlacesTheBallForTheWayBack()
	{
		GamePlay game = TwoBalls();
		Ball blue = game.currentBall;
		// From target 7, a shot into the turning stake raises the index to 8, earns one bonus
		// stroke and sets the ball at (-0.95, 0.25, 30) for the way back.
		blue.currentWicketIndex = 7;
		Play.Place(blue, 0f, 28f, 0f);
		Play.Shoot(20);
		Play.Do("frames 250");
		Assert.Equal(8, blue.currentWicketIndex);
		Assert.Equal(1, game.bonusStrokes);
		Assert.Equal(new Vector3(-0.95f, 0.25f, 30f), blue.transform.position);
		blue.currentWicketIndex = 15;
		Play.Place(blue, -0.95f, 2f, 180f);
		Play.Shoot(20);
		Play.Do("frames 250");
		Assert.Equal(16, blue.currentWicketIndex);
		// Index 16 leaves 16 - 16 = 0 targets, which shows as Blue: 0 and ends the game.
		Assert.Equal("[GamePlay_Backyard] Blue: 0 | Red: 16 | Blue wins", Host.Describe());
	}

	[Fact]
	public void ARoquetOffersTheCroquetShotWhichDrivesTheOtherBall()
	{
		GamePlay game = TwoBalls();
		Ball blue = game.currentBall;
		Ball red = Balls.allBalls[1];
		Play.Place(red, 0.95f, 0f, 0f);
		Play.Shoot(20);
		Play.Do("frames 250");
		// Hitting Red makes it the last ball hit, earns two bonus strokes and raises the croquet
		// question.
		Assert.True(game.lastBallHit == red.gameObject);
		Assert.Equal(2, game.bonusStrokes);
		Assert.Contains("Roquet! Take a croquet shot?", Host.Describe());
		Play.Do("tap roquetYesButton", "frames 15");
		// Taking the croquet shot sets Blue 0.56 from Red. The next shot must then leave Blue in
		// place and drive Red more than a unit.
		Assert.Equal(0.56f, Vector3.Distance(blue.transform.position, red.transform.position), 2);
		Vector3 bluePosition = blue.transform.position;
		Vector3 redPosition = red.transform.position;
		Play.Shoot(40);
		Play.Do("frames 100");
		Assert.Equal(bluePosition, blue.transform.position);
		Assert.True(Vector3.Distance(redPosition, red.transform.position) > 1f);
		// A fresh game declines the croquet shot instead: Blue keeps the turn, both bonus strokes
		// and shooting mode.
		game = TwoBalls();
		Play.Place(Balls.allBalls[1], 0.95f, 0f, 0f);
		Play.Shoot(20);
		Play.Do("frames 250", "tap roquetNoButton", "frames 15");
		Assert.Equal(0, game.playerTurnIndex);
		Assert.Equal(2, game.bonusStrokes);
		Assert.True(game.shootingMode);
		Assert.DoesNotContain("Roquet!", Host.Describe());
	}

	[Fact]
	public void NeverMoreThanTwoBonusStrokesInHand()
	{
		GamePlay game = TwoBalls();
		// Red waits further along Blue's line, so one shot both runs the wicket (one stroke) and
		// hits Red (two strokes); the three are cut to two.
		Play.Place(Balls.allBalls[1], 0.95f, 4.5f, 0f);
		Play.Shoot(40);
		Play.Do("frames 150");
		Assert.Equal(1, game.currentBall.currentWicketIndex);
		Assert.Equal(2, game.bonusStrokes);
	}

	[Fact]
	public void ABallThatHitsTheBoundaryIsPutBackWhereItHit()
	{
		GamePlay game = TwoBalls();
		Ball blue = game.currentBall;
		// Blue starts at x 19 heading 90 degrees, toward the boundary. Within 20 frames the ball
		// and its point of hit are recorded.
		Play.Place(blue, 19f, 0f, 90f);
		Play.Shoot(20);
		Play.Do("frames 20");
		Assert.True((GameObject)game.boundaryHitBalls[0] == blue.gameObject);
		Vector3 hit = (Vector3)game.pointOfHit[0];
		// Moving the ball off the lawn by hand shows that the later reset uses the recorded point,
		// not where the ball ended up; the list is emptied afterwards.
		blue.transform.position = new Vector3(25f, 0.25f, 0f);
		Play.Do("frames 300");
		Assert.Equal(hit, blue.transform.position);
		Assert.Equal(0, game.boundaryHitBalls.length);
	}
}

public class PoisonTests
{
	private static GamePlay Game(params string[] balls)
	{
		Play.Boot();
		return Play.Game(false, balls);
	}

	// Once the board is gone the ball in play shoots, and its turn ends as usual.
	private static void NextShotPassesTheTurn(GamePlay game)
	{
		Play.Do("frames 100");
		Play.Place(game.currentBall, 5f, 0f, 90f);
		Play.Shoot(20);
		Play.Do("frames 300");
		Assert.Equal(1, game.playerTurnIndex);
	}

	[Fact]
	public void ABallWithOnlyTheEndStakeLeftTurnsPoisonAndPutsOutTheBallItHits()
	{
		GamePlay game = Game("Blue", "Red", "Black");
		Ball blue = game.currentBall;
		Ball red = Balls.allBalls[1];
		// With index 15, only the end stake is left. getCurrentTarget then turns Blue poison,
		// gives its material the poison colour and aims it at a ball, Red here, instead of a
		// wicket.
		blue.currentWicketIndex = 15;
		game.getCurrentTarget();
		Assert.True(blue.isPoison);
		Assert.Equal(blue.poisonColor.b, blue.GetComponent<Renderer>().material.color.b);
		Assert.True(game.currentTarget == red.transform);
		// Red's icon position is kept so the test can see Black's icon take that place once Red is
		// out, while Red's own icon moves to x 2.
		Vector3 redIcon = Host.Button("redBall").transform.position;
		red.transform.position = new Vector3(0.95f, 0.25f, 0f);
		Play.Shoot(20);
		Play.Do("frames 60");
		// Red is out for good: destroyed, dropped from allBalls and switched off in MainMenu,
		// while Blue keeps the turn.
		Assert.True(red == null);
		Assert.Equal(new[] { "Blue", "Black" }, System.Array.ConvertAll(Balls.allBalls, b => b.theColor));
		Assert.False(MainMenu.redOn);
		Assert.Contains("Poisoned player.", Host.Describe());
		Assert.Equal(2f, Host.Button("redBall").transform.position.x);
		Assert.Equal(redIcon.x, Host.Button("blackBall").transform.position.x);
		Assert.Equal(0, game.playerTurnIndex);
		NextShotPassesTheTurn(game);
	}

	[Fact]
	public void ABallThatHitsAPoisonBallKillsIt()
	{
		GamePlay game = Game("Blue", "Red", "Black");
		Ball black = Balls.allBalls[2];
		// Black is made poison by hand and set in Blue's path; hitting a poison ball removes it.
		black.makePoison();
		black.transform.position = new Vector3(0.95f, 0.25f, 0f);
		Play.Shoot(20);
		Play.Do("frames 60");
		Assert.True(black == null);
		Assert.Equal(2, Balls.allBalls.Length);
		Assert.Contains("Killed Poisoned   ball.", Host.Describe());
		NextShotPassesTheTurn(game);
	}

	[Fact]
	public void APoisonBallThatRunsAWicketIsOutAndPlayGoesOn()
	{
		GamePlay game = Game("Blue", "Red", "Black");
		game.currentBall.makePoison();
		Play.Shoot(40);
		Play.Do("frames 100");
		// A poison ball that runs a wicket is removed itself. The balls shift down, so index 0 and
		// allBalls[0] now mean Red.
		Assert.Equal(new[] { "Red", "Black" }, System.Array.ConvertAll(Balls.allBalls, b => b.theColor));
		Assert.Contains("Passed Through   Wicket", Host.Describe());
		Play.Do("frames 300");
		Assert.Equal(0, game.playerTurnIndex);
		Assert.True(game.currentBall == Balls.allBalls[0]);
	}

	[Fact]
	public void TheLastBallLeftWins()
	{
		GamePlay game = Game("Blue", "Red");
		// With two balls, poison Blue knocking Red out leaves Blue alone, which counts as a win.
		game.currentBall.makePoison();
		Balls.allBalls[1].transform.position = new Vector3(0.95f, 0.25f, 0f);
		Play.Shoot(20);
		Play.Do("frames 60");
		Assert.Contains("Blue wins", Host.Describe());
	}
}
