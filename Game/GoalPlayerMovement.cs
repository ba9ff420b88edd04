/*
 * Runs the second, goal-kicking phase of a match. The player dribbles left and right by keys or
 * device tilt and kicks a ball, or a queued ice ball, at a goal guarded by a monster; hits from
 * the monster's attack ball cost energy. Start reads the level number from PlayerPrefs, loads that
 * level's text file for the monster's speed and carries health and score over from
 * PlayerControllerNew. Each frame, Update drives play through shared integer flags (canKick,
 * reload, dodgeMessage, scored, blocked), OnGUI runs the countdown, and kicks run as coroutines.
 * When time runs out the level ends in GameComplete_Success, which saves scores and awards stars,
 * coins and experience, or in DefeatCallBack; ShownEndGame then halts further Update work.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

[System.Serializable]
public class GoalPlayerMovement : MonoBehaviour
{
	
	public GameObject blood;
	public GameObject[] ProgressIcon;
	public GameObject PowerUpIcon;
	public Texture2D PowerUpTexture;
	public SpriteText PowerUpText;
	public SpriteText IceballCountText;
	public SpriteText GoalsScoredText;
	
	//Sounds
	public AudioClip HitMale01;
	public AudioClip HitMale02;
	public AudioClip HitMale03;
	public AudioClip HitFemale01;
	public AudioClip HitFemale02;
	public AudioClip HitFemale03;
	
	
	
	// debug options
	public GUISkin customSkin;
	public bool BtnMuteHit = false;
	public float currentGyro=0.0f;
	public string gyroValue;
	

	/// <summary>
	/// Tilt dead zone. Device acceleration on x must pass ±0.15 before tilt moves the player: -0.1
	/// leaves the avatar idle, while -0.3 moves it left.
	/// </summary>
	float deadSpot=0.15f;
	int endGame;
	/// <summary>
	/// Halved on each hit in OnTriggerEnter, so 25 costs 12 energy by integer division. loadFile
	/// leaves this value alone; forceFile overwrites it from the level line.
	/// </summary>
	int ballDamage= 25; // damage done by monster's ball to the player
	public int playerEnergy; // current energy in the bar
	public int playerEnergyStart; // starting energy in the bar
	public int dodgeDuration; // amount of time the player is given to dodge the monster ball
	public int GoalLimit=3; // the current goal limit for the player (if he reach it, the level ends in success
	public int dodgeTime; // time for dodges
	/// <summary>
	/// Kick cooldown in seconds. Each kick sets it to 0.75, and Update counts it down, setting
	/// reload to 1 once it reaches zero so the next kick is accepted.
	/// </summary>
	public float kickTime ; // how much time the player has to kicks
	/// <summary>
	/// Both kick coroutines only act when this is 1 and set it back to 0 as they start, which keeps
	/// kicks at least 0.75 s apart.
	/// </summary>
	public int reload; // controller variable so they dont' kick too often
	public float leftBoundary; // goalkeeper's left boundary
	public float rightBoundary; // goalkeeper's right boundary
	public int kickPhase; // the kick stage
	public int kickForce; // how hard he kicks
	public int upForce; // the up angle
	public float adjustForce; // adjust arrow for touch devices

	/// <summary>
	/// Raised by one per kick and shown on the results screen as goals over tries.
	/// </summary>
	public int tries; // total tries
	public Vector3 dir = Vector3.zero;
	public float tiltStr = 5; // The strength of the tilt.
	public float tiltTolerance = 0.1f; // how far it has to go on either direction to register.
		
	public Texture[] tutorial;
	
	
	public string[] tutorialText;
	public Texture tutorialNext;
	public int tutorialState=0;
	public Texture tutorialExit;
	
	public GameObject ball; // the ball that will be kicked towards the goal
	GameObject ballClone; // the ball clone
	public GameObject iceBall;
	public GameObject iceballClone;
	public GameObject prefabFactory;
	
	public GameObject fakeBall; // the fake ball sitting on the feet (sphere)
	public GameObject fakeBallFemale; // the fake ball sitting on the feet (sphere)
	public GameObject spawnPoint; // where the ball will originate after the kick
	public GameObject iceTarget;
	public int currentKick;
	public int kickDelay=2;
	public GameObject goalDetect; // object collider to check if a goal is scored

	// pause panel system
	public int pauseState=0; // off by default
	public Texture pauseButton; // the pause button
	public Texture pauseMenuBG; // the pause menu background
	public Texture pauseList; // the pause list
	public Texture pauseResume; // the pause resume button
	public Texture pauseRestart; // the pause restart game button
	public Texture pauseAudioMute; // the audio mute button
	public Texture pauseAudioUnMute; // the audio depressed mute button
	public int muted=0; // is the sound muted?

	// aiming arrow
	public GameObject arrow; // the image
	public GameObject arrowjt;
	public GameObject arrowjt1;
	public GameObject arrowjt2;
	public GameObject arrowjt3;
	public GameObject arrowjt4;
	public GameObject arrowmesh;
	public GameObject kickAim; // the arrow
	public int canDrag; // can u drag
	public Vector3 origPos; //original position
	public RaycastHit hitRay; // ray cast
	public GameObject targetIcon; // the current target the crosshair is on


	// images 
	public Texture scoreBoard; // the scoreboard texture
	public Texture tryagain; // the tryagain texture
	public Texture winning; // the winning texture
	public Texture goal; // the goal texture
	public Texture lost; // the lost texture
	public Texture dodge; // the dodge image
	public Texture kick; // the kick image

	//offset movement from center to side
	public float lostOffset=1800;
	public float xOffset=1800;
	public float dodgeOffset=1800;
	public float kickOffset=1800;

	public int playerScore; // player's total score
	public Texture energyBarBg; // the energy bar background
	public Texture energyTip; // the energy bar tip
	public Texture energyBar; // the energy bar
	// all touch events
	public Texture arrowMovement; // the arrow touch area
	public int tipAdjust=0;
	public Texture leftMove;
	public Texture rightMove;

	public object startPos;
	public int kickedGoal=0;
	/// <summary>
	/// Set to 1 when a goal has landed; Update plays the celebration while it stays 1 and clears it
	/// when the goal message has slid off.
	/// </summary>
	public int scored=0;
	public int blocked=0; // is the ball blocked?
	public int canKick=1;
	/// <summary>
	/// While 1, Update pushes the level's tuning to the monster and slides the dodge message; the
	/// slide clears it when it finishes.
	/// </summary>
	public int dodgeMessage =1; // do we need to dodge?
	public int kickMessage=0; // do we need to kick?
	public int dodgeCheck=0;
	public int winMode=0;

	public int monsterBlock=0;
	public GameObject confetti;
	public GameObject crowd;
	public GameObject rightCrowd;
	public AudioClip cheering;
	public AudioClip kicking;
	public AudioClip scoredClip;
	public int cheerCheck=0;
	public AudioClip booing;
	public AudioClip GameFailSound;
	public AudioSource soundHelper;
	public AudioSource soundHelper02;
	public int booCheck=0;
	public GameObject monster;
	public GameObject handLeft;
	public GameObject handRight;
	
	public int roundLimit; // round limit
	/// <summary>
	/// Counted down every frame once startGame is 1. When it is at or below zero and dodgeCheck is
	/// 0, Update shows the target icon and opens kicking.
	/// </summary>
	public float kickTimer=2;
	public float touchTimer;
	public int GoalsScored; // total goals scored	
	/// <summary>
	/// Update counts a goal and plays its sound only while this is 1, then clears it, so each goal
	/// is added once however long the celebration lasts.
	/// </summary>
	public int goalCheck;
	public GameObject blockDetect; // the goal post
	
	/// <summary>
	/// Set by DefeatCallBack; it stops OnGUI's countdown and the keyboard and tilt movement in
	/// Update.
	/// </summary>
	public int lostGame=0; // did the player lose the game?

	
	// new scoring system
	public int score_phase2; // player score for phase 2 (total of goals score and player score);
	//swipe detection
	public float swipeTime; // amount of time given to do the swipe gesture (misc for now)
	public Vector2 swipePos; // where did the swipe in reg
	public bool couldBeSwipe; // was it a swipe?
	public float comfortZone;
	public float minSwipeDist = 20f; // the minimum distance for it to be registered a swipe
	public float maxSwipeTime; // the maximum time allotted for a swipe to recognized
	float startTime; // the start time of the game
	int restSeconds; // amount of time left
	int roundedRestSeconds;
	int displaySeconds;
	int displayMinutes;
	string text;
	/// <summary>
	/// Level length in seconds. OnGUI derives restSeconds from it, and Update and OnGUI end the
	/// level when restSeconds hits zero.
	/// </summary>
	public int countDownSeconds=17;
	public int setTime;
	public int startGame=0;

	// set up
	public SpriteText ScoreText, TimeText, GoalText;
	
	
	//Char builder vars
	public AvatarBuilder CharBuilder;
	public GameObject maleAvatar;
	public GameObject femaleAvatar;
	public int gender=1;
	
	//GoalGame Goes Online Event Add-Ons
	public UIBtnChangePanel[] Phase2Btns;
	public UIListItem[] Phase2ListBtns;
	public UIListItem PowerBtn;
	public SpriteText SpecialItemTxt;
	public GameObject SpecialItemBtn;
	
	public Transform SpawnPointTransform;
	
	public AvatarContainer AvaContainer;
	
	public MaleGoalController MaleControl;
	public FemaleGoalController FemaleControl;
	
	
	public GameObject SpeedShield;
	public Color[] PowerBoostColors;
	public GoallevelFiles[] phase2;
	public int currentlvl;
	
	// Item Boosters
	public int iceBallAmt =0;
	/// <summary>
	/// Mirrors the Item_Iceball count in PlayerPrefs; kickHelper re-reads it before spending one.
	/// </summary>
	public bool shieldOn=false;
	public Texture iceBallTexture;
	/// <summary>
	/// Base shield duration. Update multiplies it by 2, 4 or 6 for Speed Boost levels 2, 3 and 4.
	/// </summary>
	private float totalSheildTime=4f;
	private float currentSheildTime;
	public bool alreadyRotatedBall=false;
	public GameObject FemaleSpawnPoint;
	public GameObject MaleSpawnPoint;
	public Texture ballTexture;
	
	public Goallevels[] levelHolder;
	public int[] levelInit;
	public int monsterSpeed;
	
	/// <summary>
	/// Set by kickHelper to queue an ice ball; the next kickBall launches the ice ball instead of a
	/// normal ball and clears the flag.
	/// </summary>
	bool ForceSpecialKick=false;
	
	/// <summary>
	/// Counts ice balls taken from stock by kickHelper; the level-complete analytics event reports
	/// it.
	/// </summary>
	int icedBallsKicked=0;
	
	//Init Progress Bar
	public Texture loadScreen;
	
	float HealthSpeed = 0.5f;
	float tVel=0.0f;


	float HealthBaseX =-1.284668f;
	float HealthEndX = 5.688477f;
	
	public UIProgressBar HealthBar;

	
	/// <summary>
	/// True while the continue offer is up after energy hits zero. Update returns at once until
	/// ExtraLifeCallBack clears it.
	/// </summary>
	bool ContScreenIn;
		/// <summary>
		/// Set once the level is won or lost. Update stops, GameComplete_Success runs its body only
		/// once, and OnApplicationPause no longer pauses.
		/// </summary>
		public bool ShownEndGame=false;
	
	float CurrentRankExp=0;
	float NextRankExp;
	float RankProgress=0;
	
	public GameObject[] Stars;
	
	public MiveVik.Data.Entities.Output.Account.Avatar UpdatedAvatar;
	
	/// <summary>
	/// Delay between steps of the results-screen counters: 0.05 s per point.
	/// </summary>
	float UpdateEndGame = 0.05f;
	int SkillTarget;
	int PowerTarget;
	int EnduranceTarget;
	int SpeedTarget;
	
	
	//Pause + LevelSelect
	public GameObject PausePanel, LevelSelect;
	public LoaderBar LoaderScreen;
	public LoaderBar MenuLoaderScreen;
	
	public GameObject LoaderScreenEndCap;
	
	public bool LoaderScreenUp=true;
	
	public GameObject HealthBarStart, HealthBarEnd;
	public GameObject BtnSoundMute, BtnSound, BtnPause, BtnResume;
	public GameObject LevelSelectPage;
	public GameObject[] ArrowBtns;
	
	/// <summary>
	/// Per-level score thresholds for one, two and three stars, indexed by currentlvl - 1, so they
	/// cover levels 1 to 20. Rank1 also decides win or loss when time runs out.
	/// </summary>
	private int[] Rank1 = new int[20];
	private int[] Rank2 = new int[]{900,1500,990,1780,1920,1827,3000,2900,1944,2400,2550,2500,2500,2200,2200,1212,2000,1000,1000,1000};
	private int[] Rank3 = new int[]{1800,2400,1850,2800,2700,2900,3500,3400,2400,3000,3400,3000,3000,3000,3000,1500,2700,1800,1730,1900};
	
	/// <summary>
	/// Level-select page index. The scroll methods keep it at 0 or 1, and each page is offset 32
	/// local units.
	/// </summary>
	public int CurrentPagePos=0;

	/// <summary>
	/// Runs before Start. It records the clock for the countdown, sets the timer to 17 seconds,
	/// applies the saved mute setting to the audio listener and buttons, and registers this object
	/// with GameMenuManager.
	/// </summary>
	public virtual void Awake()
	{

			startTime = Time.time; // When the game starts, we get the time
			countDownSeconds = 17;
			GUI_UpdateSound ();
			restSeconds = 17;
			GameMenuManager.PlayerRef = this.gameObject;
		
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so values 1 to 3 pick one of the
	/// three clips with equal chance.
	/// </summary>
	public virtual void PlayerHitSoundMale()
	{
		int rando = Random.Range(1, 4);
		switch(rando)
		{
			case 1:
			audio.PlayOneShot(HitMale01);
			break;
			
			case 2:
			audio.PlayOneShot(HitMale02);
			break;
			
			case 3:
			audio.PlayOneShot(HitMale03);
			break;
			
		}
		
	}
	

	/// <summary>
	/// Makes the same three-way random choice as the male version, over the female clips.
	/// </summary>
	public virtual void PlayerHitSoundFemale()
	{
		int rando = Random.Range(1, 4);
		switch(rando)
		{
			case 1:
			audio.PlayOneShot(HitFemale01);
			break;
			
			case 2:
			audio.PlayOneShot(HitFemale02);
			break;
			
			case 3:
			audio.PlayOneShot(HitFemale03);
			break;
			
		}
		
	}
	
	/// <summary>
	/// The power-up button only queues an ice ball through kickHelper; the throw itself happens on
	/// the next kickBall.
	/// </summary>
	public virtual void Button_UsePowerUp()
	{
		
		kickHelper();
		
		
		
	}

	
	/// <summary>
	/// Attaches the shield to whichever avatar is active, centres it 0.7 units up, restarts its
	/// timer and tints both materials with the first boost colour. While shieldOn is true,
	/// OnTriggerEnter ignores every hit and Update counts currentSheildTime toward expiry.
	/// </summary>
	public virtual void ApplyShield()
	{
		
		if(gender == 0)
		{
			SpeedShield.transform.parent = maleAvatar.transform;
			
		}
		else
		{
			SpeedShield.transform.parent = femaleAvatar.transform;
		}
		
		SpeedShield.transform.localPosition = new Vector3(0,0.7f,0);
		currentSheildTime=0;
		SpeedShield.renderer.materials[1].SetColor("_Emission", PowerBoostColors[0]);
		SpeedShield.renderer.materials[0].SetColor("_TintColor", PowerBoostColors[0]);
		SpeedShield.renderer.enabled = true;

		iTween.PunchScale(SpeedShield, new Vector3(0.3f, 0.3f, 0.3f), 0.5f);

		shieldOn = true;
		
	}
	
	/// <summary>
	/// Update calls this when the shield time runs out. The shield is hidden but stays parented to
	/// the avatar for the next ApplyShield.
	/// </summary>
	public virtual void RemoveShield()
	{
		shieldOn = false;
		SpeedShield.renderer.enabled = false;
	}

/// <summary>
/// Collapses the pause panel vertically over one second. Because the tween ignores time scale, it
/// animates even while the game is frozen.
/// </summary>
public virtual void ClosePausePanel()
{
	iTween.ScaleTo(PausePanel, iTween.Hash("y",0f, "time",1f, "ignoretimescale", true));
}


/// <summary>
/// Continue purchase after energy reaches zero. With fewer than 15 coins it only reports the
/// shortfall. Otherwise it charges 15 (20 coins leave 5), refills energy to the starting value,
/// resumes time and clears ContScreenIn so Update runs again.
/// </summary>
public virtual void ExtraLifeCallBack()
{
	int coins=ServiceManager.GetCoins();
	
	if(coins < 15)
		{
			GameMenuManager.NotEnoughCoins();
			
		}
		else
		{
		Debug.Log("PurchaseSpeedPowerUp:" + coins);
		ServiceManager.UpdateCoins(-15);
		// The display is set from the balance read before UpdateCoins, minus 15, rather than from
		// a fresh read.
		GameMenuManager.SetZoin(coins - 15);
		playerEnergy = playerEnergyStart;
		GameMenuManager.SetHealth(this.playerEnergy,false);
		Time.timeScale=1;
		PlayerMessaging.OnContinueClose();
		ContScreenIn=false;
		}
	
}

	/// <summary>
	/// Wires the UI button callbacks to this object and picks the avatar. It reads the level and
	/// tutorial flag from PlayerPrefs, loads the level file from the Goaly Moley resource folder
	/// and shows the ice ball stock. The pause panel is flattened to zero height at once so it
	/// starts hidden.
	/// </summary>
	public virtual void Start()
	{

		prefabFactory = GameObject.Find("PrefabFactory");
		GoalsScoredText.Text = "Goals : 0";
		GameMenuManager.SetProgress(0);
		// Every normal kick instantiates a copy of this shared prefab, so it must be set before
		// any kick.
		ballClone = prefabFactory.GetComponent<PrefabFactory>().soccerBall;
		
		
		// all event stuff here
		for(int i=0; i < Phase2Btns.Length; i++)
		{
			Phase2Btns[i].scriptWithMethodToInvoke = this;
		}

		for(int i=0; i < Phase2ListBtns.Length; i++)
		{
			Phase2ListBtns[i].scriptWithMethodToInvoke = this;
		}
		
		PowerBtn.scriptWithMethodToInvoke = this;
		kickTime = 0f;
		
		maleAvatar = AvaContainer.MaleObject;
		femaleAvatar = AvaContainer.FemaleObject;
		
		
		iTween.ScaleTo(PausePanel, iTween.Hash("y", 0f, "time", 0f));
		
		
		// PHASE_2 holds the 1-based level number. phase2, the Rank arrays and the high-score keys
		// all use it as currentlvl - 1, so it must be at least 1.
		currentlvl = PlayerPrefs.GetInt("PHASE_2");
		
		if(monster == null)
			monster = GameObject.Find("monster");
		
		// Loop mode keeps the idle animations cycling; the kick coroutines start the kick
		// animations explicitly.
		animation.wrapMode = WrapMode.Loop;
		animation.Stop();
		startPos = transform.position;
		targetIcon.renderer.enabled = false;
		// Kicking stays off until Update finds kickTimer expired.
		canKick = 0;
		dodgeMessage = 1;
		Debug.Log("Player score " + PlayerControllerNew.finalPlayerScore);
		Debug.Log("Player exp " + PlayerControllerNew.finalPlayerExp);
		
		ProgressIcon[0].renderer.enabled = false;
		ProgressIcon[1].renderer.enabled = true;
		
		GameMenuManager.SetGameMode("phase2");
		genderSwitch();
		
		// Energy and its maximum carry over from the first phase through PlayerControllerNew's
		// static fields.
		playerEnergy = 	PlayerControllerNew.finalPlayerHealth;
		playerEnergyStart = PlayerControllerNew.finalPlayerStartHealth;
		
		//Check for Tutotial and Load...
		if(!PlayerPrefs.HasKey("TUTORIAL_2"))
		  {
			
			// The second tutorial is shown only once. The TUTORIAL_2 key then sends later runs
			// straight to the scoreboard panel.
			GameMenuManager.BringInTut_2();
			PlayerPrefs.SetInt("TUTORIAL_2",1);
			
		  }else{GameMenuManager.BringIn("Scoreboard 1 Panel");}

			
			LoaderScreenUp=false;

		// all file stuff here
		loadFile("Goaly Moley/"+phase2[currentlvl-1].phase_2);

		PowerUpIcon.renderer.material.mainTexture = PowerUpTexture;
		
		// The ice ball stock persists in PlayerPrefs; counts above 99 show as 99+ on the power-up
		// label.
		iceBallAmt = PlayerPrefs.GetInt("Item_Iceball",0);
		if(iceBallAmt > 99)
		{
		PowerUpText.Text = "99+";
		}
		else
		{
		PowerUpText.Text = iceBallAmt.ToString();
		}
		
		GameMenuManager.RemoveLoader();
	}

	
	/// <summary>
	/// Activates the avatar matching the account gender, sets gender to 1 for female and 0
	/// otherwise, and points spawnPoint at that avatar's kick origin.
	/// </summary>
	public virtual void genderSwitch()
	{
		
		if(Gender.FEMALE == ServiceManager.GetCurrentAvatarGender())
		{ 
			
			femaleAvatar.SetActive(true);
			maleAvatar.SetActive(false);
			gender = 1;
			spawnPoint = FemaleSpawnPoint;
			
			
		}
		else
		{
			maleAvatar.SetActive(true);
			femaleAvatar.SetActive(false);
			gender = 0;
			spawnPoint = MaleSpawnPoint;
		}
		

		// The spawn point is tilted 10 degrees about x only once per component, so repeated calls
		// do not keep raising the kick angle. SpawnPointTransform keeps that pose for kickBall to
		// restore.
		if(!alreadyRotatedBall)
		{
		alreadyRotatedBall = true;
		spawnPoint.transform.Rotate(Vector3.right * 10);
		SpawnPointTransform = spawnPoint.transform;
		}
		
	}
	
	
	/// <summary>
	/// Reads a level file from disk rather than from Resources and applies a full set of tuning
	/// values. Each line splits on '/': field 0 is monster speed, 1 ball damage, 4 kick time, 5
	/// dodge time, and 6 and 7 the boundaries; fields 2 and 3 are skipped. Each line overwrites the
	/// previous values, so the last line decides.
	/// </summary>
	public virtual void forceFile(string fileName)
	{
	StreamReader sr = null;
	   sr = new StreamReader(fileName); // open our file
	   string fileContents = sr.ReadToEnd(); // this will get the file contents inside a string
	   sr.Close();
	   int i=0;
	   string[] lines;
	  
	   // "\n"[0] is the newline character, which this Split overload takes as a char.
	   lines = fileContents.Split("\n"[0]);

		foreach (string d in lines)
		print(d);
	   for(i=0; i<lines.Length; i++)
	   {
	   	
		 	
	         string[] levels = lines[i].Split("/"[0]);
			monsterSpeed = int.Parse(levels[0]);
			((monster.GetComponent("MonsterGoalAI") as MonsterGoalAI)).movementSpeed = monsterSpeed; //set the monster goal speed
			ballDamage = int.Parse(levels[1]); // ball damage
			kickTimer = int.Parse(levels[4]); // total kick time
			dodgeTime = int.Parse(levels[5]); // dodge duration
			leftBoundary = int.Parse(levels[6]); // left boundary
			rightBoundary = int.Parse(levels[7]); // right boundary

		
		
		
		
		}
	}
	
	/// <summary>
	/// Loads the level text from Resources and splits each line on '/' like forceFile. It takes
	/// only the monster speed from field 0 and fixes both boundaries at 1.5; as in forceFile, the
	/// last line wins. Update hands these values to MonsterGoalAI while dodgeMessage is 1.
	/// </summary>
	public virtual void loadFile(string fileName)
	{
	StringReader sr = null;
	  
	  TextAsset myTextAsset = (TextAsset)Resources.Load(fileName,typeof(TextAsset));	
 
		sr = new StringReader(myTextAsset.text); // open our file
	   
	   
	   string fileContents = sr.ReadToEnd(); // this will get the file contents inside a string
	   int i=0;
	   string[] lines;
	  
	   lines = fileContents.Split("\n"[0]);

		foreach (string d in lines)
		print(d);
	   for(i=0; i<lines.Length; i++)
	   {
	   	
		 	
	         string[] levels = lines[i].Split("/"[0]);
			monsterSpeed = int.Parse(levels[0]);
			leftBoundary = 1.5f; // left boundary
			rightBoundary =1.5f; // right boundary

		
		
		
		
		}
	}
	



	
	/// <summary>
	/// Unity accepts an IEnumerator return here, so the trigger runs as a coroutine. With the
	/// shield up, every contact is ignored. Otherwise only the monster's attack-ball clone, matched
	/// by exact instance name, removes half of ballDamage, updates the health display, plays blood
	/// and a hit sound, and flags the hit on the active avatar's controller.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider collision)
	{
		Debug.Log("I was hit by something!: "+collision.gameObject.name);
		
		if(shieldOn)
			yield break;
		
		if(collision.gameObject.name == "SoccerBallPhysicsAttack(Clone)")
		{
			Debug.Log("Ball hit me! "+ballDamage);
			// Integer division: damage of 25 removes 12, and any odd value rounds down.
			playerEnergy = playerEnergy - ballDamage/2;
			GameMenuManager.SetHealth(this.playerEnergy,true);
			playBlood();
			if(gender == 0)
			{
			PlayerHitSoundMale();
			MaleControl.hit = 1;
			}
			if(gender == 1)
			{
			FemaleControl.hit = 1;
			PlayerHitSoundFemale();
			}
			yield return new WaitForSeconds(1);

		}
		
	
	
	}

	public virtual void playBlood()
	{
		blood.particleSystem.Play();
	}

	/// <summary>
	/// Kick coroutine, started from Update on mouse release. It does nothing after the level ends
	/// or while reload is 0. It plays one of three kick animations in turn, waits until one second
	/// before the "kick" clip ends, and hides the ball at the feet. It then launches either a
	/// queued ice ball toward iceTarget or a normal ball from spawnPoint, and after 1.25 s restores
	/// idle, reopens kicking and advances currentKick.
	/// </summary>
	public virtual IEnumerator kickBall()
	{
		
		
		
			if(endGame != 1)
			{
		
		canDrag = 0;
		
			// The goal trigger is switched on for every kick so the shot can register as a goal.
			goalDetect.collider.enabled = true;
			
		if(reload == 1)
		{
			
			// stop kicking banned
			canKick = 0;
			
		reload = 0;
		kickTime = 0.75f;
		touchTimer = 0;
		tries=tries +1;
			// currentKick cycles 0, 1, 2 to vary the animation. The wait below is timed from the
			// "kick" clip's length for all three styles.
			if(currentKick == 0)
				animation.Play("kick");
			if(currentKick == 1)
				animation.Play("kickVolley");
			if(currentKick == 2)
				animation.Play("kickScissor");			
			
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).idle = 0; // quit having it idle for a while
			
			if(gender == 0)
			MaleControl.kickBall();
			if(gender == 1)
			FemaleControl.kickBall();
	
		// right answer, play this...
		yield return new WaitForSeconds(animation["kick"].clip.length - 1f);
		
					if(gender == 0)
						fakeBall.SetActive(false);
						
						if(gender == 1)
						fakeBallFemale.SetActive(false);

	// The ice ball flies toward iceTarget, which Update keeps turned toward the monster. It gets
	// three times kickForce forward, upForce times 5 * adjustForce upward, mass 10 and 2.5x scale,
	// and is destroyed after 2 s.
	if(ForceSpecialKick)
{
	soundHelper02.PlayOneShot(kicking, 0.55f);	
	iceBall = (GameObject)Instantiate(iceballClone, new Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y + 0.25f, spawnPoint.transform.position.z + 0.5f), iceTarget.transform.rotation);
							
			iceBall.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
			(iceBall.GetComponent("Rigidbody") as Rigidbody).mass = 10f;
				(iceBall.GetComponent("Rigidbody") as Rigidbody).velocity = iceTarget.transform.TransformDirection(Vector3.forward * kickForce * 3) + Vector3.up * upForce * (adjustForce*5); // force at kicking time
			Destroy(iceBall,2f);
			// Clearing the flag spends the queued ice ball; from the next frame Update shows the
			// plain texture on the resting ball again.
			ForceSpecialKick = false;
}
else
{
			// Spawns the normal ball 0.25 above and 0.5 in front of the spawn point. Its velocity
			// is 1.5 x kickForce forward plus (upForce / 2, integer) x 5 x adjustForce up. For
			// example, kickForce 10, upForce 4 and adjustForce 0.2 give 15 forward and 2 up.
			ball = (GameObject)Instantiate(ballClone, new Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y + 0.25f, spawnPoint.transform.position.z + 0.5f), spawnPoint.transform.rotation); // fix the ball to the player's foot			
			ball.renderer.enabled = true;

		// Restores the tilted rotation saved by genderSwitch before the spawn point's forward axis
		// is used for the velocity.
		if(alreadyRotatedBall == true)
		spawnPoint.transform.rotation = SpawnPointTransform.rotation;
			
			(ball.GetComponent("Rigidbody") as Rigidbody).velocity = spawnPoint.transform.TransformDirection(Vector3.forward * kickForce*1.5f) + Vector3.up * (upForce/2) * (adjustForce*5); // force at kicking time
			
			kickSoundHelper();
			
			// The ball is removed after 2.2 s whether or not it scored.
			Destroy(ball,2.2f);
		}
			yield return new WaitForSeconds(1.25f);
			if(gender == 0)
			fakeBall.SetActive(true); // set the fake ball to active again
			if(gender == 1)
			fakeBallFemale.SetActive(true);
			animation.CrossFade("idleShort"); // start idle animation again
			// kickedGoal stays 1 only until Update's next frame resets it.
			kickedGoal = 1;
			
			// resume kicking again
			canKick=1;
			
			// After the third style the cycle restarts at 0 with kickDelay 2; the other kicks set
			// kickDelay to 0.
			if(currentKick < 2)
			{
			currentKick++;
			kickDelay =0;
			}
			else
			{
			currentKick =0;
			kickDelay = 2;
			}
								// Puts the plain texture back on the ball at the feet of the
								// active avatar.
								if(gender == 1)
								fakeBallFemale.renderer.material.mainTexture = ballTexture;
								else  if(gender == 0)
								fakeBall.renderer.material.mainTexture = ballTexture;


			
		}
		}
		
	}

	public virtual void kickSoundHelper()
	{
		soundHelper02.PlayOneShot(kicking, 0.55f);
	}
	
	
	/// <summary>
	/// Queues an ice ball for the next kick and ignores presses while one is already queued. With
	/// an empty stock it opens the purchase screen; otherwise it takes one from stock, counts it
	/// and sets ForceSpecialKick. The resulting stock is written back to PlayerPrefs and both
	/// labels, so 3 becomes 2.
	/// </summary>
	public virtual void kickHelper()
	{
		
		if(ForceSpecialKick)
			return;
		
		// The stock is re-read on every press, so purchases made elsewhere count at once.
		iceBallAmt = PlayerPrefs.GetInt("Item_Iceball",0);
			if( iceBallAmt <= 0)
			{
			iceBallAmt = 0;
			
			GameMenuManager.GetInstance().GUI_BringPurchase("phase2");
			}
			else
			{
				
				iceBallAmt--;
				icedBallsKicked++;
				ForceSpecialKick=true;
				
			}
		
		PlayerPrefs.SetInt("Item_Iceball",iceBallAmt);
		PowerUpText.Text=iceBallAmt.ToString();
		IceballCountText.Text = iceBallAmt.ToString();
		
	}
	


	/// <summary>
	/// Alternate kick coroutine that always launches an ice ball from spawnPoint at the plain
	/// kickForce, hiding the fake ball's renderer instead of deactivating it. It clears
	/// ForceSpecialKick, resets the monster's blockCheck, and shares kickBall's reload gate,
	/// animation cycle and 1.25 s recovery.
	/// </summary>
	public virtual IEnumerator kickIceBall()
	{
		
		goalDetect.collider.enabled = true;
		canDrag = 0;
		if(reload == 1)
		{
			ForceSpecialKick = false;
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).blockCheck=0;
		// stop kicking banned
			canKick = 0;
			
		reload = 0;
		kickTime = 0.75f;
		touchTimer = 0;
			if(currentKick == 0)
				animation.Play("kick");
			if(currentKick == 1)
				animation.Play("kickVolley");
			if(currentKick == 2)
				animation.Play("kickScissor");
		tries=tries +1;
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).idle = 0; // quit having it idle for a while
		if(gender == 0)
		MaleControl.kickBall();
		if(gender == 1)
		FemaleControl.kickBall();
			
			
		// right answer, play this...
		yield return new WaitForSeconds(animation["kick"].clip.length-0.9f);
		// The ball at the feet is hidden 0.9 s before the "kick" clip ends, as the ice ball
		// spawns.
		if(gender == 0)
		fakeBall.renderer.enabled = false; // hide the fake ball
		if(gender == 1)
		fakeBallFemale.renderer.enabled = false; // hide the fake ball
		iceBall = (GameObject)Instantiate(iceballClone, new Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y + 0.25f, spawnPoint.transform.position.z + 0.5f), spawnPoint.transform.rotation);
			iceBall.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
			(iceBall.GetComponent("Rigidbody") as Rigidbody).velocity = spawnPoint.transform.TransformDirection(Vector3.forward * kickForce) + Vector3.up * upForce * (adjustForce*5); // force at kicking time
			
			// Ice balls from this path are removed after 1.5 s.
			Destroy(iceBall,1.5f);
yield return new WaitForSeconds(1.25f);
			if(gender == 0)
			fakeBall.renderer.enabled = true; // set the fake ball to active again
			if(gender == 1)
			fakeBallFemale.renderer.enabled = true; // set the fake ball to active again
			animation.CrossFade("idleShort"); // start idle animation again
			kickedGoal = 1;
			
			// resume kicking again
			canKick=1;
			if(currentKick < 2)
			{
			currentKick++;
			kickDelay =0;
			}
			else
			{
			currentKick =0;
			kickDelay = 2;
			}

		}
	}

	/// <summary>
	/// Runs the level countdown and is skipped entirely while the second tutorial panel is up.
	/// startGame becomes 1 on the first call. The clock restarts on the first frame that is neither
	/// lost, paused nor won. restSeconds is only recomputed in those frames.
	/// </summary>
	public virtual void OnGUI()
	{
		
		if(GameMenuManager.CurrentPanel == "Panel Tutorial 2")
			return;
		
		
		GUI.skin = customSkin;
		
		if(startGame == 0)
		startGame = 1;
		if(startGame == 1)
		{
		if(lostGame == 0 && pauseState == 0 && winMode == 0)
		{
		
		if(setTime == 0)
		{
				
			startTime = Time.time; // When the game starts, we get the time.	
			setTime=1;
		}

		if(restSeconds == 60)
		print("One Minute Left");
		
		// restSeconds still holds last frame's value at this point; reaching zero ends the level
		// through GameComplete_Success.
		if(restSeconds == 0)
		{
			print("Time is Over");
			GameComplete_Success ();
		}

		// Example: with 17 s and 5.4 s elapsed, restSeconds is (int)11.6 = 11, shown as 00:11, and
		// the progress bar gets 5.4 / 17, about 0.32.
		float countDown = Time.time - startTime;
		restSeconds = (int)(countDownSeconds - countDown);
		roundedRestSeconds = Mathf.CeilToInt(restSeconds);
				displaySeconds = roundedRestSeconds % 60;
         	        displayMinutes = roundedRestSeconds / 60;
			text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
		
			// Progress is pushed only while time remains.
			if(restSeconds > 0)
			GameMenuManager.SetProgress(countDown/countDownSeconds);
			
			roundedRestSeconds = Mathf.CeilToInt(restSeconds);
		
		}
		
		}
	
		
	}

	/// <summary>
	/// Plays the cheer once. It does not play again until Update clears cheerCheck after a sliding
	/// message finishes.
	/// </summary>
	public virtual void cheer()
	{
		if(cheerCheck == 0)
		{
		audio.PlayOneShot(cheering);
		cheerCheck = 1;
		}
	}
	
	/// <summary>
	/// booCheck is set even when the clip was skipped; Update clears it once the blocked message
	/// has slid off.
	/// </summary>
	public virtual void boo()
	{
		if(booCheck == 0)
		audio.PlayOneShot(booing,0.1f);
		booCheck = 1;
	}


	/// <summary>
	/// Update starts one of these every frame while scored is 1. Each waits 2 s, returns the
	/// monster to its patrol flags, reopens the dodge-then-kick cycle and hides the target icon.
	/// </summary>
	public virtual IEnumerator resetMonster()
	{
	yield return new WaitForSeconds(2);
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).lost = 0;
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).roarCheck = 1;
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).pingpong = 1;
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).pingLeft = 1;
					dodgeMessage=1;
					canKick=1;
					kickMessage=0;
					dodgeCheck=0;
						targetIcon.renderer.enabled = false;
	}


	public virtual void UpdateHealthBar()
	{
		float hp =playerEnergy;
		float maxhp =playerEnergyStart;
	
		if(maxhp > 0)
		{
		float hpPercent =(hp/maxhp);
		}
		
	}
	

	/// <summary>
	/// Per-frame game loop. It returns at once while the continue offer is up or the level has
	/// ended. Otherwise it refreshes score, shield timer and ball texture, checks for time-out and
	/// runs the kick cooldown. Once started, it handles zero energy, kick input, the dodge, goal
	/// and blocked message slides, and movement.
	/// </summary>
	public virtual void Update()
	{
		// Cleared every frame so GUI_ToggleSound can act only once per frame.
		BtnMuteHit=false;
		if(ContScreenIn)
			return;


		if(ShownEndGameCall())
			return;

		// Keeps iceTarget facing the monster, so a queued ice ball in kickBall flies at it.
		iceTarget.transform.LookAt(monster.transform);
		
		// Score is the first-phase score plus 50 per goal: 300 and 4 goals give 500.
		score_phase2 = PlayerControllerNew.finalPlayerScore + (GoalsScored * 50);
		ScoreText.Text = score_phase2.ToString();
		
		if(shieldOn == true)
		{
		// Shield length follows the saved Speed Boost level: 4 s at level 1 or any unlisted level,
		// 8 s at 2, 16 s at 3 and 24 s at 4.
		currentSheildTime+=Time.deltaTime;
		float shieldTime= totalSheildTime;
		int speedLevel = PlayerPrefs.GetInt("Speed Boost", 1);
		if(speedLevel == 2)
			shieldTime = shieldTime*2;
		if(speedLevel == 3)
			shieldTime = shieldTime*4;
		if(speedLevel == 4)
			shieldTime = shieldTime*6;
			
		if(currentSheildTime >= shieldTime)
			RemoveShield();
		}
		
		// Shows the ice texture on the resting ball while an ice ball is queued, and the plain one
		// otherwise.
		if(ForceSpecialKick)
		{
		if(gender == 1 || lostGame == 1)			
		fakeBallFemale.renderer.material.mainTexture = iceBallTexture;
			else if(gender == 0)
		fakeBall.renderer.material.mainTexture = iceBallTexture;
		}
		else	
		{
			if(gender == 1)
			fakeBallFemale.renderer.material.mainTexture = ballTexture;
				else  if(gender == 0)
			fakeBall.renderer.material.mainTexture = ballTexture;
		}
		
		// The else binds to the inner if. At zero time, a total at or above the level's Rank1
		// threshold wins, and anything below loses.
		if(restSeconds == 0)
				if((score_phase2 + playerScore) >= Rank1[(currentlvl - 1) ])
			GameComplete_Success();
		else
			DefeatCallBack ();
		
		
		
				
		// Kick cooldown: once kickTime reaches zero, reload reopens kicking.
		kickTime -= 1*Time.deltaTime;		
		
		if(kickTime <= 0)
		reload = 1;

		GameMenuManager.SetScore((PlayerControllerNew.finalPlayerScore + (GoalsScored * 50)));
		if(startGame == 1)
		{
		
		if(GameMenuManager.CurrentPanel == "Panel Tutorial 2")
			return;
				
		// The aiming arrow follows the player's x position every frame.
		var xPos =transform.position.x;
			
			Vector3 arrowPos = arrow.transform.position;
			arrowPos.x = xPos;
			arrow.transform.position = arrowPos;
	
			kickTimer -= 1*Time.deltaTime;
			
			UpdateHealthBar();
			
			
			
			
			
			// Energy at zero freezes time and raises the continue offer. The timeScale check keeps
			// this from firing while paused. ContScreenIn then makes Update return early until
			// ExtraLifeCallBack clears it. The monster's movement flags are zeroed and won is set.
			if(playerEnergy <= 0 && Time.timeScale == 1 && !ShownEndGame && !ContScreenIn)
			{
			
					Time.timeScale = 0;
				
					ContScreenIn = true;
				
					PlayerMessaging.BringInContinue();
				
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).guardMode = 0;
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).moveLeft = 0;
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).moveRight = 0;
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).won = 1;	
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).idle = 0;	
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).pingpong = 0;
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).lost = 0;	
			}
			else
			{
			
			
			
			// Once kickTimer runs out and no dodge check is pending, the target icon shows and
			// kicking opens.
			if(kickTimer <= 0 && dodgeCheck == 0) // we are out of dodge time, the player can kick now
			{
				targetIcon.renderer.enabled = true;
				canKick = 1;
				kickMessage =1;
			}
			
			if(canKick == 1) // can we kick?
			{
				dodgeMessage=0;
				// The cast truncates, so with dodgeTime 5 and a 0.016 s frame, 4.984 becomes 4; it
				// falls by one each frame while positive.
				dodgeTime = (int)(dodgeTime - (1*Time.deltaTime));
			
				if(Input.GetMouseButtonUp(0)) // start kicking
				{
					     canDrag=0;
					
						// Releases at or above 80 % of the screen height do not start a kick.
						if(!(Input.mousePosition.y >= Screen.height*.8f))
					StartCoroutine(kickBall());
					
				}
			}
		
			// While the dodge message is up, the level's speed and boundaries are handed to the
			// monster and the message slides across the screen.
			if(dodgeMessage == 1) // can u dodge
			{
				
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).movementSpeed = monsterSpeed; //set the monster goal speed
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).leftBoundary = leftBoundary;
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).rightBoundary = rightBoundary;
				
				cheer();			
				// The offset slides at 800 per second from 1800 down to 250, slows to 100 per
				// second from 250 to 100, then speeds up again to -500 and resets to 1800. That is
				// roughly 1.9 s, 1.5 s and 0.75 s. xOffset and lostOffset use the same pattern.
				if(dodgeOffset > 250)
				dodgeOffset-=800*Time.deltaTime;
				else if(dodgeOffset < 100 && dodgeOffset > -500)
				dodgeOffset-=800*Time.deltaTime;
				else if(dodgeOffset < -500)
				{
					dodgeOffset=1800;
					cheerCheck=0;
					dodgeMessage=0;
				}
				else
				dodgeOffset-=100*Time.deltaTime;
			}
			
			// A goal makes both crowds cheer, slides the goal message and resets the monster.
			// goalCheck makes the goal count and its sound play only once per goal.
			if(scored == 1) // if goal is scored
			{
				(crowd.GetComponent("crowdControllerNew") as crowdControllerNew).initCheer = 1;
				(rightCrowd.GetComponent("crowdControllerNew") as crowdControllerNew).initCheer = 1;
				cheer();
				if(xOffset > 250)
				xOffset-=800*Time.deltaTime;
				else if(xOffset < 100 && xOffset > -500)
				xOffset-=800*Time.deltaTime;
				else if(xOffset < -500 )
				{
					scored=0;
					xOffset=1800;
					cheerCheck=0;
				}	
				else
				xOffset-=100*Time.deltaTime;

				if(goalCheck == 1)
				{
				GoalsScored = GoalsScored+1;
				soundHelper.PlayOneShot(scoredClip);
				goalCheck = 0;
				}
				(goalDetect.GetComponent("GoalScore") as GoalScore).goalactive = 0;
				StartCoroutine(resetMonster());
			GoalsScoredText.Text = ("Goals : "+GoalsScored);
			}
			
			// A blocked shot boos once and slides the lost message with the same timing. The goal
			// detector is kept inactive while it shows.
			if(blocked == 1) // if goal is blocked
			{
				boo();
				if(lostOffset > 250)
				lostOffset-=800*Time.deltaTime;
				else if(lostOffset < 100 && lostOffset > -500)
				lostOffset-=800*Time.deltaTime;
				else if(lostOffset < -500 )
				{
					blocked=0;
					lostOffset=1800;
					booCheck=0;
				}	
				else
				lostOffset-=100*Time.deltaTime;
				
				(goalDetect.GetComponent("GoalScore") as GoalScore).goalactive = 0;
			}
			
			
			
			// The keyboard moves the player at 1.75 units per second within x of -3.5 to 3.5 and
			// spins the resting ball. Releasing a key sets the active avatar's return-to-idle
			// flag.
			if(lostGame == 0) // left and right test
			{
				if(Input.GetKey("left") || Input.GetKey("a"))
				{
					if(transform.position.x > -3.5f)
					{
					transform.position = new Vector3(transform.position.x - 1.75f*Time.deltaTime, transform.position.y, transform.position.z);
					fakeBall.transform.Rotate((Vector3.forward * 100 * Time.deltaTime),Space.Self);
				
					if(gender == 0)
					{
					MaleControl.idle = 0;
					MaleControl.dribbleLeft = 1;
					}
					if(gender == 1)
					{
					FemaleControl.idle = 0;
					FemaleControl.dribbleLeft = 1;
					}
					
					}
				}
					if(Input.GetKeyUp("left") || Input.GetKeyUp("a"))
					{
						if(gender == 0)
						MaleControl.left2idle = 1;
						if(gender == 1)
						FemaleControl.left2idle = 1;
					}
				
				if(Input.GetKey("right") || Input.GetKey("d"))
				{
					if(transform.position.x < 3.5f)
					{
						transform.position = new Vector3(transform.position.x + 1.75f*Time.deltaTime, transform.position.y, transform.position.z);
					fakeBall.transform.Rotate((-Vector3.forward *100* Time.deltaTime),Space.Self);

					
					}
					if(gender == 0)
					{	
					MaleControl.idle = 0;
					MaleControl.dribbleRight = 1;
					}
					if(gender == 1)
					{	
					FemaleControl.idle = 0;
					FemaleControl.dribbleRight = 1;
					}
							
				}
				if(Input.GetKeyUp("right") || Input.GetKeyUp("d"))
				{
					if(gender == 0)
					MaleControl.right2idle = 1;
					if(gender == 1)
					FemaleControl.right2idle = 1;
				}
				
				
				
								
				  // Tilt uses a narrower range, -2.5 to 2.5, and the deadSpot zone. Past ±0.15 the
				  // player moves at 1.75 units per second; inside the zone on that side, the
				  // avatar idles.
				  if(startGame == 1 && endGame != 1) 
				  {
				dir.x = Input.acceleration.x*tiltStr * Time.deltaTime * PlayerControllerNew.dodgeSpeed;		

				// move left
				if(transform.position.x > -2.5f)
				{
				if(Input.acceleration.x < -deadSpot)
				{
					
					if(gender == 0)
					{
					transform.position = new Vector3(transform.position.x - 1.75f*Time.deltaTime, transform.position.y, transform.position.z);
					fakeBall.transform.Rotate((-Vector3.forward *100* Time.deltaTime),Space.Self);
					MaleControl.idle = 0;
					MaleControl.dribbleLeft = 1;
					MaleControl.dribbleRight =0;
					}
					if(gender == 1)
					{
					transform.position = new Vector3(transform.position.x - 1.75f*Time.deltaTime, transform.position.y, transform.position.z);
					fakeBall.transform.Rotate((-Vector3.forward *100* Time.deltaTime),Space.Self);	
					FemaleControl.idle = 0;
					FemaleControl.dribbleLeft = 1;
					FemaleControl.dribbleRight =0;
					}
				}
				else if(Input.acceleration.x > -deadSpot && Input.acceleration.x < 0)
				{
					if(gender == 0)
					{
					MaleControl.idle = 1;
					MaleControl.dribbleLeft = 0;
					MaleControl.dribbleRight =0;
					}
					if(gender == 1)
					{
					FemaleControl.idle = 1;
					FemaleControl.dribbleLeft = 0;
					FemaleControl.dribbleRight =0;
					}
				}
				}
				
				// move right
				if(transform.position.x < 2.5f)
				{
				if(Input.acceleration.x > deadSpot)
				{
					if(gender == 0)
					{
					transform.position = new Vector3(transform.position.x + 1.75f*Time.deltaTime, transform.position.y, transform.position.z);
					fakeBall.transform.Rotate((Vector3.forward *100* Time.deltaTime),Space.Self);
					MaleControl.idle = 0;
					MaleControl.dribbleRight = 1;
					MaleControl.dribbleLeft =0;
					}
					if(gender == 1)
					{
					transform.position = new Vector3(transform.position.x + 1.75f*Time.deltaTime, transform.position.y, transform.position.z);
					fakeBall.transform.Rotate((Vector3.forward *100* Time.deltaTime),Space.Self);
					FemaleControl.idle = 0;
					FemaleControl.dribbleRight = 1;
					FemaleControl.dribbleLeft =0;
					}
				}
				else if(Input.acceleration.x < deadSpot  && Input.acceleration.x > 0)
				{
					if(gender == 0)
					{
					MaleControl.idle = 1;
					MaleControl.dribbleLeft = 0;
					MaleControl.dribbleRight =0;
					}
					if(gender == 1)
					{
					FemaleControl.idle = 1;
					FemaleControl.dribbleLeft = 0;
					FemaleControl.dribbleRight =0;
					}
				}
				}
			}
			
				// Any mouse release wakes the monster from idle, whether a kick started or not.
				if(Input.GetMouseButtonUp(0))
					(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).idle = 0;
				
				if(kickedGoal == 1)
			kickedGoal =0;
			}
			}

		}
	}
	
	public virtual bool ShownEndGameCall()
	{
		return ShownEndGame;
		
		
	}

	/// <summary>
	/// Ends the level as a win and fills the results screen. The monster is stopped on every call,
	/// but the ShownEndGame guard lets the rest run once, although OnGUI and Update can both call
	/// this when time runs out. It saves high scores, posts the score, adds experience through
	/// GameRankUp, awards stars and coin bonuses, and sends analytics events.
	/// </summary>
	public virtual void GameComplete_Success()
	{
		
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).baseSpeed = 0.0001f;
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).StopAIMovement();

		// endGame is set before the guard, so kicks stay stopped and GUI_UnPause shows the results
		// panel even on repeat calls.
		endGame=1;
		
		if(ShownEndGame)
			return;
			
		EventManager.SendEvent("LevelSuccess", "Goaly Moley Game", currentlvl);
		
		ShownEndGame=true;
		
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).guardMode = 0;
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).moveLeft = 0;
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).moveRight = 0;
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).won = 0;	
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).idle = 0;	
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).pingpong = 0;
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).lost = 1;	
		(handLeft.GetComponent("LockOn") as LockOn).throwMode = 0;
		(handRight.GetComponent("LockOn") as LockOn).throwMode = 0;
		winMode = 1;
		// Turning off this collider stops further attack-ball hits.
		collider.enabled = false;
		confetti.particleSystem.Play();
		canKick=0;
		Time.timeScale=1;

		MiveVik.Data.Entities.Output.Account.Avatar currentAvatar = ServiceManager.GetCurrentAvatar();
		// The final score adds playerScore to the first-phase score and 50 per goal.
		int currentScore = PlayerControllerNew.finalPlayerScore + playerScore + (GoalsScored * 50);

		// High scores are keyed by the PHASE_2 level number, such as HighScore3, and are only
		// written when the new score is higher.
		int highscore = PlayerPrefs.GetInt("HighScore"+PlayerPrefs.GetInt("PHASE_2"),0);
		
		if(monster != null)
			monster.SendMessage("StopAI");
	
		Debug.Log(""+PlayerPrefs.GetInt("PHASE_2")+" "+highscore+" "+currentScore);
		
		if(currentScore > highscore)
		{
			highscore = currentScore;
			PlayerPrefs.SetInt("HighScore"+PlayerPrefs.GetInt("PHASE_2"),highscore);
		}
		
		int highscoreavatar = PlayerPrefs.GetInt("AvatarHighScore"+PlayerPrefs.GetInt("PHASE_2"),0);
		
		if(currentScore > highscoreavatar)
		{
			highscoreavatar = currentScore;
			PlayerPrefs.SetInt("AvatarHighScore"+PlayerPrefs.GetInt("PHASE_2"),highscoreavatar);
		}
		
		ServiceManager.PostScore(2, currentScore, currentlvl, 0);
		
		int CurrentRankID = GameRankUp();
		
		GameMenuManager.GetInstance().Score.Text = (PlayerControllerNew.finalPlayerScore + playerScore + (GoalsScored * 50)).ToString();

		// All stars are hidden first; GetStarCount schedules their staggered reveal.
		Stars[0].renderer.enabled=false;
		Stars[1].renderer.enabled=false;	
		Stars[2].renderer.enabled=false;
		
		int currentStars = GetStarCount(currentScore);


		GameMenuManager.GetInstance().HighScore.Text = highscore.ToString();
		GameMenuManager.GetInstance().Rank.Text = (currentlvl).ToString();
		GameMenuManager.GetInstance().Goals.Text = GoalsScored.ToString()+" / "+tries;
		GameMenuManager.GetInstance().MolesHit.Text = PlayerControllerNew.finalMolesHit.ToString()+" / "+PlayerControllerNew.moleCount;
		
		int zoBonus = 0;
		
		if(ServiceManager.GetCoins()>9999)
			GameMenuManager.GetInstance().TotalZaza.Text = "9999+";
		else
			GameMenuManager.GetInstance().TotalZaza.Text = ServiceManager.GetCoins()+"";
		
		// Two stars pay 2 coins and three pay 3. Fewer stars pay nothing and blank the bonus
		// label.
		if(currentStars == 2)
		{
			zoBonus = 2;
			ServiceManager.UpdateCoins(zoBonus);
			GameMenuManager.GetInstance().Zaza.Text = "+"+zoBonus.ToString();
		}
		else if(currentStars == 3)
		{
			zoBonus = 3;
			ServiceManager.UpdateCoins(zoBonus);
			GameMenuManager.GetInstance().Zaza.Text = "+"+zoBonus.ToString();
		}
		else
		{
			GameMenuManager.GetInstance().Zaza.Text = "";
		}
		GameMenuManager.BringOutHUD(0.5f, 0);
		GameMenuManager.BringOutBottomHUD(0.5f,0);
		
		// On the first win, a tip message grants 10 coins and names GUI_LoadMenuLockerFromTip and
		// BringInLevelComplete on this object as its callbacks. In that branch the results panel
		// is not brought in here.
		if(!PlayerPrefs.HasKey("TIP_LEVELUP"))
		{
		//Tips and Upgrades~!
		PlayerPrefs.SetString("PM_STATE","PM_NEWITEMS");
		ServiceManager.UpdateCoins(10);
		PlayerMessaging.BringMessageWithClose("Congratulations!","Passing the first level gives you 10 Zoins! Visit the locker to update your gear!","TIP_LEVELUP",this.gameObject,"GUI_LoadMenuLockerFromTip","BringInLevelComplete");
		}else
		{
		
		if(currentStars >= 3)
		{
		// PM_CONSNO3STAR counts consecutive wins without three stars and resets to 0 on a
		// three-star win.
		PlayerPrefs.SetInt("PM_CONSNO3STAR",0);
		}
		else
		{
			int no3StarCount = PlayerPrefs.GetInt("PM_CONSNO3STAR",0);
			PlayerPrefs.SetInt("PM_CONSNO3STAR", no3StarCount +1);
		}
		
		GameMenuManager.BringIn("Level Complete Panel");
		GameMenuManager.SetHealth((playerEnergy*100)/playerEnergyStart, false);
		}

			// Analytics: coins and rank as user properties, then a per-level completion event with
			// stars, score, rank, goals and item use.
			Dictionary<string,string> dic = new Dictionary<string,string>();
			
			dic.Add("zoins", ServiceManager.GetCoins()+"");
			dic.Add("rank", CurrentRankID+"");
			
			SwrveComponent.Instance.UserUpdate(dic);	
		
			Dictionary<string,string> dic2 = new Dictionary<string,string>();
			
			dic2.Add("stars", currentStars+"");
			dic2.Add("level", ""+currentlvl);
			dic2.Add("score", ""+currentScore);
			dic2.Add("rank", ""+CurrentRankID);
			
			dic2.Add("molesHit", ""+PlayerControllerNew.finalMolesHit);
			dic2.Add("goalsScored", ""+GoalsScored);
			
			dic2.Add("iceBallsUsed", ""+icedBallsKicked);
			
			dic2.Add("iceBallsPurchased", ""+GameMenuManager.GetIceBallsPurchased());
			dic2.Add("speedPurchased", ""+GameMenuManager.GetSpeedPurchased());
			
			SwrveComponent.Instance.NamedEvent("GoalyMoley.LevelComplete_"+currentlvl, dic2);
		
	}
	
	/// <summary>
	/// Health shows as a percentage by integer math: 60 of 80 gives 6000 / 80 = 75.
	/// </summary>
	public virtual void BringInLevelComplete()
	{
		GameMenuManager.BringIn("Level Complete Panel");
		GameMenuManager.SetHealth((playerEnergy*100)/playerEnergyStart,false);
	}
	
	/// <summary>
	/// Ends the level as a loss. ShownEndGame stops Update, and lostGame stops OnGUI's timer and
	/// the player's movement. The continue dialog is closed before the fail panel shows.
	/// </summary>
	public virtual void DefeatCallBack()
	{
		
		ShownEndGame=true;
		
		EventManager.SendEvent("LevelFail", "Goaly Moley Game", currentlvl);
		audio.PlayOneShot(booing);
		audio.PlayOneShot(GameFailSound);
		
		lostGame = 1;
		canKick = 0;
		PlayerMessaging.OnContinueClose();
		GameMenuManager.BringIn("Level Fail Panel");
		
	}

	/// <summary>
	/// Each threshold met raises the count, so the highest one passed decides, and each schedules
	/// its star's reveal at 1.25, 1.45 or 1.65 s. On level 2, a score of 2000 passes Rank2's 1500
	/// but not Rank3's 2400, giving two stars. The best count per avatar and level is stored only
	/// when higher.
	/// </summary>
	public virtual int GetStarCount(int score)
	{
		Debug.Log("GetStar Count : "+score+" "+Rank1[currentlvl-1]);
		
		int currentAvatarId = PlayerPrefs.GetInt("CURRENTAVATARID");
		
		int numStars=0;
	if(score >= Rank1[currentlvl-1])
	{
		numStars=1;
		Invoke("BringInStar1",1.25f);

	}
	if(score >= Rank2[currentlvl-1])
	{
		numStars=2;
		Invoke("BringInStar2",1.45f);
	}
	if(score >= Rank3[currentlvl-1])
	{
		numStars=3;
		Invoke("BringInStar3",1.65f);
	}
		
		if(PlayerPrefs.GetInt(currentAvatarId+"LEVELRANK_"+currentlvl,0) < numStars)
			PlayerPrefs.SetInt(currentAvatarId+"LEVELRANK_"+currentlvl,numStars);
		
		return numStars;
		
	}
	
	public virtual void BringInStar1()
	{
		Stars[0].renderer.enabled=true;
		
		
		iTween.PunchScale(Stars[0], new Vector3(4.2f,4.2f,4.2f), 0.3f);
	}

	public virtual void BringInStar2()
	{
		Stars[1].renderer.enabled=true;
		iTween.PunchScale(Stars[1], new Vector3(4.2f,4.2f,4.2f), 0.3f);
	}
	
	public virtual void BringInStar3()
	{
		Stars[2].renderer.enabled=true;
		iTween.PunchScale(Stars[2], new Vector3(4.2f,4.2f,4.2f), 0.3f);
	}
	
	// the reward for playing
	
	public virtual int GameRankUp()
	{
		// Adds the first phase's experience to the avatar, treating a negative stored value as
		// zero. It scans the ranks from the last entry back and takes the first whose requirement
		// is met; with ranks in rising order, that is the highest reached. A changed rank sets
		// PM_NEWRANK and sends a LevelUp event carrying the previous rank ID. The avatar is then
		// saved and its rank ID returned.
		MiveVik.Data.Entities.Output.Account.Avatar currentAvatar = ServiceManager.GetCurrentAvatar();
		
		ServiceManager.Rank[] allRanks = ServiceManager.GetRanks();
			
		int currentExp = currentAvatar.Experience;
		
		if(currentExp < 0)
			currentExp = 0;

		currentAvatar.Experience = currentExp+PlayerControllerNew.finalPlayerExp;
		
		EventManager.SendEvent("New Experience", "Goaly Moley Game", PlayerControllerNew.finalPlayerExp);
		
		Debug.Log(""+PlayerControllerNew.finalPlayerExp+" "+"Total new experience: "+currentAvatar.Experience);
		
		for(int i=allRanks.Length-1;i>=0;--i){
			
			Debug.Log(""+currentAvatar.Experience+" "+allRanks[i].RequiredExperience);
			
			if(currentAvatar.Experience >= allRanks[i].RequiredExperience)
			{
				
				if(currentAvatar.RankID != allRanks[i].ID){
					Debug.Log("new rank!");
					PlayerPrefs.SetInt("PM_NEWRANK",1);
					
					EventManager.SendEvent("LevelUp", "Goaly Moley Game", currentAvatar.RankID);
				}
				
				currentAvatar.RankID = (int)allRanks[i].ID;

				break;
			}
		}
		
		
		ServiceManager.UpdateAvatar();

		return currentAvatar.RankID;
	}
	
	/// <summary>
	/// Keeps the avatar handed to this callback in UpdatedAvatar.
	/// </summary>
	public virtual  void AvatarUpdated(MiveVik.Data.Entities.Output.Account.Avatar ava)
	{
		UpdatedAvatar = ava;
	}
	
	/// <summary>
	/// Raises the skill figure on the results screen by one toward SkillTarget and sets its bar to
	/// value / 100, so 42 fills 0.42.
	/// </summary>
	public virtual void UpdateSkill()
	{
		int val = int.Parse(GameMenuManager.GetInstance().Skill.Text.ToString());
		
		if(val < SkillTarget)
		{
			
			val++;
			GameMenuManager.GetInstance().Skill.Text = val.ToString();
			GameMenuManager.GetInstance().SkillBar.Value=val/100f;
		}
		
	}
	
	/// <summary>
	/// Counts the power figure up one point every UpdateEndGame seconds by re-invoking itself until
	/// it reaches PowerTarget. Going from 40 to 60 takes 20 steps, about one second.
	/// </summary>
	public virtual void UpdatePower()
	{
		int val = int.Parse(GameMenuManager.GetInstance().Power.Text.ToString());
		
		if(val < PowerTarget)
		{
			
			val++;
			GameMenuManager.GetInstance().Power.Text = val.ToString();
			GameMenuManager.GetInstance().PowerBar.Value=val/100f;
			Invoke("UpdatePower",UpdateEndGame);
		}
		
	}
	
	/// <summary>
	/// Counts the speed figure up toward SpeedTarget the same way.
	/// </summary>
	public virtual void UpdateSpeed()
	{
		int val = int.Parse(GameMenuManager.GetInstance().Speed.Text.ToString());
		
		if(val < SpeedTarget)
		{
			
			val++;
			GameMenuManager.GetInstance().Speed.Text = val.ToString();
			GameMenuManager.GetInstance().SpeedBar.Value=val/100f;
			Invoke("UpdateSpeed",UpdateEndGame);
		}
		
	}
	
	/// <summary>
	/// Counts the endurance figure up toward EnduranceTarget the same way.
	/// </summary>
	public virtual void UpdateEndurance()
	{
		int val = int.Parse(GameMenuManager.GetInstance().Endurance.Text.ToString());
		
		if(val < EnduranceTarget)
		{
			
			val++;
			GameMenuManager.GetInstance().Endurance.Text = val.ToString();
			GameMenuManager.GetInstance().EnduranceBar.Value=val/100f;
			Invoke("UpdateEndurance",UpdateEndGame);
		}
		
	}
		// pause system
		public virtual void GUI_Pause()
		{
			// Pausing blocks kicks, swaps the pause button for resume, freezes time and springs
			// the panel open with a tween that ignores time scale. EZAnimator is unpaused so its
			// animations keep running during the freeze.
			canKick=0;
			GameMenuManager.BringInImmediate("Scoreboard 1 Panel");
			BtnPause.collider.enabled = false;
			BtnResume.SetActive(true);
			pauseState = 1;
			Time.timeScale = 0;
			iTween.ScaleTo(PausePanel, iTween.Hash("y", 1f,"time",0.75f, "easetype", iTween.EaseType.easeOutElastic, "ignoretimescale", true));
			EZAnimator.instance.UnpauseAll(); // ez animation fix for ongui calls
		}

		/// <summary>
		/// Freezes time and marks the game paused without touching the UI.
		/// </summary>
		public virtual void Pause()
		{
			Time.timeScale=0f;
			pauseState = 1;
		}

		/// <summary>
		/// Closes the pause panel at once and resumes time. canKick and the pause button are left
		/// as they are.
		/// </summary>
		public virtual void UnPause()
		{
			BtnResume.SetActive(false);
			iTween.ScaleTo(PausePanel, iTween.Hash("y", 0f,"time",0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
			Time.timeScale=1f;
			pauseState = 0;
		}

		/// <summary>
		/// Switches between GUI_Pause and GUI_UnPause based on pauseState.
		/// </summary>
		public virtual void TogglePause()
		{
			if(pauseState == 1)
				GUI_UnPause ();
			else
				GUI_Pause ();
		}

		/// <summary>
		/// Unity calls this when the application is paused. It pauses the game unless it is already
		/// paused or the level is over.
		/// </summary>
		public virtual void OnApplicationPause ()
		{
			if(pauseState != 1 && !ShownEndGame)
			GUI_Pause();
		}

		/// <summary>
		/// Resumes time. After a finished level it goes back to the results panel; otherwise it
		/// reopens kicking, restores the pause button and closes the panel.
		/// </summary>
		public virtual void GUI_UnPause()
		{
			Debug.Log("unpause:"+ShownEndGame);

				
				LevelSelect.SetActive(false);
				Time.timeScale=1f;
				pauseState=0;
				if(endGame == 1)
				GameMenuManager.BringInImmediate("Level Complete Panel");
				else
				{
				BtnPause.collider.enabled = true;
				BtnResume.SetActive(false);
				canKick=1;
				GameMenuManager.BringInImmediate("Scoreboard 1 Panel");
				iTween.ScaleTo(PausePanel, iTween.Hash("y",0f,"time",0.15f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
				EZAnimator.instance.UnpauseAll(); // ez animation fix for ongui calls
				}
			

		}

		/// <summary>
		/// Asks for confirmation; the dialog names GUI_LoadMenu on this object as its callback.
		/// </summary>
		public virtual void GUI_LoadMenuHelper()
		{
		
			PlayerMessaging.BringMessage("Exit Game?", "Are you sure you want to exit?", "", this.gameObject, "GUI_LoadMenu", false);
		}

		/// <summary>
		/// Restores time scale before leaving so tweens run, fades this object's audio over 0.5 s,
		/// opens the gear panel and calls DeleteContainer.
		/// </summary>
		public virtual void GUI_LoadMenu()
		{
			
			Time.timeScale = 1;
			iTween.AudioTo(this.gameObject, 0,1,0.5f);
			SSMenuManager.BringInPanel("Panel Gear",true);
			SSMenuManager.DeleteContainer();
			Time.timeScale = 1;
		}
		
		/// <summary>
		/// Records an analytics event for leaving through the tip dialog, then opens the locker.
		/// </summary>
		public virtual void GUI_LoadMenuLockerFromTip()
		{
				
			Dictionary<string,string> dic = new Dictionary<string,string>();
			
			SwrveComponent.Instance.NamedEvent("GoalyMoley.Dialog.LoadLockerFromTip", dic);
			
			GUI_LoadMenuLocker ();
		}
		
		public virtual void GUI_LoadMenuLocker()
		{
			
			Time.timeScale = 1;
			iTween.AudioTo(this.gameObject, 0,1,0.5f);
			SSMenuManager.BringInPanel("Panel Gear",true);
			SSMenuManager.DeleteContainer();
			Time.timeScale = 1;
		}
	
		public virtual void GUI_RestartHelper()
		{
			GUI_Restart();	

		}
		/// <summary>
		/// Resets time scale, fades audio and shows the game loader.
		/// </summary>
		public virtual void GUI_Restart()
		{
			Time.timeScale = 1;
			iTween.AudioTo(this.gameObject, 0,1,0.5f);
			SSMenuManager.DisplayGMLoader();
		}

		// level pick
		public virtual void GUI_LevelPick()
		{
			// Opens level select, resumes time, dismisses the game menu and swaps the pause button
			// for resume.
			SSMenuManager.BringInPanel("GM Level Select",true);
			Time.timeScale = 1;
		GameMenuManager.Dismiss();
		BtnPause.collider.enabled = false;
		BtnResume.SetActive(true);
				SSMenuManager.DeleteContainer();	
		}

		// sound
		public virtual void GUI_ToggleSound()
		{
			// BtnMuteHit, cleared at the start of each Update, stops a second toggle in the same
			// frame from undoing the first. MUTED flips between 0 and 1, and muting both pauses
			// and zeroes the global listener.
			if(BtnMuteHit)
				return;
			
			
			if(PlayerPrefs.GetInt("MUTED", 0) == 1) //unmute this bitch
				{
					AudioListener.pause = false;
					AudioListener.volume = 1.0f;
					PlayerPrefs.SetInt("MUTED",0);
					BtnSoundMute.SetActive(false);
					BtnSound.SetActive(true);
					BtnMuteHit=true;
				
				}else //mute the fucker
				{
					AudioListener.pause = true;
					AudioListener.volume = 0f;
					PlayerPrefs.SetInt("MUTED",1);
					BtnSoundMute.SetActive(true);
					BtnSound.SetActive(false);
					BtnMuteHit=true;
				
				}
			
						
		}

		/// <summary>
		/// Applies the saved MUTED flag without changing it. Awake calls this so the buttons match
		/// the stored state at load.
		/// </summary>
		public virtual void GUI_UpdateSound()
		{
				if(PlayerPrefs.GetInt("MUTED", 0) == 1)
				{
					AudioListener.pause = true;
					AudioListener.volume = 0f;
					BtnSoundMute.SetActive(true);
					BtnSound.SetActive(false);
				
				}else
				{
					AudioListener.pause = false;
					AudioListener.volume = 1.0f;
					BtnSoundMute.SetActive(false);
					BtnSound.SetActive(true);
				}
		}
		
		/// <summary>
		/// Closes the tutorial and brings in the scoreboard one second later through RealGameStart.
		/// OnGUI resumes timing once the tutorial panel is no longer current.
		/// </summary>
		public virtual void DismissStart()
		{
			GameMenuManager.GetInstance().DismissTut_2();
			Invoke("RealGameStart",1f);
	
			
		}
		
		public virtual void RealGameStart()
		{
			
			GameMenuManager.BringIn("Scoreboard 1 Panel");
		}
		
		//Level Stuff
		
		// level pick stuff
		public virtual void LevelSelect_Swipe(Vector2 startPos,FingerGestures.SwipeDirection direction, float velocity)
		{
			
			// A right swipe shows the previous page and a left swipe the next, within pages 0 and
			// 1.
			if(direction == FingerGestures.SwipeDirection.Right && CurrentPagePos > 0){
					LevelSelect_ScrollLeft();
			}
			
			if(direction == FingerGestures.SwipeDirection.Left && CurrentPagePos < 1){
					LevelSelect_ScrollRight();
			}
		}
		
		/// <summary>
		/// Page p sits at local x = p * -32, so returning to page 0 moves back to 0. The left arrow
		/// is dimmed and disabled on the first page, and the right arrow is re-enabled.
		/// </summary>
		public virtual void LevelSelect_ScrollLeft()
		{
		
				if(CurrentPagePos > 0){
					CurrentPagePos--;
					iTween.MoveTo(LevelSelectPage, iTween.Hash("x",CurrentPagePos*-32,"islocal", true, "time",0.5f,"easetype",iTween.EaseType.easeOutBack, "ignoretimescale", true));
					ArrowBtns[0].collider.enabled=false;
					ArrowBtns[0].renderer.material.color = new Color(0.2f,0.2f,0.2f);
					ArrowBtns[1].collider.enabled=true;
					ArrowBtns[1].renderer.material.color = Color.gray;
	
				}
			
		}
		
		public virtual void LevelSelect_ScrollRight()
		{
				
				// Moving to page 1 slides to x = -32, dims and disables the right arrow on this
				// last page, and re-enables the left arrow.
				if(CurrentPagePos < 1){
					CurrentPagePos++;
					iTween.MoveTo(LevelSelectPage, iTween.Hash("x",CurrentPagePos*-32,"islocal", true, "time",0.5f,"easetype",iTween.EaseType.easeOutBack, "ignoretimescale", true));
					ArrowBtns[1].collider.enabled=false;
					ArrowBtns[1].renderer.material.color = new Color(0.2f,0.2f,0.2f);
					ArrowBtns[0].collider.enabled=true;
					ArrowBtns[0].renderer.material.color = Color.gray;
	
				}
	
			
		}
}
