using UnityEngine;

/// <summary>
/// On the kicked ball. The first thing the ball hits, goal or goalkeeper, takes it: GotHit answers true only
/// that once, and the ball is destroyed.
/// </summary>
[System.Serializable]
public class DestroyMe : MonoBehaviour
{
	bool hit;

	public bool GotHit()
	{
		if (hit) return false;
		hit = true;
		Destroy(gameObject);
		return true;
	}
}
