using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth FOV")]
public class SmoothFOV : MonoBehaviour
	{
	public float target;
	public float damping;
	public Camera cam;

	public SmoothFOV()
		{
		damping = 6.0F;
		}

	/// <summary>
	/// LateUpdate applies target changes made during this frame's Update.
	/// </summary>
	public virtual void LateUpdate()
		{
		if ((cam.fieldOfView != target))
			{
			// Moves damping times a frame-time fraction of the remaining gap, e.g. 0.02 s with the
			// damping of 6 takes FOV 60 toward 30 to 56.4.
			cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, target, Time.smoothDeltaTime * damping);
			}
		}

	public virtual void Main()
		{
		}
	}
