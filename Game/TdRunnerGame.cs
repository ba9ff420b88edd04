/*
 * Holds the runner mode's time left, score and distance in static fields and drives the runner,
 * track, HUD and input classes through static calls. All of its statics reach the component
 * through _instance, which Awake sets, so none of them may be called before Awake has run.
 * EnterGame sets up a section, ResetGame refills the clock from startTime and zeroes the counters,
 * and each Add method changes one value and pushes it to the HUD. GetBoost picks which power-up a
 * track slot gets from a weighted table for the current round.
 */
using UnityEngine;

/// <summary>
/// Per-round weights that GetBoost lays end to end, in field order, on a 0–100 roll; whatever the
/// five fall short of 100 is the chance of no boost.
/// </summary>
[System.Serializable]
public class TdBonusWeight
{
    public float SpeedBoost;
    public float TimeBoost;
    public float Coin;
    public float BonusPoints;
    public float HealthBonus;
}

public class TdRunnerGame : MonoBehaviour
{
    public Camera runnerCamera = null;

    public static Camera Camera
    {
        get { return _instance.runnerCamera; }
    }

    public int startTime = 60;
    /// <summary>
    /// Countdown that GetBoost lowers on every call; a speed boost is only handed out when it is at
    /// or below zero, and it is then reset to spawnSpeedBoost, so with 10 two speed boosts are at
    /// least ten calls apart.
    /// </summary>
    public int currentSpawnSpeedBoost;
    public int spawnSpeedBoost = 10;

    public SmoothFollow cameraFollow;
    public SmoothLookAt lookFollow;

    /// <summary>
    /// Indexed by round minus one, clamped to 0..15, so rounds past 16 all reuse entry 15.
    /// </summary>
    public TdBonusWeight[] bonusRatio;

    private static TdRunnerGame _instance = null;
    private bool _initStart = true;
    /// <summary>
    /// Static, so the values outlive a section; only ResetGame sets them back.
    /// </summary>
    private static int _time = 0;
    private static int _score = 0;
    private static int _distance = 0;

    public static bool EndOfSection = false;

    public static int Score
    {
        get { return _score; }
    }

    public static string GetBoost(int round)
    {
        // Round 1 reads entry 0, round 0 or below also reads entry 0, and round 20 reads entry 15.
        TdBonusWeight tempBoostRatio = _instance.bonusRatio[Mathf.Clamp(round - 1,0,15)];
        float ChooseBoost = Random.value * 100f;
        float TempWeight = 0;
        _instance.currentSpawnSpeedBoost--;

        // With SpeedBoost 10, TimeBoost 20 and Coin 30, a roll of 25 misses the speed band (0–10)
        // and lands in the time band (10–30).
        TempWeight += tempBoostRatio.SpeedBoost; 
        if (ChooseBoost <= TempWeight)
        {
            bool allTutorialComplete = true;
            // The speed boost is only offered once all five tutorial keys exist in PlayerPrefs.
            if (!PlayerPrefs.HasKey("TdTutorialDuck") || !PlayerPrefs.HasKey("TdTutorialJump") || !PlayerPrefs.HasKey("TdTutorialDodgeRight") || !PlayerPrefs.HasKey("TdTutorialDodgeLeft") || !PlayerPrefs.HasKey("TdTutorialDodgeBlocker")) {
                allTutorialComplete = false;
            }
            if (_instance.currentSpawnSpeedBoost <= 0 && allTutorialComplete)
            //spawn speed boost need in %
            {
                _instance.currentSpawnSpeedBoost = _instance.spawnSpeedBoost;
                return "Td Boost Speed";
            }
            else {
                // Random.Range with int bounds excludes the upper one, so this yields 1 or 2: half
                // the time no boost, otherwise a new roll in 25–100 that can land only in the
                // later bands, since TempWeight already includes SpeedBoost.
                switch(Random.Range(1,3)){
                    case 1:
                    return string.Empty;
                    case 2:
                    ChooseBoost = Random.value * 75f + 25;
                    break;
                }
            }
        }
        
        TempWeight += tempBoostRatio.TimeBoost;
        if (ChooseBoost <= TempWeight)
        {
            return "Td Boost Time";
        }
        
        TempWeight +=  tempBoostRatio.Coin;
        if (ChooseBoost <= TempWeight)
        {
            return "Td Boost Coin";
        }

        TempWeight += tempBoostRatio.BonusPoints;
        if (ChooseBoost <= TempWeight)
        {
            return "Td Boost Points";
        }
        
        TempWeight += tempBoostRatio.HealthBonus;
        if (ChooseBoost <= TempWeight)
        {
            return "Td Boost Health";
        }
        // A roll above the sum of all five weights gives no boost.
        return string.Empty;
    }

    public static int TimeLeft
    {
        get { return _time; }
    }

    public static int Distance
    {
        get { return _distance; }
    }

    public static void SetCameraLookAt(Transform target)
    {
        _instance.lookFollow.target = target;
    }

