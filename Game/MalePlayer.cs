/*
 * Animates the mole-mode enemy and reacts to what hits it. Update picks idle, dribble or a kick
 * from int flags. The kickBall coroutine plays the shoot clip and then returns the enemy to
 * dribbling. The trigger handler runs only when ServiceManager reports gender 1 and the shield on
 * the PlayerControllerNew instance (found in Start) is off. An attack-ball hit drains the player's
 * energy and score and plays sound, blood and the hit clip. A hit from a living mole plays only
 * the sound and the clip.
 */
using UnityEngine;
using System.Collections;

//Controls the enemy player for Mole mode
[System.Serializable]
public class MalePlayer : MonoBehaviour {

    public GameObject player;
    public GameObject blood;
	/// <summary>
	/// Subtracted from the player's playerScore on each attack-ball hit.
	/// </summary>
	public int molePoints = 50;
	
	public AnimationClip kickAnimation;
	public AnimationClip walkAnimation;
	public AnimationClip runAnimation;
	public AnimationClip idleAnimation;
	
	public AnimationClip slowDribbleAnimation;
	public AnimationClip hitAnimation;
	public int dribble = 0;
	public int idle = 0;

    public AvatarContainer AvaContainer;
	
	public int kick = 0;

    public PlayerControllerNew playerScript;

    public AudioClip PlayerHitSound1;
    public AudioClip PlayerHitSound2;
    public AudioClip PlayerHitSound3;
	
	void Start () 
	{
		playerScript = PlayerControllerNew.Instance;
	}

    public void playBlood()
    {
        blood.particleSystem.Play();
    }

    public void PlayerHitSound()
    {
       
        // The integer overload excludes the upper bound, so the result is 1, 2 or 3 and each maps
        // to one clip.
        var randomHit = Random.Range(1, 4);

        switch (randomHit)
        {
            case 1:
                audio.PlayOneShot(PlayerHitSound1);
                break;
            case 2:
                audio.PlayOneShot(PlayerHitSound2);
                break;
            case 3:
                audio.PlayOneShot(PlayerHitSound3);
                break;
        }
    }

	public IEnumerator OnTriggerEnter ( Collider collision  )
	{
        if (ServiceManager.GetCurrentAvatarGender() == 1)
        {
            // The shield check returns before dribble is cleared, so a shielded hit leaves the
            // animation untouched.
            if (playerScript.shieldOn) yield break;
            Debug.Log("I was hit by something!: " + collision.gameObject.name);
            // Stops Update from crossfading back to the dribble while the hit clip plays. Each
            // branch below restores dribble, but any other collider leaves it off.
            dribble = 0;

            // Energy drops by half of the player's ballDamage and the score by molePoints. Then
            // the coroutine waits the hit clip's length before dribbling resumes.
            if (collision.gameObject.name == "SoccerBallPhysicsAttack(Clone)")
            {
                (player.GetComponent("PlayerControllerNew") as PlayerControllerNew).playerEnergy = (player.GetComponent("PlayerControllerNew") as PlayerControllerNew).playerEnergy - ((player.GetComponent("PlayerControllerNew") as PlayerControllerNew).ballDamage / 2);
                (player.GetComponent("PlayerControllerNew") as PlayerControllerNew).playerScore = (player.GetComponent("PlayerControllerNew") as PlayerControllerNew).playerScore - molePoints;
                PlayerHitSound();
                Debug.Log("You hit me!");
                AvaContainer.MaleObject.animation.Play("hit");
                playBlood();
                yield return new WaitForSeconds(AvaContainer.MaleObject.animation["hit"].clip.length);
                dribble = 1;
            }
            else if (collision.gameObject.name == "moleHit")
            {
                // Reads alive from the MoleTrail on the parent of the moleHit object. A dead mole
                // skips the sound and the clip, but dribble is still turned back on.
                var moleLife = (collision.gameObject.transform.parent.gameObject.GetComponent("MoleTrail") as MoleTrail).alive;

                if (moleLife)
                {
                    PlayerHitSound();
                    AvaContainer.MaleObject.animation.Play("hit");
                    yield return new WaitForSeconds(AvaContainer.MaleObject.animation["hit"].clip.length);
                    Debug.Log("I Hit a mole!");
                }

                dribble = 1;
            }
        }

	}
	
	/// <summary>
	/// Plays the shoot clip at 1.5 speed and waits its length at that speed before dribbling again.
	/// </summary>
	public IEnumerator kickBall()
	{
		dribble = 0;
		AvaContainer.MaleObject.animation["shoot"].speed = 1.5f;
		AvaContainer.MaleObject.animation.CrossFade("shoot");
		// Dividing by the speed gives the real playing time. For example, a 1.5 second clip at
		// speed 1.5 waits 1 second.
		yield return new WaitForSeconds (AvaContainer.MaleObject.animation["shoot"].clip.length / AvaContainer.MaleObject.animation["shoot"].speed);
		kick = 0;
		dribble = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Idle runs before the dribble check and clears dribble, so when both flags are 1, idle
		// wins that frame.
		if(idle == 1){	
			dribble = 0;
            AvaContainer.MaleObject.animation.CrossFade(idleAnimation.name);
		}
			
		if(dribble == 1)
		{
			idle = 0;
            // PingPong makes the dribble clip play back and forth instead of stopping at its end.
            AvaContainer.MaleObject.animation[slowDribbleAnimation.name].wrapMode = WrapMode.PingPong;
            AvaContainer.MaleObject.animation.CrossFade(slowDribbleAnimation.name);
		}
			
		if(kick == 1)
		{
			// Starts kickBall once; 2 marks the kick playing until kickBall clears it.
			kick = 2;
			StartCoroutine(kickBall());
		}
	}
}
