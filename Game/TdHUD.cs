/*
 * Runs the heads-up display and the dialogs of a run-and-shoot basketball mode. Awake stores the
 * one scene instance in a static field, so every static method here relies on Awake having run
 * first. Enter resets a round: it loads stock counts and bests from PlayerPrefs, places the
 * distance markers and slides the HUD in. During play, other code pushes score, time, health,
 * distance and coins through the static setters. Between stages the power band dialog replays the
 * change from a snapshot of earlier stats, using Invoke-driven tickers that share one set of
 * animation fields, while its buttons buy and spend power-ups and handle pause, sound and
 * navigation.
 */
using System.Collections.Generic;
using UnityEngine;

public class TdHUD : MonoBehaviour
{

    /// <summary>
    /// Chooses which power-up the in-game use button spends and which row the power band shop marks
    /// as chosen. Button_UsePowerUp acts only on Speed and Accuracy, and buy-all sets the mode to
    /// None.
    /// </summary>
    public enum PowerBandMode
    {
        None = 0,
        Health,
        Speed,
        Accuracy,
        Timing
    } 

    // Game Objects
    public GameObject PowerBandTryAgain;
    public GameObject PowerBandResume;
    /// <summary>
    /// Index 0 is shown for run mode and index 1 for the other mode when GUI_BringPurchase opens
    /// the purchase dialog.
    /// </summary>
    public GameObject[] PowerUpIcons;
    public Camera UICamera;
    public SpriteText VictoryZollarsText;
    public SpriteText VictoryExpText;
    public SpriteText VictoryScoreText;
    public SpriteText BonusMessageText;  
    public SpriteText CoinAmountText;
    public SpriteText AllTimeScore;
    public SpriteText FailZollarsText;
    public SpriteText FailExpText;
    public SpriteText FailScoreText;
    public SpriteText DistanceBestText;  
    public SpriteText DistanceText;     
    public SpriteText CurrentPowerUpCount;

    public GameObject DistanceBestObject;
    public GameObject DistanceBestBarObject;
    public GameObject DistanceObject;
    public GameObject MusicObject;
    /// <summary>
    /// Two turn buttons. SetGameMode hides both in run mode, and the tutorial methods save and
    /// restore their local positions.
    /// </summary>
    public GameObject[] ArrowBtns;
    

    /// <summary>
    /// Four highlights. The ticker methods light index 0 for health, 1 for distance, 2 for baskets
    /// and 3 for time, and HideHighlights turns all four off.
    /// </summary>
    public GameObject[] PowerBandHighlights;
    /// <summary>
    /// Ten segments lit by SetHealth, one per ten health points.
    /// </summary>
    public GameObject[] HealthBar;
    /// <summary>
    /// SetGameMode uses index 0 as the run-mode icon texture and index 1 for the other mode.
    /// </summary>
    public Texture2D[] PowerUpTextures;
    public GameObject PowerUpIcon;

    public GameObject BtnSoundMute;
    public GameObject BtnSound;
    public GameObject BtnResumeGame;
    public GameObject PausePanel;
    public GameObject Loader;
    public GameObject HUDTop;
    public GameObject HUDBottom;

    /// <summary>
    /// Shop selection panels: index 0 buy-all, 1 health, 2 speed, 3 accuracy and 4 time. Each
    /// selection button hides all of them and then shows its own.
    /// </summary>
    public GameObject[] PowerBandItems;
    /// <summary>
    /// Ten segments driven by SetPowerBarHealth, which the health ticker also calls on each step.
    /// </summary>
    public GameObject[] PowerBandHealthBar;
    public SpriteText PowerBandHealth;
    public SpriteText PowerBandBaskets;
    public SpriteText PowerBandTime;
    public SpriteText PowerBandAllTimeScore;
    public SpriteText PowerBandScore;
    public SpriteText PowerBandCoins;
    public UIListItem PowerBandBuy;
    public SpriteText PowerBandDistance;
    public SpriteText PowerBandBestDistance;
    public SpriteText PowerBandPrice;
    public SpriteText PowerBandSpeedCount;
    public SpriteText PowerBandAccuracyCount;
    public SpriteText PowerBandHealthCount;
    public SpriteText PowerBandTimeCount;
    public SpriteText PowerBandLevel;
    public GameObject PBDistanceBestObject;
    public GameObject PBDistanceObject;

	/// <summary>
	/// Enter shows one entry chosen at random, so the array must hold at least one message.
	/// </summary>
	public string[] HUDFailsMessages;
	public SpriteText LevelFailText;

    public AudioSource SpeedBoostSoundClip;
    public AudioSource AudioPlayer;
    /// <summary>
    /// The ticker methods read indices 2, 3, 5, 6 and 7, so this needs at least eight clips.
    /// </summary>
    public AudioClip[] TickerSoundClips;
    public GameObject HoopDisplay;
    public SpriteText HoopLevelDisplay;
    
    // Statics
    public static bool DunkingBall;
    /// <summary>
    /// GreenTimer holds the seconds of green tint left on the timer. SetTime starts it at 0.5 after
    /// a punched time update in shoot mode or while DunkingBall is set, and clears DunkingBall.
    /// Update counts it down and then restores white.
    /// </summary>
    public static float GreenTimer = 0;

    
    // Dialogs
    public GameObject ContStandard;
    public GameObject ContHealth;    

    // UI components
    public UIStateToggleBtn BtnPowerBandHealth;
    public UIStateToggleBtn BtnPowerBandSpeed;
    public UIStateToggleBtn BtnPowerBandAccuracy;
    public UIStateToggleBtn BtnPowerBandTime;
    public GameObject PowerBandTimeObj;
    public GameObject PowerBandHealthObj;
    public GameObject PowerBandStatObj;
    public GameObject PowerBandSpeedObj;
    public GameObject PowerBandAccObj;
    public GameObject PowerBandCoinObj;
    public UIStateToggleBtn BtnPowerBandBuy;
    public SpriteText Score;
    public SpriteText Timer;
    public SpriteText Boosts;
    public SpriteText Health;
    public SpriteText DebugSpeed;
    public SpriteText DebugPower;
    public SpriteText DebugSkill;
    public SpriteText DebugEndurance;

    
    
    // Tutorial
    public UIPanelManager Dialogs;
    public UIPanelManager Tutorial;
    public GameObject TutorialFader;
    /// <summary>
    /// Kept static so the saved arrow positions last between calls. Enter and BringInTurnTutorial2
    /// capture them, and DismissTutorial and BringInTurnTutorialOff put them back.
    /// </summary>
    private static Vector3 PrevLeftArrowPos;
    private static Vector3 PrevRightArrowPos;
    /// <summary>
    /// While this is non-null, Update keeps TapIcon over the target's screen position.
    /// DismissTutorial sets it back to null.
    /// </summary>
    public Transform TapTarget;
    public GameObject TapIcon;
    /// <summary>
    /// Works the same way as TapTarget, but moves DunkIcon.
    /// </summary>
    public Transform DunkTarget;
    public GameObject DunkIcon;


    // Turn tutorial
    public GameObject[] TurnParticle;
    


    // Instance
    private static TdHUD _instance;

    // Members
    private UIPanelManager _panels;
    /// <summary>
    /// Distance that fills the progress bars, so distance divided by this gives the bar fraction.
    /// Enter loads it from PlayerPrefs and UpdateMaxDistance grows it.
    /// </summary>
    private int _maxDistance = 1000000;
    private int _currentLevel = 1;
    /// <summary>
    /// Tells EndCurrentGame which sub-game to leave. Enter sets it to Complete.
    /// </summary>
    private Game _game = Game.None;
    private SpriteText _score;
    private SpriteText _timer;
    private SpriteText _boosts;  
    private SpriteText _health;
    private SpriteText _coin;
    private SpriteText _victoryScore;
    /// <summary>
    /// Loaded in Enter from keys prefixed with the avatar ID. SetScore never raises this field, so
    /// every save check compares against the value loaded at the start of the round.
    /// </summary>
    private int _allTimeBestScore;
    private int _allTimeBestDistance;
    private bool _endOfShooting;
    /// <summary>
    /// 1 while paused or while a dialog that freezes time is open, 0 otherwise. Button_Pause and
    /// the dialog openers set 1; Button_UnPause sets 0.
    /// </summary>
    private int _pauseState;
    /// <summary>
    /// Power-up stock the player owns. It is saved under speedTD and accuracyTD and shown as 99+
    /// when above 99.
    /// </summary>
    private int _speedCount;
    private int _accuracyCount;
    private PowerBandMode _currentPowerBandMode;
    /// <summary>
    /// Count of purchases made since the scene loaded, reported with the level-fail event.
    /// </summary>
    private int _accuracyPurchased;
    private int _speedPurchased;

    /// <summary>
    /// CheckLevel sets this when it opens the first-level reward message. DisplayEndLevelScreen
    /// reads it, and opening the power band clears it.
    /// </summary>
    private bool _DisplayEndLevelScreen;

    /// <summary>
    /// Quantities picked in the power band shop, each cycling between 0 and 5, and _powerBandCost,
    /// the price they add up to.
    /// </summary>
    private int _powerBandCost;
    private bool _powerBandBuyAll;
    private int _powerBandHealthCount;
    private int _powerBandSpeedCount;
    private int _powerBandTimeCount;
    private int _powerBandAccCount;
    private int _powerBandBuyAllCount;

    /// <summary>
    /// Direction, +1 or -1, that each shop counter steps on its next tap. It turns down at 5 and
    /// back up at 0.
    /// </summary>
    private int _powerBandHealthDir = 1;
    private int _powerBandSpeedDir = 1;
    private int _powerBandTimeDir = 1;
    private int _powerBandAccDir = 1;
    private int _powerBandBuyAllDir = 1;

    // Animation stuff
    private int _targetBaskets;
    /// <summary>
    /// Targets and current counts for the basket ticker. UpdateTargetBaskets moves the current pair
    /// toward the targets one step at a time.
    /// </summary>
    private int _targetTries;
    private int _targetCurBaskets;
    private int _targetCurTries;
    private SpriteText _basketText;
    private int _targetScore;
    /// <summary>
    /// State shared by the score, time and health tickers. Only one ticker runs at a time, and
    /// starting a new one first finishes the one in progress.
    /// </summary>
    private float _curTargetScore;
    private AudioClip _currentClip;
	private float _targetInc;
    private int _targetPos;
    private SpriteText _targetText;
    private float _targetTime = 1.0f;
    /// <summary>
    /// Picks the active power-up from the sub-game mode: run mode uses speed with the turn arrows
    /// hidden, and any other mode uses accuracy with the arrows shown. It then writes that
    /// power-up's stock into CurrentPowerUpCount.
    /// </summary>
    public static void SetGameMode()
    {
        int count = 0; 


        if (TdCompleteGame.GetGameMode() == TdGameMode.RUN)
        {
            _instance._currentPowerBandMode = PowerBandMode.Speed;
            _instance.PowerUpIcon.renderer.material.mainTexture = _instance.PowerUpTextures[0];
            _instance.ArrowBtns[0].SetActive(false);
            _instance.ArrowBtns[1].SetActive(false);
        }
        else
        {
            _instance._currentPowerBandMode = PowerBandMode.Accuracy;
            _instance.PowerUpIcon.renderer.material.mainTexture = _instance.PowerUpTextures[1];
            _instance.ArrowBtns[0].SetActive(true);
            _instance.ArrowBtns[1].SetActive(true);
        }

        if (_instance._currentPowerBandMode == PowerBandMode.Accuracy)
        {
            count = _instance._accuracyCount;
        }
        else if (_instance._currentPowerBandMode == PowerBandMode.Speed)
        {
            count = _instance._speedCount;
        }

        // A stored -1 leaves the counter blank, and anything above 99 shows as 99+, so 150
        // displays as "99+".
        if (count == -1)
        {
            _instance.CurrentPowerUpCount.Text = string.Empty;
        }
        else if (count > 99)
        {
            _instance.CurrentPowerUpCount.Text = "99+";
        }
        else
        {
            _instance.CurrentPowerUpCount.Text = count.ToString();
        }
        
    }

    /// <summary>
    /// Shows the shoot tip, then switches to the line-up tip after 2.5 s, and that tip closes 3 s
    /// later. Invoke calls these methods by name, so renaming them breaks the chain.
    /// </summary>
    public static void BringInShootTutorial()
    {

        _instance.Tutorial.BringIn("Panel Tutorial Shoot");
        _instance.Invoke("BringInLineUpTutorialSet", 2.5f);
    }

    /// <summary>
    /// Second link in the chain started by BringInShootTutorial.
    /// </summary>
    public void BringInLineUpTutorialSet()
    {
        _instance.Tutorial.BringIn("Panel Tutorial LineUp");
        _instance.Invoke("DismissTutorialCallback", 3.0f);
    }


    /// <summary>
    /// Shows the turn tip and moves both arrows to their saved x and y with z set to 0. After 2.5
    /// s, BringInTurnTutorialOff restores the saved positions and closes the tip.
    /// </summary>
    public static void BringInTurnTutorial()
    {

        _instance.Tutorial.BringIn("Panel Tutorial Turn");

        _instance.ArrowBtns[0].transform.localPosition = new Vector3(PrevLeftArrowPos.x, PrevLeftArrowPos.y, 0.0f);
        _instance.ArrowBtns[1].transform.localPosition = new Vector3(PrevRightArrowPos.x, PrevRightArrowPos.y, 0.0f);
        
        _instance.Invoke("BringInTurnTutorialOff", 2.5f);
    }

