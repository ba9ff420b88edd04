/*
 * Runs a game that alternates between a running segment and a shooting segment, keeping the round
 * counters, the current mode and the singleton in static fields. Every static method reaches scene
 * objects through _instance, so Awake must run before any of them is called. EnterGame resets the
 * counters and builds the first level through TdPartData, the court, the shooter game and the HUD.
 * NextStage flips _segment between 1 (running) and 2 (shooting) and advances the round on each
 * return to running. LeaveGame hands off to whichever segment is active, and two camera presets
 * retune the shared SmoothFollow, SmoothLookAt and SmoothFOV components.
 */
using UnityEngine;

public class TdCompleteGame : MonoBehaviour
{
    public GameObject       GameContainer;
    public bool             ForceShooting;

    /// <summary>
    /// Shared by all code through the class; DismissGame clears it and ResumeGame sets it again.
    /// </summary>
    public static bool      GameActive = true;

    public SSSceneSettings sceneSettings;

    public AvatarContainer[] AvatarBuilders;
    
    public static void ApplySceneSettings(){
        // Both ResumeGame and EnterGame call this, so the menu manager gets this instance's
        // settings each time play starts or resumes.
        SSMenuManager.ApplySceneSettings(_instance.sceneSettings);
    }
    
    public static void DismissGame(){
        // ResumeGame undoes each of these steps: it unfreezes the runner animation and shows the
        // container again.
        GameActive = false;
        TdRunner.FreezeAnimation();
        TdRunnerInput.Disable();
        TdShooterInput.Disable();
        _instance.GameContainer.SetActive(false);
    }

    /// <summary>
    /// EnterGame sets this true only when the PlayerPrefs key is missing, and writes the key at the
    /// same moment, so each later EnterGame sees false.
    /// </summary>
    private static bool _firstRun = false;
    
    /// <summary>
    /// StartGame sets this true and EnterGame sets it false; while it is false, ResumeGame
    /// broadcasts RESET again.
    /// </summary>
    private bool _introComplete = false;
    public static void ResumeGame(){
        Debug.Log("ResumeGame:" + _instance._introComplete);
        if (!_instance._introComplete){
            PlayMakerFSM.BroadcastEvent("RESET");    
        }
        TdHUD.SetCoin(ServiceManager.GetCoins());
        _instance.GameContainer.SetActive(true);
        TdHUD.DismissTutorial();
        TdRunner.UnFreezeAnimation();
        // Every avatar builder is rebuilt on each resume, and this happens before the scene
        // settings are applied.
        for (var i = 0; i < _instance.AvatarBuilders.Length; i++ ){
            _instance.AvatarBuilders[i].Builder.Build();
        }
        ApplySceneSettings();
        GameActive = true;

        // Time scale is set to zero only when DisplayEndLevelScreen returns false; otherwise it
        // keeps whatever value it already had.
        if (!TdHUD.DisplayEndLevelScreen()){
            Time.timeScale = 0;
        }
    }
    
    public static void EnterGame(){
        if (PlayerPrefs.HasKey("TDFirstRunComplete")){
            _firstRun = false;
        }else {
            _firstRun = true;
            PlayerPrefs.SetInt("TDFirstRunComplete", 1);
        }
        
        ApplySceneSettings();
        // A shooting-camera switch may still be queued by NextStage, and cancelling it stops it
        // from firing after a new game has started.
        _instance.CancelInvoke("SetShootingCameraHelper");
        Resources.UnloadUnusedAssets();
        TdRunnerInput.Disable();
        TdShooterInput.Disable();
        TdShooterGame.ResetNewGame();

        TdTrack.CreateTracks();
        TdTrack.ResetAll();

        _round = 0;
        _total_round = 0;
        _segment = 1;
        _gameMode = TdGameMode.RUN;

        // ForceRound is used once here and then reset to -1, so the next EnterGame starts from
        // round 0 again.
        if (_instance.ForceRound != -1){
            _round = _instance.ForceRound;
            _total_round = _instance.ForceRound;
            _instance.ForceRound = -1;
        }
        
        // Level is round + 1, so round 0 gives level 1; TdPartData reads its per-level arrays at
        // level - 1.
        TdPartData.SetLevel(Mathf.Clamp(_round + 1, 0, 15));
        TdCourt.SetupCourt(TdPartData.HoopLocation, 1.0f, TdPartData.BlockerPattern);
        TdShooterGame.SetupHoopGame( _round + 1 );
        // The HUD shows the unclamped total round count, while the court and the shooter use the
        // clamped round.
        TdHUD.BringInHoop(_total_round + 1);
        SetRunningCamera();
        
        TdRunnerGame.ResetGame();
        _instance._introComplete = false;
        PlayMakerFSM.BroadcastEvent("RESET");
        TdRunner.SetAvatarAnimation("ForceIdle");
    }

