/*
 * An obstacle that, when its required action is Controlled and the runner is in altAction,
 * altAction is None, or the runner has a speed boost, takes over the character and tweens it to
 * target. Control returns after time plus delay; otherwise the obstacle applies its damage. The
 * prep actions run each time the obstacle enters the Readied stage and are reset with the game.
 * During the leap the camera looks at lookAt, and EndLeap restores the runner's look-at.
 */
using UnityEngine;

public class TdSpringboard : TdObstacle
{
    public enum LaunchType{ Springboard=0, Slope=1}

    public Transform target;
    public float height;
    public float distance = 0.6f;
    public float time = 1f;
    public LaunchType launchType;
    public iTween.EaseType easeType = iTween.EaseType.linear;
    public float delay;
    public GameObject lookAt;
    public AnimAction[] prepActions;

    private GameObject _body;

    /// <summary>
    /// Resets the prep actions after the base obstacle reset.
    /// </summary>
    public override void ResetGame()
    {
        base.ResetGame();

        if (prepActions != null)
        {
            for (int i = 0; i < prepActions.Length; i++)
            {
                prepActions[i].ResetAction();
            }
        }
    }

    /// <summary>
    /// A repeated stage returns early, so the prep actions run once per entry into Readied.
    /// </summary>
    protected override void HitStage(TdObstacle.Stage st)
    {
        if (_stage == st)
            return;

        base.HitStage(st);

        if (_stage == Stage.Readied)
        {
            if (prepActions != null)
            {
                for (int i = 0; i < prepActions.Length; i++)
                {
                    prepActions[i].RunAction();
                }
            }
        }
    }

    /// <summary>
    /// Either branch cancels any pending scheduled CheckStrike calls, so the leap or the damage is
    /// applied only once.
    /// </summary>
    protected override void CheckStrike()
    {
        //                             Check for altAction
        //                         If player has speed boost, player will not die.    
        if(requiredAction == TdRunner.State.Controlled && 
           (TdRunner.CurrentState == altAction || altAction ==  TdRunner.State.None || TdRunner.HasSpeedBoost() == true))
        {
            CancelInvoke("CheckStrike");

            GameObject character;
            TdRunner.AssumeControl(out character, out _body);

            // EndLeap is scheduled at time plus delay to match the end of this tween; with the
            // defaults of 1 s and no delay, control returns after 1 s.
            iTween.MoveTo(character, iTween.Hash(
                "position", target.position,
                "time", this.time,
                "easetype", easeType,
                "delay", this.delay));

            if (avatarAction != string.Empty)
            {
                if (lookAt != null) { 
					TdRunnerGame.EnableSmoothLookFollow(false);
                    TdRunnerGame.SetCameraLookAt(lookAt.transform);
                }
            }

            Invoke("EndLeap", time + this.delay);

			if (lookAt != null) { 
				TdRunnerGame.SetCameraLookAt(lookAt.transform);
				TdRunnerGame.EnableSmoothLookFollow(false);
			}
        }
        else
        {
            CancelInvoke("CheckStrike");
            // Zero or negative damage lets the runner pass unharmed.
            if (damage > 0)
            {
                TdRunner.Hit(damage, "center");
            }
        }
    }

    /// <summary>
    /// Releases after 0.5 s plus half the leap time, so 1 s for a leap time of 1.
    /// </summary>
    void BodyReturn()
    {
        Invoke("EndLeap", 0.5f + time / 2f);
    }

    /// <summary>
    /// Hands the character back and resets the camera look-at set during the leap.
    /// </summary>
    void EndLeap()
    {
        TdRunner.ReleaseControl();
        TdRunner.ResetCameraLookAt();
    }

    void StopSliding()
    {
        TdRunner.StopRunning();
    }
}