    /// <summary>
    /// Keeps the bar scale at 6000 or more and doubles it once the best reaches it. With a max of
    /// 6000 and a best of 6500, the max becomes 12000; a best of 5000 puts the max back to 6000.
    /// Each call doubles at most once, and every change is saved through SetMaxDistance.
    /// </summary>
    private static void UpdateMaxDistance()
    {
        if (_instance._allTimeBestDistance <= 6000)
        {
            _instance.SetMaxDistance(6000);
        }
        else if (_instance._allTimeBestDistance >= _instance._maxDistance)
        {
            _instance.SetMaxDistance(_instance._maxDistance * 2);
        }
    }


    /// <summary>
    /// Restores the arrow positions saved before the turn tip, then closes the tutorial.
    /// </summary>
    public void BringInTurnTutorialOff()
    {
        _instance.ArrowBtns[0].gameObject.transform.localPosition = PrevLeftArrowPos;
        
        _instance.ArrowBtns[1].gameObject.transform.localPosition = PrevRightArrowPos;

        _instance.DismissTutorialCallback();
    }


    /// <summary>
    /// Saves the arrow positions before changing them, so later restores return the arrows to where
    /// they were at this point. It then sets z to 0, closes the tip after 2 s and starts the shoot
    /// tip at 2.5 s.
    /// </summary>
    public void BringInTurnTutorial2()
    {
        _instance.Tutorial.BringIn("Panel Tutorial Turn");



        PrevLeftArrowPos = _instance.ArrowBtns[0].gameObject.transform.localPosition;
        PrevRightArrowPos = _instance.ArrowBtns[1].gameObject.transform.localPosition;

        _instance.ArrowBtns[0].transform.localPosition = new Vector3(PrevLeftArrowPos.x, PrevLeftArrowPos.y, 0.0f);
        _instance.ArrowBtns[1].transform.localPosition = new Vector3(PrevRightArrowPos.x, PrevRightArrowPos.y, 0.0f);

        _instance.Invoke("DismissTutorialCallback", 2.0f);
        _instance.Invoke("BringInShootTutorial2", 2.5f);

    }

    /// <summary>
    /// Closes whatever tip is showing, which also cancels pending auto-dismiss timers, and then
    /// shows the shoot tip for 1.5 s.
    /// </summary>
    public void BringInShootTutorial2()
    {


        DismissTutorial();
        _instance.Tutorial.BringIn("Panel Tutorial Shoot");
        


        _instance.Invoke("DismissTutorialCallback", 1.5f);
    }
    /// <summary>
    /// This tip has no timer: it stays up with the fader on until DismissTutorial runs.
    /// </summary>
    public static void BringInTutorial(string tutorial)
    {

        DismissTutorial();
        _instance.Tutorial.BringIn(tutorial);

        _instance.TutorialFader.SetActive(true);
    }

    /// <summary>
    /// The target is set before the panel appears, so Update tracks it from the next frame. The tip
    /// closes itself after 2 s.
    /// </summary>
    public static void BringInTapTutorial(string tutorial, Transform target)
    {

        DismissTutorial();
        _instance.TapTarget = target;
        _instance.Tutorial.BringIn(tutorial);

        _instance.Invoke("DismissTutorialCallback", 2.0f);
    }

    /// <summary>
    /// Same flow as BringInTapTutorial, but tracks the dunk icon.
    /// </summary>
    public static void BringInDunkTutorial(string tutorial, Transform target)
    {

        DismissTutorial();
        _instance.DunkTarget = target;
        _instance.Tutorial.BringIn(tutorial);
        _instance.Invoke("DismissTutorialCallback", 2.0f);
    }

    /// <summary>
    /// Cancels any pending auto-dismiss first, so an older timer cannot close a tip brought in
    /// later. It then clears both tracked targets, returns the arrows to their saved positions and
    /// hides the panel and fader. Other pending Invoke calls, such as the next tip in a chain,
    /// still fire.
    /// </summary>
    public static void DismissTutorial()
    {
        _instance.CancelInvoke("DismissTutorialCallback");

        _instance.TapTarget = null;
        _instance.DunkTarget = null;
        _instance.ArrowBtns[0].gameObject.transform.localPosition = PrevLeftArrowPos;
        _instance.ArrowBtns[1].gameObject.transform.localPosition = PrevRightArrowPos;

        _instance.Tutorial.Dismiss();
        _instance.TutorialFader.SetActive(false);

        
    }

    /// <summary>
    /// Called by name through Invoke, so the strings passed to Invoke must match these method
    /// names.
    /// </summary>
    void BringInShootTutorialCallback()
    {
        BringInShootTutorial();
    }




    void DismissTutorialCallback()
    {
        DismissTutorial();
    }

    /// <summary>
    /// Starts a fresh round: it resets sub-game state and the HUD, then loads stock counts, bests
    /// and the bar scale from PlayerPrefs and positions the bar markers. It reads the private text
    /// references that Awake fills, so it must run after Awake.
    /// </summary>
    public static void Enter()
    {
        // A punch tween cut short would leave a text scaled, so scales are reset before the new
        // round.
        ResetTextScale();

        
        TdTrack.ClearAllTracks();
        
        TdShooterGame.ResetNewGame();
        _instance.ResetPrevStatsNewGame();
        // The timer stays hidden and blank until the first SetTime call shows it through SetField.
        _instance._timer.gameObject.SetActive(false);
        _instance._timer.Text = string.Empty;
        _instance._game = Game.Complete;
        TdCompleteGame.EnterGame();
        _instance.PowerBandBaskets.Text = "0 / 0";
        
                
        // The first round uses base stats; later rounds use speed stats.
        if (TdCompleteGame.TotalRound == 0)
        {
            TdRunner.SetBaseStats();
        }
        else
        {
            TdRunner.SetSpeedStats();
        }
        
        SetGameMode();

        _instance.GUI_UpdateSound();

        //Reset Health
        TdRunner.ResetHealth();
        // ResetPrevStatsNewGame read health before ResetHealth ran, so the baseline is taken again
        // here to match the reset value.
        _instance._prevHealth = TdRunner.Health;

        // The top HUD slides in over 2.5 s after a 1.5 s delay.
        BringInHUD(2.5f, 1.5f);

        // Random.Range with int bounds excludes the upper bound, so with Length every message can be
        // picked.
        _instance.LevelFailText.Text = _instance.HUDFailsMessages[Random.Range(0, _instance.HUDFailsMessages.Length)];


        // Coins are shown and also stored as the _HUDZoins baseline.
        SetCoin(ServiceManager.GetCoins());
        _instance._HUDZoins = ServiceManager.GetCoins();


        // Stock counts use keys without the avatar ID, while the bests below are prefixed with it,
        // so bests are kept per avatar and stock is not.
        _instance._speedCount = PlayerPrefs.GetInt("speedTD", 0);
        _instance._accuracyCount = PlayerPrefs.GetInt("accuracyTD", 0);

        if (_instance._speedCount > 99)
        {
            _instance.PowerBandSpeedCount.Text = "99+";
        }
        else
        {
            _instance.PowerBandSpeedCount.Text = _instance._speedCount.ToString();
        }


        if (_instance._accuracyCount > 99)
        {
            _instance.PowerBandAccuracyCount.Text = "99+";
        }
        else
        {
            _instance.PowerBandAccuracyCount.Text = _instance._accuracyCount.ToString();
        }



        _instance._allTimeBestScore = PlayerPrefs.GetInt(ServiceManager.GetCurrentAvatar().ID + "alltimescoreTD",0);
        
        _instance.AllTimeScore.Text = _instance._allTimeBestScore.ToString();
        _instance.PowerBandAllTimeScore.Text = _instance._allTimeBestScore.ToString();


        _instance._allTimeBestDistance = PlayerPrefs.GetInt(ServiceManager.GetCurrentAvatar().ID + "alltimedistanceTD", 0);
        _instance.DistanceBestText.Text = _instance._allTimeBestDistance + "m";
        // The saved scale defaults to 6000, and UpdateMaxDistance corrects it before any bar uses
        // it.
        _instance._maxDistance = PlayerPrefs.GetInt("TdMaxDistance", 6000);
        UpdateMaxDistance();

        _instance.DistanceText.Text = "0m";

        _instance.PowerBandBestDistance.Text = _instance.DistanceBestText.Text;

        // With a best of 3000 on a 6000 scale, the fraction is 0.5, and Lerp from -2.0 to 1.7 puts
        // the best marker at x = -0.15. Mathf.Lerp clamps the fraction to the 0 to 1 range.
        float scale = 0.0f;
        if (_instance._allTimeBestDistance > 0)
        {
            scale = (float)_instance._allTimeBestDistance / (float)_instance._maxDistance;
        }
        

        Vector3 pos = _instance.DistanceBestObject.transform.localPosition;
        pos.x = Mathf.Lerp(-2.0f, 1.7f, scale);
        _instance.DistanceBestObject.transform.localPosition = pos;

        pos = _instance.PBDistanceBestObject.transform.localPosition;
        pos.x = Mathf.Lerp(-2.0f, 1.7f, scale);
        _instance.PBDistanceBestObject.transform.localPosition = pos;      

        // The bar fill takes the same fraction as its x scale, so a fraction of 0.5 gives half
        // width.
        Vector3 bscale = _instance.DistanceBestBarObject.transform.localScale;
        bscale.x = scale;
        _instance.DistanceBestBarObject.transform.localScale = bscale;
        

        // The current-distance marker starts at -5.0, outside the -2.0 to 1.7 range that the bar
        // lerp covers.
        pos = _instance.DistanceObject.transform.localPosition;
        pos.x = -5.0f;
        _instance.DistanceObject.transform.localPosition = pos;

        _instance.BonusMessageText.Text = string.Empty;

        _instance.DebugPower.Text = "Power:\n" + (TdRunner.BasePower / TdRunner.MaxPower).ToString("0.0") + "%";
        _instance.DebugSpeed.Text = "Speed:\n" + (TdRunner.BaseSpeed / TdRunner.MaxSpeed).ToString("0.0") + "%";
        _instance.DebugSkill.Text = "Skill:\n" + (TdRunner.BaseSkill / TdRunner.MaxSkill).ToString("0.0") + "%";
        _instance.DebugEndurance.Text = "Endurance:\n" + (TdRunner.BaseEndurance / TdRunner.MaxEndurance).ToString("0.0") + "%";


        int tl = TdRunnerGame.TimeLeft;
        // Formats as minutes and two-digit seconds, so 75 seconds shows "1:15".
        _instance.PowerBandTime.Text = string.Format("{0}:{1:00}", tl / 60, tl % 60);
        _instance.PowerBandLevel.Text = _instance._currentLevel.ToString();



        _instance.UpdateZoins();


        // Captures the arrow positions here so the tutorial restore code has a baseline even if
        // BringInTurnTutorial2 never runs.
        PrevLeftArrowPos = _instance.ArrowBtns[0].gameObject.transform.localPosition;
        PrevRightArrowPos = _instance.ArrowBtns[1].gameObject.transform.localPosition;
    }
   
    /// <summary>
    /// Handles a failed round. It opens the game-over power band, posts the score to ServiceManager
    /// and sends a SwrveComponent fail event with level, score, current distance and purchase
    /// counts.
    /// </summary>
    public static void ReplayDialog(int score, int distance)
    {
        _instance.OnPowerBandInGameOver();
        

        ServiceManager.PostScore(3, score, TdRunnerGame.Distance, TdShooterGame.Baskets);

        Dictionary<string,string> param = new Dictionary<string, string>();
        param.Add("TrunkerDunker","Value");
        param.Add("level", TdCompleteGame.TotalRound.ToString());
        param.Add("score",score.ToString());
        param.Add("distance",TdRunnerGame.Distance.ToString());
        param.Add("accuracyPurchased",_instance._accuracyPurchased.ToString());
        param.Add("speedPurchased",_instance._speedPurchased.ToString());
 
        SwrveComponent.Instance.NamedEvent("TrunkerDunker.LevelFailEvent", param);
    }



    /// <summary>
    /// Freezes game time and opens the continue dialog with exactly one variant visible: the
    /// standard panel when true, the health panel otherwise.
    /// </summary>
    public static void Continue(bool standard)
    {
        
        Time.timeScale = 0;
        if (standard)
        {
            _instance.ContStandard.SetActive(true);
            _instance.ContHealth.SetActive(false);
        }
        else
        {
            _instance.ContStandard.SetActive(false);
            _instance.ContHealth.SetActive(true);
        }
        _instance.Dialogs.BringIn("Continue");


    }

    /// <summary>
    /// Dismisses the Dialogs manager's panel, which also closes any other dialog brought in through
    /// it.
    /// </summary>
    public static void DismissContinue()
    {
        _instance.Dialogs.Dismiss();    
    }



    /// <summary>
    /// Uses the parent panel manager found in Awake, not the Dialogs manager.
    /// </summary>
    public static void BringIn(string panel)
    {
        _instance._panels.BringIn(panel);
    }

    /// <summary>
    /// Shows the text at full opacity at once through a zero-time fade, punches its scale, and
    /// schedules FadeBonusMessage to fade it out over 1 s after 3 s. Each call schedules its own
    /// fade, so a second message shown within 3 s is faded by the first call's timer.
    /// </summary>
    public static void BonusMessage(string message)
    {
        _instance.BonusMessageText.Text = message;
        iTween.FadeTo(_instance.BonusMessageText.gameObject, 1.0f, 0.0f);
        iTween.PunchScale(_instance.BonusMessageText.gameObject, iTween.Hash 
        ("amount", new Vector3(1.25f, 1.25f, 0.0f), "time", 0.6f));

        _instance.Invoke("FadeBonusMessage", 3.0f);
    }

