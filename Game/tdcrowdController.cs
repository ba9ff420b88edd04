using UnityEngine;

/// <summary>
/// One crowd group by the court. Setting cheer to 1 makes it cheer once: the next frame plays its
/// "cheer" clip, if it has one, and sets cheer back to 0.
/// </summary>
public class tdcrowdController : MonoBehaviour
{
    public int cheer = 0;

    void Update()
    {
        if (cheer != 1)
        {
            return;
        }
        cheer = 0;
        Debug.Log(name + " cheers");
        if (animation != null && animation["cheer"] != null)
        {
            animation.Play("cheer");
        }
    }
}
