using UnityEngine;

/// <summary>
/// The goal game's mole phase ("moles"), the first of the two: the player ("Avatar", PlayerControllerNew with
/// MalePlayer and FemalePlayer) at the near end of the field between two barriers, the camera behind it, moles
/// swimming at it down the field (a gas mole in the middle, plain moles beside it), a points and a shield pickup
/// coming down the middle, a monster's hand throwing attack balls from the far end, the crowd, the fader and
/// the HUD. Keys left/right or tilt move the player; a tap on a mole that is up strikes it (the middle one is at
/// the middle of the screen, 512 384). After 20 seconds the phase is done and the kick phase follows.
/// </summary>
public class MoleScene : GoalScene
{
	public PlayerControllerNew Player;
	public fadeInOut Fader;

	public override string Name { get { return "moles"; } }

	public override void Build()
	{
		SSMenuManager.SetContainer();
		BuildMenus();

		var camera = Add<Camera>("Main Camera", null, 0, 0.5f, -5);
		var player = Obj("Avatar", null, 0, 0.5f, 0);
		player.layer = 2;
		Box(player, 1, 1, 1);
		Body(player, false).isKinematic = true;
		player.AddComponent<AudioSource>();
		Player = player.AddComponent<PlayerControllerNew>();
		Player.phaseTime = 20;
		Player.gameCamera = camera;
		Player.SpeedShield = Obj("Speed Shield", player.transform);
		Player.SpeedShield.AddComponent<Renderer>().enabled = false;
		Player.BonusText = Add<SpriteText>("Bonus Message", Menu.HUD.transform);
		AvatarContainer bodies = Avatar(null);
		foreach (GameObject body in new[] { bodies.MaleObject, bodies.FemaleObject })
		{
			Clip(body.animation, "hit", 0.5f);
			Clip(body.animation, "shoot", 0.6f);
		}
		var male = player.AddComponent<MalePlayer>();
		var female = player.AddComponent<FemalePlayer>();
		male.player = female.player = player;
		male.AvaContainer = female.AvaContainer = bodies;
		male.dribble = female.dribble = 1;
		female.molePoints = 50;
		male.blood = female.blood = Add<ParticleSystem>("Blood", player.transform).gameObject;
		Fill(male, 1);
		Fill(female, 1);
		female.hitAnimation.name = "hit";

		Box(Add<FieldBarrier>("Barrier Left", null, -5.5f, 0.5f, 10).gameObject, 1, 4, 40);
		Box(Add<FieldBarrier>("Barrier Right", null, 5.5f, 0.5f, 10).gameObject, 1, 4, 40);

		Obj("MoleMound", null).AddComponent<ParticleSystem>();
		Add<crowdController>("crowd_left", null, -7, 2, 5).gameObject.AddComponent<Animation>();
		Add<crowdController>("crowd_right", null, 7, 2, 5).gameObject.AddComponent<Animation>();

		GameObject mole = MolePrefab();
		Mole(mole, 0, 0);
		Mole(mole, 2, 0.5f);
		Mole(mole, -4.5f, 0.5f);

		Pickup(1, 14);
		Pickup(2, 20);

		var hand = Add<LockOn>("Monster Hand", null, 0, 1, 30);
		hand.target = player.transform;
		hand.attackBall = Engine.NewPrefab("SoccerBallPhysicsAttack");
		hand.attackBall.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Box(hand.attackBall, 1, 1, 1);
		Body(hand.attackBall, false);
		hand.throwInterval = 6;
		hand.throwSpeed = 10;

		Fader = Add<fadeInOut>("Fader", null);
		Fader.fadeOutTexture = new Texture2D { name = "Fade" };
	}

	/// <summary>A mole as its prefab holds it: its parts, the hit box on its child, sounds and clips.</summary>
	static GameObject MolePrefab()
	{
		GameObject mole = Engine.NewPrefab("mole");
		mole.tag = "mole_reg";
		mole.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		var trail = mole.AddComponent<MoleTrail>();
		mole.AddComponent<Animation>();
		mole.AddComponent<AudioSource>();
		mole.AddComponent<Renderer>();
		Box(mole, 1, 1, 1);
		foreach (string part in new[] { "stars", "FartCloud", "loop1", "loop2", "dirt" })
			Obj(part, mole.transform).AddComponent<ParticleSystem>();
		Obj("body 1", Obj("body", Obj("mole", mole.transform).transform).transform).AddComponent<Renderer>();
		trail.moleHitObj = Obj("moleHit", mole.transform);
		trail.moleHitObj.layer = 2;
		trail.moleHitObj.AddComponent<moleHit>();
		Box(trail.moleHitObj, 1, 1, 1);
		trail.iceBall = Obj("iceball", mole.transform);
		trail.iceBallClone = Engine.NewPrefab("IceBallPickup");
		trail.diveTimer = 600;
		trail.screams = new[] { new AudioClip { name = "scream 0" }, new AudioClip { name = "scream 1" } };
		trail.farts = new[] { new AudioClip { name = "fart 0" }, new AudioClip { name = "fart 1" }, new AudioClip { name = "fart 2" } };
		return mole;
	}

	/// <summary>A mole swimming in from the far end; one without fartChance becomes a gas mole.</summary>
	static void Mole(GameObject prefab, float x, float fartChance)
	{
		var mole = (GameObject)Object.Instantiate(prefab, new Vector3(x, 0.5f, 10), Quaternion.identity);
		mole.GetComponent<MoleTrail>().fartChance = fartChance;
	}

	static void Pickup(int type, float z)
	{
		var pickup = Add<GM_PointBonusPickup>(type == 1 ? "Points Pickup" : "Shield Pickup", null, 0, 1.5f, z);
		pickup.type = type;
		pickup.ballScale = 0.5f;
		pickup.gameObject.AddComponent<Renderer>();
		pickup.gameObject.AddComponent<AudioSource>();
		Box(pickup.gameObject, 1, 1, 1);
	}

	public override void Show()
	{
		Engine.Print("moles: x " + N(Player.transform.position.x) + ", energy " + Player.playerEnergy + ", score " + Player.playerScore
			+ ", moles hit " + PlayerControllerNew.finalMolesHit + " of " + PlayerControllerNew.moleCount
			+ (Player.shieldOn ? ", shield on" : "") + (Player.outofbounds == 1 ? ", out of bounds" : "")
			+ ", fade " + N(GUI.color.a));
	}
}
