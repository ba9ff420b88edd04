using UnityEngine;

public class playDiveMonster : MonoBehaviour {

	/// <summary>
	/// Queues four more clips every frame, so the queue keeps growing while enabled.
	/// </summary>
	void Update () {
		animation.PlayQueued("idle");
		animation.PlayQueued("idle2Default");
		animation.PlayQueued("blockLeft_moveX");
		animation.PlayQueued("default");

	}
}
