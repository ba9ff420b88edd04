using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The Td game ("td"): the run stage's track, runner and cameras, the shoot stage's court, shooter, ball
/// passer, blockers and crowd, and the HUD with its panels and buttons, made with the game's classes. Track
/// segments and the basketball are prefabs, named as Trunker Dunker/Segment_Data names them. Art and sound
/// are blank placeholders: a field the scene does not set by hand gets an object of its own, named as the
/// field (see Fill). The player presses "Play" on the intro to start running (what the intro's state
/// machine does after its RESET), and "Resume Game" on the menu to come back to a dismissed game.
/// Swipes left/right change lanes, up jumps, down slides under, a tap on a team-mate passes to him; in the
/// shoot stage a drag up from the middle of the screen jumps, and letting go throws (held longer throws further).
/// </summary>
public partial class TdScene : Scene
{
	public override string Name { get { return "td"; } }

	public TdCompleteGame Game;
	public TdRunner Runner;
	public TdShooter Shooter;
	public TdCourt Court;
	public TdHUD Hud;

	public override void Build()
	{
		var manager = new GameObject("Td Complete Game");
		Game = manager.AddComponent<TdCompleteGame>();
		var world = new GameObject("Td Game");
		Game.GameContainer = world;
		Game.sceneSettings = Add<SSSceneSettings>("Scene Settings", null);

		BuildTrack(world.transform);
		BuildRunner(world.transform);
		BuildCourt(world.transform);
		BuildHud();

		var runnerGame = Add<TdRunnerGame>("Td Runner Game", null);
		runnerGame.runnerCamera = Runner.CameraFOV.cam;
		runnerGame.cameraFollow = Runner.CameraSmoothFollow;
		runnerGame.lookFollow = Runner.CameraFOV.GetComponent<SmoothLookAt>();
		runnerGame.bonusRatio = new TdBonusWeight[16];
		for (int i = 0; i < 16; i++)
			runnerGame.bonusRatio[i] = new TdBonusWeight { SpeedBoost = 5, TimeBoost = 25, Coin = 20, BonusPoints = 20, HealthBonus = 10 + i };

		Game.RunnerScript = Runner;
		Game.ShooterScript = Shooter;
		Game.TdRunnerSmoothFollow = runnerGame.cameraFollow;
		Game.TdLookAt = runnerGame.lookFollow;
		Game.TdFov = Runner.CameraFOV;
		Game.RunCamTarget = Obj("Run Cam Target", Runner.transform, 0, 1.5f, 0).transform;
		Game.RunningBall = Runner.ball;
		Game.AvatarBuilders = new[] { Runner.avatar };

		// The intro's play button, and the menu's way back to a dismissed game.
		Button(Obj("Play", null), Game, "StartGame");
		Button(Obj("Resume Game", Obj("Menu", null).transform), Game, "DismissMainMenu");
	}

	public override void Show()
	{
		Engine.Print(string.Format(CultureInfo.InvariantCulture,
			"td: round {0} {1}, time {2}, score {3}, distance {4}, health {5}, coins {6}, runner {7} in lane {8}, baskets {9}/{10}",
			TdCompleteGame.TotalRound + 1, TdCompleteGame.GetGameMode(), TdRunnerGame.TimeLeft, TdRunnerGame.Score,
			TdRunnerGame.Distance, TdRunner.Health, ServiceManager.GetCoins(), TdRunner.CurrentState, TdRunner.TrackPos,
			TdShooterGame.Baskets, TdShooterGame.Tries));
	}

	// --- run stage ---

	void BuildTrack(Transform world)
	{
		var track = Add<TdTrack>("Track", world);
		track.firstSegment = Segment(Obj("First Segment", track.transform), 10).GetComponent<TdTrackSegment>();
		var prefabs = new Dictionary<string, GameObject>
		{
			{ "Padding", Segment(Engine.NewPrefab("Padding"), 5) },
			{ "Straight", Friend(Powerups(Segment(Engine.NewPrefab("Straight"), 10))) },
			{ "Hurdle", Obstacle(Powerups(Segment(Engine.NewPrefab("Hurdle"), 10)), TdRunner.State.Jump) },
			{ "Bar", Obstacle(Powerups(Segment(Engine.NewPrefab("Bar"), 10)), TdRunner.State.Duck) },
			{ "LaneLeft", Obstacle(Powerups(Segment(Engine.NewPrefab("LaneLeft"), 10)), TdRunner.State.DodgeLeft) },
			{ "LaneRight", Obstacle(Powerups(Segment(Engine.NewPrefab("LaneRight"), 10)), TdRunner.State.DodgeRight) },
			{ "Springboard", Springboard(Segment(Engine.NewPrefab("Springboard"), 12)) },
			{ "Buffer", Powerups(Segment(Engine.NewPrefab("Buffer"), 10)) },
		};
		track.segmentNames = new List<string>(prefabs.Keys).ToArray();
		track.segments = new List<GameObject>(prefabs.Values).ToArray();
		track.paddingSegment = prefabs["Padding"];
	}

