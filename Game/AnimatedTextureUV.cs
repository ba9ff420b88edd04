using UnityEngine;

/// <summary>
/// A crowd of the older kick phase (GoalPlayerMovement1): the phase sets scored to 1 when a goal is scored.
/// </summary>
[System.Serializable]
public class AnimatedTextureUV : MonoBehaviour
{
	public int scored;
}