    /// <summary>
    /// Opens the power band and returns true only when the first-level reward message has set the
    /// flag. On false, the caller carries on by its own path.
    /// </summary>
    public static bool DisplayEndLevelScreen()
    {
        if (_instance._DisplayEndLevelScreen)
        {
            _instance.OnPowerBandIn();
            return true;
        }
        return false;

    }


    /// <summary>
    /// Adds exp to the avatar's experience, treating a negative stored total as 0, and reports the
    /// new total. It then scans ranks from last to first and takes the first one whose requirement
    /// is met, so ranks must be ordered by rising requirement. For example, with requirements 0,
    /// 100 and 500, an experience of 120 stops at index 1. On a rank change, the level-up event is
    /// sent before assignment and so carries the old rank ID. With no ranks, it returns before
    /// UpdateAvatar.
    /// </summary>
    public static void GameRankUp(int exp)
    {        
        MiveVik.Data.Entities.Output.Account.Avatar avatar = ServiceManager.GetCurrentAvatar();
        ServiceManager.Rank[] ranks = ServiceManager.GetRanks(); 
        
        int total = avatar.Experience;         
        if (total < 0) total = 0;
        avatar.Experience = total + exp;

        EventManager.SendEvent("New Experience", "Trunker Dunker Game", avatar.Experience);
        
        Debug.Log("Total new experience: " + avatar.Experience);
        
        int i = 0;        
        
        if(ranks == null) return;
        
        i = ranks.Length -1;
        for (; i >= 0; i--)
        {            
            if (avatar.Experience >= ranks[i].RequiredExperience)
            {
                
                if(avatar.RankID != ranks[i].ID)
                {
                    Debug.Log("new rank!");
                    PlayerPrefs.SetInt("PM_NEWRANK", 1);
                    
                    EventManager.SendEvent("LevelUp", "Trunker Dunker", avatar.RankID);
                }                  
                    
                avatar.RankID = (int)ranks[i].ID;
                                            
                break;
            }
        }                

        ServiceManager.UpdateAvatar();
        
    }

    /// <summary>
    /// Gives the one-time first-level reward only while no TIP_LEVELUP key exists: it adds and
    /// shows 10 coins, sets the end-level flag and opens a message. That message's buttons call
    /// Button_LoadMenuFromTip or OnPowerBandIn. A true result makes OnPowerBandIn stop early, so
    /// the message can bring it back.
    /// </summary>
    public static bool CheckLevel(int level)
    {
        if (!PlayerPrefs.HasKey("TIP_LEVELUP"))
        {
            ServiceManager.UpdateCoins(10);
            SetCoin(ServiceManager.GetCoins());
            _instance._HUDZoins = ServiceManager.GetCoins();

            _instance._DisplayEndLevelScreen = true; 

            PlayerMessaging.BringMessageWithClose("Congratulations!", "Passing the first level gives you 10 Zoins! Visit the locker to update your gear!", "TIP_LEVELUP", _instance.gameObject,
                "Button_LoadMenuFromTip", "OnPowerBandIn");

            return true;
        }

        return false;
    }


    public static void VictoryDialog(int score = -1)
    {
        _instance.Dialogs.BringIn("Victory");
        
        _instance._victoryScore.gameObject.SetActive(score >= 0);
        _instance._victoryScore.Text = "Score: " + score;
        // Coins shown are the score's hundredths, truncated: 250 gives 2, and 99 gives 0.
        _instance.VictoryZollarsText.Text = ((int)(score * 0.01f)) + string.Empty;        
        _instance.VictoryExpText.Text = (score >= 0 ? score : 0).ToString();

        // The default -1 is no score, and gives no experience.
        if (score >= 0)
        {
            GameRankUp(score);
        }
    }

    /// <summary>
    /// Stops running punch tweens on the four HUD texts and sets their scales back to 1, since a
    /// tween stopped partway would leave its text scaled.
    /// </summary>
    public static void ResetTextScale()
    {
        iTween.Stop(_instance._score.gameObject);
        iTween.Stop(_instance._timer.gameObject);
        iTween.Stop(_instance._health.gameObject);
        iTween.Stop(_instance._coin.gameObject);

        _instance._score.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        _instance._timer.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        _instance._health.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        _instance._coin.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Shows the score on the HUD and on the power band. It also writes the score into both
    /// all-time fields when this is the first run or the score beats the best loaded in Enter.
    /// </summary>
    public static void SetScore(int score, bool punch = false)
    {


        if (punch)
        {
            iTween.PunchScale(_instance._score.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.5f);
        }

        SetField(_instance._score, score, string.Empty + score);
        _instance.PowerBandScore.Text = _instance._score.PlainText;
        if (TdCompleteGame.FirstRun || score > _instance._allTimeBestScore)
        {

            if (punch)
            {
                iTween.PunchScale(_instance.AllTimeScore.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.5f);
            }

            SetField(_instance.AllTimeScore, score, string.Empty + score);
            _instance.PowerBandAllTimeScore.Text = _instance.AllTimeScore.Text;
            
           
        }




    }

    /// <summary>
    /// Shows the time as m:ss and sets its tint. At 7 s or less the text turns red and punches on
    /// every call, and music pitch rises to 1.14 while above 0. At 0, pitch keeps its previous
    /// value. Green while GreenTimer runs takes priority over red and white because it is applied
    /// last.
    /// </summary>
    public static void SetTime(int seconds, bool punch = false)
    {


        if (punch)
        {
            iTween.PunchScale(_instance._timer.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.5f);

            if (TdCompleteGame.GetGameMode() == TdGameMode.SHOOT || DunkingBall)
            {
                DunkingBall = false;
                GreenTimer = 0.5f;
            }
        }

        if (seconds <= 7)
        {
            _instance._timer.gameObject.renderer.material.SetColor("_Color", Color.red);
            iTween.PunchScale(_instance._timer.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.85f);

            if (seconds > 0)
            {
                _instance.MusicObject.audio.pitch = 1.14f;
            }
            
        }
        else
        {
            _instance.MusicObject.audio.pitch = 1.0f;
            _instance._timer.gameObject.renderer.material.SetColor("_Color", Color.white);
        }

        if (GreenTimer > 0)
        {
            _instance._timer.gameObject.renderer.material.SetColor("_Color", Color.green);
        }

        SetField(_instance._timer, seconds, string.Format("{0}:{1:00}", seconds / 60, seconds % 60));
    }

    /// <summary>
    /// Ends the green tint once, when the countdown crosses zero, and keeps the tutorial icons over
    /// their targets each frame.
    /// </summary>
    public void Update()
    {
        if (GreenTimer > 0)
        {
            GreenTimer -= Time.deltaTime;

            if (GreenTimer <= 0)
            { 
                _instance._timer.gameObject.renderer.material.SetColor("_Color", Color.white);
                GreenTimer = 0.0f;
            }


        }

        if (TapTarget != null)
        {
            // Projects the target into screen pixels, moves the origin to the screen centre and
            // divides by half the screen size, so the edges become -1 and 1. It then scales to HUD
            // local units: x from -18 to 18 and y from -10 to 10, at z 3. A target at the right
            // edge lands at x 18, and one at the centre lands at 0.
            Vector3 newTapPos = UICamera.WorldToScreenPoint(TapTarget.position);
            newTapPos.x -= Screen.width / 2;
            newTapPos.y -= Screen.height / 2;
            newTapPos.z = 0;

            newTapPos.x = newTapPos.x / (Screen.width * 0.5f);
            newTapPos.y = newTapPos.y / (Screen.height * 0.5f);
            Vector3 finalPos = new Vector3(newTapPos.x * 18.0f, newTapPos.y * 10.0f, 3.0f);

            TapIcon.transform.localPosition = finalPos;
        }

        if (DunkTarget != null)
        {
            Vector3 newTapPos = UICamera.WorldToScreenPoint(DunkTarget.position);
            newTapPos.x -= Screen.width / 2;
            newTapPos.y -= Screen.height / 2 ;
            newTapPos.z = 0;

            Debug.Log("rel:" + newTapPos);


            newTapPos.x = newTapPos.x / (Screen.width * 0.5f);
            newTapPos.y = newTapPos.y / (Screen.height * 0.5f);
            Debug.Log(newTapPos);
            Vector3 finalPos = new Vector3( newTapPos.x * 18.0f, newTapPos.y * 10.0f, 3.0f);


            DunkIcon.transform.localPosition = finalPos;

        }
    }

    public static void SetBoosts(int seconds)
    {
    }

    /// <summary>
    /// Shows the distance and tweens the current marker to its fraction of _maxDistance. For
    /// example, 1500 on a 6000 scale gives 0.25, so x = -1.075. The tweens ignore time scale, so
    /// the markers still move while time is frozen. UpdateMaxDistance runs last, so these markers
    /// use the old scale, and a new scale appears on later calls.
    /// </summary>
    public static void SetDistance( int dist )
    {

        _instance.DistanceText.Text = dist + "m";

        float scale = 0.0f;
        if (dist > 0)
        {
            scale = (float)dist / (float)_instance._maxDistance;
        }

        Debug.Log("distance " + scale);

        iTween.MoveTo(_instance.DistanceObject, iTween.Hash( "x", Mathf.Lerp(-2.0f, 1.7f, scale), "islocal", true,
            "time", 0.2f, "delay", 0, "easetype", iTween.EaseType.linear, "ignoretimescale", true ));

        // Update best score
        if (dist >= _instance._allTimeBestDistance)
        {
            // A distance equal to the best also counts as the best, so the best marker follows the
            // current one.
            _instance._allTimeBestDistance = dist;
            _instance.DistanceBestText.Text = _instance._allTimeBestDistance + "m";


            
            


            if (_instance._allTimeBestDistance > 0)
            {
                scale = (float)_instance._allTimeBestDistance / (float)_instance._maxDistance;
            }

            iTween.MoveTo(_instance.DistanceBestObject, iTween.Hash("x", Mathf.Lerp(-2.0f, 1.7f, scale), "islocal", true,
                "time", 0.2f, "delay", 0, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        }

        UpdateMaxDistance();
        
        
    }

    /// <summary>
    /// Clamps negative health to 0 and writes the text. Health from 1 to 9 lights one segment, so
    /// any remaining health stays visible; otherwise it lights health/10 segments, so 55 lights 5.
    /// The loop covers exactly ten segments, so any value of 100 or more lights all of them.
    /// </summary>
    public static void SetHealth(int health, bool punch = false)
    {
        if (health < 0)
        {
            health = 0;
        }

        _instance._health.Text = health.ToString();

        int healthBar = 0;
        if (health < 10 && health > 0)
        {
            healthBar = 1;
        }
        else if (healthBar > 10)
        {
            healthBar = 10;
        }
        else
        {
            healthBar = health / 10;
        }

        for (int i = 0; i < 10; i++)
        {
            if (i < healthBar)
            {
                _instance.HealthBar[i].renderer.enabled = true;
            }
            else
            {
                _instance.HealthBar[i].renderer.enabled = false;
            }
        }

        if (punch)
        {
            iTween.PunchScale(_instance._health.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.5f);
        }
    }

    /// <summary>
    /// Uses the same segment rule as SetHealth on the power band bar but leaves the text alone, so
    /// the health ticker can call it on each step.
    /// </summary>
    public static void SetPowerBarHealth(int health, bool punch = false)
    {
        if (health < 0)
        {
            health = 0;
        }

        int healthBar = 0;
        if (health < 10 && health > 0)
        {
            healthBar = 1;
        }
        else if (healthBar > 10)
        {
            healthBar = 10;
        }
        else
        {
            healthBar = health / 10;
        }

        for (int i = 0; i < 10; i++)
        {
            if (i < healthBar)
            {
                _instance.PowerBandHealthBar[i].renderer.enabled = true;
            }
            else
            {
                _instance.PowerBandHealthBar[i].renderer.enabled = false;
            }
        }
    }




    /// <summary>
    /// The top HUD sits at y -15.50623 when in and at -6.0 when out. The tweens ignore time scale
    /// so they run while pauses and dialogs have time frozen.
    /// </summary>
    public static void BringInHUD(float time = 1.0f, float delay = 0.0f)
    {
        iTween.MoveTo(_instance.HUDTop, iTween.Hash("y", -15.50623f, "islocal", true, "time", time, "delay", delay, 
            "easetype", iTween.EaseType.easeOutSine, "ignoretimescale", true));
    }

    public static void BringOutHUD(float time, float delay = 0.0f)
    {
        iTween.MoveTo(_instance.HUDTop, iTween.Hash("y", -6.0f, "islocal", true, "time", time, "delay", delay,
            "easetype", iTween.EaseType.linear, "ignoretimescale", true));
    }

    /// <summary>
    /// The bottom HUD sits at y -15.50623 when in and at -21.0 when out, and its tweens also ignore
    /// time scale.
    /// </summary>
    public static void BringInBottomHUD(float time, float delay = 0.0f)
    {
        iTween.MoveTo(_instance.HUDBottom, iTween.Hash("y", -15.50623f, "islocal", true, "time", time, "delay", delay, 
            "easetype", iTween.EaseType.easeOutSine, "ignoretimescale", true));
    }

    public static void BringOutBottomHUD(float time, float delay = 0.0f)
    {
        iTween.MoveTo(_instance.HUDBottom, iTween.Hash("y", -21.0f, "islocal", true, "time", time, "delay", delay,
            "easetype", iTween.EaseType.linear, "ignoretimescale", true));
    }

    /// <summary>
    /// Goes through EndShootingGame, which is the between-stage path with tickers.
    /// BringInPowerBandNormal opens the dialog directly in the middle of a game.
    /// </summary>
    public static void BringInPowerBand()
    {
         _instance.EndShootingGame();
     
    }

    public static void BringInPowerBandNormal()
    {
        _instance.GUI_BringPowerBand();
    }

    /// <summary>
    /// Game-over version of the power band. It stops and resets the panel tweens, shows only the
    /// stat, health and coin panels, saves the bests, opens the dialog at normal time and fills it
    /// with the previous snapshot. It then overwrites score, distance and baskets with final values
    /// and empties the health bar.
    /// </summary>
    void OnPowerBandInGameOver()
    {
        BringOutBottomHUD(0.5f, 0.0f);
        BringOutHUD(0.5f, 0.0f);

        PowerBandTryAgain.SetActive(true);
        PowerBandResume.SetActive(false);



        iTween.Stop(_instance.PowerBandTimeObj);
        iTween.Stop(_instance.PowerBandHealthObj);
        iTween.Stop(_instance.PowerBandStatObj);
        iTween.Stop(_instance.PowerBandCoinObj);
        iTween.Stop(_instance.PowerBandSpeedObj);
        iTween.Stop(_instance.PowerBandAccObj);

        _instance.PowerBandStatObj.SetActive(true);
        _instance.PowerBandHealthObj.SetActive(true);
        _instance.PowerBandTimeObj.SetActive(false);
        _instance.PowerBandCoinObj.SetActive(true);
        _instance.PowerBandSpeedObj.SetActive(false);
        _instance.PowerBandAccObj.SetActive(false);

        _instance.PowerBandStatObj.transform.localPosition = Vector3.zero;
        _instance.PowerBandHealthObj.transform.localPosition = Vector3.zero;
        _instance.PowerBandTimeObj.transform.localPosition = Vector3.zero;
        _instance.PowerBandCoinObj.transform.localPosition = Vector3.zero;
        _instance.PowerBandSpeedObj.transform.localPosition = Vector3.zero;
        _instance.PowerBandAccObj.transform.localPosition = Vector3.zero;


        // SAVE RESULTS
        MiveVik.Data.Entities.Output.Account.Avatar avatar = ServiceManager.GetCurrentAvatar();




        // Saves the score only when it is higher than the loaded best; the distance below is saved
        // when it is equal or higher.
        if (TdRunnerGame.Score > _instance._allTimeBestScore)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimescoreTD", TdRunnerGame.Score);
        }

        if (TdRunnerGame.Distance >= _instance._allTimeBestDistance)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimedistanceTD", TdRunnerGame.Distance);
           
        }


        _instance._DisplayEndLevelScreen = false;

        _instance.Dialogs.BringIn("PowerBand");
        Time.timeScale = 1;

        
        _instance.PowerBandBestDistance.Text = _instance.DistanceBestText.Text;
        _instance.PowerBandLevel.Text = _instance._currentLevel.ToString();
        _instance.HideHighlights();

        UpdatePowerBandPrev();

        // Places the previous-distance marker at once, with a zero-time tween, from the snapshot
        // fraction.
        float scale = 0.0f;
        if (_prevDistance > 0)
        {
            scale = (float)_prevDistance / (float)_instance._maxDistance;
        }

        iTween.MoveTo(_instance.PBDistanceObject, iTween.Hash("x", Mathf.Lerp(-2.0f, 1.7f, scale), "islocal", true,
            "time", 0.0f, "delay", 0, "easetype", iTween.EaseType.linear, "ignoretimescale", true));


        PowerBandScore.Text = TdRunnerGame.Score.ToString();
        _instance.PowerBandDistance.Text = TdRunnerGame.Distance.ToString();

        PowerBandBaskets.Text = TdShooterGame.Baskets.ToString() + " / " + TdShooterGame.Tries.ToString();
        
        SetPowerBarHealth(0);
        
        
    }

    /// <summary>
    /// Between-stage power band. It shows every panel, gives the first-level reward a chance to
    /// take over, reports progress, saves the bests and grants the score as experience. It then
    /// fills the dialog with the previous snapshot and plays a timed sequence: tickers count from
    /// old to new values, then the stat panels slide out and the shop panels slide in.
    /// </summary>
    void OnPowerBandIn()
    {
        PowerBandTryAgain.SetActive(false);
        PowerBandResume.SetActive(true);

        _instance.PowerBandStatObj.SetActive(true);
        _instance.PowerBandHealthObj.SetActive(true);
        _instance.PowerBandTimeObj.SetActive(true);
        _instance.PowerBandCoinObj.SetActive(true);
        _instance.PowerBandSpeedObj.SetActive(true);
        _instance.PowerBandAccObj.SetActive(true);

        iTween.Stop(_instance.PowerBandTimeObj);
        iTween.Stop(_instance.PowerBandHealthObj);
        iTween.Stop(_instance.PowerBandStatObj);
        iTween.Stop(_instance.PowerBandCoinObj);
        iTween.Stop(_instance.PowerBandSpeedObj);
        iTween.Stop(_instance.PowerBandAccObj);


        // When the reward message opens, this stops here, and the message's continue action calls
        // it again.
        if (CheckLevel(TdCompleteGame.Round))
        {
            return;
        }


        MiveVik.Data.Entities.Output.Account.Avatar avatar = ServiceManager.GetCurrentAvatar();

        // Updates SwrveComponent user attributes, then sends a completion event whose name ends
        // with the total round number.
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("zoins", ServiceManager.GetCoins() + string.Empty);
        param.Add("rank", avatar.RankID + string.Empty);
        param.Add("TrunkerDunker.bestdistance", _allTimeBestDistance + string.Empty);
       
        SwrveComponent.Instance.UserUpdate(param);

        Dictionary<string, string> eventParam = new Dictionary<string, string>();
        eventParam.Add("TrunkerDunker.level", TdCompleteGame.TotalRound + string.Empty);
        eventParam.Add("TrunkerDunker.score", TdRunnerGame.Score + string.Empty);
        eventParam.Add("TrunkerDunker.distance", TdRunnerGame.Distance + string.Empty);
        eventParam.Add("TrunkerDunker.zoins", ServiceManager.GetCoins() + string.Empty);
        eventParam.Add("TrunkerDunker.health", TdRunner.Health + string.Empty);
        eventParam.Add("TrunkerDunker.timeleft", TdRunnerGame.TimeLeft + string.Empty);
        eventParam.Add("TrunkerDunker.rank", avatar.RankID + string.Empty);
        eventParam.Add("TrunkerDunker.bestdistance", _allTimeBestDistance + string.Empty);
        SwrveComponent.Instance.NamedEvent("TrunkerDunker.LevelComplete_" + TdCompleteGame.TotalRound, eventParam);

            // SAVE RESULTS
            if (TdRunnerGame.Score > _instance._allTimeBestScore)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimescoreTD", TdRunnerGame.Score);
        }

        if (TdRunnerGame.Distance > _instance._allTimeBestDistance)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimedistanceTD", TdRunnerGame.Distance);
        }

