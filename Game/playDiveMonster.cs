using UnityEngine;

public class playDiveMonster : MonoBehaviour {

	/// <summary>
	/// Queues the four clips once, so they play one after another.
	/// </summary>
	void Start () {
		animation.PlayQueued("idle");
		animation.PlayQueued("idle2Default");
		animation.PlayQueued("blockLeft_moveX");
		animation.PlayQueued("default");

	}
}
