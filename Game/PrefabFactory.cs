using UnityEngine;

/// <summary>
/// The scene object that holds the prefabs the kick phase instantiates: the ball kicked at the goal.
/// </summary>
[System.Serializable]
public class PrefabFactory : MonoBehaviour
{
	public GameObject soccerBall;
}
