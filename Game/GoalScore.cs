using UnityEngine;

//Checks if ball got past the Blocker
[System.Serializable]
public class GoalScore : MonoBehaviour {
	
	public GameObject player;
	public GameObject monster;
	public GameObject blockDetector;
	public int goalactive;
	
	public void Start()
	{

	}
	
	public void OnTriggerEnter ( Collider other  )
	{
		goalactive = 1;
		
		if(goalactive == 1)
		{
			// Counts a goal only when the cloned ball's DestroyMe reports it was hit.
			if(other.name == "SoccerGoalPhysics(Clone)" && other.gameObject.GetComponent<DestroyMe>().GotHit())
			{
				Debug.Log("Scored!");
				(player.GetComponent("GoalPlayerMovement") as GoalPlayerMovement).scored = 1;
				(player.GetComponent("GoalPlayerMovement") as GoalPlayerMovement).goalCheck = 1;
				
			}
		}
		
		// Turns this trigger off after its first contact of any kind, so later entries score
		// nothing until it is re-enabled.
		this.collider.enabled = false;
	}
	
	public void Update()
	{
	
	}
}
