using UnityEngine;

/// <summary>
/// The player of the goal game's mole phase, on the "Avatar" object. Keys and tilt move it across the field; a
/// tap on a mole that is up strikes the mole, and the avatar kicks. It keeps the phase's energy, score, shield
/// and gas-mole count. When the phase's time is over it hands its totals to the kick phase (the static final
/// fields), sets loadlevel to 1 and, once the screen has faded out, loads the kick phase.
/// </summary>
[System.Serializable]
public class PlayerControllerNew : MonoBehaviour
{
	public static int finalPlayerScore, finalPlayerExp, finalMolesHit, moleCount;
	// A player who comes to the kick phase without a mole phase has full energy.
	public static int finalPlayerHealth = 100, finalPlayerStartHealth = 100;
	// Scales the kick phase's tilt.
	public static float dodgeSpeed = 1;

	public static PlayerControllerNew Instance { get; private set; }

	public int playerEnergy = 100;
	public int ballDamage = 25;
	public int playerScore;
	public bool shieldOn;
	public float gameSpeedInit = 1;
	public int loadlevel;
	public int fartMoleCnt, fartMoleLmt = 1;
	public int spawnIceballs;
	public int outofbounds;

	public float phaseTime = 30, moveSpeed = 2, shieldTime = 4, fadeTime = 5.5f;
	public string kickLevel = "kick";
	public Camera gameCamera;
	public GameObject SpeedShield;
	public SpriteText BonusText;

	int startEnergy;

	void Awake()
	{
		Instance = this;
		finalMolesHit = 0;
		moleCount = 0;
	}

	void Start()
	{
		startEnergy = playerEnergy;
		GameMenuManager.SetGameMode("phase1");
		GameMenuManager.SetScore(playerScore);
		GameMenuManager.SetHealth(playerEnergy, false);
	}

	void Update()
	{
		if (loadlevel == 1)
			return;
		float way = 0;
		if (Input.GetKey("left") || Input.GetKey("a")) way = -1;
		if (Input.GetKey("right") || Input.GetKey("d")) way = 1;
		if (Mathf.Abs(Input.acceleration.x) > 0.15f) way = Mathf.Sign(Input.acceleration.x);
		transform.position += Vector3.right * (way * moveSpeed * Time.deltaTime);

		if (Input.GetMouseButtonUp(0))
			Strike(Input.mousePosition);

		phaseTime -= Time.deltaTime;
		if (phaseTime <= 0)
			EndPhase();
	}

	/// <summary>The mole under the tap is hit. The Ignore Raycast layer (2), where the moles' hit boxes and
	/// the player sit, is left out, and a mole that is down has its box switched off.</summary>
	void Strike(Vector3 screenPoint)
	{
		RaycastHit hit;
		if (!Physics.Raycast(gameCamera.ScreenPointToRay(screenPoint), out hit, Mathf.Infinity, ~(1 << 2)))
			return;
		MoleTrail mole = hit.collider.GetComponent("MoleTrail") as MoleTrail;
		if (mole == null)
			return;
		mole.hit = 1;
		if (ServiceManager.GetCurrentAvatarGender() == Gender.FEMALE) GetComponent<FemalePlayer>().kick = 1;
		else GetComponent<MalePlayer>().kick = 1;
	}

	void EndPhase()
	{
		finalPlayerScore = playerScore;
		finalPlayerExp = playerScore;
		finalPlayerHealth = playerEnergy;
		finalPlayerStartHealth = startEnergy;
		loadlevel = 1;
		Debug.Log("Mole phase done: score " + playerScore + ", moles hit " + finalMolesHit + " of " + moleCount);
		Invoke("LoadKickPhase", fadeTime);
	}

	void LoadKickPhase()
	{
		Application.LoadLevel(kickLevel);
	}

	public void ApplyShield()
	{
		shieldOn = true;
		SpeedShield.renderer.enabled = true;
		CancelInvoke("RemoveShield");
		Invoke("RemoveShield", shieldTime);
	}

	void RemoveShield()
	{
		shieldOn = false;
		SpeedShield.renderer.enabled = false;
	}

	public void BonusMessage(string message)
	{
		BonusText.Text = message;
		CancelInvoke("ClearBonusMessage");
		Invoke("ClearBonusMessage", 2);
	}

	void ClearBonusMessage()
	{
		BonusText.Text = "";
	}
}