    public static void EnableSmoothFollow(bool enable)
    {
        _instance.cameraFollow.enabled = enable;
    }

    public static void EnableSmoothLookFollow(bool enable)
    {
        // Acts on the lookAt flag of cameraFollow; SetCameraLookAt sets the target on lookFollow.
        _instance.cameraFollow.lookAt = enable;
    }

    /// <summary>
    /// Shooter input is turned off and the HUD switched before ResetSection, so the HUD shows the
    /// carried-over score and health; the camera, runner input, ball and running then follow, and
    /// the tutorial flag is written 0.8 s later.
    /// </summary>
    public static void EnterGame()
    {
        Debug.Log("TdRunnerGame: EnterGame");
        TdShooterInput.Disable();
        TdHUD.SetGameMode();
        TdRunnerGame.EndOfSection = false;
        ResetSection();
		_instance.runnerCamera.gameObject.SetActive(true);

        TdRunnerInput.Enabled = true;

        TdRunner.ForceBallBack();
        StartRunning();

        TdHUD.BringInBottomHUD(0.5f);

        // Invoke finds the method by its name string, so renaming TutorialStartCallback stops this
        // call without a compile error.
        _instance.Invoke("TutorialStartCallback", 0.8f);
        TdRunner.ResetSpeedFirstRun();
    }
    
    void TutorialStartCallback()
    {
        if (!PlayerPrefs.HasKey("TdTutorialStart"))
        {
            PlayerPrefs.SetInt("TdTutorialStart", 1);
        }
    }

    public static void LeaveGame()
    {
        TdRunner.ReachedGoal();
        TdRunnerInput.Enabled = false;
    }

    public static void Pause()
    {
        TdRunner.StopRunning();
    }

    public static void Resume()
    {
        TdRunner.ResumeRunningAgain();
    }

    /// <summary>
    /// Rewinds the track index and the runner but keeps the score, unlike ResetGame.
    /// </summary>
    public static void ResetSection()
    {
        TdTrack.ResetGame();
        TdRunner.ResetSection();
        TdHUD.SetScore(_score, false);
        TdHUD.SetHealth(TdRunner.Health, false);
    }

    /// <summary>
    /// Clears the runner, score, distance and clock, but leaves the track as it is.
    /// </summary>
    public static void ResetGame()
    {
        TdRunner.ResetGame();
        PlayMakerFSM.BroadcastEvent("RESET");
        TdShooterInput.Disable();
        _time = _instance.startTime;
        _score = 0;
        _distance = 0;

        TdHUD.SetTime(_time, false);
        TdHUD.SetScore(_score, false);
    }
    
    public static void StartRunning()
    {
        TdRunner.StartRunning(true); 
    }

    /// <summary>
    /// Same as AddTime, but always with the HUD punch.
    /// </summary>
    public static void AddBasketTime(int seconds)
    {
        _time += seconds;
        TdHUD.SetTime(_time, true);
    }

    public static void AddTime(int seconds, bool punch = false)
    {
        _time += seconds;
        TdHUD.SetTime(_time, punch);
    }

    public static void AddScore(int score, bool punch = false)
    {
        _score += score;
        TdHUD.SetScore(_score, punch);
    }

    public static void AddDistance(int distance)
    {
        _distance += distance;
        TdHUD.SetDistance(_distance);
    }

    /// <summary>
    /// Reports the grant to Swrve, updates the total in ServiceManager, then shows the total read
    /// back from it.
    /// </summary>
    public static void AddCoin(int amount)
    {
        SwrveComponent.Instance.CurrencyGiven("zoin", 2);

        ServiceManager.UpdateCoins(2);
        TdHUD.SetCoin(ServiceManager.GetCoins(),true);
    }

    /// <summary>
    /// TdTrack.NextSegment calls this once the runner moves past the last segment.
    /// </summary>
    public static void Victory()
    {
        RunToShootout();
        TdCompleteGame.NextStage();
    }

    public static void RunToShootout() {
        TdRunner.ReachedGoal();
    }

    public static void EndRunningGame() {
        TdCompleteGame.NextStage();
    }

    /// <summary>
    /// Stops the runner and opens the replay dialog with the final score and distance.
    /// </summary>
    public static void Defeat()
    {
        TdRunner.ReachedGoal();
        TdHUD.ReplayDialog(_score, _distance);
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Does nothing while the game is inactive or the clock is already at zero, so the clock never
    /// goes below zero; going from 1 to 0 calls ApplyDash once, and later calls return early.
    /// </summary>
    public static void Countdown()
    {
        if (!TdCompleteGame.GameActive || _time <= 0)
            return;

        Debug.Log(_time);
        _time--;
        TdHUD.SetTime(_time, false);

        if (_time <= 0)
        {
            TdRunner.ApplyDash();
        }
    }

    /// <summary>
    /// Brings in the HUD when the scene starts.
    /// </summary>
    void Start()
    {
        TdHUD.BringIn("HUD");
        TdHUD.Enter();
    }
}
