using UnityEngine;

/// <summary>
/// Animation states of the ball passer ("Throw" for a pass, "Shoot" for a snout pass): MecState plays
/// the clip of that name, if the model has one, at the given speed.
/// </summary>
public class TD_Trunker_Anim_Controller : MonoBehaviour
{
    public void MecState(string state, float speed)
    {
        if (animation != null && animation[state] != null)
        {
            animation[state].speed = speed;
            animation.CrossFade(state);
        }
    }
}