        // The run score is also granted as experience.
        GameRankUp(TdRunnerGame.Score);

        _instance._DisplayEndLevelScreen = false;

        _instance.Dialogs.BringIn("PowerBand");
        Time.timeScale = 1;

        _instance.PowerBandBestDistance.Text = _instance.DistanceBestText.Text;
        _instance.PowerBandLevel.Text = _instance._currentLevel.ToString();
        _instance.HideHighlights();

        // The fields start from the previous snapshot so the tickers can count from old values to
        // new ones.
        UpdatePowerBandPrev();


        float scale = 0.0f;
        if (_prevDistance > 0)
        {
            scale = (float)_prevDistance / (float)_instance._maxDistance;
        }

        iTween.MoveTo(_instance.PBDistanceObject, iTween.Hash("x", Mathf.Lerp(-2.0f, 1.9f, scale), "islocal", true,
            "time", 0.0f, "delay", 0, "easetype", iTween.EaseType.linear));

        // cnt is the running delay in seconds that orders the sequence. It starts at 0.4, and 1.2
        // is added for each of distance and baskets that changed. With both changed, distance
        // ticks at 1.6 s, baskets at 2.8 s, highlights hide at 4.6 s, top panels leave from 4.05 s
        // and shop panels arrive from 5.15 s. With neither changed, shop panels arrive from 2.75
        // s.
        float cnt = 0.4f;

        PowerBandScore.Text = TdRunnerGame.Score.ToString();

        // The health ticker starts at once, outside the cnt sequence. It plays clip 2 when health
        // dropped and clip 3 otherwise.
        SetPowerBarHealth(TdRunner.Health);
        if (_prevHealth > TdRunner.Health)
        {
            AnimateTargetHealth(_prevHealth, TdRunner.Health, _instance.PowerBandHealth, TickerSoundClips[2]);
        }
        else
        {
            AnimateTargetHealth(_prevHealth, TdRunner.Health, _instance.PowerBandHealth, TickerSoundClips[3]);
        }
        // The ticker runs from the baseline to the current health, which is the baseline after it.
        _prevHealth = TdRunner.Health;


        // The distance ticker and the marker's slide run only when the distance grew since the
        // snapshot.
        if (_prevDistance < TdRunnerGame.Distance)
        {
            cnt += 1.2f;
            _instance.Invoke("AnimateCurrentDistance", cnt);

            scale = 0.0f;
            if (TdRunnerGame.Distance > 0)
            {
                scale = (float)TdRunnerGame.Distance / (float)_instance._maxDistance;
            }

            iTween.MoveTo(_instance.PBDistanceObject, iTween.Hash("x", Mathf.Lerp(-2.0f, 1.7f, scale), "islocal", true,
                "time", 0.25f, "delay", cnt, "easetype", iTween.EaseType.linear));

            scale = (float)_instance._allTimeBestDistance / (float)_instance._maxDistance;
            iTween.MoveTo(_instance.PBDistanceBestObject, iTween.Hash("x", Mathf.Lerp(-2.0f, 1.7f, scale), "islocal", true,
                "time", 0.0f, "delay", 0, "easetype", iTween.EaseType.linear));
        }

        // EndShootingGame zeroes _targetTries, so any tries in this stage start the basket ticker;
        // AnimateCurrentBaskets then stores the new count.
        if (_instance._targetTries < TdShooterGame.Tries)
        {
            cnt += 1.2f;
            _instance.Invoke("AnimateCurrentBaskets", cnt);
        }

        // The time snapshot is replaced here, so the time field shows the new value directly
        // instead of ticking.
        _prevTime = TdRunnerGame.TimeLeft;
        SetField(_instance.PowerBandTime, TdRunnerGame.TimeLeft, string.Format("{0}:{1:00}", _prevTime / 60, _prevTime % 60));

        _instance.Invoke("HideHighlights", cnt +1.80f);

        // Sets starting positions: the coin panel at x -15 and the speed and accuracy panels at
        // 10, each sliding to 0 later. These tweens run on game time, which was set to 1 above.
        _instance.PowerBandStatObj.transform.localPosition = Vector3.zero;
        _instance.PowerBandHealthObj.transform.localPosition = Vector3.zero;
        _instance.PowerBandTimeObj.transform.localPosition = Vector3.zero;
        _instance.PowerBandCoinObj.transform.localPosition = new Vector3(-15.0f, 0.0f, 0.0f);
        _instance.PowerBandSpeedObj.transform.localPosition = new Vector3(10.0f, 0.0f, 0.0f);
        _instance.PowerBandAccObj.transform.localPosition = new Vector3(10.0f, 0.0f, 0.0f);


