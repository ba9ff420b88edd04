/*
 * On start, queues a fixed chain of clips on the attached animation so each plays after the
 * previous one: left dribble then kick, right dribble then volley, right dribble then scissor
 * kick, ending on default.
 */
using UnityEngine;

public class playAllMale : MonoBehaviour {
	private Vector3 startPosition;
	private Vector3 endPosition;

	void Start () 
	{
		animation.PlayQueued("default"); 
		animation.PlayQueued("default2DribbleLeft"); 
		animation.PlayQueued("dribbleLeft"); 
		// Queued twice so the left dribble runs two cycles before its transition back.
		animation.PlayQueued("dribbleLeft");
		animation.PlayQueued("dribbleLeft2Default");
		animation.PlayQueued("default"); 
		animation.PlayQueued("idleStage2"); 
		animation.PlayQueued("default");
		animation.PlayQueued("kick");

		animation.PlayQueued("default2DribbleRight"); 
		animation.PlayQueued("dribbleRight"); 
		animation.PlayQueued("dribbleRight2Default");
		animation.PlayQueued("default");
		animation.PlayQueued("kickVolley");

		animation.PlayQueued("default2DribbleRight"); 
		animation.PlayQueued("dribbleRight"); 
		animation.PlayQueued("dribbleRight2Default");
		animation.PlayQueued("kickScissor");

		animation.PlayQueued("default");
	}
}
