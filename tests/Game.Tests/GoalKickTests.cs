/*
 * Runs the goal game's kick scene from the start through Goal.Run and then checks the printed
 * lines, PlayerPrefs, the signed-in server account and the scene's objects. Goal.Run wraps
 * FreshStart.Run with TUTORIAL_2 set to 1 and fails if Engine.Exceptions holds anything.
 * Goal.MolePhaseTotals fills PlayerControllerNew's static final totals before a run, standing in
 * for the mole phase's results. Several tests keep driving the same static world after Goal.Run
 * returns, through Engine.Press, Engine.Run, Engine.Step and Engine.Mouse, so they inspect the
 * scene that run left behind.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The goal game's runs from the start, each with fresh PlayerPrefs and the server's account afresh.</summary>
static class Goal
{
	public static string Run(string scene, string commands, params string[] prefs)
	{
		// Prefs are name and value pairs; TUTORIAL_2 goes first, so a caller passing TUTORIAL_2
		// again would overwrite it with its own value.
		string output = FreshStart.Run(scene, commands, new[] { "TUTORIAL_2", "1" }.Concat(prefs).ToArray());
		Assert.Empty(Engine.Exceptions);
		return output;
	}

	/// <summary>The mole phase's totals, as a kick phase that follows it gets them.</summary>
	public static void MolePhaseTotals(int score, int exp, int health)
	{
		// Start health is always set to 100, so health 12 means a player who begins the kick phase
		// far below full.
		PlayerControllerNew.finalPlayerScore = score;
		PlayerControllerNew.finalPlayerExp = exp;
		PlayerControllerNew.finalPlayerHealth = health;
		PlayerControllerNew.finalPlayerStartHealth = 100;
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}

public class GoalKickTests
{
	/// <summary>
	/// Looked up again on every use, so after a scene is run again (as in the pause test) it gives
	/// the player of the new scene.
	/// </summary>
	static GoalPlayerMovement Player { get { return Goal.Find<GoalPlayerMovement>("AvatarGoal"); } }

	[Fact]
	public void AKickSendsTheBallAGoalScoresFiftyABlockBoosAndKicksWaitForTheReload()
	{
		Goal.MolePhaseTotals(0, 0, 100);
		// Kicks open after the 2 s dodge time: one in front of the goalkeeper, one from the right wing, at once twice.
		string shown = Goal.Run("kick", "wait 2.5\nclick 512 300\nwait 1\nkey right down\nwait 2\nkey right up\n"
			+ "click 512 300\nclick 512 300\nwait 1.5\n");

		Assert.Contains("Scored!", shown);
		Assert.Contains("Score: 50", shown);
		Assert.Contains("Blocked!", shown);
		Assert.Equal(1, Player.GoalsScored);
		// Three clicks were made but only two count as tries.
		Assert.Equal(2, Player.tries); // the second click came within the reload time
	}

	[Fact]
	public void AnAttackBallCostsEnergyAndAtZeroTheContinueScreenComesAContinueCostingFifteenCoins()
	{
		// With 12 energy, the first 25-point attack ball is enough to bring energy to zero.
		Goal.MolePhaseTotals(0, 0, 12);
		string shown = Goal.Run("kick", "wait 5\npress Continue\nwait 0.5\n");

		Assert.Contains("Ball hit me! 25", shown);
		Assert.Contains("PlayerMessaging: Continue Screen", shown);
		// 25 coins left after a 15-coin continue means the account started with 40, matching the
		// 50 it ends with after the first level's ten.
		Assert.Equal(25, ServiceManager.GetCoins());
		Assert.Equal(100, Player.playerEnergy);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("Continue Screen"));
	}

	[Fact]
	public void WithFewerThanFifteenCoinsAContinueSaysNotEnoughCoinsAndTheGameStaysFrozen()
	{
		Goal.MolePhaseTotals(0, 0, 12);
		Goal.Run("kick", "wait 5\n");
		// The coins are changed only after the run has stopped at the continue screen, so the
		// press below meets 10 coins, which is under the 15 needed.
		GameServer.Account.SignedIn.Coins = 10;
		Engine.Press("Continue");
		Engine.Run(0.5f);

		Assert.Equal("Not enough Zoins", Goal.Find<SpriteText>("Message Title").Text);
		Assert.Equal(10, ServiceManager.GetCoins());
		Assert.Equal(0, Player.playerEnergy);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheShieldStopsTheAttackBalls()
	{
		Goal.Run("kick", "wait 2\n");
		Player.shieldOn = true;
		Engine.Run(3);

		Assert.Equal(100, Player.playerEnergy);
	}

	/// <summary>
	/// Item_Iceball starts at 1, so the first press uses it up and the second press, 0.7 s later,
	/// finds the count at zero.
	/// </summary>
	[Fact]
	public void AnIceBallComesFromTheStoredCountAndWithNoneLeftThePurchasePanelOpens()
	{
		string shown = Goal.Run("kick", "wait 2.5\npress Ice Ball\nclick 512 300\nwait 0.7\npress Ice Ball\n", "Item_Iceball", "1");

		Assert.NotNull(GameObject.Find("IceBall(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("Item_Iceball"));
		Assert.Contains("Panels: bring in Panel Purchase phase2", shown);
	}

	[Fact]
	public void WhenTheClockRunsOutTheLevelSucceedsWithStarsHighScoreCoinsExperienceAndRank()
	{
		Goal.MolePhaseTotals(1000, 600, 100);
		string shown = Goal.Run("kick", "wait 18\n", "TIP_LEVELUP", "1");

		Assert.Contains("Panels: bring in Level Complete Panel", shown);
		Assert.Equal(1000, PlayerPrefs.GetInt("HighScore1"));
		// From the same 40 starting coins, this run ends at 42.
		Assert.Equal(42, ServiceManager.GetCoins()); // two stars: 1000 is past 900, short of 1800
		GameServer.Account server = GameServer.Account.SignedIn;
		Assert.Equal(1000, server.Scores[0].Score);
		Assert.Equal(600, server.GetAvatar().Experience);
		Assert.Equal(2, server.GetAvatar().RankID);
		Assert.Contains("Swrve event Goaly Moley Game.LevelUp value=1", shown);
	}

	[Fact]
	public void AScoreBelowTheLevelsFirstStarEndsInDefeat()
	{
		// A score of -100 stays below the first star, so the result is a defeat and no score
		// reaches the server account.
		Goal.MolePhaseTotals(-100, 0, 100);
		string shown = Goal.Run("kick", "wait 18\n", "TIP_LEVELUP", "1");

		Assert.Contains("Panels: bring in Level Fail Panel", shown);
		Assert.DoesNotContain("Level Complete Panel", shown);
		Assert.Empty(GameServer.Account.SignedIn.Scores);
	}

	[Fact]
	public void TheFirstLevelPassedGivesTenCoinsAndATipWhoseCloseBringsTheResult()
	{
		Goal.MolePhaseTotals(0, 0, 100);
		string shown = Goal.Run("kick", "wait 18\npress Close\n");

		Assert.Contains("Message Title: Congratulations!", shown);
		Assert.Equal(50, ServiceManager.GetCoins());
		Assert.Equal("Level Complete Panel", GameMenuManager.CurrentPanel);
	}

	[Fact]
	public void PauseFreezesTheGameSoundTogglesAndIsKeptAndASwipePagesTheLevelSelect()
	{
		string shown = Goal.Run("kick", "wait 2.5\npress Pause\nwait 1\npress Sound On\nswipe left\npress Resume\nwait 0.5\n");

		Assert.Contains("monster x -0.5, paused, sound on", shown);
		Assert.Equal(1, Player.CurrentPagePos);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("MUTED"));
		// A second run with no commands shows that the mute set above is read back from
		// PlayerPrefs when the scene starts.
		Program.Run("kick", new StringReader(""), new StringWriter());
		Assert.True(AudioListener.pause);
		Assert.NotNull(GameObject.Find("Sound Off"));
	}

	[Fact]
	public void GoalScoreAndGoalScore1CountAGoalWhenTheKickedBallEntersTheGoal()
	{
		Goal.Run("kick", "wait 0.1\n");
		var older = new GameObject("Older Goal").AddComponent<GoalScore1>();
		older.gameObject.AddComponent<Collider>().isTrigger = true;
		older.transform.position = new Vector3(0, 0, -20);
		GameObject factoryBall = Goal.Find<PrefabFactory>("PrefabFactory").soccerBall;

		int goals = 0;
		// The first point is inside the scene's own goal, the second is on the added GoalScore1
		// trigger; scored is reset before each ball while GoalsScored keeps counting.
		foreach (Vector3 inGoal in new[] { new Vector3(3, 1, 12), older.transform.position })
		{
			Player.scored = 0;
			Object.Instantiate(factoryBall, inGoal, Quaternion.identity);
			Engine.Step();
			Assert.Equal(1, Player.scored);
			Assert.Equal(++goals, Player.GoalsScored);
		}
	}

	[Fact]
	public void TheOlderKickPhaseAimsByTheDragFromWhereItBegan()
	{
		Goal.Run("kick", "wait 0.1\n");
		new GameObject("arrow").AddComponent<Renderer>();
		// The older component's objects are built by hand: an arrow with a Renderer, and a
		// SpawnOrigin whose rotation the assertion reads.
		var spawnPoint = new GameObject("SpawnOrigin");
		var older = new GameObject("Older Player").AddComponent<GoalPlayerMovement1>();
		older.gameObject.AddComponent<Animation>();
		older.gameObject.AddComponent<AudioSource>();
		older.kickTimer = 0;
		Engine.Mouse(600, 300, true);
		Engine.Step();
		Engine.Mouse(650, 300, null);
		Engine.Step();

		// A drag from x 600 to x 650 is 50 pixels, giving a rotation y of 50 / 500 = 0.1.
		Assert.Equal(50 / 500f, spawnPoint.transform.rotation.y);
	}

	[Fact]
	public void ABallTheGoalkeeperTookFirstScoresNothingAndTheGoalShutsAfterOneContact()
	{
		Goal.Run("kick", "wait 0.1\n");
		GameObject factoryBall = Goal.Find<PrefabFactory>("PrefabFactory").soccerBall;
		var blocked = (GameObject)Object.Instantiate(factoryBall, new Vector3(3, 1, 12), Quaternion.identity);
		// The first ball is marked as hit before it is stepped; the second ball, at the same
		// point, then meets a goal already shut by that one contact.
		blocked.GetComponent<DestroyMe>().GotHit();
		Engine.Step();
		Object.Instantiate(factoryBall, new Vector3(3, 1, 12), Quaternion.identity);
		Engine.Step();

		Assert.Equal(0, Player.scored);
		Assert.False(GameObject.Find("GoalDetector").collider.enabled);
	}
}