        iTween.MoveTo(_instance.PowerBandTimeObj, iTween.Hash("x", -15.0f, "islocal", true, "time", 1.0f, "delay", cnt + 1.25f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(_instance.PowerBandHealthObj, iTween.Hash("x", 15.0f, "islocal", true, "time", 1.0f, "delay", cnt + 1.30f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(_instance.PowerBandStatObj, iTween.Hash("y", -15.0f, "islocal", true, "time", 1.0f, "delay", cnt + 1.35f, "easetype", iTween.EaseType.linear));

        cnt += 0.80f;

        iTween.MoveTo(_instance.PowerBandCoinObj, iTween.Hash("x", 0.0f, "islocal", true, "time", 0.5f, "delay", cnt + 1.55f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(_instance.PowerBandSpeedObj, iTween.Hash("x", 0.0f, "islocal", true, "time", 0.5f, "delay", cnt + 1.60f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(_instance.PowerBandAccObj, iTween.Hash("x", 0.0f, "islocal", true, "time", 0.5f, "delay", cnt + 1.65f, "easetype", iTween.EaseType.linear));

        
        UpdateMaxDistance();
    }

    /// <summary>
    /// Cancels every pending step that the power band sequence schedules, so none fires after
    /// leaving the dialog. The self-rescheduling ticker steps, such as UpdateTargetScore and
    /// UpdateTargetBaskets, are not in this list.
    /// </summary>
    public static void CancelPowerBandScores()
    {
        _instance.CancelInvoke("HideHighlights");

        _instance.CancelInvoke("AnimateZoins");
        _instance.CancelInvoke("AnimateTime");
        _instance.CancelInvoke("AnimateCurrentBaskets");

        _instance.CancelInvoke("AnimateCurrentDistance");
        _instance.CancelInvoke("AnimateHealth");
        _instance.CancelInvoke("AnimateCurrentScore");
    }

    /// <summary>
    /// Values above 9999 show as "9999+". The punch is optional.
    /// </summary>
    public static void SetCoin(int coin, bool punch = false)
    {
        if (punch)
        {
            iTween.PunchScale(_instance._coin.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.5f);
        }

        if (coin > 9999) 
        {
            _instance._coin.Text = "9999+";
        }
        else
        {
            _instance._coin.Text = coin.ToString();
        }        
    }

    /// <summary>
    /// Activates the field first, so texts that start hidden, like the timer, appear on their first
    /// update, and then writes the formatted text.
    /// </summary>
    static void SetField(SpriteText field, int val, string fmtVal)
    {
        field.gameObject.SetActive(true);
        field.Text = fmtVal;
    }

    /// <summary>
    /// Stores the level for the power band label and restarts the hoop banner from above at 0.75
    /// scale. It drops to y 0 over 0.8 s after 0.25 s, grows to 0.9 over 3 s, and leaves toward -25
    /// from 2 s. These tweens follow game time, so the banner freezes while paused.
    /// </summary>
    public static void BringInHoop(int level)
    {
        _instance._currentLevel = level;

	    iTween.Stop(_instance.HoopDisplay);
        _instance.HoopLevelDisplay.Text = level.ToString(); 
        _instance.HoopDisplay.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        _instance.HoopDisplay.transform.localPosition = new Vector3(0.0f, 25.0f, -7.0f);

        iTween.ScaleTo(_instance.HoopDisplay, iTween.Hash("scale", new Vector3(0.9f, 0.9f, 0.9f), "delay", 0.25f, "time", 3.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", false));
        iTween.MoveTo(_instance.HoopDisplay, iTween.Hash("y", 0.0f, "time", 0.8f, "delay", 0.25f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", false));
        iTween.MoveTo(_instance.HoopDisplay, iTween.Hash("y", -25.0f, "delay", 2.0f, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", false));
    }

    /// <summary>
    /// Scheduled by BonusMessage; fades the text out over 1 s.
    /// </summary>
    public void FadeBonusMessage()
    {
        iTween.FadeTo(BonusMessageText.gameObject, 0.0f, 1.0f);
    }

    /// <summary>
    /// Saved so the grown bar scale carries over to later sessions.
    /// </summary>
    void SetMaxDistance(int val)
    {
        PlayerPrefs.SetInt("TdMaxDistance", val);
        _maxDistance = val;
    }

    // Use this for initialization
    void Awake()
    {
        // Registers the singleton before anything else, since every static method reads _instance.
        // It then binds the private text aliases, hides score and timer until SetField shows them,
        // and collapses the pause panel to zero height at once.
        _instance = this;
        // The parent object must carry a UIPanelManager, because BringIn and ReturnToMain use it.
        _panels = transform.parent.GetComponent<UIPanelManager>();
        _coin = CoinAmountText;
        _coin.Text = "0";

        _score = Score;
        _score.gameObject.SetActive(false);

        _timer = Timer;
        _timer.gameObject.SetActive(false);

        _health = Health;

        iTween.ScaleTo(PausePanel, iTween.Hash("y", 0.0f, "time", 0.0f));
    }

    /// <summary>
    /// When the app pauses during a run with input enabled, opens the pause menu unless it is
    /// already open.
    /// </summary>
    void OnApplicationPause()
    {
        Debug.Log("OnApplicationPause");
        if (TdCompleteGame.GetGameMode() == TdGameMode.RUN && TdRunnerInput.Enabled && _pauseState != 1)
        {
            Button_Pause();
        }

    }

    /// <summary>
    /// Statics keep their values across scene loads, so the green tint is cleared on start.
    /// </summary>
    public void Start()
    {
        GreenTimer = 0.0f;
    }

    /// <summary>
    /// Leaves the sub-game recorded in _game. Enter sets Complete, which makes TdCompleteGame the
    /// one left.
    /// </summary>
    void EndCurrentGame()
    {
        if (_game == Game.Running)
        {
            TdRunnerGame.LeaveGame();
        }
        else if (_game == Game.Shooting)
        {
            TdShooterGame.LeaveGame();
        }
        else if (_game == Game.Complete)
        {
            TdCompleteGame.LeaveGame();
        }
    }

    // Dialog UI events
    public void Button_Replay()
    {
        // Restores normal time, saves any new best and snaps both HUD bars to their positions
        // without tweens. It then broadcasts RESET to the PlayMaker state machines and runs Enter
        // for a fresh round.
        Time.timeScale = 1f;
        Dialogs.Dismiss();

        if (TdRunnerGame.Score > _instance._allTimeBestScore)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimescoreTD", TdRunnerGame.Score);
        }

        if (TdRunnerGame.Distance >= _instance._allTimeBestDistance)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimedistanceTD", TdRunnerGame.Distance);
        }

        Vector3 hudTop = _instance.HUDBottom.transform.localPosition;
        hudTop.y = -21.0f;
        _instance.HUDBottom.transform.localPosition = hudTop;

        hudTop = _instance.HUDTop.transform.localPosition;
        hudTop.y = -15.50623f;
        _instance.HUDTop.transform.localPosition = hudTop;

        PlayMakerFSM.BroadcastEvent("RESET");
        Enter();
    }

    /// <summary>
    /// Like Button_Replay, but it also blanks and hides the timer and calls Button_UnPause.
    /// </summary>
    public void Button_Restart()
    {
        Dialogs.Dismiss();

        if (TdRunnerGame.Score > _instance._allTimeBestScore)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimescoreTD", TdRunnerGame.Score);
        }

        if (TdRunnerGame.Distance >= _instance._allTimeBestDistance)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimedistanceTD", TdRunnerGame.Distance);
        }

        Vector3 hudTop = _instance.HUDBottom.transform.localPosition;
        hudTop.y = -21.0f;
        _instance.HUDBottom.transform.localPosition = hudTop;

        hudTop = _instance.HUDTop.transform.localPosition;
        hudTop.y = -15.50623f;
        _instance.HUDTop.transform.localPosition = hudTop;

        _instance._timer.Text = string.Empty;
        _instance._timer.gameObject.SetActive(false);

        // Button_UnPause returns early while a run tutorial is pending, which leaves time frozen.
        Button_UnPause();



        PlayMakerFSM.BroadcastEvent("RESET");
        Enter();
    }

    /// <summary>
    /// Ends the sub-game, then returns to the main menu panel after 0.5 s of game time.
    /// </summary>
    public void Button_Complete()
    {
        Dialogs.Dismiss();
        EndCurrentGame();

        Invoke("ReturnToMain", 0.5f);
    }

    /// <summary>
    /// Flips MUTED between 0 and 1 and applies the result.
    /// </summary>
    public void Button_ToggleSound()
    {
        if (PlayerPrefs.GetInt("MUTED", 0) == 1)
        {
            PlayerPrefs.SetInt("MUTED", 0);
        }
        else
        {
            PlayerPrefs.SetInt("MUTED", 1);
        }

        GUI_UpdateSound();
    }

    /// <summary>
    /// Muting is global through AudioListener: volume 0 and paused while MUTED is 1. It also swaps
    /// which sound button is visible.
    /// </summary>
    public void GUI_UpdateSound()
    {
        if (PlayerPrefs.GetInt("MUTED", 0) == 1)
        {
            AudioListener.volume = 0.0f;
            AudioListener.pause = true;
            BtnSoundMute.SetActive(true);
            BtnSound.SetActive(false);
        }
        else
        {
            AudioListener.volume = 1.0f;
            AudioListener.pause = false;

            BtnSoundMute.SetActive(false);
            BtnSound.SetActive(true);
        }
    }

    public void Button_BuyExtraLife()
    {

    }

    /// <summary>
    /// Sends a SwrveComponent event and opens the coin screen; the buy methods use this when coins
    /// run short.
    /// </summary>
    public void Button_Coin()
    {
        SwrveComponent.Instance.NamedEvent("TrunkerDunker.Dialog.CoinScreen");
        PlayerMessaging.BringInCoins();
    }

    /// <summary>
    /// Asks for confirmation; Button_Restart runs only when the message's action fires.
    /// </summary>
    public void Button_RestartHelper()
    {
        SwrveComponent.Instance.NamedEvent("TrunkerDunker.Dialog.Restart");
        PlayerMessaging.BringMessage("Replay?", "Are you sure you want to start over?",
         string.Empty, gameObject, "Button_Restart");
    }

    /// <summary>
    /// Saves the bests, sends the locker-from-tip event and continues through
    /// Button_LoadMenuHelper.
    /// </summary>
    public void Button_LoadMenuFromTip()
    {
        if (TdRunnerGame.Score > _instance._allTimeBestScore)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimescoreTD", TdRunnerGame.Score);
        }

        if (TdRunnerGame.Distance >= _instance._allTimeBestDistance)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimedistanceTD", TdRunnerGame.Distance);
        }


        TdShooterInput.OnDestroyStatic();	
		TdShooterInput.OnDestroyStatic();	
		
		SwrveComponent.Instance.NamedEvent("TrunkerDunker.Dialog.LoadLockerFromTip");	
		Button_LoadMenuHelper();
	}
	
	/// <summary>
	/// Leaves for the locker. It saves the bests, hides the hoop banner by scaling it to zero at
	/// its start position, shows the gear panel, dismisses the game and restores normal time.
	/// </summary>
	public void Button_LoadMenuHelper()	
	{
        if (TdRunnerGame.Score > _instance._allTimeBestScore)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimescoreTD", TdRunnerGame.Score);
        }

        if (TdRunnerGame.Distance >= _instance._allTimeBestDistance)
        {
            PlayerPrefs.SetInt(ServiceManager.GetCurrentAvatar().ID + "alltimedistanceTD", TdRunnerGame.Distance);
        }

        SwrveComponent.Instance.NamedEvent("TrunkerDunker.Dialog.LoadLocker");
		
		_instance.HoopDisplay.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        _instance.HoopDisplay.transform.localPosition = new Vector3(0.0f, 25.0f, -7.0f);
		
		SSMenuManager.BringInPanel("Panel Gear", true);
		
		TdCompleteGame.DismissGame();

		Time.timeScale = 1.0f;		
	}

    /// <summary>
    /// Refuses to pause in shoot mode while shooter input is disabled, and in run mode while a
    /// tutorial is pending; in shoot mode it disables input before pausing. Game time is frozen, so
    /// the pause panel tween must ignore time scale to play.
    /// </summary>
    public void Button_Pause()
    {
        if (TdCompleteGame.GetGameMode() == TdGameMode.SHOOT)
        {
            if (!TdShooterInput.Enabled)
            {
                return;
            }
            TdShooterInput.Disable();
        }

        if (TdCompleteGame.GetGameMode() == TdGameMode.RUN)
        {
            if (TdRunnerInput.tutorialToCheck != TdRunner.State.None)
            {
                return;
            }

        }

        _pauseState = 1;

        TdRunnerGame.Pause();

        Time.timeScale = 0;
        BtnResumeGame.SetActive(true);
        iTween.ScaleTo(PausePanel, iTween.Hash("y", 1.0f, "time", 0.75f,
            "easetype", iTween.EaseType.easeOutElastic, "ignoretimescale", true));
    }

    /// <summary>
    /// Blocked while a run tutorial is pending. Otherwise it restores time and resumes: run mode
    /// resets runner speed, and other modes re-enable shooter input.
    /// </summary>
    public void Button_UnPause()
    {
        if (TdRunnerInput.tutorialToCheck != TdRunner.State.None)
        {
            return;
        }

        _pauseState = 0;
        Time.timeScale = 1;

        TdRunnerGame.Resume();
        if (TdCompleteGame.GetGameMode() == TdGameMode.RUN)
        {
            TdRunner.staticResetSpeed();
        }
        else
        {
            TdShooterInput.Enable();
        }

        BtnResumeGame.SetActive(false);
        iTween.ScaleTo(PausePanel, iTween.Hash("y", 0.0f, "time", 0.15f,
            "easetype", iTween.EaseType.linear, "ignoretimescale", true));
    }

    /// <summary>
    /// Each tap steps the health quantity through 1, 2, 3, 4, 5, 4, 3, 2, 1, 0, 1 and so on, unless
    /// health is already full. It then reprices, marks health on and the others off, and enables
    /// the buy button.
    /// </summary>
    public void Button_SetPowerBandModeHealth()
    {
        if (TdRunner.HasFullHealth())
        {
            PlayerMessaging.BringMessage("Max Health", "You are already at max health you champ!", string.Empty);
            return;
        }

        // Switching away from buy-all clears every quantity first, so a single-item pick does not
        // inherit buy-all counts.
        ClearBuyAll();


        for (int i = 0; i < PowerBandItems.Length; i++)
        {
            PowerBandItems[i].SetActive(false);
        }

        PowerBandItems[1].SetActive(true);

        // Turns the count down at 5 and back up at 0.
        if (_powerBandHealthCount >= 5)
        {
            _powerBandHealthDir = -1;
        }
        else if (_powerBandHealthCount <= 0)
        {
            _powerBandHealthDir = 1;
        }

        if (_powerBandHealthDir > 0)
        {
            _powerBandHealthCount++;
        }
        else
        {
            _powerBandHealthCount--;
        }

        UpdatePricing();

        BtnPowerBandHealth.SetToggleState("On");
        PowerBandHealthCount.Text = "x" + _powerBandHealthCount.ToString();
        PowerBandPrice.Text = _powerBandCost.ToString();
        _currentPowerBandMode = PowerBandMode.Health;

        // Colliders are turned back on so the other selection buttons can be tapped.
        BtnPowerBandSpeed.collider.enabled = true;
        BtnPowerBandAccuracy.collider.enabled = true;
        BtnPowerBandTime.collider.enabled = true;

        BtnPowerBandSpeed.SetToggleState("Off");
        BtnPowerBandAccuracy.SetToggleState("Off");
        BtnPowerBandTime.SetToggleState("Off");

        BtnPowerBandBuy.collider.enabled = true;
        BtnPowerBandBuy.SetToggleState("Off");
    }

    /// <summary>
    /// Same stepping as the health button, for speed, without the full-health check.
    /// </summary>
    public void Button_SetPowerBandModeSpeed()
    {


        ClearBuyAll();

        for (int i = 0; i < PowerBandItems.Length; i++)
        {
            PowerBandItems[i].SetActive(false);
        }

        PowerBandItems[2].SetActive(true);

        if (_powerBandSpeedCount >= 5)
        {
            _powerBandSpeedDir = -1;
        }
        else if (_powerBandSpeedCount <= 0)
        {
            _powerBandSpeedDir = 1;
        }

        if (_powerBandSpeedDir > 0)
        {
            _powerBandSpeedCount++;
        }
        else
        {
            _powerBandSpeedCount--;
        }

        UpdatePricing();
        BtnPowerBandSpeed.SetToggleState("On");
        PowerBandSpeedCount.Text = "x" + _powerBandSpeedCount.ToString();
        PowerBandPrice.Text = _powerBandCost.ToString();
        _currentPowerBandMode = PowerBandMode.Speed;
        BtnPowerBandHealth.collider.enabled = true;
        BtnPowerBandAccuracy.collider.enabled = true;
        BtnPowerBandTime.collider.enabled = true;
        
        BtnPowerBandHealth.SetToggleState("Off");
        BtnPowerBandAccuracy.SetToggleState("Off");
        BtnPowerBandTime.SetToggleState("Off");

        BtnPowerBandBuy.collider.enabled = true;
        BtnPowerBandBuy.SetToggleState("Off");
    }

    /// <summary>
    /// Same stepping as the health button, for accuracy.
    /// </summary>
    public void Button_SetPowerBandModeAccuracy()
    {
        ClearBuyAll();

        for (int i = 0; i < PowerBandItems.Length; i++)
        {
            PowerBandItems[i].SetActive(false);
        }

        PowerBandItems[3].SetActive(true);

        if (_powerBandAccCount >= 5)
        {
            _powerBandAccDir = -1;

        }
        else if (_powerBandAccCount <= 0)
        {
            _powerBandAccDir = 1;
        }

        if (_powerBandAccDir > 0)
        {
            _powerBandAccCount++;

        }
        else
        {
            _powerBandAccCount--;
        }

        UpdatePricing();
        BtnPowerBandAccuracy.SetToggleState("On");
        PowerBandAccuracyCount.Text = "x" + _powerBandAccCount.ToString();
        PowerBandPrice.Text = _powerBandCost.ToString();
        _currentPowerBandMode = PowerBandMode.Accuracy;

        BtnPowerBandHealth.collider.enabled = true;
        BtnPowerBandSpeed.collider.enabled = true;
        BtnPowerBandTime.collider.enabled = true;

        BtnPowerBandHealth.SetToggleState("Off");
        BtnPowerBandSpeed.SetToggleState("Off");
        BtnPowerBandTime.SetToggleState("Off");

        BtnPowerBandBuy.collider.enabled = true;
        BtnPowerBandBuy.SetToggleState("Off");
    }

    /// <summary>
    /// Prices health at 10 per unit and the other three at 5, so health 2 and speed 1 come to 25.
    /// </summary>
    void UpdatePricing()
    {
        _powerBandCost = 0;
        _powerBandCost += (_powerBandAccCount * 5);
        _powerBandCost += (_powerBandHealthCount * 10);
        _powerBandCost += (_powerBandSpeedCount * 5);
        _powerBandCost += (_powerBandTimeCount * 5);

        // Shows the discount message on every reprice, passing DISCOUNTTP as the message key.
        PlayerMessaging.BringMessage("Discount", "Using the buy all options gives you a 25% discount!", "DISCOUNTTP");
    }

    /// <summary>
    /// Acts only when a buy-all quantity is set: it zeroes every quantity, the price and the four
    /// labels.
    /// </summary>
    void ClearBuyAll()
    {
        if (_powerBandBuyAllCount > 0)
        {
            _powerBandBuyAllCount = 0;
            _powerBandCost = 0;
            _powerBandAccCount = _powerBandBuyAllCount;
            _powerBandHealthCount = _powerBandBuyAllCount;
            _powerBandSpeedCount = _powerBandBuyAllCount;
            _powerBandTimeCount = _powerBandBuyAllCount;

            PowerBandAccuracyCount.Text = "x" + _powerBandAccCount.ToString();
            PowerBandHealthCount.Text = "x" + _powerBandHealthCount.ToString();
            PowerBandSpeedCount.Text = "x" + _powerBandSpeedCount.ToString();
            PowerBandTimeCount.Text = "x" + _powerBandTimeCount.ToString();

           
        }
    }

    /// <summary>
    /// Steps one shared quantity with the same 0 to 5 rule, applies it to all four items and prices
    /// it at 15 per step. A quantity of 2 costs 30, against 50 for the same items picked one at a
    /// time (2×10 plus 3×2×5). Full health refuses it, as it does the single health pick.
    /// </summary>
    public void Button_BuyAllPowerUp()
    {
        if (TdRunner.HasFullHealth())
        {
            PlayerMessaging.BringMessage("Max Health", "You are already at max health you champ!", string.Empty);
            return;
        }

        for (int i = 0; i < PowerBandItems.Length; i++)
        {
            PowerBandItems[i].SetActive(false);
        }

        PowerBandItems[0].SetActive(true);

        _powerBandCost = 0;
        if (_powerBandBuyAllCount >= 5)
        {
            _powerBandBuyAllDir = -1;
        }
        else if (_powerBandBuyAllCount <= 0)
        {
            _powerBandBuyAllDir = 1;
        }

        if (_powerBandBuyAllDir > 0)
        {
            _powerBandBuyAllCount++;
        }
        else
        {
            _powerBandBuyAllCount--;
        }

        _powerBandCost += (_powerBandBuyAllCount * 15);
        _powerBandAccCount = _powerBandBuyAllCount;
        _powerBandHealthCount = _powerBandBuyAllCount;
        _powerBandSpeedCount = _powerBandBuyAllCount;
        _powerBandTimeCount = _powerBandBuyAllCount;

        PowerBandAccuracyCount.Text = "x" + _powerBandAccCount.ToString();
        PowerBandHealthCount.Text = "x" + _powerBandHealthCount.ToString();
        PowerBandSpeedCount.Text = "x" + _powerBandSpeedCount.ToString();
        PowerBandTimeCount.Text = "x" + _powerBandTimeCount.ToString();

        // None means no single item is chosen, and all four toggles show on.
        _currentPowerBandMode = PowerBandMode.None;

        PowerBandPrice.Text = _powerBandCost.ToString();

        BtnPowerBandBuy.SetToggleState("On");
        BtnPowerBandAccuracy.collider.enabled = true;
        BtnPowerBandHealth.collider.enabled = true;
        BtnPowerBandSpeed.collider.enabled = true;
        BtnPowerBandTime.collider.enabled = true;
        BtnPowerBandHealth.SetToggleState("On");
        BtnPowerBandSpeed.SetToggleState("On");
        BtnPowerBandTime.SetToggleState("On");
        BtnPowerBandAccuracy.SetToggleState("On");
    }

    public void Button_BuySpeedPowerUp()
    {
        BuySpeedPowerUp(1, 10);
    }


    /// <summary>
    /// Buys count speed boosts for cost coins. If coins are short, it opens the coin screen and
    /// returns false with nothing changed. Otherwise it adds to the speed stock, saves it, sends a
    /// purchase event, refreshes the counters and returns true.
    /// </summary>
    public bool BuySpeedPowerUp(int count = 1, int cost = 10)
    {
        _powerBandCost = cost;

        if (ServiceManager.GetCoins() < _powerBandCost)
        {
            _instance.Button_Coin();
            return false;
        }

        Debug.Log(ServiceManager.GetCoins() + " " + _powerBandCost );
        // Both coin labels show the balance minus the cost before UpdateCoins deducts it, so they
        // show the post-purchase balance.
        SetCoin(ServiceManager.GetCoins() - _powerBandCost);
        _instance.PowerBandCoins.Text = (ServiceManager.GetCoins() - _powerBandCost).ToString();

        _speedPurchased += 1;

        ServiceManager.UpdateCoins(_powerBandCost * -1);




        // These totals are read before the new stock is saved, and the event reports them.
        int totalSpeed = PlayerPrefs.GetInt("speedTD", 0);
        int totalAcc = PlayerPrefs.GetInt("accTD", 0);


        _powerBandSpeedCount = count;

        if (_powerBandSpeedCount > 0)
        {
            _speedCount += _powerBandSpeedCount;

            totalSpeed += _powerBandSpeedCount;

            PlayerPrefs.SetInt("speedTD", _speedCount);


        }     


        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("level", TdCompleteGame.TotalRound + string.Empty);
        param.Add("speed", totalSpeed + string.Empty);
        param.Add("accuracy", totalAcc + string.Empty);
        SwrveComponent.Instance.NamedEvent("TrunkerDunker.PurchasePowerUp", param);

        int currentCount = 0;




        
        CurrentPowerUpCount.renderer.enabled = true;

        // The counter under the in-game button shows the stock of the current mode, which may not
        // be the item just bought, and saves that value again.
        if (_currentPowerBandMode == PowerBandMode.Accuracy)
        {
            currentCount = _accuracyCount;
            PlayerPrefs.SetInt("accuracyTD", currentCount);

        }
        else
        {
            currentCount = _speedCount;
            PlayerPrefs.SetInt("speedTD", currentCount);
        }

        if (currentCount > 99)
        {
            CurrentPowerUpCount.Text = "99+";
        }
        else
        {
            CurrentPowerUpCount.Text = currentCount.ToString();
        }



        if (_instance._speedCount > 99)
        {
            _instance.PowerBandSpeedCount.Text = "99+";
        }
        else
        {
            _instance.PowerBandSpeedCount.Text = _instance._speedCount.ToString();
        }


        if (_instance._accuracyCount > 99)
        {
            _instance.PowerBandAccuracyCount.Text = "99+";
        }
        else
        {
            _instance.PowerBandAccuracyCount.Text = _instance._accuracyCount.ToString();
        }

        // Cleared so the shop's speed quantity does not carry this purchase forward.
        _powerBandSpeedCount = 0;

        UpdateZoins();

        return true;

    }

    /// <summary>
    /// Buys one power-up that matches the mode for 10 coins and closes the purchase dialog only on
    /// success; on failure, the coin screen is already open.
    /// </summary>
    public void Button_BuyPowerUp()
    {
        if (TdCompleteGame.GetGameMode() == TdGameMode.RUN)
        {
            if (BuySpeedPowerUp(1, 10))
            {
                Button_ClosePowerUpPurchase();
            }
        }
        else
        {
            if (BuyAccPowerUp(1, 10))
            {
                Button_ClosePowerUpPurchase();
            }
        }
    }

    /// <summary>
    /// Unpauses (which may return early during a tutorial), forces normal time, slides both HUD
    /// bars in and closes the dialog.
    /// </summary>
    public void Button_ClosePowerUpPurchase()
    {
        Button_UnPause();

        Time.timeScale = 1.0f;
        BringInHUD(0.5f);
        BringInBottomHUD(0.5f);
        Dialogs.Dismiss();
    }

    public void Button_BuyAccPowerUp()
    {
        BuyAccPowerUp(1, 10);
    }

        /// <summary>
        /// Same flow as BuySpeedPowerUp for accuracy. It also adds to a running purchased total
        /// under accTD, kept apart from the current stock under accuracyTD.
        /// </summary>
        public bool BuyAccPowerUp(int count = 1, int cost = 10)
    {
        _powerBandCost = cost;

        if (ServiceManager.GetCoins() < _powerBandCost)
        {
            _instance.Button_Coin();
            return false;
        }
        else
        {
            SetCoin(ServiceManager.GetCoins() - _powerBandCost);
            _instance.PowerBandCoins.Text = (ServiceManager.GetCoins() - _powerBandCost).ToString();

            _accuracyPurchased += 1;

            ServiceManager.UpdateCoins(_powerBandCost * -1);


            int totalSpeed = PlayerPrefs.GetInt("speedTD", 0);
            int totalAcc = PlayerPrefs.GetInt("accTD", 0);

            _powerBandAccCount = count;

            if (_powerBandAccCount > 0)
            {
                _accuracyCount += _powerBandAccCount;
                PlayerPrefs.SetInt("accuracyTD", _accuracyCount);

                totalAcc += _powerBandAccCount;

                PlayerPrefs.SetInt("accTD", totalAcc);
            }


            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("level", TdCompleteGame.TotalRound + string.Empty);
            param.Add("speed", totalSpeed + string.Empty);
            param.Add("accuracy", totalAcc + string.Empty);
            SwrveComponent.Instance.NamedEvent("TrunkerDunker.PurchasePowerUp", param);

            int currentCount = 0;

            

            CurrentPowerUpCount.renderer.enabled = true;

            if (_currentPowerBandMode == PowerBandMode.Accuracy)
            {
                currentCount = _accuracyCount;
                PlayerPrefs.SetInt("accuracyTD", currentCount);

            }
            else
            {
                currentCount = _speedCount;
                PlayerPrefs.SetInt("speedTD", currentCount);
            }

            if (currentCount > 99)
            {
                CurrentPowerUpCount.Text = "99+";
            }
            else
            {
                CurrentPowerUpCount.Text = currentCount.ToString();
            }



            if (_instance._speedCount > 99)
            {
                _instance.PowerBandSpeedCount.Text = "99+";
            }
            else
            {
                _instance.PowerBandSpeedCount.Text = _instance._speedCount.ToString();
            }


            if (_instance._accuracyCount > 99)
            {
                _instance.PowerBandAccuracyCount.Text = "99+";
            }
            else
            {
                _instance.PowerBandAccuracyCount.Text = _instance._accuracyCount.ToString();
            }

            _powerBandAccCount = 0;

            UpdateZoins();

            return true;
        }
    }

    /// <summary>
    /// Shows coins above 9999 as "9999+" and zero or negative balances as "0".
    /// </summary>
    public void UpdateZoins()
    {
        if (ServiceManager.GetCoins() > 9999)
        {
            PowerBandCoins.Text = "9999+";
        }
        else if (ServiceManager.GetCoins() <= 0)
        {
            PowerBandCoins.Text = "0";
        }
        else
        {
            PowerBandCoins.Text = ServiceManager.GetCoins().ToString();
        }


    }

    /// <summary>
    /// Spends one unit of the current mode's stock, applies its boost, plays the sound and saves
    /// the new count. With no stock, it opens the purchase dialog, which freezes time. Health and
    /// Timing do nothing here.
    /// </summary>
    public void Button_UsePowerUp()
    {
        switch (_currentPowerBandMode)
        {
            case PowerBandMode.Health:
                break;
            case PowerBandMode.Speed:

                if (_speedCount > 0)
                {
                    TdRunner.ApplySpeedBoost();
                    SpeedBoostSoundClip.Play();
                    _speedCount--;
                    PlayerPrefs.SetInt("speedTD", _speedCount);

                }
                else
                {
                    GUI_BringPurchase();
                }
                break;
            case PowerBandMode.Accuracy:

                if (_accuracyCount > 0)
                {
                    TdShooter.ApplyBoost();
                    SpeedBoostSoundClip.Play();
                    _accuracyCount--;
                    PlayerPrefs.SetInt("accuracyTD", _accuracyCount);

                }
                else
                {
                    GUI_BringPurchase();
                }
                break;
            case PowerBandMode.Timing:
                break;

        }


        // Refreshes the counter from the mode's stock, with the same 99+ cap.
        int count = 0;

        CurrentPowerUpCount.renderer.enabled = true;

        if (_currentPowerBandMode == PowerBandMode.Accuracy)
        {
            count = _accuracyCount;
        }
        else
        {
            count = _speedCount;
        }

        if (count > 99)
        {
            CurrentPowerUpCount.Text = "99+";
        }
        else
        {
            CurrentPowerUpCount.Text = count.ToString();
        }
    }  

    /// <summary>
    /// Sends a SwrveComponent event, then opens the coin screen.
    /// </summary>
    public static void NotEnoughZoins()
    {
        SwrveComponent.Instance.NamedEvent("TrunkerDunker.Dialog.NotEnoughZoins");
        _instance.Button_Coin();
    }

    /// <summary>
    /// Same 0 to 5 stepping as the other buttons, but it changes the price by 5 per step directly
    /// instead of repricing all items. It also leaves the other selection buttons' colliders as
    /// they are.
    /// </summary>
    public void Button_SetPowerBandModeTime()
    {
        ClearBuyAll();

        for (int i = 0; i < PowerBandItems.Length; i++)
        {
            PowerBandItems[i].SetActive(false);
        }

        PowerBandItems[4].SetActive(true);

        if (_powerBandTimeCount >= 5)
        {
            _powerBandTimeDir = -1;

        }
        else if (_powerBandTimeCount <= 0)
        {
            _powerBandTimeDir = 1;
        }

        if (_powerBandTimeDir > 0)
        {
            _powerBandTimeCount++;
            _powerBandCost += 5;
        }
        else
        {
            _powerBandTimeCount--;
            _powerBandCost -= 5;
        }

        BtnPowerBandTime.SetToggleState("On");
        PowerBandTimeCount.Text = "x" + _powerBandTimeCount.ToString();
        PowerBandPrice.Text = _powerBandCost.ToString();
        _currentPowerBandMode = PowerBandMode.Timing;
        BtnPowerBandHealth.SetToggleState("Off");
        BtnPowerBandSpeed.SetToggleState("Off");
        BtnPowerBandAccuracy.SetToggleState("Off");

        BtnPowerBandBuy.collider.enabled = true;
        BtnPowerBandBuy.SetToggleState("Off");
    }


    /// <summary>
    /// Ends a shooting stage. It records coins, sets the flag that makes Button_UnPausePowerBand
    /// advance the stage, slides the HUD out and zeroes the basket targets so the basket ticker
    /// runs.
    /// </summary>
    public void EndShootingGame()
    {
        _HUDZoins = ServiceManager.GetCoins();
    
        _endOfShooting = true;
        BringOutHUD(0.5f);
        BringOutBottomHUD(0.5f);

        _instance._targetTries = 0;
        _instance._targetBaskets = 0;

        // Opens the between-stage power band after 1 s of game time, once the HUD has slid out.
        _instance.Invoke("OnPowerBandIn", 1.0f);
    }

    public void Button_TurnLeft()
    {
        TdShooterInput.StartTurnLeft();
    }

    public void Button_TurnRight()
    {
        TdShooterInput.StartTurnRight();
    }

    /// <summary>
    /// Closes the power band. After a shooting stage, it also stops the pending sequence steps,
    /// records baskets and tries, takes a snapshot as the baseline for the next power band,
    /// refreshes the timer and advances the stage.
    /// </summary>
    public void Button_UnPausePowerBand()
    {
        Button_UnPause();
        Time.timeScale = 1.0f;

        if (_endOfShooting)
        {
            _endOfShooting = false;
            CancelPowerBandScores();
            _prevBaskets = TdShooterGame.Baskets;
            _prevTries = TdShooterGame.Tries;
            ResetPrevStats();

            SetTime(TdRunnerGame.TimeLeft);
            TdCompleteGame.NextStage();
        }

        // Runs after NextStage so the icon and arrows match the new stage's mode.
        SetGameMode();


        BringInHUD(0.5f);
        BringInBottomHUD(0.5f);
        Dialogs.Dismiss();
    }

    /// <summary>
    /// Chooses by _pauseState, so a dialog that set it to 1 is treated as paused.
    /// </summary>
    public void TogglePause()
    {
        if (_pauseState == 1)
        {
            Button_UnPause();
        }
        else
        {
            Button_Pause();
        }
    }

    /// <summary>
    /// Restores normal time, creates a loader that survives the scene load and registers it with
    /// MenuManager, then loads the menu scene by name.
    /// </summary>
    public void GUI_LoadMenu()
    {
        Time.timeScale = 1.0f;
        var go = Instantiate(Loader) as GameObject;
        MenuManager.LoaderObject = go;
        DontDestroyOnLoad(go);           
        Application.LoadLevel("menu_system_v2");
    }

    /// <summary>
    /// Freezes time, slides the HUD out and opens the coin screen with CloseCoinUnpause as its
    /// close callback.
    /// </summary>
    void Button_BringInCoinsPaused()
    {
        Time.timeScale = 0.0f;

        BringOutHUD(0.5f);
        BringOutBottomHUD(0.5f);
        PlayerMessaging.BringInCoins(gameObject, null, "CloseCoinUnpause");
    }

    /// <summary>
    /// Restores time only if the pause menu is not open; the HUD slides back either way.
    /// </summary>
    public void CloseCoinUnpause()
    {
        if (_pauseState == 0)
        {
            Time.timeScale = 1.0f;
        }
        BringInHUD(0.5f);
        BringInBottomHUD(0.5f);
    }

    /// <summary>
    /// Opens the purchase dialog with the icon for the current mode, freezes time and marks the
    /// game paused, so TogglePause and CloseCoinUnpause treat it that way.
    /// </summary>
    public void GUI_BringPurchase()
    {
        Debug.Log("GUI_BringPurchase:" + _game);
        Dialogs.BringIn("PowerUpPurchase");
        if (TdCompleteGame.GetGameMode() == TdGameMode.RUN)
        {
            PowerUpIcons[0].SetActive(true);
            PowerUpIcons[1].SetActive(false);
        }
        else
        {
            PowerUpIcons[0].SetActive(false);
            PowerUpIcons[1].SetActive(true);
        }

        Time.timeScale = 0.0f;

        if (_pauseState != 1)
        {
            _pauseState = 1;
        }

        BringOutHUD(0.5f);
        BringOutBottomHUD(0.5f);
    }

    /// <summary>
    /// Opens the power band in the middle of a game. It shows every panel and snaps them into place
    /// with zero-time tweens, marks the game paused and fills the fields with current values.
    /// </summary>
    public void GUI_BringPowerBand()
    {
        _instance.PowerBandTryAgain.SetActive(false);
        _instance.PowerBandResume.SetActive(true);

        _instance.PowerBandStatObj.SetActive(true);
        _instance.PowerBandHealthObj.SetActive(true);
        _instance.PowerBandTimeObj.SetActive(true);
        _instance.PowerBandCoinObj.SetActive(true);
        _instance.PowerBandSpeedObj.SetActive(true);
        _instance.PowerBandAccObj.SetActive(true);


        PowerBandLevel.Text = _currentLevel.ToString();

        // These tweens ignore time scale because time is frozen right below.
        iTween.MoveTo(_instance.PowerBandTimeObj, iTween.Hash("x", -7.0f, "islocal", true, "time", 0.0f, "delay", 0.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        iTween.MoveTo(_instance.PowerBandHealthObj, iTween.Hash("x", 15.0f, "islocal", true, "time", 0.0f, "delay", 0.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        iTween.MoveTo(_instance.PowerBandStatObj, iTween.Hash("x", 15.0f, "islocal", true, "time", 0.0f, "delay", 0.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        iTween.MoveTo(_instance.PowerBandCoinObj, iTween.Hash("x", 0.0f, "islocal", true, "time", 0.0f, "delay", 0.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        iTween.MoveTo(_instance.PowerBandSpeedObj, iTween.Hash("x", 0.0f, "islocal", true, "time", 0.0f, "delay", 0.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        iTween.MoveTo(_instance.PowerBandAccObj, iTween.Hash("x", 0.0f, "islocal", true, "time", 0.0f, "delay", 0.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));


        Time.timeScale = 0.0f;

        if (_pauseState != 1)
        {
            _pauseState = 1;
        }

        if (_instance._speedCount > 99)
        {
            _instance.PowerBandSpeedCount.Text = "99+";
        }
        else
        {
            _instance.PowerBandSpeedCount.Text = _instance._speedCount.ToString();
        }


        if (_instance._accuracyCount > 99)
        {
            _instance.PowerBandAccuracyCount.Text = "99+";
        }
        else
        {
            _instance.PowerBandAccuracyCount.Text = _instance._accuracyCount.ToString();
        }


        BringOutHUD(0.5f);
        BringOutBottomHUD(0.5f);

        int tl = TdRunnerGame.TimeLeft;
        PowerBandTime.Text = string.Format("{0}:{1:00}", tl / 60, tl % 60);
        UpdatePowerBand();


        Dialogs.BringIn("PowerBand");


    }



    /// <summary>
    /// Invoked by name from Button_Complete.
    /// </summary>
    void ReturnToMain()
    {

        _panels.BringIn("Main_Menu");


    }

    /// <summary>
    /// Fills the power band with live values, not the snapshot.
    /// </summary>
    public void UpdatePowerBand()
    {
        SetPowerBarHealth(TdRunner.Health);
        

		PowerBandScore.Text = TdRunnerGame.Score.ToString();
		UpdateZoins();

        PowerBandBestDistance.Text = _instance._allTimeBestDistance.ToString();


        PowerBandDistance.Text = TdRunnerGame.Distance.ToString();

		PowerBandBaskets.Text = TdShooterGame.Baskets + " / " + TdShooterGame.Tries;
    }

    /// <summary>
    /// Fills the fields with the snapshot so the tickers can count from it toward live values.
    /// </summary>
    void UpdatePowerBandPrev()
    {
        PowerBandScore.Text = _prevScore.ToString();
		UpdateZoins();

        SetField(PowerBandTime, _prevTime, string.Format("{0}:{1:00}", _prevTime / 60, _prevTime % 60));
        SetPowerBarHealth(_prevHealth);
        PowerBandDistance.Text = _prevDistance.ToString();  
    }

    /// <summary>
    /// Takes the snapshot after a stage; the next power band compares against it.
    /// </summary>
    void ResetPrevStats()
    {
        _prevTime = TdRunnerGame.TimeLeft;
        _prevHealth = TdRunner.Health;

        _prevScore = TdRunnerGame.Score;
        _prevDistance = TdRunnerGame.Distance;
        _prevZoins = ServiceManager.GetCoins();
    }

    /// <summary>
    /// Baseline for a new game: counts start at zero and time at 60, with current health and coins.
    /// </summary>
    void ResetPrevStatsNewGame()
    {
        _prevBaskets = 0;
        _prevTries = 0;
        _prevScore = 0;
        _prevDistance = 0;
        _prevTime = 60;
        _prevHealth = TdRunner.Health;
        _prevZoins = ServiceManager.GetCoins();

    }

    public void AnimateBestScore()
    {

        AnimateTargetScore(_HUDAllTimeBestScore, _allTimeBestDistance, PowerBandAllTimeScore, null);
        _HUDAllTimeBestScore = _allTimeBestDistance;
    }

    /// <summary>
    /// Turns off all four row highlights. The power band sequence invokes it after the tickers
    /// finish.
    /// </summary>
    public void HideHighlights()
    {
        PowerBandHighlights[0].renderer.enabled = false;
        PowerBandHighlights[1].renderer.enabled = false;
        PowerBandHighlights[2].renderer.enabled = false;
        PowerBandHighlights[3].renderer.enabled = false;
    }

    public void AnimateCurrentScore()
    {


    }

    /// <summary>
    /// Lights the health row and ticks the bar from the snapshot health to current health.
    /// </summary>
    public void AnimateHealth()
    {
        PowerBandHighlights[0].renderer.enabled = true;
        PowerBandHighlights[1].renderer.enabled = false;
        PowerBandHighlights[2].renderer.enabled = false;
        PowerBandHighlights[3].renderer.enabled = false;

        if (_prevHealth > TdRunner.Health)
        {
            AnimateTargetHealth(_prevHealth, TdRunner.Health, _instance.PowerBandHealth, TickerSoundClips[2]);
        }
        else
        {
            AnimateTargetHealth(_prevHealth, TdRunner.Health, _instance.PowerBandHealth, TickerSoundClips[3]);
        }

        _HUDHealth = TdRunner.Health;
    }

    /// <summary>
    /// Last values shown by some tickers, so each ticker can start from what is on screen.
    /// </summary>
    int _HUDAllTimeBestScore;
    int _HUDCurrentScore;

    int _HUDAllTimeBestDistance;
    int _HUDCurrentDistance;

    int _HUDBasketsTried;
    int _HUDBasketsMade;
    int _HUDHealth = 100;

    int _HUDZoins;
    /// <summary>
    /// Snapshot of stats at the last stage end, used as the starting point of the tickers.
    /// </summary>
    int _prevBaskets;
    int _prevTries;
    int _prevScore;
    int _prevDistance;
    int _prevHealth;
    int _prevZoins;
    /// <summary>
    /// Starts at 60, matching the new-game baseline in ResetPrevStatsNewGame.
    /// </summary>
    int _prevTime = 60;
    /// <summary>
    /// False while a score, time or health ticker is running.
    /// </summary>
    bool _finishedTarget = true;

    /// <summary>
    /// Ticks the best-distance text from its last shown value to the current best, then records the
    /// new value.
    /// </summary>
    public void AnimateBestDistance()
    {
        AnimateTargetScore(_HUDAllTimeBestDistance, _instance._allTimeBestDistance, PowerBandBestDistance, TickerSoundClips[7]);
        _HUDAllTimeBestDistance = _instance._allTimeBestDistance;
    }

    /// <summary>
    /// Lights the time row and plays clip 6 when time dropped, clip 7 otherwise.
    /// </summary>
    public void AnimateTime()
    {
        PowerBandHighlights[0].renderer.enabled = false;
        PowerBandHighlights[1].renderer.enabled = false;
        PowerBandHighlights[2].renderer.enabled = false;
        PowerBandHighlights[3].renderer.enabled = true;

        if (_prevTime > TdRunnerGame.TimeLeft)
        {
            AnimateTargetTime(_prevTime, TdRunnerGame.TimeLeft, PowerBandTime, TickerSoundClips[6]);
        }
        else
        {
            AnimateTargetTime(_prevTime, TdRunnerGame.TimeLeft, PowerBandTime, TickerSoundClips[7]);
        }
    }

    /// <summary>
    /// Clears the highlights and ticks the coins from the snapshot to the current balance.
    /// </summary>
    public void AnimateZoins()
    {
        PowerBandHighlights[0].renderer.enabled = false;
        PowerBandHighlights[1].renderer.enabled = false;
        PowerBandHighlights[2].renderer.enabled = false;
        PowerBandHighlights[3].renderer.enabled = false;

        int newZoins = ServiceManager.GetCoins();

        AnimateTargetScore(_prevZoins, newZoins, PowerBandCoins, TickerSoundClips[2]);

    }

    /// <summary>
    /// Lights the distance row and ticks from the snapshot distance to the current distance.
    /// </summary>
    public void AnimateCurrentDistance()
    {
        PowerBandHighlights[0].renderer.enabled = false;
        PowerBandHighlights[1].renderer.enabled = true;
        PowerBandHighlights[2].renderer.enabled = false;
        PowerBandHighlights[3].renderer.enabled = false;

        AnimateTargetScore(_prevDistance, TdRunnerGame.Distance, PowerBandDistance, TickerSoundClips[7]);
    }

    /// <summary>
    /// Lights the baskets row and starts the basket ticker. Storing the tries means a repeat call
    /// to OnPowerBandIn skips the ticker when no new tries were made.
    /// </summary>
    public void AnimateCurrentBaskets()
    {
        PowerBandHighlights[0].renderer.enabled = false;
        PowerBandHighlights[1].renderer.enabled = false;
        PowerBandHighlights[2].renderer.enabled = true;
        PowerBandHighlights[3].renderer.enabled = false;

        AnimateBaskets(TdShooterGame.Baskets, TdShooterGame.Tries, PowerBandBaskets);
        _targetTries = TdShooterGame.Tries;
    }

    /// <summary>
    /// Sets the targets and runs the first step immediately; later steps follow by Invoke. The
    /// snapshot is updated now, not when the ticker ends.
    /// </summary>
    void AnimateBaskets(int baskets, int tries, SpriteText textfield)
    {
        _targetBaskets = baskets;
        _targetTries = tries;

        _basketText = textfield;



        UpdateTargetBaskets();
        _prevTries = _targetTries;
        _prevBaskets = baskets;
    }

    /// <summary>
    /// Shows the current pair, then moves each count one step toward its target, every 0.2 s, until
    /// tries reach the target. From 0 / 0 toward 3 / 5, it shows 0/0, 1/1, 2/2, 3/3 and 3/4, then
    /// punches and writes "3 / 5".
    /// </summary>
    void UpdateTargetBaskets()
    {
        _basketText.Text = _targetCurBaskets + " / " + _targetCurTries;
        AudioPlayer.PlayOneShot(TickerSoundClips[5]);

        if (_targetCurBaskets < _targetBaskets)
        {
            _targetCurBaskets++;
        }

        if (_targetCurTries < _targetTries)
        {
            _targetCurTries++;
        }

        if (_targetCurTries < _targetTries)
        {
            Invoke("UpdateTargetBaskets", 0.2f);
        }
        else
        {
            iTween.PunchScale(_basketText.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.1f);
            FinishTargetBaskets();
        }
    }

    /// <summary>
    /// Writes the exact target pair.
    /// </summary>
    void FinishTargetBaskets()
    {
        _basketText.Text = _targetBaskets + " / " + _targetTries;
    }

    /// <summary>
    /// Counts a text from curscore to score in ten steps of 0.1 s each, playing clip on each step,
    /// and then writes the exact target. From 0 to 250, each step adds 25.
    /// </summary>
    void AnimateTargetScore(int curscore, int score, SpriteText textfield, AudioClip clip, int forceInc = -1)
    {

        // Finishes a ticker still running, which writes its final value into its own field before
        // the shared state is replaced.
        if (!_finishedTarget)
        {
            FinishedTargetScore();
        }

        textfield.Text = curscore.ToString();

        _finishedTarget = false;
        _targetScore = score;

        _targetText = textfield;
        _curTargetScore = curscore;

        _currentClip = clip;
        if (_currentClip != null)
        {
            AudioPlayer.PlayOneShot(_currentClip);
        }

        _targetPos = 0;

        // When the gap is under 10, the step becomes exactly 1 and the position skips ahead, so
        // only as many steps as the gap remain. From 0 to 4, it takes four steps of 1.
        int diff = System.Math.Abs(score - (int)_curTargetScore);
        _targetInc = (score - _curTargetScore) / 10.0f;
        if (diff < 10)
        {
            if (_targetInc > 0.0f)
            {
                _targetInc = 1.0f;
            }
            else
            {
                _targetInc = -1.0f;
            }

            _targetPos = 10 - diff;
        }

        // Equal values finish at once with no steps scheduled.
        if (score == _curTargetScore)
        {
            FinishedTargetScore();
        }
        else
        {
            Invoke("UpdateTargetScore", 0.1f);
        }
    }

    /// <summary>
    /// Each step truncates toward zero, so a fractional step loses its fraction. From 0 to 35, the
    /// step is 3.5, the text shows 3, 6 and so on up to 30, and FinishedTargetScore then writes 35.
    /// </summary>
    void UpdateTargetScore()
    {


        _curTargetScore = (int)(_curTargetScore + _targetInc);
        _targetText.Text = _curTargetScore.ToString();

        if (_currentClip != null)
        {
            AudioPlayer.PlayOneShot(_currentClip);
        }

        _targetPos++;

        if (_targetPos < 10)
        {
            Invoke("UpdateTargetScore", 0.1f);
        }
        else
        {
            iTween.PunchScale(_targetText.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.3f);
            FinishedTargetScore();
        }
    }

    /// <summary>
    /// Writes the exact target into whichever text the last ticker used.
    /// </summary>
    void FinishedTargetScore()
    {
        _finishedTarget = true;
        _targetText.Text = _targetScore.ToString();
    }

    /// <summary>
    /// Same stepping as AnimateTargetScore, but the text is formatted as m:ss. From 45 to 50, the
    /// gap is 5, so the step is 1 and the position starts at 5: five steps show 0:46 through 0:50.
    /// </summary>
    void AnimateTargetTime(int curscore, int score, SpriteText textfield, AudioClip clip, int forceInc = -1)
    {

        if (!_finishedTarget)
        {
            FinishedTargetTime();
        }
        if (curscore == score)
        {
            FinishedTargetTime();
            return;
        }

        // SetField keeps the time text visible while it ticks.
        SetField(textfield, curscore, string.Format("{0}:{1:00}", curscore / 60, curscore % 60));
        _finishedTarget = false;
        _targetScore = score;

        _targetText = textfield;
        _curTargetScore = curscore;

        _currentClip = clip;
        if (_currentClip != null)
        {
            AudioPlayer.PlayOneShot(_currentClip);
        }

        _targetPos = 0;

        int diff = System.Math.Abs(score - (int)_curTargetScore);
        _targetInc = (score - _curTargetScore) / 10.0f;
        if (diff < 10)
        {
            if (_targetInc > 0.0f)
            {
                _targetInc = 1.0f;
            }
            else
            {
                _targetInc = -1.0f;
            }

            _targetPos = 10 - diff;
        }
        if (curscore == score)
        {
            FinishedTargetTime();
        }
        else
        {
            Invoke("UpdateTargetTime", 0.1f);
        }
    }

    /// <summary>
    /// Each step truncates toward zero, then formats the value as m:ss.
    /// </summary>
    void UpdateTargetTime()
    {
        _curTargetScore = (int)(_curTargetScore + _targetInc);



        if (_currentClip != null)
        {
            AudioPlayer.PlayOneShot(_currentClip);
        }

        int val = (int)_curTargetScore;
        SetField(_targetText, val, string.Format("{0}:{1:00}", val / 60, val % 60));

        _targetPos++;

        if (_targetPos < 10)
        {
            Invoke("UpdateTargetTime", 0.1f);
        }
        else
        {
            iTween.PunchScale(_targetText.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.3f);
            FinishedTargetTime();
        }
    }

    /// <summary>
    /// Writes the exact target time as m:ss.
    /// </summary>
    void FinishedTargetTime()
    {
        _finishedTarget = true;
        SetField(_targetText, _targetScore, string.Format("{0}:{1:00}", _targetScore / 60, _targetScore % 60));
    }

    /// <summary>
    /// Drives the health bar, not the text, in steps of one tenth of the difference, with no
    /// small-gap branch, so it always takes ten steps. From 100 to 70, each step is -3 and the bar
    /// passes 97, 94 and so on down to 70.
    /// </summary>
    void AnimateTargetHealth(int curscore, int score, SpriteText textfield, AudioClip clip, int forceInc = -1)
    {

        if (!_finishedTarget)
        {
            FinishedTargetHealth();
        }

        _finishedTarget = false;
        _targetScore = score;

        _targetText = textfield;
        _curTargetScore = curscore;

        _currentClip = clip;
        if (_currentClip != null)
        {
            AudioPlayer.PlayOneShot(_currentClip);
        }

        _targetPos = 0;
	
	_targetInc = (score - _curTargetScore) / 10.0f;

        if (score == _curTargetScore)
        {
            FinishedTargetHealth();
        }
        else
        {
            Invoke("UpdateTargetHealth", 0.1f);
        }
    }

    /// <summary>
    /// Each step truncates toward zero before the bar is redrawn.
    /// </summary>
    void UpdateTargetHealth()
    {
        _curTargetScore = (int)(_curTargetScore + _targetInc);

        if (_currentClip != null)
        {
            AudioPlayer.PlayOneShot(_currentClip);
        }

        _targetPos++;

        SetPowerBarHealth((int)_curTargetScore);

        if (_targetPos < 10)
        {
            Invoke("UpdateTargetHealth", 0.1f);
        }
        else
        {
            FinishedTargetHealth();
        }
    }

    /// <summary>
    /// Only clears the running flag; the bar keeps whatever the last step drew.
    /// </summary>
    void FinishedTargetHealth()
    {
        _finishedTarget = true;
    }

    /// <summary>
    /// Which sub-game the HUD treats as active; EndCurrentGame reads it.
    /// </summary>
    public enum Game
    {
        None = 0,
        Running,
        Shooting,
        Complete
    }
}
