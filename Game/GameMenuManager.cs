using UnityEngine;

/// <summary>
/// The goal game's HUD and menus, one per scene: its panels (an EZ GUI panel manager whose children are the
/// panels), the HUD's score, coins, health and time bars, the loader and the result panel's fields. The player
/// registers itself as PlayerRef so that the menus can call it back.
/// </summary>
[System.Serializable]
public class GameMenuManager : MonoBehaviour
{
	public static GameObject PlayerRef;
	public static string CurrentPanel = "";
	public static string GameMode = "";

	public UIPanelManager Panels;
	public GameObject HUD, BottomHUD;
	public LoaderBar Loader;
	public SpriteText ScoreText, ZoinText;
	public UIProgressBar HealthBar, ProgressBar;

	// The result panel.
	public SpriteText Score, HighScore, Rank, Goals, MolesHit, TotalZaza, Zaza, Skill, Power, Speed, Endurance;
	public UIProgressBar SkillBar, PowerBar, SpeedBar, EnduranceBar;

	static GameMenuManager instance;
	static int iceBallsPurchased, speedPurchased;

	void Awake()
	{
		instance = this;
	}

	public static GameMenuManager GetInstance()
	{
		return instance;
	}

	public static void BringIn(string panel)
	{
		CurrentPanel = panel;
		instance.Panels.BringIn(panel);
	}

	/// <summary>Nothing animates here, so a panel brought in at once comes as any other.</summary>
	public static void BringInImmediate(string panel)
	{
		BringIn(panel);
	}

	public static void BringInTut_2()
	{
		BringIn("Panel Tutorial 2");
	}

	public void DismissTut_2()
	{
		Dismiss();
	}

	public static void Dismiss()
	{
		CurrentPanel = "";
		instance.Panels.Dismiss();
	}

	/// <summary>The purchase panel of a game mode ("phase2": the ice balls).</summary>
	public void GUI_BringPurchase(string mode)
	{
		BringIn("Panel Purchase " + mode);
	}

	public static void NotEnoughCoins()
	{
		PlayerMessaging.BringMessage("Not enough Zoins", "You don't have enough Zoins for that.", "");
	}

	public static void SetGameMode(string mode)
	{
		GameMode = mode;
	}

	public static void SetScore(int score)
	{
		instance.ScoreText.Text = score.ToString();
	}

	public static void SetZoin(int zoins)
	{
		instance.ZoinText.Text = zoins.ToString();
	}

	/// <summary>The bar shows health out of 100; a punch shakes it, as for a hit.</summary>
	public static void SetHealth(int health, bool punch)
	{
		instance.HealthBar.Value = health / 100f;
		if (punch) iTween.PunchScale(instance.HealthBar.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.5f);
	}

	/// <summary>The time bar, from 0 to 1.</summary>
	public static void SetProgress(float progress)
	{
		instance.ProgressBar.Value = progress;
	}

	public static void BringOutHUD(float time, float delay)
	{
		BringOut(instance.HUD, time, delay);
	}

	public static void BringOutBottomHUD(float time, float delay)
	{
		BringOut(instance.BottomHUD, time, delay);
	}

	static void BringOut(GameObject hud, float time, float delay)
	{
		iTween.ScaleTo(hud, iTween.Hash("y", 0f, "time", time, "delay", delay, "ignoretimescale", true));
	}

	public static void RemoveLoader()
	{
		instance.Loader.gameObject.SetActive(false);
	}

	public static int GetIceBallsPurchased()
	{
		return iceBallsPurchased;
	}

	public static int GetSpeedPurchased()
	{
		return speedPurchased;
	}
}
