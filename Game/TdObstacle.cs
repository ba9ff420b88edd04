using UnityEngine;

/// <summary>
/// Base of every obstacle on a track segment. The runner entering its trigger readies it and
/// strikes it at once: the runner clears it when in requiredAction (the lane or move that
/// TdRunner.isInCorrectPosition accepts) or in altAction, and otherwise takes damage.
/// </summary>
public class TdObstacle : MonoBehaviour
{
    public enum Stage
    {
        Waiting,
        Readied,
        Struck
    }

    public TdRunner.State requiredAction = TdRunner.State.Run;
    public TdRunner.State altAction = TdRunner.State.None;
    public string avatarAction = string.Empty;
    public float damage;

    protected Stage _stage = Stage.Waiting;

    public virtual void ResetGame()
    {
        CancelInvoke("CheckStrike");
        _stage = Stage.Waiting;
    }

    protected virtual void HitStage(Stage st)
    {
        _stage = st;
    }

    protected virtual void CheckStrike()
    {
        CancelInvoke("CheckStrike");
        HitStage(Stage.Struck);
        if (TdRunner.isInCorrectPosition(requiredAction) || TdRunner.CurrentState == altAction)
        {
            return;
        }
        if (damage > 0)
        {
            TdRunner.Hit(damage, "center");
        }
    }

    /// <summary>
    /// Only the first entry of the runner counts until ResetGame.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (_stage != Stage.Waiting || other.GetComponent<TdRunner>() == null)
        {
            return;
        }
        HitStage(Stage.Readied);
        CheckStrike();
    }
}
