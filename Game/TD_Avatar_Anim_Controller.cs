using UnityEngine;

/// <summary>
/// Animation states of the avatar model for the runner and the shooter. MecState enters a named
/// state and plays the model's clip of that name, if it has one, at the given speed. GetCurrentState
/// numbers the state by States, where 4 to 6 are the slide states (-1 for a state not listed).
/// The flags and heights are set by the runner and the shooter for the jump, dunk and throw clips.
/// </summary>
public class TD_Avatar_Anim_Controller : MonoBehaviour
{
    public static readonly string[] States = { "Idle", "Dribble", "DodgeLF", "DodgeRT", "SlideBegin", "Slide", "SlideEnd", "JumpOver", "Duck", "Shoot" };

    public string condition;
    public bool ballThrown;
    public bool landed;
    public bool shootingPhaseComplete;
    public bool isDunkingUp;
    public bool isDunkingDown;
    public float jumpTrampHeight;
    public float jumpDunkSimpleHeight;
    public GameObject jumpDunkSimpleObject;

    private string _state = "Idle";

    public void MecState(string state, float speed)
    {
        _state = state;
        if (animation != null && animation[state] != null)
        {
            animation[state].speed = speed;
            animation.CrossFade(state);
        }
    }

    public int GetCurrentState()
    {
        return System.Array.IndexOf(States, _state);
    }

    public void ForceIdleState()
    {
        MecState("Idle", 1f);
    }

    /// <summary>
    /// Puts the model back on its holder, undoing any offset the clips left.
    /// </summary>
    public void FixDrift()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    public void PauseItween()
    {
        iTween.Pause(gameObject);
    }

    public void ResumeItween()
    {
        iTween.Resume(gameObject);
    }
}