	/// <summary>A straight segment: path nodes every half of its length along its forward.</summary>
	static GameObject Segment(GameObject go, int length)
	{
		var segment = go.AddComponent<TdTrackSegment>();
		segment.distance = length;
		for (int i = 0; i < 3; i++)
			Obj("Node " + i, go.transform, 0, 0, length * i / 2f).AddComponent<PathNode>();
		return go;
	}

	static GameObject Powerups(GameObject segment)
	{
		Box(Add<TdPowerupSpawner>("Powerups", segment.transform, 0, 0, 2).gameObject, 6, 3, 0.5f);
		segment.GetComponent<TdTrackSegment>().powerUps = segment.GetComponentsInChildren<TdPowerupSpawner>(true);
		return segment;
	}

	/// <summary>A team-mate beside the track, on the layer (31) that a tap looks for.</summary>
	static GameObject Friend(GameObject segment)
	{
		GameObject friend = Add<TdFriend>("Friend", segment.transform, 2.5f, 0, 5).gameObject;
		friend.layer = 31;
		Box(friend, 1, 2, 1, false).center = new Vector3(0, 1, 0);
		return segment;
	}

	/// <summary>An obstacle across all lanes halfway along: the runner must be in the required move or lane.</summary>
	static GameObject Obstacle(GameObject segment, TdRunner.State required)
	{
		var obstacle = Add<TdObstacle>("Obstacle " + required, segment.transform, 0, 0, 6);
		obstacle.requiredAction = required;
		obstacle.damage = 25;
		Box(obstacle.gameObject, 6, 3, 0.5f);
		return segment;
	}

	/// <summary>A springboard that launches a jumping runner to the landing spot; running into it hurts.</summary>
	static GameObject Springboard(GameObject segment)
	{
		var board = Add<TdSpringboard>("Springboard", segment.transform, 0, 0, 3);
		board.requiredAction = TdRunner.State.Controlled;
		board.altAction = TdRunner.State.Jump;
		board.damage = 25;
		board.height = 2;
		board.target = Obj("Landing", segment.transform, 0, 0, 10).transform;
		var cock = Add<AnimAction>("Board", board.transform);
		cock.gameObject.AddComponent<Animation>();
		cock.clip = "Cock";
		board.prepActions = new[] { cock };
		Box(board.gameObject, 6, 3, 0.5f);
		return segment;
	}

	void BuildRunner(Transform world)
	{
		var go = new GameObject("Runner");
		go.transform.parent = world;
		Runner = go.AddComponent<TdRunner>();
		go.AddComponent<Rigidbody>().isKinematic = true;
		Box(go, 0.8f, 1.8f, 0.8f, false).center = new Vector3(0, 0.9f, 0);
		Runner.avatar = Runner.Container = Avatar(go.transform, "Avatar", true);
		Runner.bodyRoot = Runner.avatar.MaleObject;
		Runner.ball = Obj("Running Ball", go.transform);
		Runner.ball.AddComponent<Renderer>();
		Runner.minSpeed = 6;
		Runner.maxSpeed = 9;
		Runner.maxSkill = Runner.maxPower = 1;
		Runner.maxEndurance = 40;
		Runner.dodgeTime = 0.4f;
		Runner.PowerBoostColors = new[] { new Color(0, 1, 1, 1), new Color(0, 0, 1, 1) };
		Runner.SpeedShield = Obj("Speed Shield", go.transform);
		Runner.SpeedShield.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };

		var cam = new GameObject("Runner Camera");
		cam.transform.parent = world;
		Runner.CameraFOV = cam.AddComponent<SmoothFOV>();
		Runner.CameraFOV.cam = cam.AddComponent<Camera>();
		Runner.CameraFOV.target = 60;
		Runner.CameraSmoothFollow = cam.AddComponent<SmoothFollow>();
		cam.AddComponent<SmoothLookAt>();
		Fill(Runner, 4);
	}
}
