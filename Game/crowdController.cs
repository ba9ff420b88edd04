using UnityEngine;

/// <summary>
/// A crowd stand of the mole phase: cheer set to 1 makes it cheer, then it goes back to its idle clip.
/// </summary>
[System.Serializable]
public class crowdController : MonoBehaviour
{
	public int cheer;

	void Update()
	{
		if (cheer != 1) return;
		cheer = 0;
		if (animation.IsPlaying("cheer")) return;
		animation.Play("cheer");
		animation.PlayQueued("idle");
	}
}
