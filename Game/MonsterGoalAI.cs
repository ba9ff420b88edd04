using UnityEngine;

/// <summary>
/// The goalkeeper monster of the kick phase. While pingpong is 1 it paces between leftBoundary and rightBoundary
/// (distances either side of where it stands) at movementSpeed times baseSpeed, pingLeft telling its way; in
/// guardMode it follows the player instead, moveLeft and moveRight telling its way. A kicked ball that reaches
/// it first is blocked and the player is told. It roars (roarCheck), dives (blockLeft, blockRight) and plays
/// won, lost or idle. Its LockOn hands throw the attack balls. StopAI ends it at the end of the level.
/// </summary>
[System.Serializable]
public class MonsterGoalAI : MonoBehaviour
{
	public GameObject player;
	public int idle = 1, guardMode, moveLeft, moveRight, pingpong = 1, pingLeft = 1;
	public int roarCheck, blockCheck, blockLeft, blockRight, won, lost;
	public int movementSpeed = 1;
	public float baseSpeed = 1, leftBoundary = 1.5f, rightBoundary = 1.5f;

	float homeX;

	void Start()
	{
		homeX = transform.position.x;
	}

	void Update()
	{
		if (roarCheck == 1)
		{
			roarCheck = 0;
			animation.Play("roar");
		}
		if (blockLeft == 1 || blockRight == 1)
		{
			animation.Play(blockLeft == 1 ? "blockLeft" : "blockRight");
			blockLeft = blockRight = 0;
		}
		if (won == 1) animation.CrossFade("won");
		else if (lost == 1) animation.CrossFade("lost");
		else if (idle == 1) animation.CrossFade("idle");

		Vector3 position = transform.position;
		float way = 0;
		if (guardMode == 1)
		{
			float gap = player.transform.position.x - position.x;
			way = Mathf.Abs(gap) < 0.1f ? 0 : Mathf.Sign(gap);
		}
		else if (pingpong == 1)
		{
			if (position.x <= homeX - leftBoundary) pingLeft = 0;
			else if (position.x >= homeX + rightBoundary) pingLeft = 1;
			way = pingLeft == 1 ? -1 : 1;
		}
		moveLeft = way < 0 ? 1 : 0;
		moveRight = way > 0 ? 1 : 0;
		position.x = Mathf.Clamp(position.x + way * movementSpeed * baseSpeed * Time.deltaTime, homeX - leftBoundary, homeX + rightBoundary);
		transform.position = position;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name != "SoccerGoalPhysics(Clone)" || !other.GetComponent<DestroyMe>().GotHit())
			return;
		Debug.Log("Blocked!");
		blockCheck = 1;
		animation.Play("block");
		(player.GetComponent("GoalPlayerMovement") as GoalPlayerMovement).blocked = 1;
	}

	public void StopAIMovement()
	{
		pingpong = 0;
		guardMode = 0;
	}

	public void StopAI()
	{
		StopAIMovement();
		enabled = false;
	}
}
