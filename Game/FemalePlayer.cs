/*
 * Drives the female avatar's animations and reactions through three public integer flags: dribble,
 * idle and kick. Update reads them each frame, cross-fading to idle or a looping slow dribble, and
 * turns a kick request into a single kickBall coroutine. Trigger hits count only while the current
 * avatar is female and no shield is on. They clear dribble, play a hit sound and clip, and set
 * dribble back afterwards. A soccer ball attack also costs energy and score and shows blood.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FemalePlayer : MonoBehaviour
{
	
	public GameObject player;
	
	public GameObject blood;
	
	public int molePoints;
	
	public AnimationClip kickAnimation;
	
	public AnimationClip walkAnimation;
	
	public AnimationClip runAnimation;
	
	public AnimationClip idleAnimation;
	
	public AnimationClip slowDribbleAnimation;
	
	public AnimationClip hitAnimation;
	
	public AudioClip PlayerHitSound1;
	
	public AudioClip PlayerHitSound2;
	
	public AudioClip PlayerHitSound3;
	
	public int dribble = 0;
	
	public int idle = 0;
	
	public int kick = 0;
	
	public AvatarContainer AvaContainer;
	
	public PlayerControllerNew playerScript;
	
	public virtual void  Start()
	{
		playerScript = PlayerControllerNew.Instance;
	}
	
	public virtual void  playBlood()
	{
		blood.particleSystem.Play();
	}
	
	public virtual void  PlayerHitSound()
	{
		// The integer Range excludes its upper bound, so sound is 1, 2 or 3 and each branch picks
		// one clip with equal chance.
		int sound = UnityEngine.Random.Range(1, 4);
		if (sound == 1)
		{
			audio.PlayOneShot(PlayerHitSound1);
		}
		else if (sound == 2)
		{
			audio.PlayOneShot(PlayerHitSound2);
		}
		else if (sound == 3)
		{
			audio.PlayOneShot(PlayerHitSound3);
		}
	}
	
	public virtual IEnumerator  OnTriggerEnter( Collider collision  )
	{		
		if (ServiceManager.GetCurrentAvatarGender() == Gender.FEMALE)
		{			
			if (playerScript.shieldOn)
			{
				//	your shieldOn, walaang mangyayari
				yield break;		
			}
			
			Debug.Log("I was hit by something!: " + collision.gameObject.name);
			
			// Clearing dribble stops Update from cross-fading the dribble clip over the hit clip
			// during the wait below.
			dribble = 0;
		
			if(collision.gameObject.name == "SoccerBallPhysicsAttack(Clone)" )
			{
				(player.GetComponent("PlayerControllerNew") as PlayerControllerNew).playerEnergy = (player.GetComponent("PlayerControllerNew") as PlayerControllerNew).playerEnergy- (player.GetComponent("PlayerControllerNew") as PlayerControllerNew).ballDamage/2;         
				(player.GetComponent("PlayerControllerNew") as PlayerControllerNew).playerScore =	(player.GetComponent("PlayerControllerNew") as PlayerControllerNew).playerScore - molePoints;
				PlayerHitSound();
				Debug.Log("You hit me!");
				
				AvaContainer.FemaleObject.animation.Play("hit");
				playBlood();
				yield return new WaitForSeconds(AvaContainer.FemaleObject.animation[hitAnimation.name].clip.length);

				dribble = 1;
			}
			
			else if(collision.gameObject.name == "moleHit")
			{
				if((collision.gameObject.transform.parent.GetComponent("MoleTrail") as MoleTrail).alive)
				{
					PlayerHitSound();
					AvaContainer.FemaleObject.animation.Play("hit");
					yield return new WaitForSeconds(AvaContainer.FemaleObject.animation["hit"].clip.length);
	
					Debug.Log("I Hit a mole!");	
				}
					// Dribble resumes after any mole contact, whether the mole was alive or not.
					dribble = 1;
			
			}
	
		}
	}
	 
	/// <summary>
	/// Must be started as a coroutine; kick stays set until the shoot clip ends.
	/// </summary>
	public virtual IEnumerator  kickBall()
	{
		// Clearing dribble keeps Update from fading back to dribbling while the shoot clip plays.
		dribble = 0;
		
		// At speed 1.5 the clip plays faster than its length, so the wait is the length over the
		// speed.
		AvaContainer.FemaleObject.animation["shoot"].speed = 1.5f;
		AvaContainer.FemaleObject.animation.CrossFade("shoot");

		// For example, a 1.2 second clip at speed 1.5 gives a 0.8 second wait.
		yield return new WaitForSeconds(AvaContainer.FemaleObject.animation["shoot"].clip.length / AvaContainer.FemaleObject.animation["shoot"].speed);
		
		// Resetting kick to 0 lets Update start the next kick once kick is set to 1 again.
		kick = 0;
		dribble = 1;
	}	
	
	public virtual void  Update()
	{
		
		// Idle is checked first and clears dribble, so when both flags are 1 the idle clip wins
		// and dribble stays off.
		if (idle == 1)
		{
			dribble = 0;
			AvaContainer.FemaleObject.animation.CrossFade(idleAnimation.name);
		}
		
		if (dribble == 1)
		{
			idle = 0;
			AvaContainer.FemaleObject.animation[slowDribbleAnimation.name].wrapMode = WrapMode.Loop;
			AvaContainer.FemaleObject.animation.CrossFade(slowDribbleAnimation.name);
		}
		
		// A kick asked for (1) starts kickBall once; 2 marks it playing until kickBall clears it.
		if(kick == 1)
		{
			kick = 2;
			StartCoroutine(kickBall());
				
		}
	}
	
	public virtual void Main()
	{
	}
}
