/*
 * Tests that play the td scene from a command script and then check the game's static state and
 * printed output. Td.Run seeds Unity's random generator and hands the commands (waits, presses,
 * swipes, keys, drags) to FreshStart.Run. After a run, a test reads the game's static members or
 * drives Engine directly, one step or a span of seconds at a time. Td.Shown pulls the per-wait
 * state lines out of the output. Td.AtRunner drops a collider on the runner so a component added
 * to it is met on the next step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The td scene as the start runs it, with fresh prefs and the server's account as its data file has it.</summary>
static class Td
{
	public static string Run(string commands)
	{
		// A fixed seed makes the same command script give the same random draws from run to run.
		UnityEngine.Random.seed = 5;
		return FreshStart.Run("td", commands);
	}

	/// <summary>The scene's state lines, one after each wait.</summary>
	public static List<string> Shown(string output)
	{
		// Index 0 is the line after the first wait. In the swipe test, the waits 0.5, 2.05, 0.1,
		// 1.6, 0.5, 0.5 and 0.1 give shown[0] to shown[6].
		return output.Split('\n').Where(l => l.StartsWith("td: ")).Select(l => l.Trim()).ToList();
	}

	/// <summary>
	/// The 13 seconds of running take the runner to the track's end, so the script finishes in the
	/// shoot stage.
	/// </summary>
	public const string ToShootStage = "wait 0.5\npress Play\nwait 13\n";

	/// <summary>A box of the given size on a new object where the runner is, to be met in the next frame.</summary>
	public static GameObject AtRunner(string name, bool trigger = true)
	{
		var go = new GameObject(name);
		// Pass false for a solid collider.
		go.AddComponent<Collider>().isTrigger = trigger;
		// The object is placed where the runner already is, so the overlap starts without the
		// runner having to move into it.
		go.transform.position = TdRunner.CurrentPos;
		return go;
	}
}

public class TdRunTests
{
	[Fact]
	public void EnteringTheGameRecordsTheFirstRunAndSetsUpRoundOneWithTrackCourtAndHud()
	{
		// Play is not pressed, so this is the state on entering, before any running.
		string output = Td.Run("wait 0.5\n");

		Assert.True(TdCompleteGame.FirstRun);
		Assert.True(PlayerPrefs.HasKey("TDFirstRunComplete"));
		Assert.Equal(0, TdCompleteGame.Round);
		Assert.Equal(TdGameMode.RUN, TdCompleteGame.GetGameMode());
		// Level 1 has three sections, each followed by padding, after the scene's first segment.
		Assert.Equal(7, GameObject.Find("Track").GetComponentsInChildren<TdTrackSegment>(true).Length);
		// The entrance must sit at the track's end point, within 0.01.
		Assert.True((GameObject.Find("Entrance").transform.position - TdTrack.EndPoint).magnitude < 0.01f);
		// Round 0 shows as level 1 on the HUD, and the run starts with 60 seconds and 150 health.
		Assert.Contains("HoopLevelDisplay: 1", output);
		Assert.Contains("Timer: 1:00", output);
		Assert.Contains("Health: 150", output);

		// Entering a second time, with the prefs key now saved, no longer reports a first run.
		TdCompleteGame.EnterGame();
		Assert.False(TdCompleteGame.FirstRun);
	}

	[Fact]
	public void RunningCountsDownAndUpAndEachSwipeMovesTheRunner()
	{
		List<string> shown = Td.Shown(Td.Run(
			"wait 0.5\npress Play\nwait 2.05\nswipe up\nwait 0.1\nwait 1.6\nswipe left\nwait 0.5\nswipe right\nwait 0.5\nswipe down\nwait 0.1\n"));

		// Timing starts at 60, so after 2.05 s of running the timer reads 58 and some distance has
		// been covered.
		Assert.Contains("round 1 RUN, time 58, score", shown[1]);
		Assert.DoesNotContain("distance 0,", shown[1]);
		// The game's Distance mirrors the runner's own distanceTravelled.
		Assert.Equal(TdRunner.Instance.distanceTravelled, TdRunnerGame.Distance);
		// A swipe up makes the runner jump; 1.6 s later it is back to Run.
		Assert.Contains("runner Jump in lane Center", shown[2]);
		Assert.Contains("runner Run in lane Center", shown[3]);
		Assert.Contains("in lane Left", shown[4]);
		Assert.Contains("in lane Center", shown[5]);
		Assert.Contains("runner Duck", shown[6]);

		// Each key moves the runner, not only the first; a finger held 8 px off its press point does not.
		shown = Td.Shown(Td.Run("wait 0.5\npress Play\nwait 0.5\nkey left down\nkey left up\nwait 0.5\nkey right down\nkey right up\nwait 0.5\n" +
			"drag 400 300 392 300 0.5\nwait 0.5\n"));
		Assert.Contains("runner Run in lane Left", shown[2]);
		Assert.Contains("runner Run in lane Center", shown[3]);
		Assert.Contains("runner Run in lane Center", shown[4]);
	}

	[Fact]
	public void TappingATeamMatePassesTheBallThatComesBackToTheRunner()
	{
		Td.Run("wait 0.5\npress Play\nwait 0.3\n");
		// The tap lands one unit above the team mate, turned into a screen point.
		Vector3 at = TdRunnerGame.Camera.WorldToScreenPoint(GameObject.Find("Friend").transform.position + Vector3.up);
		// Began and Ended on separate steps make one tap.
		Engine.Touch(at.x, at.y, TouchPhase.Began);
		Engine.Step();
		Engine.Touch(at.x, at.y, TouchPhase.Ended);
		Engine.Step();
		// The ball leaves the runner at once and comes back within 1.1 s.
		Assert.False(TdRunner.HasBall);
		Engine.Run(1.1f);
		Assert.True(TdRunner.HasBall);
	}

	[Fact]
	public void AnObstacleCostsHealthUnlessTheRunnerIsInItsMove()
	{
		Td.Run("wait 0.5\npress Play\nwait 0.5\n");
		// The hurdle needs a Jump, and the runner is running, so the hurdle hits on the next step.
		var hurdle = Td.AtRunner("Hurdle").AddComponent<TdObstacle>();
		hurdle.requiredAction = TdRunner.State.Jump;
		hurdle.damage = 20;
		Engine.Step();
		// Endurance 20 takes a tenth off: 150 - 18.
		Assert.Equal(132, TdRunner.Health);

		// Jumping before the second hurdle appears makes it pass with no damage.
		TdRunner.Dodge(TdRunner.State.Jump);
		var second = Td.AtRunner("Hurdle").AddComponent<TdObstacle>();
		second.requiredAction = TdRunner.State.Jump;
		second.damage = 20;
		Engine.Run(0.2f);
		Assert.Equal(132, TdRunner.Health);
	}

	[Fact]
	public void ASpringboardLaunchesAJumpingRunnerToItsLandingAndHurtsOneRunningIntoIt()
	{
		Td.Run("wait 0.5\npress Play\nwait 0.5\n");
		TdTrack track = GameObject.Find("Track").GetComponent<TdTrack>();
		// Names and prefabs are parallel arrays: the index of a name picks its prefab.
		GameObject prefab = track.segments[System.Array.IndexOf(track.segmentNames, "Springboard")];

		TdRunner.Dodge(TdRunner.State.Jump);
		// The board is placed 3 units back along z from the runner.
		var board = (GameObject)Object.Instantiate(prefab, TdRunner.CurrentPos - new Vector3(0, 0, 3), Quaternion.identity);
		Engine.Run(0.95f);
		// Still jumping when it meets the board, the runner is under Controlled state and carried
		// near the board's Landing point.
		Assert.Equal(TdRunner.State.Controlled, TdRunner.CurrentState);
		Assert.True((board.transform.Find("Landing").position - TdRunner.CurrentPos).magnitude < 0.5f);
		// 0.1 s later it runs again and has lost no health.
		Engine.Run(0.1f);
		Assert.Equal(TdRunner.State.Run, TdRunner.CurrentState);
		Assert.Equal(150, TdRunner.Health);

		// Running into a board without jumping costs 22 health: 150 falls to 128.
		Object.Instantiate(prefab, TdRunner.CurrentPos - new Vector3(0, 0, 3), Quaternion.identity);
		Engine.Step();
		Assert.Equal(128, TdRunner.Health);
	}

	[Theory]
	[InlineData("Td Boost Time", 0, 5, 0, 0)]
	[InlineData("Td Boost Coin", 2, 0, 0, 0)]
	[InlineData("Td Boost Points", 0, 0, 100, 0)]
	[InlineData("Td Boost Health", 0, 0, 0, 10)]
	public void APowerUpAppliesWhenTheRunnerRunsThroughItsSlot(string boost, int coins, int time, int score, int health)
	{
		Td.Run("wait 0.5\npress Play\nwait 0.5\n");
		// Health is lowered first so that the health boost has room to show its gain.
		TdRunner.Hit(20);
		// The four values are read before the power-up so that only the change is compared.
		int coins0 = ServiceManager.GetCoins(), time0 = TdRunnerGame.TimeLeft, score0 = TdRunnerGame.Score, health0 = TdRunner.Health;
		Td.AtRunner("Slot").AddComponent<TdPowerupSpawner>().Spawn(boost);
		Engine.Step();

		// Each row expects its own stat to change and the other three to stay; for the coin row
		// that is +2 coins, 0, 0 and 0.
		Assert.Equal(new[] { coins, time, score, health },
			new[] { ServiceManager.GetCoins() - coins0, TdRunnerGame.TimeLeft - time0, TdRunnerGame.Score - score0, TdRunner.Health - health0 });
	}

	[Fact]
	public void ASpeedPowerUpMakesTheRunnerInvincibleForAWhile()
	{
		Td.Run("wait 0.5\npress Play\nwait 0.5\n");
		Td.AtRunner("Slot").AddComponent<TdPowerupSpawner>().Spawn("Td Boost Speed");
		Engine.Step();
		// While the boost lasts, Hit(50) takes no health; after 2.5 s the boost has ended.
		Assert.True(TdRunner.HasSpeedBoost());
		TdRunner.Hit(50);
		Assert.Equal(150, TdRunner.Health);
		Engine.Run(2.5f);
		Assert.False(TdRunner.HasSpeedBoost());
	}

	[Fact]
	public void PowerUpsComeByTheRoundsWeights()
	{
		Td.Run("wait 0.2\n");
		TdRunnerGame game = GameObject.Find("Td Runner Game").GetComponent<TdRunnerGame>();
		// GetBoost(3) reads bonusRatio[2]: only Coin has weight there, so it must pick the coin
		// boost. All-zero weights at index 3 make GetBoost(4) return an empty string.
		game.bonusRatio[2] = new TdBonusWeight { Coin = 100 };
		game.bonusRatio[3] = new TdBonusWeight();

		Assert.Equal("Td Boost Coin", TdRunnerGame.GetBoost(3));
		Assert.Equal("", TdRunnerGame.GetBoost(4));
	}

	[Fact]
	public void HealthAtZeroOffersAContinueGivingUpEndsTheRunInDefeatWithItsStatsAndTryAgainStartsAfresh()
	{
		Td.Run("wait 0.5\npress Play\nwait 2.5\n");
		int score = TdRunnerGame.Score;
		// 200 exceeds the 150 health, so the run stops: the game pauses with timeScale 0 and
		// offers a continue paid in health.
		TdRunner.Hit(200);
		Engine.Step();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameObject.Find("ContHealth") != null);

		// Giving up stops the runner and shows the result panel with the distance. The run's score
		// is saved as the all-time score.
		Engine.Press("Give Up");
		Engine.Step();
		Assert.Equal(TdRunner.State.Stop, TdRunner.CurrentState);
		Assert.True(GameObject.Find("PowerBandTryAgain") != null);
		Assert.Contains("PowerBandDistance: " + TdRunnerGame.Distance, Engine.Output.ToString());
		Assert.Equal(score, PlayerPrefs.GetInt("7alltimescoreTD"));

		// Try again starts afresh: score 0, 60 seconds and no rounds counted.
		Engine.Press("PowerBandTryAgain");
		Engine.Step();
		Assert.Equal(0, TdRunnerGame.Score);
		Assert.Equal(60, TdRunnerGame.TimeLeft);
		Assert.Equal(0, TdCompleteGame.TotalRound);
	}

	[Fact]
	public void TimeAtZeroDrainsHealthUntilTheContinueAndAPaidContinueBuysTime()
	{
		Td.Run("wait 0.5\npress Play\nwait 0.5\n");
		// With 100 health gone and 1 second left, the timer hits zero and then drains the rest of
		// the health within 4 s, which brings up the standard continue.
		TdRunner.Hit(100);
		TdRunnerGame.AddTime(-59);
		Engine.Run(4);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameObject.Find("ContStandard") != null);

		// The account's 40 coins pay 25 for 25 more seconds, and play resumes at full speed.
		Engine.Press("Continue Run");
		Engine.Step();
		Assert.Equal(40 - 25, ServiceManager.GetCoins());
		Assert.Equal(25, TdRunnerGame.TimeLeft);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheEndOfTheTrackEntersTheShootStageAndAfterItTheNextRound()
	{
		string output = Td.Run(Td.ToShootStage);
		Assert.Equal(TdGameMode.SHOOT, TdCompleteGame.GetGameMode());
		Assert.Contains("TdShooter:ResetGame", output);

		// Leaving the shoot stage returns to running in the next round; both Round and TotalRound
		// become 1.
		TdCompleteGame.NextStage();
		Assert.Equal(TdGameMode.RUN, TdCompleteGame.GetGameMode());
		Assert.Equal(1, TdCompleteGame.Round);
		Assert.Equal(1, TdCompleteGame.TotalRound);
	}

	[Fact]
	public void PastRoundFifteenPlayFallsBackToRoundThirteen()
	{
		Td.Run("wait 0.2\n");
		TdCompleteGame game = GameObject.Find("Td Complete Game").GetComponent<TdCompleteGame>();
		// The forced round is 15. With forcing off (-1), the next stage would pass 15 and falls
		// back to 13 instead.
		game.ForceRound = 15;
		TdCompleteGame.NextStage();
		game.ForceRound = -1;
		TdCompleteGame.NextStage();

		Assert.Equal(13, TdCompleteGame.Round);
	}}
