/*
 * Drives the TD runner's HUD after Td.Run by pressing buttons, and checks time scale, coins,
 * PlayerPrefs counts, the signed-in avatar and which menu objects exist. Press steps the engine
 * once after each button so that every press is handled before the next one, and the tests use
 * Engine.Run between presses to let game time pass.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TdHudTests
{
	static void Press(params string[] buttons)
	{
		foreach (string button in buttons)
		{
			Engine.Press(button);
			Engine.Step();
		}
	}

	[Fact]
	public void PauseFreezesTimeResumeRunsItAndTheSoundToggleIsKeptInPrefs()
	{
		List<string> shown = Td.Shown(Td.Run("wait 0.5\npress Play\nwait 0.9\npress Pause\nwait 2\n"));
		Assert.Equal(0f, Time.timeScale);
		// Two lines printed two seconds apart are the same, so nothing moved while the game was
		// paused.
		Assert.Equal(shown[1], shown[2]);
		Press("BtnResumeGame");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("BtnResumeGame"));
		int distance = TdRunnerGame.Distance;
		Engine.Run(2);
		Assert.NotEqual(distance, TdRunnerGame.Distance);

		Press("BtnSound");
		Assert.Equal(1, PlayerPrefs.GetInt("MUTED"));
		Assert.Equal(0f, AudioListener.volume);
		Press("BtnSoundMute");
		Assert.Equal(0, PlayerPrefs.GetInt("MUTED"));
		Assert.NotNull(GameObject.Find("BtnSound"));
	}

	[Fact]
	public void APowerUpIsBoughtWithEnoughCoinsAndTheCoinScreenComesWithout()
	{
		Td.Run("wait 0.5\npress Play\nwait 0.5\n");
		Press("Use Power Up", "Buy Power Up");
		// Each buy costs 10: coins go from 30 here to 20 after Buy Accuracy.
		Assert.Equal(30, ServiceManager.GetCoins());
		Assert.Equal(1, PlayerPrefs.GetInt("speedTD"));
		Assert.Equal(1f, Time.timeScale);
		Press("Use Power Up");
		Assert.True(TdRunner.HasSpeedBoost());
		Assert.Equal(0, PlayerPrefs.GetInt("speedTD"));

		TdHUD.BringInPowerBandNormal();
		Press("Buy Accuracy");
		Assert.Equal(20, ServiceManager.GetCoins());
		Assert.Equal(1, PlayerPrefs.GetInt("accTD"));
		// Kept as the count the next game starts with, whatever item the band shows.
		Assert.Equal(1, PlayerPrefs.GetInt("accuracyTD"));

		// This leaves 5 coins, under the 10 a buy costs, so Buy Speed opens the Coin Screen and
		// the coins stay at 5.
		GameServer.Account.SignedIn.UpdateCoins(-15);
		Press("Buy Speed");
		Assert.Equal(5, ServiceManager.GetCoins());
		Assert.NotNull(GameObject.Find("Coin Screen"));
	}

	[Fact]
	public void ThePowerBandPricesEachItemAndBuyAllAtItsDiscount()
	{
		Td.Run("wait 0.5\npress Play\nwait 0.5\n");
		TdHUD.BringInPowerBandNormal();
		Press("BtnPowerBandHealth");
		Assert.Contains("Title: Max Health", Engine.Output.ToString());

		TdRunner.Hit(60);
		Press("Close Message", "BtnPowerBandHealth", "BtnPowerBandTime", "BtnPowerBandTime");
		Assert.Contains("PowerBandPrice: 20", Engine.Output.ToString());
		Press("BtnPowerBandBuy", "BtnPowerBandBuy");
		// Two buys of the health item move the price shown from 20 to 30 and the count to x2.
		Assert.Contains("PowerBandPrice: 30", Engine.Output.ToString());
		Assert.Contains("PowerBandHealthCount: x2", Engine.Output.ToString());
	}

	[Fact]
	public void RankUpFollowsTheAvatarsExperience()
	{
		Td.Run("wait 0.2\n");
		TdHUD.GameRankUp(600);
		Assert.Equal(600, ServiceManager.GetCurrentAvatar().Experience);
		Assert.Equal(2, ServiceManager.GetCurrentAvatar().RankID);
		TdHUD.GameRankUp(1000);
		Assert.Equal(3, ServiceManager.GetCurrentAvatar().RankID);
		Assert.Equal(1, PlayerPrefs.GetInt("PM_NEWRANK"));
	}

	[Fact]
	public void RestartAsksFirstLoadMenuDismissesTheGameResumeGameBringsItBackAndCompleteEndsIt()
	{
		Td.Run("wait 0.5\npress Play\nwait 2.5\n");
		Press("Restart");
		// Restart alone leaves the score as it was; the score is reset only once OK is pressed.
		Assert.NotEqual(0, TdRunnerGame.Score);
		Press("OK");
		Assert.Equal(0, TdRunnerGame.Score);

		Press("Load Menu");
		Assert.Contains("Menu: Panel Gear", Engine.Output.ToString());
		Assert.False(TdCompleteGame.GameActive);
		Assert.Null(GameObject.Find("Td Game"));

		Press("Resume Game");
		Assert.True(TdCompleteGame.GameActive);
		Assert.NotNull(GameObject.Find("Td Game"));

		Press("Pause", "BtnResumeGame", "Complete");
		Engine.Run(0.6f);
		Assert.Equal(TdRunner.State.Stop, TdRunner.CurrentState);
		Assert.NotNull(GameObject.Find("Main_Menu"));
	}
}
