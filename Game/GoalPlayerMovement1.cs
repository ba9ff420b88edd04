/*
 * Drives the player in the goal scene: sideways movement by keys or touch, a mouse-drag aim arrow,
 * the kick itself, the energy bar and the sliding text banners. Start looks up the scene objects
 * by name and starts the dodge banner. Update counts kickTimer down; once it reaches zero, Update
 * arms the arrow and kicking and sets both hands' LockOn throwMode to 0, and it keeps doing this
 * until the kick banner finishes and sets dodgeCheck. A right-button release starts the kickBall
 * coroutine, which tells MonsterGoalAI which side to block and fires a ball clone. Int fields used
 * as 0/1 flags carry state between Update, OnGUI and the coroutine; this class only clears scored,
 * blocked and goalCheck, never raises them.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class GoalPlayerMovement1 : MonoBehaviour 
{
	public GameObject ball;
	public GameObject ballClone;
	public GameObject fakeBall;
	public GameObject spawnPoint;
	public GameObject arrow;
	public GameObject kickAim;
	public int canDrag;
	public Vector3 origPos;
	
	public Texture scoreBoard;
	public Texture tryagain;
	public Texture goal;
	public Texture lost;
	public Texture dodge;
	public Texture kick;
	/// <summary>
	/// Horizontal offsets of the four banners, each subtracted from half the screen width in OnGUI.
	/// 1000 is the resting value, and Update lowers an offset only while that banner's flag is set,
	/// which slides the banner rightward.
	/// </summary>
	public float lostOffset = 1000;
	public float xOffset = 1000;
	public float dodgeOffset = 1000;
	public float kickOffset = 1000;
	
	public Texture energyBarBg;
	public Texture energyTip;
	public Texture energyBar;
	/// <summary>
	/// Drawn as the energy bar's width in pixels; at 0 or below Update sets lostGame.
	/// </summary>
	public int playerEnergy;
	public int tipAdjust = 0;
	
	public Texture leftMove;
	public Texture rightMove;
	public object startPos;
	public int kickedGoal = 0;
	public int scored = 0;
	public int blocked = 0;
	public int canKick = 1;
	public int dodgeMessage = 1;
	public int kickMessage = 0;
	public int dodgeCheck = 0;
	public int monsterBlock = 0;
	public GameObject crowd;
	public GameObject rightCrowd;
	public AudioClip cheering;
	public int cheerCheck = 0;
	public AudioClip booing;
	public int booCheck = 0;
	public GameObject monster;
	public GameObject handLeft;
	public GameObject handRight;
	/// <summary>
	/// Seconds of dodging before the kick phase. Update subtracts elapsed time every frame and
	/// nothing here resets it, so the kick phase arms once.
	/// </summary>
	public float kickTimer = 20;
	public int GoalsScored = 0;
	public int goalCheck = 0;
	
	public GameObject goalDetect;
	public GameObject blockDetect;
	
	public int lostGame = 0;
	
	/// <summary>
	/// Touch swipe tracking: the start time and position of the current touch, whether it can still
	/// count as a swipe, the largest sideways drift allowed, and the distance and duration limits
	/// checked when the finger lifts.
	/// </summary>
	public float swipeTime;
	public Vector2 swipePos;
	public bool couldBeSwipe;
	public float comfortZone;
	public float minSwipeDist = 20f;
	public float maxSwipeTime;
	
	void Start () 
	{
		handLeft = GameObject.Find("HandLeft");
		handRight = GameObject.Find("HandRight");
		goalDetect = GameObject.Find("GoalDetector");
		blockDetect = GameObject.Find("BlockDetector");
		
		spawnPoint = GameObject.Find("SpawnOrigin");
		fakeBall = GameObject.Find("ball2");
		crowd = GameObject.Find("crowd_LF");
		rightCrowd = GameObject.Find("crowd_RF");
		arrow = GameObject.Find("arrow");
		kickAim = GameObject.Find("kickAim");
		if(monster == null)
		{
			monster = GameObject.Find("monster");
		}
		// The player idles on a loop until a movement key switches the wrap mode to Once. The
		// arrow stays hidden and kicking stays off until kickTimer runs out, and dodgeMessage
		// starts the dodge banner on the first Update.
		animation.wrapMode = WrapMode.Loop;
		animation.Stop();
		animation.Play("InitialIdle");
		startPos = transform.position;
		arrow.renderer.enabled = false;
		canKick = 0;
		dodgeMessage = 1;
	}
	
	IEnumerator OnTriggerEnter (Collider collision)
	{
		Debug.Log("I was hit by something!: " + collision.gameObject.name);
		if(collision.gameObject.name == "SoccerBallPhysicsAttack(Clone)")
        {  
		   // Only the attack ball clone drains energy, by 75 per contact. The tip shifts by the
		   // same amount so it follows the bar's shrinking end; the wait afterwards delays
		   // nothing, since the coroutine ends there.
		   playerEnergy -= 75;
		   tipAdjust += 75;
		   yield return new WaitForSeconds(0.5f);
		}
	}			
	
	IEnumerator kickBall()
	{
		// Integer Random.Range excludes its upper bound, so this yields 0 to 3: 0 and 1 send the
		// monster to block left, and 2 and 3 to block right.
		monsterBlock = Random.Range(0,4);
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).idle = 0;
		if(monsterBlock == 0 || monsterBlock == 1)
		{
			(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).blockLeft = 1;
		}
		if(monsterBlock == 3 || monsterBlock == 4)
		{
			(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).blockRight = 1;
		}
		if(monsterBlock == 2)
		{
			(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).blockRight = 1;
		}
		canKick = 0;
		animation.Play("GoalKick");
		(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).idle = 0;
		// Waits the default clip's length minus two seconds before the real ball appears, and the
		// fake ball is hidden at that moment.
		yield return new WaitForSeconds(animation.clip.length - 2);
		fakeBall.renderer.enabled = false;
		// The shot starts 0.25 above and 0.5 along world z from the spawn point. Its velocity is
		// 15 forward and 3 up in the spawn point's local axes, which Update turns with the aim
		// arrow, and the clone is removed after 0.75 seconds whether or not it arrives.
		ball = (GameObject)Instantiate(ballClone, new Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y + 0.25f, spawnPoint.transform.position.z + 0.5f), spawnPoint.transform.rotation);
		(ball.GetComponent("Rigidbody") as Rigidbody).velocity = spawnPoint.transform.TransformDirection(Vector3.forward * 15 + Vector3.up * 3);
		Destroy(ball, 0.75f);
		fakeBall.renderer.enabled = false;
		yield return new WaitForSeconds(1.5f);
		animation.CrossFade("InitialIdle");
		// kickedGoal tells Update to show the fake ball again, and canKick lets another kick
		// start.
		kickedGoal = 1;
		canKick = 1;
		
	}
	
	void OnGUI()
	{
		if(lostGame == 0)
		{
		GUI.DrawTexture(new Rect(Screen.width / 2 - 250,15,500, 178), scoreBoard); //Score Texture
		
		// Each banner's x is half the width minus its offset, so at the resting 1000 it sits 1000
		// pixels left of center; Update's shrinking offset slides it across.
		GUI.DrawTexture(new Rect(Screen.width / 2 - xOffset,Screen.height / 2 - 200, 400, 100), goal); //onscreen texts
		GUI.DrawTexture(new Rect(Screen.width / 2 - lostOffset, Screen.height / 2 - 200, 400, 100), lost);
		GUI.DrawTexture(new Rect(Screen.width / 2 - dodgeOffset, Screen.height / 2 - 200, 400, 100), dodge);
			GUI.DrawTexture(new Rect(Screen.width / 2 - kickOffset, Screen.height / 2 - 200, 400, 100), kick);
		
		GUI.DrawTexture(new Rect(Screen.width / 2 - 143, Screen.height - 60, 287, 46), energyBarBg); //Energy Bar
		// The bar starts at center-95 and is playerEnergy pixels wide, while the tip starts at
		// center+95 less tipAdjust. With 190 energy and no hits both meet at center+95; after one
		// 75-point hit the bar ends and the tip starts at center+20.
		GUI.DrawTexture(new Rect(Screen.width / 2 + 95 - tipAdjust, Screen.height - 47, 49, 23), energyTip);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 95 , Screen.height - 47, playerEnergy, 23), energyBar);
		
		if(GUI.Button(new Rect(Screen.width - 160, 25, 150, 25), "Go to Stage 1"))
			Application.LoadLevel(1);
		}	
		if(lostGame == 1)
		{
			// OnGUI runs several times a frame; booCheck lets the boo start once.
			if(booCheck == 0)
				audio.PlayOneShot(booing);
			booCheck = 1;
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), tryagain);
			if(GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 50, 200, 100), "Try Again?"))
			Application.LoadLevel(2);
		}
	}
	
	void cheer()
	{
		// Update calls this every frame while a banner runs, so cheerCheck limits it to one cheer;
		// each banner clears the flag when it finishes.
		if(cheerCheck == 0)
		{
			audio.PlayOneShot(cheering);
			cheerCheck = 1;
		}
	}
	
	void boo()
	{
		if(booCheck == 0)
		{
			// Boos at a tenth of full volume; booCheck stays 1 until the blocked banner finishes,
			// so each block boos once.
			audio.PlayOneShot(booing, 0.1f);
		}
		booCheck = 1;
	}
	
	void Update () 
	{
		// Keeps the aim arrow under the player's x at a fixed height and at 14 on z.
		Vector3 arrowPos = arrow.transform.position;
		arrowPos.x = transform.position.x;
		arrowPos.y = 0.25f;
		arrowPos.z = 14;
		arrow.transform.position = arrowPos;
		kickTimer -= 1 * Time.deltaTime;
		if(playerEnergy <= 0)
		{
			lostGame = 1; //ends game
		}
		// Runs every frame once the timer is out, until the kick banner finishes and sets
		// dodgeCheck. It shows the arrow, allows kicking, starts the kick banner and sets both
		// hands' throwMode to 0.
		if(kickTimer <= 0 && dodgeCheck == 0)
		{
			arrow.renderer.enabled = true;
			canKick = 1;
			kickMessage = 1;
			(handLeft.GetComponent("LockOn") as LockOn).throwMode = 0;
			(handRight.GetComponent("LockOn") as LockOn).throwMode = 0;
		}
		
		if(canKick == 1)
		{
			// A left press stores the point that drag offsets are measured from; the release stops
			// dragging.
			if(Input.GetMouseButtonDown(0))
			{
				canDrag = 1;
				origPos = Input.mousePosition;
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				canDrag = 0;
				Debug.Log("Mouse button up!");
				Debug.Log("Mouse Pos: " + Input.mousePosition);
				origPos = Input.mousePosition;
			}
			if(Input.GetMouseButtonUp(1)) //Temp Kick Input
			{
				StartCoroutine(kickBall());
			}
			if(canDrag == 1)
			{
				// These clamps act on the rotation left by the previous frame, holding its raw
				// quaternion y between -0.5 and 0.5 and x between -0.3 and 0.
				if(arrow.transform.rotation.y <= -0.5f) {
					Quaternion arrowRot = arrow.transform.rotation;
					arrowRot.y = -0.5f;
					arrow.transform.rotation = arrowRot;
				}
				if(arrow.transform.rotation.y >= 0.5f) {
					Quaternion arrowRot = arrow.transform.rotation;
					arrowRot.y = 0.5f;
					arrow.transform.rotation = arrowRot;
			}
				if(arrow.transform.rotation.x <= -0.3f) {
					Quaternion arrowRot = arrow.transform.rotation;
					arrowRot.x = -0.3f;
					arrow.transform.rotation = arrowRot;
			}
				if(arrow.transform.rotation.x >= 0) {
					Quaternion arrowRot = arrow.transform.rotation;
					arrowRot.x = 0;
					arrow.transform.rotation = arrowRot;
				}
				
				
				if(arrow.transform.rotation.y >= -0.5f && arrow.transform.rotation.y <= 0.5f)
				{
					Quaternion arrowRot = arrow.transform.rotation;
					// Aim is the drag offset from the press point: 500 pixels gives 1.0 before
					// the clamps act on the next frame.
					arrowRot.y = (Input.mousePosition.x - origPos.x) / 500;
					arrow.transform.rotation = arrowRot;
					arrowRot = arrow.transform.rotation;
					arrowRot.x = (Input.mousePosition.y - origPos.y) / 500;
					arrow.transform.rotation = arrowRot;
					// The spawn point copies the arrow's rotation, so kickBall's launch velocity
					// follows the aim.
					spawnPoint.transform.rotation = arrow.transform.rotation;
				}
			}
		}
		
		if(dodgeMessage == 1)
		{
			cheer();
			// From 1000 the offset falls at 800 per second to 250, creeps at 100 per second from
			// 250 to 100, then falls fast again to below -500, where it resets. That takes about
			// 0.94, 1.5 and 0.75 seconds; the kick, goal and block banners use the same slide.
			if(dodgeOffset > 250)
			{
				dodgeOffset -= 800 * Time.deltaTime;
			}
			else{
				if(dodgeOffset < 100 && dodgeOffset > -500)
				{
					dodgeOffset -= 800 * Time.deltaTime;
				}
				else {
				// Past -500 the dodge banner resets offscreen and is done, as the kick banner is.
				if(dodgeOffset < -500)
				{	
					dodgeOffset = 1000;
					cheerCheck = 0;
					// cheerCheck is cleared so the next banner can cheer.
					dodgeMessage = 0;
				}
				else{
					dodgeOffset -= 100 * Time.deltaTime;
				}
				
				}
			}
		}
		
		if(kickMessage == 1)
		{
			cheer();
			if(kickOffset > 250)
			{
				kickOffset -= 800 * Time.deltaTime;
			}
			else{
				if(kickOffset < 100 && kickOffset > -500)
				{
					kickOffset -= 800 * Time.deltaTime;
				}
				else {
				if(kickOffset < -500)
				{	
					kickOffset = 1000;
					cheerCheck = 0;
					// The kick banner ending sets dodgeCheck, which stops the per-frame re-arming
					// in the kickTimer check above.
					dodgeCheck = 1;
					kickMessage = 0;
					
				}
				else{
					kickOffset -= 100 * Time.deltaTime;
				}
				
				}
			}
		}
		
		if(scored == 1)
		{
			(crowd.GetComponent("AnimatedTextureUV") as AnimatedTextureUV).scored = 1;
			(rightCrowd.GetComponent("AnimatedTextureUV") as AnimatedTextureUV).scored = 1;
			cheer();
			if(xOffset > 250)
			{
				xOffset -= 800 * Time.deltaTime;
			}
			else{
				if(xOffset < 100 && xOffset > -500)
				{
					xOffset -= 800 * Time.deltaTime;
				}
				else {
				if(xOffset < -500)
				{	
					scored = 0;
					xOffset = 1000;
					cheerCheck = 0;
				}
				else{
					xOffset -= 100 * Time.deltaTime;
				}
				
				}
			}
			// goalCheck is cleared right after counting, so one goal adds one to GoalsScored
			// however many frames the banner runs.
			if(goalCheck == 1)
			{
				GoalsScored += 1;
				goalCheck = 0;
			}
			(goalDetect.GetComponent("GoalScore") as GoalScore).goalactive = 0;
			(blockDetect.GetComponent("BlockDetector") as BlockDetector).blockactive = 0;
			
		}
		if(blocked == 1)
		{
			// Same slide as the dodge banner, driving lostOffset, with a boo instead of a cheer.
			boo();
			if(lostOffset > 250)
			{
				lostOffset -= 800 * Time.deltaTime;
			}
			else{
				if(lostOffset < 100 && lostOffset > -500)
				{
					lostOffset -= 800 * Time.deltaTime;
				}
				else {
				if(lostOffset < -500)
				{	
					blocked = 0;
					lostOffset = 1000;
					booCheck = 0;
				}
				else{
					lostOffset -= 100 * Time.deltaTime;
				}
				
				}
			}
			(goalDetect.GetComponent("GoalScore") as GoalScore).goalactive = 0;
			(blockDetect.GetComponent("BlockDetector") as BlockDetector).blockactive = 0;
		}
		
		
		if(lostGame == 0)
		{
			if(Input.GetKey("left") || Input.GetKey("a"))
			{
				// Moves left at 1.5 units per second only while x is above -1.5. The check comes
				// before the step, so x can end slightly past the bound; the right-hand case
				// mirrors this.
				if(transform.position.x > -1.5f)
				{
					Vector3 playerPos = transform.position;
					playerPos.x = transform.position.x - 1.5f * Time.deltaTime;
					transform.position = playerPos;
					animation.wrapMode = WrapMode.Once;
					animation.CrossFade("dribbleLeft");
				}
			}
			if(Input.GetKeyUp("left") || Input.GetKeyUp("a"))
			{
				animation.wrapMode = WrapMode.Once;
				animation.CrossFade("dribbleLeft2Default");
				// On release the return clip plays, and default is queued to start once all other
				// playing clips finish.
				animation.PlayQueued("default", QueueMode.CompleteOthers);
			}
			if(Input.GetKey("right") || Input.GetKey("d"))
			{
				if(transform.position.x < 1.5f)
				{
					Vector3 playerPos = transform.position;
					playerPos.x = transform.position.x + 1.5f * Time.deltaTime;
					transform.position = playerPos;
					animation.wrapMode = WrapMode.Once;
					animation.CrossFade("dribbleRight");
				}
			}
			if(Input.GetKeyUp("right") || Input.GetKeyUp("d"))
			{
				animation.wrapMode = WrapMode.Once;
				animation.CrossFade("dribbleRight2Default");
				animation.PlayQueued("default", QueueMode.CompleteOthers);
			}
			
			
			if(Input.touchCount > 0)
			{
				Debug.Log("Touch begin!");
				Touch touch = Input.GetTouch (0);
				
				// Handle finger movements based on touch phase.
				switch (touch.phase) {
					// Record initial touch position and the time touch began.
					case TouchPhase.Began:
    					couldBeSwipe = true;
    					swipePos = touch.position;
    					swipeTime = Time.time;
    				break ;
					// Determine if the touch is a moving touch.
					case TouchPhase.Moved:
						// Check if the finger is moving more than sideways or diagonally...
 						if (Mathf.Abs(touch.position.x - swipePos.x) > comfortZone)
							couldBeSwipe = false;	
						break;
						
					case TouchPhase.Stationary:
						// Touch positions count from the bottom-left corner. A finger held in the
						// 150-pixel square at the bottom-left moves the player left at 1 unit per
						// second, and one held in the next square to the right moves it right;
						// holding still also rules out a swipe.
						if (Input.GetTouch(0).position.y < 150 && Input.GetTouch(0).position.x < 150)
						{
							if(transform.position.x > -1.5f)
							{
								Vector3 playerPos = transform.position;
								playerPos.x = transform.position.x - 1 * Time.deltaTime;
								transform.position = playerPos;
							}
						}
						
						if (Input.GetTouch(0).position.y < 150 && Input.GetTouch(0).position.x > 150 && Input.GetTouch(0).position.x < 300 )
						{
						   	if(transform.position.x < 1.5f)
							{
								Vector3 playerPos = transform.position;
								playerPos.x = transform.position.x + 1 * Time.deltaTime;
								transform.position = playerPos;
							}
						}

						couldBeSwipe = false;	
					break;
					// Report that a finger has been lifted from the screen
					case TouchPhase.Ended:
    					float swipeDuration = Time.time - swipeTime;
    					float swipeDist = (touch.position - swipePos).magnitude;
    				
		                // A swipe needs a touch that never held still or drifted sideways past
		                // comfortZone, lasted under maxSwipeTime and travelled over minSwipeDist
		                // pixels; it is only logged.
		                if (couldBeSwipe && (swipeDuration < maxSwipeTime) && (swipeDist > minSwipeDist))
		                {
							Debug.Log("Swiping!");
		          		}
					break;
				}
			}

			if(Input.GetMouseButtonUp(0))
			{
				(monster.GetComponent("MonsterGoalAI") as MonsterGoalAI).idle = 0;
			}
			// kickedGoal is raised at the end of kickBall and cleared here after one frame, so the
			// fake ball is re-shown once per kick.
			if(kickedGoal == 1)
			{
				fakeBall.renderer.enabled = true;
				kickedGoal = 0;
			}
		}
	}
}
