/*
 * A pickup that scales itself uniformly on start and slides toward negative z at a rate scaled by
 * the player's game speed, sinking until its height reaches 0.30. It removes itself once it passes
 * z of -6, or a second after the player's loadlevel becomes 1. Touching the object named Avatar
 * applies its effect once: the renderer is hidden and an optional hit effect is shown. Type 1 then
 * adds bonus points, while any other type turns on the player's shield.
 */
using System;

using UnityEngine;

[Serializable]
public class GM_PointBonusPickup : MonoBehaviour
{
	public int type = 1;
	public GameObject icon;

	public PlayerControllerNew player;
	
	public float ballScale = 2.5f;
	public GameObject hitEffect;
	
	/// <summary>
	/// Guards CheckStrike so that repeated trigger entries apply the effect only once.
	/// </summary>
	Boolean _effectApplied;
	
	Quaternion rotationSet;
	
	public virtual void  Start()
	{
		Vector3 scale = transform.localScale;
		scale.x = ballScale;
		scale.y = ballScale;
		scale.z = ballScale;
		transform.localScale = scale;
		
		rotationSet = transform.rotation;
		
		player = PlayerControllerNew.Instance;
	}

	public virtual void  Update()
	{
		Vector3 position = transform.position;
		position.z = transform.position.z - (1.5f * Time.deltaTime) * player.gameSpeedInit;
		transform.position = position;
		// Rotation is pinned to its starting value every frame.
		transform.rotation = rotationSet;
		
		if(player.loadlevel == 1){
			
			Destroy(gameObject, 1);
		}
		else{
			if(transform.position.y > 0.30f)
			{
				position = transform.position;
				position.y = transform.position.y - (0.7f * Time.deltaTime);
				transform.position = position;
			}
			if (transform.position.z <= -6)
				Destroy(gameObject);
		}
	}
	
	public virtual void  CheckStrike()
	{
		if (_effectApplied == false)
		{
			_effectApplied = true;
			DoEffect();
		}
	}

	public virtual void OnTriggerEnter( Collider collision  )
	{
		//this will be set to the current avatar
		if (collision.gameObject.name == "Avatar") CheckStrike();
	}	

	public virtual void SetPowerUp( String type  )
	{
		if (type == string.Empty) gameObject.SetActive(false);
	}
	
	public virtual void  DoEffect()
	{
		if (hitEffect != null) hitEffect.SetActive(true);
		
		renderer.enabled = false;

		ApplyPower();

		CancelInvoke("CheckStrike");
	}

	public virtual void  ApplyPower()
	{
		audio.Play();
		
		if (type == 1)
		{
			int bonusPoints = 50;
			
			int bonusPointsLevel = PlayerPrefs.GetInt("Bonus Points", 1);
			
			// A saved level of 1, or any level not listed, keeps 50 points; levels 2, 3 and 4 give
			// 100, 200 and 300.
			if(bonusPointsLevel == 2 ){
				bonusPoints *= 2;
			}
			else if(bonusPointsLevel == 3 ){
				bonusPoints *= 4;
			}
			else if(bonusPointsLevel == 4){
				bonusPoints *= 6;
			}
			
			player.BonusMessage("BONUS POINTS! +" + bonusPoints.ToString());
			
			player.playerScore = player.playerScore + bonusPoints;
			
			GameMenuManager.SetScore(player.playerScore);
		}

		else
		{
			player.ApplyShield();
		}
	}

	public virtual void Main()
	{
	}

}
