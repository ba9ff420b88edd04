/*
 * Builds the shoot stage's objects under the court and wires them into TdCourt, TdShooter,
 * TdShooterGame and Game. Build calls BuildCourt after BuildRunner and after Game is set, since it
 * reads Runner.avatar and writes to Game. HoopLocation and Blockers parent their objects under
 * Court's containers, so they need Court set first. Positions are local to their parent, so they
 * move with the court. Each Fill call comes after the fields set by hand, since Fill only fills
 * fields that are still null.
 */
using UnityEngine;

/// <summary>
/// The shoot stage of the "td" scene. The court (moved to the end of each track) has its entrance at its
/// origin, the shooting spot 3 ahead, the hoop 21 ahead and 3 up over a floor, three hoop locations
/// (stationary, sequential, moving) and three rows of three blockers halfway (sequential, ping-pong,
/// random), the ball passer to the side, and six crowd groups.
/// </summary>
public partial class TdScene
{
	void BuildCourt(Transform world)
	{
		Court = Add<TdCourt>("Court", world);
		Transform court = Court.transform;
		Court.entrances = new[] { Obj("Entrance", court).transform };
		Court.exits = new[] { Obj("Exit", court, 0, 0, 26).transform };
		Court.startPosition = Obj("Shoot Spot", court, 0, 0, 3).transform;
		Court.hoop = Obj("Hoop", court, 0, 3, 21);
		Court.target = Court.hoop.transform;
		GameObject ring = Obj("Ring", Court.hoop.transform);
		ring.tag = "Hoop";
		// The ring's box is a trigger (Box's default), unlike the floor and death boxes below,
		// which are solid.
		Box(ring, 1.5f, 0.8f, 1.5f);
		GameObject floor = Obj("Floor", court, 0, -0.5f, 15);
		floor.tag = "Floor";
		// The floor's top is at height 0: centred at -0.5 with a thickness of 1.
		Box(floor, 40, 1, 40, false);
		GameObject death = Obj("Death", court, 0, -20, 15);
		death.tag = "Death";
		// A solid plane 20 below the court and ten times as wide as the floor, tagged Death.
		Box(death, 400, 1, 400, false);

		Court.hoopLocations = Obj("Hoop Locations", court).transform;
		HoopLocation("Hoop Stationary", TdHoopLocation.Style.Stationary, "Trunker_Position 1", 0);
		// Each number after the trunker name is one location's x; all of them sit at the hoop's
		// height and depth (3, 21).
		HoopLocation("Hoop Sequential", TdHoopLocation.Style.Sequential, "Trunker_Position 2", -3, 0, 3);
		HoopLocation("Hoop Moving", TdHoopLocation.Style.Moving, "Trunker_Position 1", -3, 3);
		Court.blockerPatterns = Obj("Blocker Patterns", court).transform;
		Blockers("Blockers Sequential", TdBallBlockerPattern.Mode.Sequential);
		Blockers("Blockers PingPong", TdBallBlockerPattern.Mode.PingPong);
		Blockers("Blockers Random", TdBallBlockerPattern.Mode.Random);

		Court.ballPasserParent = Obj("Passer Spot", court);
		Court.ballPasser = Add<TdBallPasser>("Trunker", Court.ballPasserParent.transform);
		Court.ballPasser.gameObject.AddComponent<Animation>();
		Court.ballPasser.gameObject.AddComponent<TD_Trunker_Anim_Controller>();
		Court.ballPasser.ballOrigin = Obj("Trunk", Court.ballPasser.transform, 0, 2, 0).transform;
		Court.ballPasser.ballOriginSnout = Obj("Snout", Court.ballPasser.transform, 0, 2.5f, 0.5f).transform;
		Court.ballPasser.ball = Basketball();
		Fill(Court.ballPasser, 1);

		var shooterGo = Obj("Shooter", world);
		Shooter = shooterGo.AddComponent<TdShooter>();
		// Shares the runner's avatar, so the same bodies run and shoot; Runner must already be
		// built.
		Shooter.avatar = Runner.avatar;
		// Where the avatar's ball holder is when the runner stands on the shooting spot.
		Shooter.ballOrigin = Obj("Ball Origin", shooterGo.transform, 0, 1.5f, 0.4f).transform;
		// Same spot as Ball Origin.
		Shooter.ballPassTo = Obj("Ball Pass To", shooterGo.transform, 0, 1.5f, 0.4f).transform;
		Fill(Shooter, 3);

		var shooterGame = Add<TdShooterGame>("Td Shooter Game", null);
		shooterGame.gameObject.AddComponent<AudioSource>();
		shooterGame.ballPasserParent = Court.ballPasserParent;
		shooterGame.ShootPosition = Court.startPosition.gameObject;
		shooterGame.ShooterObject = shooterGo;
		shooterGame.crowdObjStat = new tdcrowdController[6];
		for (int i = 0; i < 6; i++)
		{
			// Three groups on each side, x -12 for i below 3 and 12 otherwise, at depths 8, 13 and
			// 18 from i % 3 * 5; for example, i = 4 gives (12, 0, 13).
			shooterGame.crowdObjStat[i] = Add<tdcrowdController>("Crowd " + i, court, i < 3 ? -12 : 12, 0, 8 + i % 3 * 5);
			shooterGame.crowdObjStat[i].gameObject.AddComponent<Animation>();
		}
		var shootCam = new GameObject("Shooter Camera");
		shootCam.transform.parent = world;
		shootCam.AddComponent<Camera>();
		Game.TdShootSmoothFollow = shootCam.AddComponent<SmoothFollow>();
		shooterGame.shooterCamera = shootCam.camera;
		Fill(shooterGame, 3);
		Game.ShootCamTarget = Obj("Shoot Cam Target", court, 0, 1.5f, 3).transform;

		var shooterInput = Add<TdShooterInput>("Td Shooter Input", null);
		shooterInput.shootBtn = Obj("Shoot Button", shooterInput.transform);
		Box(shooterInput.shootBtn, 1, 1, 1, false);
		Add<TdRunnerInput>("Td Runner Input", null);
	}

