/*
 * Moves a spawned mole toward the player along z, pops it out of the ground and handles hits,
 * death, scoring and removal. Start randomizes the mole, decides whether it is a fart-cloud mole
 * and whether it carries an ice ball. Each Update counts down the timers and turns the mole toward
 * the player. It then swims through moveMole until popUp is set, after which molePop runs and its
 * popPhase value chains into molePopDown, molePopUp or moleRunAway. When the public hit flag is 1,
 * calculateDamage lowers hitPoints; at zero or below the mole plays effects, scores through
 * addPoints, may zero nearby moles' hitPoints through fartDeath, may drop an ice ball, and is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoleTrail : MonoBehaviour {
	public float[] rgbColor;	
	public Transform moleBody;
	public float fartMole;
	/// <summary>
	/// 1 marks a fart mole: playScream plays fart clips instead of screams, and death runs
	/// playDeath and fartDeath.
	/// </summary>
	public int fartState;
	/// <summary>
	/// A fart mole needs this to be 0 in Start, while calculateIceball needs it above 0, so a fart
	/// mole never gets an ice ball from Start.
	/// </summary>
	public float fartChance;
	
	public int deathCheck;


	public Vector3 startPos;
	public float endLine = 2.5f;
	public float moleSpeed = 0.15f;
	/// <summary>
	/// Each registered hit removes 100, so the default 100 dies in one hit and 200 in two. Start
	/// tints the body for 200 and 50000. addPoints sets it to 1, which keeps both the death branch
	/// and moleEscape from running again.
	/// </summary>
	public int hitPoints = 100;
	public bool alive=true;
	private int ballDamage = 50;
	/// <summary>
	/// 1 means a hit is pending; Update reacts to it and calculateDamage resets it to 0.
	/// </summary>
	public int hit;
	public GameObject partSys;
	public System.Object partComp;
	public GameObject player;
	
	public int dropIceball;
	public GameObject iceBall;
	public float iceBallChance;
	
	public GameObject iceBallObj;
	public GameObject iceBallClone;

	public PlayerControllerNew playerController;
	public int scored;
	public AudioClip[] screams;
	public AudioClip[] farts;
	
	public AudioClip swimSound;
	public AudioClip popSound;
	public AudioClip moleTalk;
	/// <summary>
	/// These four act as one-shot guards, so each sound plays once even though the calling code
	/// runs every frame.
	/// </summary>
	public int screamCheck;
	public int digCheck;
	public int popCheck;
	public int talkCheck;
	
	public int popUp;
	public GameObject partFart;
	public GameObject partDirt;
	
	public GameObject stars;
	public GameObject loop1;
	public GameObject loop2;
	/// <summary>
	/// Once it reaches 0 it stays there: the truncation in Update turns 0 - 0.016 into 0.
	/// </summary>
	public int diveTimer;
	
	public float xMod = 0.3f;
	
	public float randDir;
	
	public int delayPop;
	public float shrinkRate = 0.5f;
	public float growRate = 1;
	
	public int disappear;
	public int played;
	
	public int emitTimer = 30;
	
	public float dirtDelay = 1.2f;
	
	private bool dirtReleased;
	
	/// <summary>
	/// 0 lets moveMole swim the mole; any other value hands control to the dive-timer escape check
	/// in Update.
	/// </summary>
	public int moveMode;
	public Transform target;	
	public int scoreBoard;
	
	public float strength = 0.5f;
	public object str;
	public object targetRotation;
	
	public Texture[] mouthTexture;	
	
	public GameObject crowd_left;
	public GameObject crowd_right;
	
	public float randomScale;
	public float randomDist;
	public float randomTurn;
	
	public int randomPop;

//////Mole Stuff
	
	public int speedMod;
	
	/// <summary>
	/// Picks what molePop does once phaseTimer reaches 0: 0 pops down, 1 pops up, 2 runs away.
	/// </summary>
	public int popPhase;
	public int phaseTimer = 20;
	public GameObject moleHitObj;
	
	/// <summary>
	/// Makes sure a mole adds to finalMolesHit at most once, however many hits it takes.
	/// </summary>
	public bool countHit = true;
	
	public virtual void Start() {
		transform.parent = SSMenuManager.GetContainer().transform;
		
		crowd_left =  GameObject.Find("crowd_left");
		crowd_right =  GameObject.Find("crowd_right");
		
		startPos = transform.position;
		animation.Stop();
		animation.wrapMode = WrapMode.Once;
		collider.enabled = false;
		
		delayPop = Random.Range(50,200);
		randDir = Random.Range(-0.5f, 0.5f);
		
		if(partSys == null)
			partSys = GameObject.Find("MoleMound");
		
		if(stars == null)
			stars = transform.Find("stars").gameObject;
		if(partFart == null)
			partFart = transform.Find("FartCloud").gameObject;
		if(loop1 == null)
			loop1 = transform.Find("loop1").gameObject;
		if(loop2 == null)
			loop2 = transform.Find("loop2").gameObject;
		if(partDirt == null)
			partDirt = transform.Find("dirt").gameObject;
		
		iceBall.SetActive(false);
		
		player = GameObject.Find("Avatar");		
		playerController = player.GetComponent("PlayerControllerNew") as PlayerControllerNew;
		
		// Replaces the inspector default with a value from 2 to 5. scrollMole uses it as a speed
		// factor, and addPoints sets it to 0.
		moleSpeed = Random.Range(2f, 5f);
		
		randomScale =  Random.Range(0.75f, 1.0f);
		
		randomScale = Random.Range(6f, 10f);
		randomTurn = Random.Range(-0.01f, 0.01f);
		
		partDirt.particleSystem.gravityModifier = 2;
		partDirt.particleSystem.Play();
		partDirt.particleSystem.startLifetime = 0.25f;
		partFart.particleSystem.Stop();
		
		fartMole = Random.Range(0, 1.0f);
		
		PlayerControllerNew.moleCount++;
		
		moleBody = transform.Find("mole/body/body 1");
		
		// The else belongs to the inner if. When hitPoints is 200 or more, or fartChance is
		// nonzero, neither branch runs and fartState keeps its inspector value. Incrementing
		// fartMoleCnt makes fartMoleLmt cap how many fart moles there are.
		if(hitPoints < 200 && fartChance == 0)
			if(playerController.fartMoleCnt < playerController.fartMoleLmt) {
				partFart.particleSystem.Play();
				iceBall.SetActive(false);
				partFart.particleSystem.emissionRate = 8;
				partFart.particleSystem.startLifetime = 1; 
				partFart.particleSystem.startSpeed = 0.5f;
				fartState = 1;
				playerController.fartMoleCnt = playerController.fartMoleCnt + 1;
				moleBody.renderer.material.SetColor("_Color", Color.green*5);
			} else {
				fartState = 0;
				partFart.particleSystem.Stop();
			}
		
		if(hitPoints == 200)	{
			moleBody.renderer.material.SetColor("_Color", Color.green*5);
			moleBody.renderer.material.SetColor("_SpecColor",Color.green*2);
		}
			
		if(hitPoints== 50000 )
			moleBody.renderer.material.SetColor("_Color", Color.red*3);
			
		// Ice moles get an ice ball only while the controller's spawnIceballs is 1; every other
		// mole always goes through calculateIceball.
		if(this.gameObject.name == "mole_ice(Clone)") {
			if( (player.GetComponent("PlayerControllerNew") as PlayerControllerNew).spawnIceballs == 1) {
				calculateIceball();
			}
		} else {
			calculateIceball();	
		}
	}

	/// <summary>
	/// Shows the ice ball and sets dropIceball only when both chances are positive; the death
	/// branch in Update then spawns iceBallClone.
	/// </summary>
	public virtual void calculateIceball() {
		
		if(fartChance <= 0)
			return;
		if(iceBallChance <= 0)
			return;
		
		iceBall.SetActive(true);
		dropIceball= 1;
	}

	public virtual void turnToPlayer() {
		
		targetRotation = Quaternion.LookRotation(target.position - transform.position);
		// Mathf.Min with one argument returns that value. With strength 0.5 at 0.02 s per frame
		// the fraction is 0.02, so each frame closes 2% of the remaining angle.
		str = Mathf.Min(strength * Time.deltaTime*2);
		transform.rotation = Quaternion.Lerp(transform.rotation, (Quaternion)targetRotation, (float)str);
	}

	public virtual void moveMole() {
		// Swims while z is more than 5 units short of startPos.z. At gameSpeedInit 1 and 60 fps
		// the step is 0.025 per frame, so the trip takes about 200 frames. Past that it stops
		// audio and sets popUp.
		if(!(transform.position.z <= startPos.z-5)) {		
			if(digCheck == 0)
				audio.PlayOneShot(swimSound, 0.2f);
			
			digCheck = 1;
			
			if(popUp!=1) {
				transform.position =  new Vector3(transform.position.x, transform.position.y, transform.position.z-1.5f*Time.deltaTime*playerController.gameSpeedInit);
				animation["swim"].speed = 0.5f*playerController.gameSpeedInit;
				animation.Play("swim");
				// Grows the mole by growRate per second until its x scale reaches 1.1.
				if(!(transform.localScale.x >= 1.1f)) {
					Vector3 scale = transform.localScale;
					scale.x =  scale.x+growRate*Time.deltaTime;
					scale.y =  scale.y+growRate*Time.deltaTime;
					scale.z =  scale.z+growRate*Time.deltaTime;
					transform.localScale = scale;
				}
			}
		}
		else {		
			audio.Stop();
			popUp = 1;
		}
			
 }

	public virtual IEnumerator scrollMole() {
		
		popUp = 1;		
		transform.Translate((Vector3.left*xMod+Vector3.forward)*Time.deltaTime*moleSpeed*playerController.gameSpeedInit);			
		yield return new WaitForSeconds(2);	
		
		// Pops down after the 2-second wait unless the mole is already at z 6 or closer.
		if(!(transform.position.z <= 6)) {	
			StartCoroutine(molePopDown());
		}
	}
	
	public virtual bool moleAlive() {
		return alive;
	}
	
	/// <summary>
	/// Update starts this every frame while popUp is 1, so several copies run at once, each waiting
	/// the clip length and then 2 seconds before it reads popPhase.
	/// </summary>
	public virtual IEnumerator molePop() {
		
		if(alive==true)
			collider.enabled = true;
		
		// With diveTimer at 0 or below, the mole escapes instead of popping.
		if(diveTimer > 0) {
			if(popCheck == 0)
				audio.PlayOneShot(popSound, 1);
			
			popCheck =1;
			
			transform.position =  new Vector3(transform.position.x, transform.position.y, transform.position.z-1.5f*Time.deltaTime*playerController.gameSpeedInit);
			animation.wrapMode = WrapMode.ClampForever;
			animation.CrossFade("popOut");
			
			
			
			
			// emitTimer drops by one per frame in Update, so dirt plays for about 30 frames and
			// then stops.
			if(emitTimer > 0) {
				partDirt.particleSystem.startLifetime = 1;
				partDirt.particleSystem.gravityModifier = 1;
				partDirt.particleSystem.Play();
			}
			else {
				partDirt.particleSystem.Stop();
			}
			
			yield return new WaitForSeconds(animation.clip.length);
			
			dirtReleased = false;
			
			if(talkCheck == 0)
				audio.PlayOneShot(moleTalk, 0.25f);
			
			talkCheck = 1;
			
			yield return new WaitForSeconds(2);
			
				if(popPhase == 0 && phaseTimer <= 0) {
					if(!(transform.position.z <= 6))
						StartCoroutine(molePopDown());
				} else 
				if(popPhase == 1 && phaseTimer <= 0) {
					StartCoroutine(molePopUp());
				} else 
				if(popPhase == 2 && phaseTimer <= 0) {
					moleRunAway();
				}
		} else {
			moleEscape();
		}
		
	}
	
	public virtual void moleEscape() {
		
		// Only moles with more than 1 hit point escape, so scored and dead moles skip this. The
		// collider is moved to y -5 and hidden, the mole shrinks by one frame's step, and it is
		// destroyed 0.3 seconds later.
		if(hitPoints > 1) {
			moveMode = 1;
			animation.wrapMode = WrapMode.Once;
			collider.renderer.enabled = false;
			Vector3 colliderPos = collider.transform.position;
			colliderPos.y = -5;
			collider.transform.position = colliderPos;
			animation.Play("dropDown");
			
			
			
			if(!(transform.localScale.x <= 0)) {
				Vector3 scale = transform.localScale;
				scale.x =  scale.x-shrinkRate*Time.deltaTime;
				scale.y =  scale.y-shrinkRate*Time.deltaTime;
				scale.z =  scale.z-shrinkRate*Time.deltaTime;
				transform.localScale = scale;
			}
			Destroy(gameObject, 0.3f);
		}
	}
	
	public virtual void moleRunAway() {
		
		// Needs phaseTimer at exactly 0. The moleHit children are sunk to y -1, then the mole
		// moves back 5 units per second, or 0.05 if it has only 1 hit point.
		if(phaseTimer == 0 && hitPoints > 0) {
				
				foreach(Transform child in transform) {
					if(child.GetComponent("moleHit") ) {
						Vector3 childPos = child.transform.position;
						childPos.y = -1;
						child.transform.position = childPos;
					}
				}
			
				Vector3 pos = transform.position;
				if(hitPoints > 1) {
					pos.z =  pos.z-5*Time.deltaTime;
					
				} else {	
					pos.z =  pos.z-0.05f*Time.deltaTime;	
				} 
				transform.position = pos;
				
				animation.wrapMode = WrapMode.Loop;
				animation["swim"].speed = 1;
				animation.Play("swim");
				
				
				audio.PlayOneShot(swimSound, 0.2f);
		}
	}
	
	public virtual IEnumerator molePopDown() {
		
		collider.enabled = false;
		
		// The collider is off whatever the timer says. The dropDown motion and the moleHit drop to
		// y -2 only happen when phaseTimer is 0. Setting popPhase to 2 makes the next molePop
		// round call moleRunAway.
		if(phaseTimer == 0) {
			
			foreach(Transform child in transform) {

				if(child.GetComponent("moleHit") ) {
					Vector3 childPos = child.transform.position;
					childPos.y = -2;
					child.transform.position = childPos;	
				}
			}
			
			animation.wrapMode = WrapMode.Once;
			animation.Stop();
			animation.CrossFade("dropDown");
			
			yield return new WaitForSeconds(1);
		}
		
			
		phaseTimer = 5;
		popPhase = 2;	
	}
	
	public virtual IEnumerator molePopUp() {
		
		collider.enabled = true;
		
		// Lifts the moleHit children back to y 0 so they can be hit; popPhase 0 makes the next
		// round pop down again.
		if(phaseTimer == 0) {	

			foreach(Transform child in transform) {

				if(child.GetComponent("moleHit") ) {
					Vector3 childPos = child.transform.position;
					childPos.y = 0;
					child.transform.position = childPos;	
				}
			}
			
			animation.CrossFade("popOut");		
			yield return new WaitForSeconds(1);
		}
		
		phaseTimer = 5;
		popPhase = 0;	
	}
	
	
	
	public virtual void addPoints(int points) {
		
		playerController.playerScore = playerController.playerScore + points;
		
		GameMenuManager.SetScore(playerController.playerScore);
		
		// The death branch sets scored and Update calls this in the same frame. Setting hitPoints
		// to 1 ends the hitPoints <= 0 branch, so a kill scores only once.
		hitPoints = 1;
		moleSpeed = 0;
		collider.enabled = false;
		
		disappear = 1;
		scored = 0;
		
		Debug.Log("Score: " + playerController.playerScore);
	}
	
	public virtual void playScream() {
		
		if(screamCheck == 0 && fartState==0 ) {
			// The int overload of Random.Range excludes its upper bound, so only the first two
			// screams or farts are ever picked.
			var r = Random.Range(0,2);
			audio.PlayOneShot(screams[r], 1);				
		} else
		if(fartState == 1) {
			var r2 = Random.Range(0, 2);
			audio.PlayOneShot(farts[r2], 1);
			partFart.particleSystem.emissionRate = 20;
		}
		
		// The fart branch ignores screamCheck, so a fart mole plays a fart and raises the cloud
		// rate on every call.
		screamCheck = 1;
	}
	
	public virtual IEnumerator playDeath() {
		
		if(deathCheck == 0) {
			
			var r = Random.Range(0,2);
			audio.PlayOneShot(screams[r], 1);			
			
			yield return new WaitForSeconds(0.5f);
			
			// Uses the third fart clip, so farts needs at least three entries for fart moles.
			audio.PlayOneShot(farts[2]);	
			
			deathCheck = 1;
		}
	}

	public virtual void calculateDamage() {
		
		if(hit==1) {
			hitPoints-=100;
			if(countHit) {
				countHit = false;
				PlayerControllerNew.finalMolesHit++;
			}
		}
		
		hit = 0;		
	}
	
	public virtual void fartDeath() {
		
		
		// Sets hitPoints to 0 on regular and special moles within 4 units; each one then dies in
		// its own next Update.
		for(var i = 0; i < GameObject.FindGameObjectsWithTag("mole_reg").Length; i++)
		{
			if(GameObject.FindGameObjectsWithTag("mole_reg")[i].name == "mole(Clone)") {
				if(Vector3.Distance(transform.position, GameObject.FindGameObjectsWithTag("mole_reg")[i].transform.position) < 4) {
					(GameObject.FindGameObjectsWithTag("mole_reg")[i].GetComponent("MoleTrail") as MoleTrail).hitPoints = 0;
				}
				
			}
		}
		
		for(var i = 0; i < GameObject.FindGameObjectsWithTag("mole_ice").Length; i++)
		{
			if(GameObject.FindGameObjectsWithTag("mole_ice")[i].name ==  "mole_ice(Clone)" ||
				GameObject.FindGameObjectsWithTag("mole_ice")[i].name ==  "mole_pointboost(Clone)" ||
				GameObject.FindGameObjectsWithTag("mole_ice")[i].name ==  "mole_shieldboost(Clone)"
				) {
				if(Vector3.Distance(transform.position, GameObject.FindGameObjectsWithTag("mole_ice")[i].transform.position) < 4) {
					(GameObject.FindGameObjectsWithTag("mole_ice")[i].GetComponent("MoleTrail") as MoleTrail).hitPoints = 0;
				}
			}
		}
		
	}
	
	public virtual void Update() {
		
		// The cast truncates, so 20 - 0.016 becomes 19: the timer drops by one per frame, not per
		// second, and stops at 0.
		phaseTimer = (int)(phaseTimer - 1*Time.deltaTime);

		
		diveTimer = (int)(diveTimer - 1*Time.deltaTime);
		
		// The destroy waits a second. At the level's end the rest of Update still runs this frame;
		// without a player it stops here.
		if(playerController.loadlevel == 1 || PlayerControllerNew.Instance == null)
			Destroy(gameObject, 1);
		if(PlayerControllerNew.Instance == null)
			return;
		
		target = PlayerControllerNew.Instance.transform;	
		
		turnToPlayer();
		
		if(moveMode == 0) {
			moveMole();
				
		} else
		if((diveTimer == 0) || diveTimer < 0) {
			moveMode = 1;
			
			moleEscape();		
			Destroy(gameObject, 2);
		}
		
		if(popUp == 1){
			StartCoroutine(molePop());
			emitTimer = (int)(emitTimer - 1*Time.deltaTime);
		}
		
		// The hit plays hitDown, makes both crowds cheer and stops swimming before the damage is
		// applied.
		if(hit==1) {
		
			animation["hitDown"].speed = 1;
			animation["hitDown"].wrapMode = WrapMode.Once;
			animation.Play("hitDown");
			(crowd_left.GetComponent("crowdController") as crowdController).cheer = 1;
			(crowd_right.GetComponent("crowdController") as crowdController).cheer = 1;
			playScream();
			moveMode =1;
			calculateDamage();
		}
		
		// Plays the death effects and turns off both colliders so no more hits register. disappear
		// starts the shrink below.
		if(hitPoints <= 0) {
		
			playScream();
			
				animation["hitDownMoundStays"].speed = 1;
				animation["hitDownMoundStays"].wrapMode = WrapMode.ClampForever;
				animation.CrossFade("hitDownMoundStays");
				
				loop1.particleSystem.Play();
				loop2.particleSystem.Play();
				stars.particleSystem.Play();
				
				
				if(moleHitObj == null)
					moleHitObj = transform.Find("moleHit").gameObject;	
				
				moleHitObj.collider.enabled = false;
				collider.enabled = false;
				
				disappear = 1;
				alive = false;
				
			
			// A fart mole blasts the cloud, damages its neighbours and stays 2 seconds; other
			// moles go after 1.
			if(fartState == 1) {
				StartCoroutine(playDeath());
				
				partFart.particleSystem.emissionRate = 75;
				partFart.particleSystem.startLifetime = 1; 
				partFart.particleSystem.startSpeed = 2;
				fartDeath();
				Destroy(gameObject, 2);
			} else {
				Destroy(gameObject, 1);	
			}
			
			scored = 1;
			
			iceBall.SetActive(false);
			
			// The ice ball spawns 1 unit above the mole, and clearing dropIceball keeps a second
			// one from spawning.
			if(dropIceball == 1)
				iceBallObj = (GameObject)Instantiate(iceBallClone, new Vector3(transform.position.x, transform.position.y+1, transform.position.z), transform.rotation);
			dropIceball=0;
		}
		

		
		if(scored == 1) {
			addPoints(50);
			scored = 0;
		}
		
		
		// Shrinks by shrinkRate per second until the x scale reaches 0 or the object is destroyed.
		if(disappear == 1) {
			 if(!(this.transform.localScale.x <= 0)) {
				Vector3 scale = transform.localScale;
				scale.x =  scale.x-shrinkRate*Time.deltaTime;
				scale.y =  scale.y-shrinkRate*Time.deltaTime;
				scale.z =  scale.z-shrinkRate*Time.deltaTime;
				transform.localScale = scale;
			} 
		}
		
		// A mole that reaches z 0 adds 20 straight to playerScore without calling
		// GameMenuManager.SetScore, and is destroyed at once.
		if(this.transform.position.z <= 0) {
			playerController.playerScore += 20;
			Destroy(this.gameObject);
		}
	}
}
