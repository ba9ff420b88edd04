using UnityEngine;

/// <summary>
/// A hand of the goalkeeper monster: it keeps locked on to its target and, while throwMode is 1, throws an
/// attack ball at it every throwInterval seconds.
/// </summary>
[System.Serializable]
public class LockOn : MonoBehaviour
{
	public int throwMode = 1;
	public Transform target;
	public GameObject attackBall;
	public float throwInterval = 3, throwSpeed = 8, ballLife = 3;

	float nextThrow;

	void Start()
	{
		nextThrow = Time.time + throwInterval;
	}

	void Update()
	{
		transform.LookAt(target);
		if (throwMode != 1 || Time.time < nextThrow)
			return;
		nextThrow = Time.time + throwInterval;
		GameObject ball = (GameObject)Instantiate(attackBall, transform.position, transform.rotation);
		ball.rigidbody.velocity = transform.forward * throwSpeed;
		Destroy(ball, ballLife);
	}
}