    public TdRunner RunnerScript;
    public TdShooter ShooterScript;

    public static GameObject GetContainer(){
        return _instance.GameContainer;
    }
    
    public static TdGameMode GetGameMode(){
        return _gameMode;
    }

    public static void LeaveGame(){
        // Segment 1 is running; any other value means the shooting segment is active and may still
        // have a camera switch queued.
        if ( _segment == 1 )
        {
            TdRunnerGame.LeaveGame();
        }else{
            _instance.CancelInvoke("SetShootingCameraHelper");
            
            TdShooterGame.LeaveGame();   
        }
    }
    
    /**
        Dynamic Camera Setups
     */
    public SmoothFollow TdRunnerSmoothFollow;
    public SmoothFollow TdShootSmoothFollow;
    public SmoothLookAt TdLookAt;
    public SmoothFOV TdFov;

   public Transform ShootCamTarget;
    public Transform RunCamTarget;
    public GameObject RunningBall;

    /// <summary>
    /// Set in Awake; if a static method runs before Awake, its dereference of this null field
    /// throws.
    /// </summary>
    private static TdCompleteGame _instance;
    
    void Awake(){
        _instance = this;
    }
    void Start(){
        // Segment data must be loaded before EnterGame, NextStage or ForceShootingStage calls
        // TdPartData.SetLevel.
        TdPartData.LoadFrom("Trunker Dunker/Segment_Data");
    }
    
    /**
        Manage game loop
     */
    private static int _round = 0;
    private static int _total_round = 0;
    private static int _segment = 1;

    public static int Round{
        get{
            return  _round;
        }
    }

    public static int TotalRound{
        get{
            return  _total_round;
        }
    }
    
    public static bool  FirstRun{
        get{
            return _firstRun;
        }
    }

    private static TdGameMode _gameMode = TdGameMode.RUN;
    
    private void Init(){
        // The setup runs only when the menu manager has no container yet.
        if (SSMenuManager.GetContainer() == null){
            SSMenuManager.SetContainer();
            PlayMakerFSM.BroadcastEvent("RESET");
            Resources.UnloadUnusedAssets();
            SSMenuManager.DismissTaxi();
        }
    }
    
    public static void HideRunnerBall(){
        _instance.RunningBall.SetActive(false);
    }

