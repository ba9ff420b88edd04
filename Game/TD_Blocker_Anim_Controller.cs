using UnityEngine;

/// <summary>
/// Animation states of a ball blocker. Any state but "Idle" is a block jump: the blocker rises
/// jumpHeight over jumpTime, holds for peakTime and comes down over jumpTime again, with the
/// numbers of the TdBallBlocker beside it; speed scales the pace.
/// </summary>
public class TD_Blocker_Anim_Controller : MonoBehaviour
{
    private TdBallBlocker _blocker;
    private float _jumpStart = -1f;
    private float _speed = 1f;

    public void MecState(string state, float speed)
    {
        if (animation != null && animation[state] != null)
        {
            animation.CrossFade(state);
        }
        _blocker = GetComponent<TdBallBlocker>();
        if (state == "Idle" || _blocker == null)
        {
            return;
        }
        _jumpStart = Time.time;
        _speed = speed;
    }

    void Update()
    {
        if (_jumpStart < 0f)
        {
            return;
        }
        float t = (Time.time - _jumpStart) * _speed;
        float rise = _blocker.jumpTime;
        float end = rise * 2f + _blocker.peakTime;
        float height = 0f;
        if (t < rise)
        {
            height = t / rise;
        }
        else if (t < end - rise)
        {
            height = 1f;
        }
        else if (t < end)
        {
            height = (end - t) / rise;
        }
        else
        {
            _jumpStart = -1f;
        }
        Vector3 pos = transform.localPosition;
        pos.y = height * _blocker.jumpHeight;
        transform.localPosition = pos;
    }
}
