using UnityEngine;

/// <summary>
/// A team-mate beside the track. Tapped, it takes a pass from the runner and sends the ball back to
/// where the runner will be when it arrives.
/// </summary>
public class TdFriend : MonoBehaviour
{
    private const float PassTime = 0.5f;
    private GameObject _ball;
    private string _side;

    public void RecievePass()
    {
        if (!TdRunner.HasBall)
        {
            return;
        }
        _side = Vector3.Dot(transform.position - TdRunner.CurrentPos, TdRunner.Instance.transform.right) >= 0f ? "right" : "left";
        _ball = TdRunner.PassBall(_side);
        // The runner hides its ball before copying it, so the copy that flies has to be shown.
        _ball.SetActive(true);
        iTween.MoveTo(_ball, iTween.Hash("position", transform.position, "time", PassTime,
            "oncomplete", "PassBack", "oncompletetarget", gameObject));
    }

    void PassBack()
    {
        iTween.MoveTo(_ball, iTween.Hash("position", TdRunner.GetReturnBallTarget(PassTime), "time", PassTime,
            "oncomplete", "BallBack", "oncompletetarget", gameObject));
    }

    void BallBack()
    {
        TdRunner.ReturnBall(_ball, _side);
    }
}
