// Stand-in for the engine's standard "smooth follow" camera script (with the game's two extra
// switches): a small working replacement holding only the members the game sets.
using UnityEngine;

/// <summary>
/// Keeps the camera distance behind its target and height above it. With smooth the height eases
/// toward the wanted one at heightDamping per second, without it it snaps; with lookAt the camera
/// also turns to face the target.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public bool smooth = true;
    public bool lookAt = true;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        float wantedHeight = target.position.y + height;
        Vector3 pos = target.position - target.forward * distance;
        pos.y = smooth ? Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime) : wantedHeight;
        transform.position = pos;
        if (lookAt)
        {
            transform.LookAt(target);
        }
    }
}