    /// <summary>
    /// Running to shooting keeps the round; shooting to running advances it. Once past 15 the round
    /// wraps to 13, so play cycles 13, 14, 15, 13 and so on.
    /// </summary>
    public static void NextStage(){
        Debug.Log("NextStage: " + _round + " "   );
        if ( _segment == 1 ){
            _gameMode = TdGameMode.SHOOT;

            TdRunnerGame.LeaveGame();
            TdRunnerInput.Disable();
            TdShooterGame.EnterGame(_round, 0);
            // The camera switch waits one second; LeaveGame, EnterGame and the next NextStage
            // cancel it if it is still pending.
            _instance.Invoke("SetShootingCameraHelper", 1.0f);
            _segment = 2;
        }else {
            _instance.CancelInvoke("SetShootingCameraHelper");
            Debug.Log( "Enter Run Game" );
            _round++;
            if ( _round > 15 ){
                _round = 13;
            }
            _total_round++;
            // The earlier wrap already keeps _round at or below 15, so this clamp does not change
            // the result.
            _round = Mathf.Clamp(_round, 0, 15);

            _gameMode = TdGameMode.RUN;
            _instance.RunningBall.SetActive(true);
            TdShooterGame.LeaveGame();
            TdRunnerGame.EndOfSection = true;

            TdHUD.BringInPowerBandNormal();

            TdHUD.BringInHoop(_total_round + 1);

            Debug.Log( "Setup next cout" );
            TdPartData.SetLevel(Mathf.Clamp(_round + 1, 0, 15));
            TdCourt.SetupCourt(TdPartData.HoopLocation, 1.0f, TdPartData.BlockerPattern);
            TdShooterGame.SetupHoopGame( _round + 1 );
            // The track uses the same clamped level as the court, so both match the round just
            // entered.
            TdTrack.NextTrack(Mathf.Clamp(_round + 1, 0, 15));

            TdRunnerGame.EnterGame();

            SetRunningCamera();
            _segment = 1;
        }

        // Unlike EnterGame, this leaves ForceRound set, so while it is not -1 every stage change
        // sets _round back to it.
        if (_instance.ForceRound != -1){
            _round = _instance.ForceRound;
        }
    }
    
    /// <summary>
    /// Invoke and CancelInvoke find this method by its string name, so renaming it breaks the
    /// delayed camera switch.
    /// </summary>
    private void SetShootingCameraHelper(){
        SetShootingCamera();
    }
    
    /// <summary>
    /// Compared with the running preset, this one narrows the field of view from 60 to 45 and pulls
    /// the camera back from 2.2 to 4.8. It also follows ShootCamTarget without smoothing and turns
    /// off the look-at.
    /// </summary>
    public static void SetShootingCamera(){
        TdRunner.ForceMoveToCenter();
        _instance.TdLookAt.enabled = false ;
        _instance.TdFov.target = 45.0f;
        _instance.TdRunnerSmoothFollow.distance = 4.8f;
        _instance.TdRunnerSmoothFollow.height = 0.6f;
        _instance.TdRunnerSmoothFollow.heightDamping = 1.0f;
        _instance.TdRunnerSmoothFollow.target = _instance.ShootCamTarget;
        _instance.TdRunnerSmoothFollow.smooth = false;
    }
    
    public static void SetRunningCamera(){

        _instance.TdLookAt.enabled = true;
        _instance.TdFov.target = 60.0f;
        _instance.TdRunnerSmoothFollow.distance = 2.2f;
        _instance.TdRunnerSmoothFollow.height = 0.4f;
        _instance.TdRunnerSmoothFollow.heightDamping = 6.0f;
        _instance.TdRunnerSmoothFollow.target = _instance.RunCamTarget;
        _instance.TdRunnerSmoothFollow.smooth = true;
        
    }

    /// <summary>
    /// With ForceShooting set, the running segment is skipped and play goes straight to the
    /// shooting stage.
    /// </summary>
    private void StartGame(){
        _introComplete = true;
        if (ForceShooting){
            ForceShootingStage();
        }else {
            TdRunnerGame.EnterGame();
        }
        
    }
    
    
    public static void ForceShootingStage(){
        TdRunnerGame.LeaveGame();
        
        // SetLevel clamps the level itself, but NextTrack here gets round + 1 unclamped. _segment
        // and _gameMode are not changed here.
        TdPartData.SetLevel(_round + 1);
        TdTrack.NextTrack(_round+1);
        TdCourt.SetupCourt(TdPartData.HoopLocation, 1.0f, TdPartData.BlockerPattern);

        TdShooterGame.EnterGame(_round, 0);
    }

    private void DismissMainMenu(){
        ResumeGame();
    }

    /// <summary>
    /// -1 means no override; any other value picks the starting round in EnterGame and pins the
    /// round in NextStage.
    /// </summary>
    public int ForceRound = -1;

}
