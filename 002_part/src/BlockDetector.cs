using UnityEngine;

/// <summary>
/// The box before the goal that the older kick phase (GoalPlayerMovement1) uses: the kicked ball entering it
/// is blocked. Like GoalScore1 it finds the player by name, and blockactive marks a contact until the player
/// clears it.
/// </summary>
public class BlockDetector : MonoBehaviour
{
	public GameObject player;
	public int blockactive;

	void Start() { player = GameObject.Find("AvatarGoal"); }

	void OnTriggerEnter(Collider other)
	{
		blockactive = 1;
		if (other.name == "SoccerGoalPhysics(Clone)")
			(player.GetComponent("GoalPlayerMovement1") as GoalPlayerMovement1).blocked = 1;
	}
}
