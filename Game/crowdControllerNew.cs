using UnityEngine;

/// <summary>
/// A crowd stand of the kick phase: initCheer set to 1 makes it cheer, then it goes back to its idle clip.
/// </summary>
[System.Serializable]
public class crowdControllerNew : MonoBehaviour
{
	public int initCheer;

	void Update()
	{
		if (initCheer != 1) return;
		initCheer = 0;
		if (animation.IsPlaying("cheer")) return;
		animation.Play("cheer");
		animation.PlayQueued("idle");
	}
}
