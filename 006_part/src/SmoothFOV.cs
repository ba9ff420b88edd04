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
			// Moves a frame-time fraction of the remaining gap, e.g. 0.02 s takes FOV 60 toward 30
			// to 59.4.
			cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, target, Time.smoothDeltaTime);
			}
		}

	public virtual void Main()
		{
		}
	}