	void HoopLocation(string name, TdHoopLocation.Style style, string trunker, params float[] xs)
	{
		var loc = Add<TdHoopLocation>(name, Court.hoopLocations);
		loc.style = style;
		loc.time = 4;
		// One location for each x given: the stationary style gets one, sequential three, moving
		// two.
		loc.locations = new Transform[xs.Length];
		for (int i = 0; i < xs.Length; i++)
			loc.locations[i] = Obj("Location " + i, loc.transform, xs[i], 3, 21).transform;
		loc.trunkerLocation = Obj(trunker, loc.transform, 5, 0, 8).transform;
	}

	void Blockers(string name, TdBallBlockerPattern.Mode mode)
	{
		var pattern = Add<TdBallBlockerPattern>(name, Court.blockerPatterns);
		pattern.mode = mode;
		pattern.minGap = 1;
		pattern.maxGap = 1.5f;
		pattern.blockers = new TdBallBlocker[3];
		for (int i = 0; i < 3; i++)
		{
			// Spots at x -2, 0 and 2 for i = 0, 1 and 2, at depth 18, three short of the hoop.
			Transform spot = Obj("Spot " + i, pattern.transform, (i - 1) * 2, 0, 18).transform;
			var blocker = Add<TdBallBlocker>("Blocker", spot);
			blocker.gameObject.AddComponent<AudioSource>();
			blocker.gameObject.AddComponent<TD_Blocker_Anim_Controller>();
			blocker.jumpHeight = 2;
			blocker.peakTime = 0.5f;
			// The hit box is on a child, centred 1.5 up so that its 3-high box stands on the
			// ground.
			Box(Obj("Colliders", blocker.transform), 1, 3, 0.5f, false).center = new Vector3(0, 1.5f, 0);
			Fill(blocker, 3);
			pattern.blockers[i] = blocker;
		}
	}

	/// <summary>The ball prefab the passer throws: a rigidbody with a trail, a ball mesh and a shadow.</summary>
	static GameObject Basketball()
	{
		GameObject go = Engine.NewPrefab("Basketball");
		var ball = go.AddComponent<TdBasketball>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<AudioSource>();
		Box(go, 0.5f, 0.5f, 0.5f, false);
		ball.trail = go.AddComponent<TrailRenderer>();
		// Both trail fields point at the one TrailRenderer.
		ball.trailRenderer = ball.trail;
		ball.ball = Obj("Ball", go.transform);
		ball.ballRenderer = ball.ball.AddComponent<Renderer>();
		Fill(ball, 3);
		return go;
	}
}
