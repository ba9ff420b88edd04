/*
 * Marks a goal on the avatar's GoalPlayerMovement (scored and goalCheck set to 1) whenever a
 * collider named as the cloned soccer-goal ball enters this trigger, after Start finds the avatar,
 * monster and block detector by scene name.
 */
using UnityEngine;

//Checks if ball got past the Blocker
[System.Serializable]
public class GoalScore1 : MonoBehaviour {
	
	public GameObject player;
	public GameObject monster;
	public GameObject blockDetector;
	public int goalactive;
	
	public void Start()
	{
		blockDetector = GameObject.Find("BlockDetector");
		player = GameObject.Find("AvatarGoal");
		monster = GameObject.Find("Monster");
	}
	
	public void OnTriggerEnter ( Collider other  )
	{
		goalactive = 1;
		
		if(other.name == "SoccerGoalPhysics(Clone)")
		{
			Debug.Log("Scored!");
			(player.GetComponent("GoalPlayerMovement") as GoalPlayerMovement).scored = 1;
			(player.GetComponent("GoalPlayerMovement") as GoalPlayerMovement).goalCheck = 1;
				
		}
	}
	
	public void Update()
	{
	
	}
}
