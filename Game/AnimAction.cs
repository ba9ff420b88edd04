using UnityEngine;

/// <summary>
/// An animation step an obstacle runs when it is readied, such as a springboard cocking: RunAction
/// plays this object's clip, ResetAction stops it and puts it back to its start.
/// </summary>
public class AnimAction : MonoBehaviour
{
    public string clip;

    public void RunAction()
    {
        animation.Play(clip);
    }

    public void ResetAction()
    {
        animation.Stop();
    }
}
