/*
 * On start, queues shuffle, block, idle, win and loss clips to play back to back.
 */
using UnityEngine;

public class playAllMonster : MonoBehaviour {

	private Vector3 startPosition;
	private Vector3 endPosition;

	void Start () 
	{

	
		animation.PlayQueued("shuffleLeft"); 
		animation.PlayQueued("shuffleRight"); 
		animation.PlayQueued("blockRight");
		animation.PlayQueued("blockLeft"); 
		animation.PlayQueued("blockFront");
		// Idle is entered and left through its own transition clips.
		animation.PlayQueued("default2Idle");
		animation.PlayQueued("idle");
		animation.PlayQueued("idle2Default");
		animation.PlayQueued("winInGame");
		animation.PlayQueued("looseInGame");		
	}
}
