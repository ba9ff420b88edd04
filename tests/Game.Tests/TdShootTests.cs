/*
 * Tests of the shoot stage, reached by running the td scene through Td.ToShootStage. Throws are
 * scripted as drags, or as raw touches fed to Engine. Blockers, the moving hoop and the passer are
 * driven through their own methods and sampled over time with Engine.Run. Results are read from
 * the shooter's static counters and state, and from the output text.
 */
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TdShootTests
{
	/// <summary>
	/// A 100 px upward drag over 0.2 s makes one throw, followed by 3.5 s for the ball to settle
	/// and the next ball to arrive.
	/// </summary>
	const string Shot = "drag 400 300 400 400 0.2\nwait 3.5\n";

	[Fact]
	public void ADragJumpsAndItsReleaseThrowsABasketCountsAndAMissDoesNot()
	{
		// The same drag held for 1 s misses: two tries with one basket, and only one bonus text.
		string output = Td.Run(Td.ToShootStage + Shot + "drag 400 300 400 400 1\nwait 3.5\n");

		Assert.Equal(2, TdShooterGame.Tries);
		Assert.Equal(1, TdShooterGame.Baskets);
		Assert.Single(Regex.Matches(output, "Scores Bonus"));
		Assert.Contains("HoopScoreTxt: 1", output);
	}

	[Fact]
	public void AHeldTurnButtonTurnsTheShooterAndItsLiftIsNoThrowNorDoublesTheHandlers()
	{
		// Each turn holds arrow button 0 for 0.7 s, and the tap lifts the finger.
		const string HeldTurn = "press ArrowBtns 0\nwait 0.7\ntap 400 300\nwait 0.5\n";
		string output = Td.Run(Td.ToShootStage + HeldTurn + HeldTurn + Shot);
		// Each press turns 0.05 of the 20 degrees at once and, held past 0.5 s, 1 a second more: two give about 10.
		float turned = (float)System.Math.Acos(Vector3.Dot(TdCourt.StartPosition.forward, GameObject.Find("Shooter").transform.forward)) * Mathf.Rad2Deg;
		Assert.InRange(turned, 5f, 15f);
		// Only the drag's lift is read as a drag's end; copies of the handler would read the turns' lifts too.
		Assert.Single(Regex.Matches(output, "OnDragEnd:Manual"));
		Assert.Equal(1, TdShooterGame.Tries);
	}

	[Fact]
	public void ABallThatMeetsARaisedBlockerBouncesOffAndDoesNotCount()
	{
		Td.Run("wait 0.2\n");
		// The sequence is stopped so that the center blocker stays raised at its jumpHeight
		// instead of following its pattern.
		TdBallBlocker center = TdCourt.BlockerPattern.blockers[1];
		TdCourt.BlockerPattern.StopSequence();
		center.Prepare();
		center.transform.localPosition = new Vector3(0, center.jumpHeight, 0);
		Engine.Press("Play");
		Engine.Run(13);
		// As the start's drag command: a finger goes down, moves up for 0.2 s and lifts.
		Engine.Touch(400, 300, TouchPhase.Began);
		// Moves go to y 315, 330 … 390, and the lift comes at y 405 on the seventh step.
		for (int i = 1; i <= 7; i++)
		{
			Engine.Step();
			Engine.Touch(400, 300 + 15 * i, i < 7 ? TouchPhase.Moved : TouchPhase.Ended);
		}
		Engine.Run(3.5f);

		Assert.Equal(1, TdShooterGame.Tries);
		Assert.Equal(0, TdShooterGame.Baskets);
	}

	[Fact]
	public void BlockersJumpInTheirPatternsOrder()
	{
		Td.Run("wait 0.2\n");
		var pattern = GameObject.Find("Blockers PingPong").GetComponent<TdBallBlockerPattern>();
		// A fixed 2 s gap lets each 2 s loop sample the blockers 0.5 s into a jump. Any blocker
		// above y 1.5 counts as up, and the order 012101 goes back and forth.
		pattern.minGap = pattern.maxGap = 2;
		pattern.StartSequence();
		var up = new StringBuilder();
		for (int i = 0; i < 6; i++)
		{
			Engine.Run(0.5f);
			for (int b = 0; b < 3; b++)
				if (pattern.blockers[b].transform.localPosition.y > 1.5f) up.Append(b);
			Engine.Run(1.5f);
		}
		Assert.Equal("012101", up.ToString());
	}

	[Fact]
	public void AMovingHoopGlidesBetweenItsLocationsAndBack()
	{
		Td.Run("wait 0.2\n");
		var moving = GameObject.Find("Hoop Moving").GetComponent<TdHoopLocation>();
		Transform hoop = TdCourt.Hoop.transform;
		// Starting puts the hoop at location 0. After 2 s it is 1 to 5 units along x, after 4.1 s
		// it is at location 1, and 2 s later it is heading back.
		moving.StartPlaying(TdCourt.Hoop);
		Assert.Equal(moving.locations[0].position.x, hoop.position.x, 3);
		Engine.Run(2);
		Assert.InRange(hoop.position.x - moving.locations[0].position.x, 1f, 5f);
		Engine.Run(2.1f);
		Assert.Equal(moving.locations[1].position.x, hoop.position.x, 1);
		Engine.Run(2);
		Assert.InRange(hoop.position.x - moving.locations[0].position.x, 1f, 5f);
	}

	[Fact]
	public void ThePasserLobsTheBallIntoTheShootersHands()
	{
		Td.Run(Td.ToShootStage + "drag 400 300 400 400 0.2\n");
		float highest = float.MinValue;
		// The loop steps up to 60 frames until the shooter is Ready, recording the lobbed ball's
		// highest local height.
		for (int i = 0; i < 60 && TdShooter.GetState() != TdShooter.State.Ready; i++)
		{
			Engine.Step();
			GameObject lobber = GameObject.Find("BasketballLobber");
			if (lobber != null) highest = System.Math.Max(highest, lobber.transform.Find("Basketball(Clone)").localPosition.y);
		}
		Assert.Equal(TdShooter.State.Ready, TdShooter.GetState());
		Assert.InRange(highest, 2.5f, 3f);

		// A quicker lob brings the ball before the jump lands; the landing leaves the shooter Ready.
		Td.Run(Td.ToShootStage + "drag 400 300 400 400 0.2\n");
		// A 0.05 s pass brings the ball before the jump lands.
		TdCourt.BallPasser.passTime = 0.05f;
		Engine.Run(1.5f);
		Assert.Equal(TdShooter.State.Ready, TdShooter.GetState());
	}

	[Fact]
	public void SixThrowsEndTheStageWithItsResultAndTheNextRoundStarts()
	{
		var commands = new StringBuilder(Td.ToShootStage);
		for (int i = 0; i < 6; i++) commands.Append(Shot);
		// After six scripted shots, the message is closed and the result panel is resumed into the
		// next round.
		string output = Td.Run(commands + "press Close Message\nwait 6\npress PowerBandResume\nwait 0.5\n");

		// Six baskets out of six give an all-time score above 600, and the HUD moves on to level
		// 2.
		Assert.Contains("TrunkerDunker.EndShootingGame baskets=6", output);
		Assert.Contains("PowerBandBaskets: 6 / 6", output);
		Assert.True(PlayerPrefs.GetInt("7alltimescoreTD") > 600);
		Assert.Equal(1, TdCompleteGame.TotalRound);
		Assert.Equal(TdGameMode.RUN, TdCompleteGame.GetGameMode());
		Assert.Contains("HoopLevelDisplay: 2", output);
	}
}
