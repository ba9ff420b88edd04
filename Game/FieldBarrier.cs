using System;
using UnityEngine;

[Serializable]
public class FieldBarrier : MonoBehaviour
{
	public virtual void  OnTriggerEnter( Collider other  )
	{
		Debug.Log(("Out of bounds!" + other.name));
		
		// Looks up the object by the entering collider's name, so that name must be unique in the
		// scene.
		var enteringObject = GameObject.Find(other.name);
		
		// Only the player has the controller; a ball or anything else passing the barrier is left alone.
		if (enteringObject.GetComponent("PlayerControllerNew") != null)
			(enteringObject.GetComponent("PlayerControllerNew") as PlayerControllerNew).outofbounds = 1;
	}
	
	public virtual void Main()
	{
	}
}
