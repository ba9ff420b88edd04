using UnityEngine;
using System.Collections;

/// <summary>
/// The female twin of MaleGoalController: the same kick-phase moves, played on the avatar's female body.
/// </summary>
[System.Serializable]
public class FemaleGoalController : MonoBehaviour {
	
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
	
	void Start()
	{
        AvaContainer.FemaleObject.animation.Play("idleShort");
	}
	
	public void kickBall()
	{
        AvaContainer.FemaleObject.animation.Play("kick");
	}
	
	public IEnumerator OnTriggerEnter ( Collider collision  )
	{
		Debug.Log("I was hit by something!: "+collision.gameObject.name);
		if(collision.gameObject.name == "SoccerBallPhysicsAttack(Clone)")
		{
			(avatar.GetComponent("GoalPlayerMovement") as GoalPlayerMovement).playerEnergy = (avatar.GetComponent("GoalPlayerMovement") as GoalPlayerMovement).playerEnergy - ballDamage;
			
			yield return new WaitForSeconds (1);
		}
	}

    public void Update()
    {
        float currposx = this.transform.position.x;

        var blockerPos = this.blocker.transform.position;
        blockerPos.x = currposx;
        this.blocker.transform.position = blockerPos;

        if (idle == 1)
        {
            dribbleLeft = 0;
            dribbleRight = 0;
            left2idle = 0;
            right2idle = 0;
            AvaContainer.FemaleObject.animation.PlayQueued("idleShort", QueueMode.CompleteOthers);
        }

        if (left2idle == 1)
        {
            dribbleLeft = 0;
            AvaContainer.FemaleObject.animation.wrapMode = WrapMode.Once;
            AvaContainer.FemaleObject.animation.PlayQueued(left2idleAnimation.name, QueueMode.CompleteOthers);
            idle = 1;
        }

        if (right2idle == 1)
        {
            dribbleRight = 0;
            AvaContainer.FemaleObject.animation.wrapMode = WrapMode.Once;
            AvaContainer.FemaleObject.animation.PlayQueued(right2idleAnimation.name, QueueMode.CompleteOthers);
            idle = 1;
        }

        if (dribbleLeft == 1)
        {
            idle = 0;
            dribbleRight = 0;

            if (this.transform.position.x > -2)
            {
                var vel = this.transform.position.x - 1.75f * Time.deltaTime;
                var bloc = this.transform.position;
                bloc.x = vel;
                this.transform.position = bloc;

                var fakeRotate = fakeBall.transform.eulerAngles.z - 25 * Time.deltaTime;
                var fakeRot = fakeBall.transform.eulerAngles;
                fakeRot.z = fakeRotate;
                fakeBall.transform.eulerAngles = fakeRot;

                if (this.transform.position.x < -2)
                {
                    var blocka = -2;
                    var blockal = this.transform.position;
                    blockal.x = blocka;
                    this.transform.position = blockal;
                }

                AvaContainer.FemaleObject.animation["dribbleLeft"].speed = 1.35f;
                AvaContainer.FemaleObject.animation.wrapMode = WrapMode.Once;
                AvaContainer.FemaleObject.animation.CrossFade(leftDribbleAnimation.name);
            }
            if (this.transform.position.x < -2)
                this.transform.Translate(Vector3.right * 5 * Time.deltaTime);
        }

        if (dribbleRight == 1)
        {
            idle = 0;
            dribbleLeft = 0;

            if (this.transform.position.x < 2)
            {
                var varel = this.transform.position.x + 1.75f * Time.deltaTime;
                var blocr = this.transform.position;
                blocr.x = varel;
                this.transform.position = blocr;

                var fakeRotate = fakeBall.transform.eulerAngles.z + 25 * Time.deltaTime;
                var fakeRot = fakeBall.transform.eulerAngles;
                fakeRot.z = fakeRotate;
                fakeBall.transform.eulerAngles = fakeRot;

                if (this.transform.position.x > 2)
                {
                    var blocky = 2;
                    var blockz = this.transform.position;
                    blockz.x = blocky;
                    this.transform.position = blockz;
                }

                AvaContainer.FemaleObject.animation["dribbleRight"].speed = 1.35f;
                AvaContainer.FemaleObject.animation.wrapMode = WrapMode.Once;
                AvaContainer.FemaleObject.animation.CrossFade(rightDribbleAnimation.name);
            }

            if (this.transform.position.x > 2)
                this.transform.Translate(Vector3.right * -5 * Time.deltaTime);
        }

        if (hit == 1)
        {
            AvaContainer.FemaleObject.animation["hit"].wrapMode = WrapMode.Once;
            AvaContainer.FemaleObject.animation.Play("hit");
            hit = 0;
        }

        if (kick == 1)
        {
            kickBall();
        }

    }
}
