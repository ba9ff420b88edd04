/*
 * Drives the opponent in penalty-kick mode from public int flags, each treated as on when 1. Every
 * Update first moves the blocker to the opponent's x. It then turns the idle, transition and
 * dribble flags into movement between x = -2 and 2, a spin of the fake ball, and clips on Body.
 * The hit and kick flags play single clips. The trigger handler lowers the avatar's
 * GoalPlayerMovement playerEnergy when the attack-ball clone hits.
 */
using UnityEngine;
using System.Collections;

//Controls the emeny player behavior in Penalty-Kick Mode

[System.Serializable]
public class MaleGoalController : MonoBehaviour {
	
	/// <summary>
	/// Starts at 0, so a hit costs no energy unless a value is set on the component.
	/// </summary>
	public int ballDamage = 0;
	public GameObject soccerball;
	public GameObject soccerclone;
	public int release;
	public GameObject arrow;
	public GameObject fakeBall;
	public GameObject cannon;
	public GameObject blocker;
	public GameObject avatar;
	public GameObject spawnPoint;
	public GameObject avatarObj;
	
	public AnimationClip kickAnimation;
	public AnimationClip walkAnimation;
	public AnimationClip runAnimation;
	public AnimationClip idleAnimation;
	
	public AnimationClip leftDribbleAnimation;
	public AnimationClip left2idleAnimation;
	public AnimationClip rightDribbleAnimation;
	public AnimationClip right2idleAnimation;
	public AnimationClip hitAnimation;
	
	public int dribbleLeft = 0;
	public int left2idle = 0;
	public int dribbleRight = 0;
	public int right2idle = 0;
	public int idle = 0;
	public int kick = 0;
	public int hit = 0;

    public AvatarContainer AvaContainer;

    // The body the moves play on; FemaleGoalController plays them on the female one.
    protected virtual GameObject Body { get { return AvaContainer.MaleObject; } }
	
	void Start()
	{
        // Body resolves through AvaContainer, so AvaContainer must be assigned before Start runs.
        Body.animation.Play("idleShort");
	}
	
	public void kickBall()
	{
        Body.animation.Play("kick");
	}
	
	public IEnumerator OnTriggerEnter ( Collider collision  )
	{
		Debug.Log("I was hit by something!: "+collision.gameObject.name);
		// Only the attack-ball clone costs energy; any other collider is just logged.
		if(collision.gameObject.name == "SoccerBallPhysicsAttack(Clone)")
		{
			(avatar.GetComponent("GoalPlayerMovement") as GoalPlayerMovement).playerEnergy = (avatar.GetComponent("GoalPlayerMovement") as GoalPlayerMovement).playerEnergy - ballDamage;
			
			yield return new WaitForSeconds (1);
		}
	}

    public void Update()
    {
        float currposx = this.transform.position.x;

        // The blocker keeps its own y and z but copies this object's x each frame, so it shadows
        // the opponent sideways.
        var blockerPos = this.blocker.transform.position;
        blockerPos.x = currposx;
        this.blocker.transform.position = blockerPos;

        // Clears every dribble and transition flag and queues idleShort behind the running clips.
        // Idle is not reset here, so this repeats every frame while it stays 1.
        if (idle == 1)
        {
            dribbleLeft = 0;
            dribbleRight = 0;
            left2idle = 0;
            right2idle = 0;
            Body.animation.PlayQueued("idleShort", QueueMode.CompleteOthers);
        }

        // Left2idle is not reset here. The idle flag set below makes the idle block clear it at
        // the start of the next frame, so the transition is queued for only one frame.
        if (left2idle == 1)
        {
            dribbleLeft = 0;
            Body.animation.wrapMode = WrapMode.Once;
            Body.animation.PlayQueued(left2idleAnimation.name, QueueMode.CompleteOthers);
            idle = 1;
        }

        if (right2idle == 1)
        {
            dribbleRight = 0;
            Body.animation.wrapMode = WrapMode.Once;
            Body.animation.PlayQueued(right2idleAnimation.name, QueueMode.CompleteOthers);
            idle = 1;
        }

        // Moves left at 1.75 units per second. At 60 fps that is about 0.029 units per frame, so
        // from x = 0 the -2 limit is reached in roughly 69 frames.
        if (dribbleLeft == 1)
        {
            idle = 0;
            dribbleRight = 0;

            if (this.transform.position.x > -2)
            {
                var leftX = this.transform.position.x - 1.75f * Time.deltaTime;
                var leftPos = this.transform.position;
                leftPos.x = leftX;
                this.transform.position = leftPos;

                // Spins the fake ball about z at 25 degrees per second.
                var fakeRotate = fakeBall.transform.eulerAngles.z - 25 * Time.deltaTime;
                var fakeRot = fakeBall.transform.eulerAngles;
                fakeRot.z = fakeRotate;
                fakeBall.transform.eulerAngles = fakeRot;

                // Snaps back to exactly -2 if a large frame step overshoots the limit.
                if (this.transform.position.x < -2)
                {
                    var clampedPos = this.transform.position;
                    clampedPos.x = -2;
                    this.transform.position = clampedPos;
                }


                // The speed is set on the state named dribbleLeft, while the crossfade uses
                // leftDribbleAnimation's name. It only takes effect if the two match.
                Body.animation["dribbleLeft"].speed = 1.35f;
                Body.animation.wrapMode = WrapMode.Once;
                Body.animation.CrossFade(leftDribbleAnimation.name);
            }
            // Only true when x already started below -2 and the move block was skipped. The
            // opponent is then pushed right at 5 units per second.
            if (this.transform.position.x < -2)
                this.transform.Translate(Vector3.right * 5 * Time.deltaTime);
        }

        // Mirror of the left dribble, bounded at x = 2, with the fake ball spun the other way.
        if (dribbleRight == 1)
        {
            idle = 0;
            dribbleLeft = 0;

            if (this.transform.position.x < 2)
            {
                var rightX = this.transform.position.x + 1.75f * Time.deltaTime;
                var rightPos = this.transform.position;
                rightPos.x = rightX;
                this.transform.position = rightPos;

                var fakeRotate = fakeBall.transform.eulerAngles.z + 25 * Time.deltaTime;
                var fakeRot = fakeBall.transform.eulerAngles;
                fakeRot.z = fakeRotate;
                fakeBall.transform.eulerAngles = fakeRot;

                if (this.transform.position.x > 2)
                {
                    var clampedPos = this.transform.position;
                    clampedPos.x = 2;
                    this.transform.position = clampedPos;
                }

                Body.animation["dribbleRight"].speed = 1.35f;
                Body.animation.wrapMode = WrapMode.Once;
                Body.animation.CrossFade(rightDribbleAnimation.name);
            }

            // As with the left side, this only acts when x started above 2, and then pushes left
            // at 5 units per second.
            if (this.transform.position.x > 2)
                this.transform.Translate(Vector3.right * -5 * Time.deltaTime);
        }

        // The flag is reset right after Play, so each setting of hit plays the clip once.
        if (hit == 1)
        {
            Body.animation["hit"].wrapMode = WrapMode.Once;
            Body.animation.Play("hit");
            hit = 0;
        }

        // Kick is not cleared here, so kickBall is called every frame while it stays 1.
        if (kick == 1)
        {
            kickBall();
        }

    }
}
