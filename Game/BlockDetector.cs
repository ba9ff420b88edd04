using UnityEngine;

/// <summary>
/// The box before the goal that the older kick phase (GoalPlayerMovement1) finds by name: the phase sets
/// blockactive back to 0 when the player clears a contact.
/// </summary>
[System.Serializable]
public class BlockDetector : MonoBehaviour
{
	public int blockactive;
}
