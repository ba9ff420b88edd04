/*
 * Builds the goal game's kick phase. GoalScene makes the menus and pop-ups both phases share and
 * supplies small helpers for bodies, clips and number text; KickScene.Build then creates the
 * player, the ball prefabs, the goalkeeper and its hands, the goal detector, the crowds, the
 * gender controllers and the buttons, and wires each into the player's public fields. Build must
 * call BuildMenus first, because the score text, the HUD buttons and the "Panel Tutorial 2" lookup
 * all read Menu. Show prints one status line after each wait.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// What both phases of the goal game hold: the HUD and menus (GameMenuManager with its panels), the pop-ups
/// (PlayerMessaging with its buttons), and the helpers that make bodies and clips.
/// </summary>
public abstract class GoalScene : Scene
{
	protected GameMenuManager Menu;
	protected PlayerMessaging Messages;

	/// <summary>
	/// The panels are made before Fill(Menu, 1), so Fill leaves them alone. Fill then gives each
	/// still-empty engine or GUI field of the menu a blank object, with arrays of one. The
	/// Messaging names follow Scene.Messaging's order: close button, continue panel, coin screen,
	/// title, text.
	/// </summary>
	protected void BuildMenus()
	{
		Menu = Add<GameMenuManager>("Game Menu", null);
		Menu.Panels = Add<UIPanelManager>("Panels", Menu.transform);
		foreach (string panel in new[] { "Scoreboard 1 Panel", "Level Complete Panel", "Level Fail Panel", "Panel Tutorial 2", "Panel Purchase phase2" })
			Panel(panel, Menu.Panels.transform);
		Menu.Loader = Add<LoaderBar>("Loader", Menu.transform);
		Menu.ScoreText = Add<SpriteText>("Score", Menu.transform);
		Menu.Score = Add<SpriteText>("Result Score", Menu.transform);
		Fill(Menu, 1);

		Messages = Messaging("Player Messaging", null, true, "Close", "Continue Screen", "Coins Screen", "Message Title", "Message Text");
	}

	protected static Rigidbody Body(GameObject go, bool gravity)
	{
		var body = go.AddComponent<Rigidbody>();
		body.useGravity = gravity;
		return body;
	}

	protected static AnimationClip Clip(Animation animation, string name, float length)
	{
		// The clip carries only a name and a length, and it is added under that same name, so
		// animation.Play with the name finds it.
		var clip = new AnimationClip { name = name, length = length };
		animation.AddClip(clip, name);
		return clip;
	}

	/// <summary>
	/// Prints at most two decimals with no trailing zeros and a dot in any culture: 3.14159 prints
	/// as "3.14" and 2.0 as "2".
	/// </summary>
	protected static string N(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }
}

/// <summary>
/// The goal game's kick phase ("kick"): the player (GoalPlayerMovement on "AvatarGoal") before the goal, the
/// goalkeeper monster with its two throwing hands, the goal's detector, the crowd, the HUD and the pause,
/// sound and level-select buttons. The level is the one the menu picked (PlayerPrefs PHASE_2, level 1 when
/// none was); the mole phase's totals come in through PlayerControllerNew. Keys left/right dribble, a click
/// or tap below the top fifth of the screen kicks, "Ice Ball" arms an ice ball, a swipe pages the level select.
/// </summary>
public class KickScene : GoalScene
{
	public GoalPlayerMovement Player;
	public MonsterGoalAI Monster;

	public override string Name { get { return "kick"; } }

	public override void Build()
	{
		// GetInt gives 0 when the key is absent, so a fresh install, or any value below 1, becomes
		// level 1.
		if (PlayerPrefs.GetInt("PHASE_2") < 1) PlayerPrefs.SetInt("PHASE_2", 1);
		BuildMenus();

		var player = Obj("AvatarGoal", null);
		Player = player.AddComponent<GoalPlayerMovement>();
		var animation = player.AddComponent<Animation>();
		Clip(animation, "kick", 1.5f);
		Clip(animation, "kickVolley", 1.5f);
		Clip(animation, "kickScissor", 1.5f);
		Clip(animation, "idleShort", 1);
		player.AddComponent<AudioSource>();
		Box(player, 1, 2, 1);
		Player.kickForce = 16;
		Player.upForce = 8;
		Player.adjustForce = 0.4f;
		Player.phase2 = new GoallevelFiles[20];
		// There are twenty entries, and index i holds "level" + (i + 1), so index 0 is level1 and
		// index 19 is level20.
		for (int i = 0; i < 20; i++) Player.phase2[i] = new GoallevelFiles { phase_2 = "level" + (i + 1) };
		Player.MaleSpawnPoint = Obj("Male Spawn Point", player.transform, 0, 0, 0.5f);
		Player.FemaleSpawnPoint = Obj("Female Spawn Point", player.transform, 0, 0, 0.5f);
		Player.iceTarget = Obj("Ice Target", player.transform, 0, 0.5f, 0.5f);
		Player.fakeBall = Obj("Fake Ball", player.transform, 0, 0.2f, 0.5f);
		Player.fakeBallFemale = Obj("Fake Ball Female", player.transform, 0, 0.2f, 0.5f);
		Player.fakeBall.AddComponent<Renderer>();
		Player.fakeBallFemale.AddComponent<Renderer>();
		Player.blood = Add<ParticleSystem>("Blood", player.transform).gameObject;
		Player.confetti = Add<ParticleSystem>("Confetti", null, 0, 3, 10).gameObject;
		Player.AvaContainer = Avatar(player.transform);
		Player.ScoreText = Menu.ScoreText;

		var factory = Add<PrefabFactory>("PrefabFactory", null);
		factory.soccerBall = Ball("SoccerGoalPhysics");
		// The DestroyMe goes on the prefab itself, so every ball the factory clones from it
		// carries one too.
		factory.soccerBall.AddComponent<DestroyMe>();
		Player.iceballClone = Ball("IceBall");

		// The goalkeeper before the goal, its hands throwing at the player.
		var monster = Obj("monster", null, 0, 0.5f, 10);
		Monster = monster.AddComponent<MonsterGoalAI>();
		Monster.player = player;
		monster.AddComponent<Animation>();
		Box(monster, 1.5f, 2.5f, 1);
		// Both hands share this one prefab. Ball turns gravity off for it because of its name.
		GameObject attackBall = Ball("SoccerBallPhysicsAttack");
		// The hands sit at x -1 and 1 under the monster and throw at the player every 3 and 4.5
		// units of throwInterval.
		Player.handLeft = Hand("HandLeft", monster.transform, -1, 3, player.transform, attackBall);
		Player.handRight = Hand("HandRight", monster.transform, 1, 4.5f, player.transform, attackBall);
		Player.monster = monster;

		var goal = Add<GoalScore>("GoalDetector", null, 0, 1, 12);
		goal.player = player;
		goal.monster = monster;
		Box(goal.gameObject, 8, 3, 1);
		Player.goalDetect = goal.gameObject;

		Player.crowd = Add<crowdControllerNew>("crowd_LF", null, -6, 2, 12).gameObject;
		Player.rightCrowd = Add<crowdControllerNew>("crowd_RF", null, 6, 2, 12).gameObject;
		Player.crowd.AddComponent<Animation>();
		Player.rightCrowd.AddComponent<Animation>();

		Player.MaleControl = Add<MaleGoalController>("Male Goal Control", null);
		Player.MaleControl.AvaContainer = Player.AvaContainer;
		Player.FemaleControl = Add<FemaleGoalController>("Female Goal Control", null);
		Player.FemaleControl.AvaContainer = Player.AvaContainer;
		Fill(Player.MaleControl, 1);
		Fill(Player.FemaleControl, 1);

		// The HUD's buttons and the pause panel's, the level select with its page and arrows.
		Player.PausePanel = Obj("Pause Panel", null);
		Player.LevelSelect = Obj("Level Select", Player.PausePanel.transform);
		Player.LevelSelectPage = Obj("Level Select Page", Player.LevelSelect.transform);
		// The order is load-bearing: indices 0 to 3 are read back below as pause, resume, sound
		// and mute, so a button inserted earlier would shift them. The last button looks up "Panel
		// Tutorial 2" by name; if that panel is renamed in BuildMenus, Find returns null and Build
		// throws.
		Player.Phase2Btns = new[] {
			PanelButton("Pause", Menu.HUD, "GUI_Pause"), PanelButton("Resume", Menu.HUD, "GUI_UnPause"),
			PanelButton("Sound On", Menu.HUD, "GUI_ToggleSound"), PanelButton("Sound Off", Menu.HUD, "GUI_ToggleSound"),
			PanelButton("Restart", Player.PausePanel, "GUI_RestartHelper"), PanelButton("Levels", Player.PausePanel, "GUI_LevelPick"),
			PanelButton("Exit", Player.PausePanel, "GUI_LoadMenuHelper"),
			PanelButton("Start Game", Menu.Panels.transform.Find("Panel Tutorial 2").gameObject, "DismissStart") };
		Player.BtnPause = Player.Phase2Btns[0].gameObject;
		Player.BtnResume = Player.Phase2Btns[1].gameObject;
		Player.BtnSound = Player.Phase2Btns[2].gameObject;
		Player.BtnSoundMute = Player.Phase2Btns[3].gameObject;
		Player.Phase2ListBtns = new[] { ListButton("Page Left", Player.LevelSelect, "LevelSelect_ScrollLeft"),
			ListButton("Page Right", Player.LevelSelect, "LevelSelect_ScrollRight") };
		Player.ArrowBtns = new[] { Player.Phase2ListBtns[0].gameObject, Player.Phase2ListBtns[1].gameObject };
		Player.PowerBtn = ListButton("Ice Ball", Menu.HUD, "Button_UsePowerUp");
		// At the start only Pause shows; Resume stays hidden until the game is paused.
		Player.BtnResume.SetActive(false);
		FingerGestures.OnSwipe += Player.LevelSelect_Swipe;

		// This runs last so it fills only the fields still null after all the wiring above. Arrays
		// get three blanks each.
		Fill(Player, 3);
	}

	UIBtnChangePanel PanelButton(string name, GameObject parent, string method)
	{
		// The new object has no button yet, so Button adds a UIBtnChangePanel, and GetComponent
		// returns that same one.
		return Button<UIBtnChangePanel>(Obj(name, parent.transform), Player, method, true).GetComponent<UIBtnChangePanel>();
	}

	UIListItem ListButton(string name, GameObject parent, string method)
	{
		return Button<UIListItem>(Obj(name, parent.transform), Player, method, true).GetComponent<UIListItem>();
	}

	static GameObject Ball(string name)
	{
		// The ball is half size, with a 1×1×1 trigger box and a renderer. It gets a rigidbody with
		// gravity unless it is the attack ball.
		GameObject ball = Engine.NewPrefab(name);
		ball.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Box(ball, 1, 1, 1);
		Body(ball, name != "SoccerBallPhysicsAttack");
		ball.AddComponent<Renderer>();
		return ball;
	}

	static GameObject Hand(string name, Transform monster, float x, float interval, Transform target, GameObject attackBall)
	{
		var hand = Add<LockOn>(name, monster, x, 1, -1);
		hand.target = target;
		hand.attackBall = attackBall;
		hand.throwInterval = interval;
		return hand.gameObject;
	}

	public override void Show()
	{
		// "time" is the progress bar's value, "paused" shows only while Time.timeScale is exactly
		// 0, and the coins come from ServiceManager.
		Engine.Print("kick: x " + N(Player.transform.position.x) + ", energy " + Player.playerEnergy + ", goals " + Player.GoalsScored
			+ " of " + Player.tries + ", time " + N(Menu.ProgressBar.Value) + ", coins " + ServiceManager.GetCoins()
			+ ", monster x " + N(Monster.transform.position.x) + (Time.timeScale == 0 ? ", paused" : "")
			+ (AudioListener.pause ? ", sound off" : ", sound on") + ", level page " + Player.CurrentPagePos);
	}
}
