// Stand-in for the engine's standard "smooth look at" camera script: a small working replacement
// holding only the member the game sets.
using UnityEngine;

/// <summary>
/// Turns the camera toward its target, each frame closing Damping times the frame time of the gap.
/// </summary>
public class SmoothLookAt : MonoBehaviour
{
    public Transform target;

    private const float Damping = 6.0f;

    void LateUpdate()
    {
        if (target == null || target.position == transform.position)
        {
            return;
        }
        Quaternion wanted = Quaternion.LookRotation(target.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, wanted, Damping * Time.deltaTime);
    }
}
