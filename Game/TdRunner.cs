/*
 * Drives the single player runner of the running game: a MonoBehaviour whose Awake stores itself
 * in a static field, so the many static members act on that one instance. Forward motion is a
 * chain of iTween moves. NextTarget and NextTargetPath start one move after another, and each
 * move's completion calls the next. Lane changes are scheduled with Invoke and applied later by
 * RunnerGoLeft and RunnerGoRight. Update advances the boost, slowdown, queued-dodge and
 * once-per-second score timers, while Hit, DashHit and RampHit lower health derived from the
 * avatar's attributes and hand off to the HUD's continue prompt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiveVik.Data.Entities.Output.Account;

public class TdRunner : MonoBehaviour {

	/// <summary>
	/// Movement state of the runner. Run also serves as the empty value of the dodge queue, and
	/// None is the no-state value that Update compares against TdRunnerInput.tutorialToCheck.
	/// </summary>
	public enum State {
		Stop,
		Run,
		DodgeLeft,
		DodgeRight,
		Jump,
		Duck,
		Sliding,
		Controlled,
		None
	}

	public enum DeathType {
		DashHit,
		Hit
	}

	/// <summary>
	/// Lane the runner occupies; None is used by _positionGoTo to mean no lane change is in flight.
	/// </summary>
	public enum TrackPosition {
		Left,
		Center,
		Right,
		None
	}

	/// <summary>
	/// Animation state names handed to the controller's MecState; PlayVoiceEffect compares incoming
	/// names against SlideBegin and SlideEnd by string equality.
	/// </summary>
	public static string Dribble = "Dribble";
	public static string Run = "Run";
	public static string PassRT = "PassRT";
	public static string PassLF = "PassLF";
	public static string CatchRT = "CatchRT";
	public static string CatchLF = "CatchLF";

	public static string SlideBegin = "SlideBegin";
	public static string Slide = "Slide";
	public static string SlideEnd = "SlideEnd";
	public static string DodgeLF = "DodgeLF";
	public static string DodgeRT = "DodgeRT";
	public static string Duck = "Duck";
	public static string LeanLF = "LeanLF";
	public static string JumpOver = "JumpOver";
	public static string Fall = "Fall";
	public static string Idle = "Idle";
	public static string Shoot = "Shoot";
	public static string JumpTramp = "JumpTramp";
	public static string JumpDunk = "JumpDunk";

	/// <summary>
	/// Reads the animation controller's current state number; isSliding treats the values 4, 5 and
	/// 6 as sliding.
	/// </summary>
	public static int CurrentAnimationState{
		get {
			return _instance.animCtrl.GetCurrentState();
		}
	}
	
	/// <summary>
	/// Pending dodge waiting for the current one to finish; State.Run means nothing is queued.
	/// AddtoQueue fills it only when it is empty, and QueuedDodge and ClearDodge reset it.
	/// </summary>
	private State _queueState = State.Run;
	private TrackPosition _position = TrackPosition.Center;
	/// <summary>
	/// Lane the runner is heading to during a dodge, set by Dodge and reset to None by RunnerGoLeft
	/// or RunnerGoRight once the delayed lane change lands.
	/// </summary>
	private TrackPosition _positionGoTo = TrackPosition.None;
	public float speedDashSpeed = 1.05f;
	/// <summary>
	/// Seconds since the last dodge started or landed: zeroed by Dodge and the RunnerGo methods,
	/// advanced in Update.
	/// </summary>
	public float _dodgeTimeEllapsed; 
	/// <summary>
	/// Seconds the current speed boost has lasted; Update compares it with the boost duration to
	/// start flickering and then to end the boost.
	/// </summary>
	private float _speedBoostTime;
	public float slowDownTime = 1.5f;
	private System.Collections.IEnumerator _removeSpeedBoostCallback;
	private bool _approachingRamp;
	public int health = 100;
	private int _curHealth;
	private int _extraLives;
    private int _timeMultiplier;
    public float _speedAnimationFactor;
    public float SlideSpeed = 2f;
	
	private DeathType _death;
	/// <summary>
	/// Time.time at which the last slowdown was applied, or -1 when none is active; Update restores
	/// speed once slowDownTime has passed since this moment.
	/// </summary>
	private float _slowDownTimeHit = -1f;
	/// <summary>
	/// _speed is the base movement speed set by SetBaseStats; _speedFactor multiplies it and is
	/// mirrored onto the running tween by SetMovementSpeedFactor.
	/// </summary>
	private float _speed, _speedFactor = 1f;
	/// <summary>
	/// Each min/max pair bounds the stat that SetBaseStats interpolates from the avatar's attribute
	/// value.
	/// </summary>
	public float minSpeed, maxSpeed;
	private float _skill;
	public float minSkill, maxSkill;
	private float _power;
	public float minPower, maxPower;
	private float _endurance;
	public float minEndurance, maxEndurance;
	private bool _hasBall = true;
	public bool GameOver = false;
	private TdRunner.State _endAnimationState = State.None;
	
	public static State CurrentState{
		get{
			return _instance._state;
		}
	}

	/// <summary>
	/// True when the state is Sliding or the animation controller reports state 4, 5 or 6, so a
	/// slide still playing in the animator blocks Dodge even after _state has moved on.
	/// </summary>
	public static bool isSliding(){
		if(CurrentState == State.Sliding || CurrentAnimationState == 4 || CurrentAnimationState == 5 || CurrentAnimationState == 6){
			return true;
		}
		return false;
	}
	
	public static TrackPosition TrackPos {
		get {
			return _instance._position;
		}
	}
	
	public static TrackPosition TrackPosGoTo {
		get {
			return _instance._positionGoTo;
		}
	}
	
	public static float DodgeTimeEllapsed {
		get {
			return _instance._dodgeTimeEllapsed;
		}
	}
	
	public static Vector3 CurrentPos {
		get {
			return _instance.transform.position;
		}
	}
	
	public float dodgeTime;
	public GameObject bodyRoot;
	
	public GameObject ball;
	
	public AvatarContainer avatar;
	
	private string _sideToPass;
	
	/// <summary>
	/// Delay between starting a dodge and the lane change taking effect, which is half of
	/// dodgeTime: a dodgeTime of 0.4 lands the lane switch after 0.2 seconds.
	/// </summary>
	public static float DodgeTime {
		get {
			return _instance.dodgeTime * 0.5f;
		}
	}
	
	/// <summary>
	/// Set in Awake. Every static member dereferences it, so none of them may be used before this
	/// component's Awake has run.
	/// </summary>
	private static TdRunner _instance;
	
	static public TdRunner Instance{
		get{
			return _instance;
		}
	}

	/// <summary>
	/// For lane dodges, the target counts as reached when the runner is already in that lane or
	/// already heading there through _positionGoTo. Jump and Duck only check the current state, and
	/// any other state returns false.
	/// </summary>
	public static bool isInCorrectPosition(TdRunner.State state){
		if(state == TdRunner.State.DodgeLeft){
			if(TrackPos == TrackPosition.Left || TrackPosGoTo == TrackPosition.Left){
				return true;
			}
		}
		if(state == TdRunner.State.DodgeRight){
			if(TrackPos == TrackPosition.Right || TrackPosGoTo == TrackPosition.Right){
				return true;
			}
		}
		if(state == TdRunner.State.Run){
			if(TrackPos == TrackPosition.Center){
				return true;
			}
		}
		if(state == TdRunner.State.Jump){
			if(CurrentState == State.Jump){
				return true;
			}
		}
		if(state == TdRunner.State.Duck){
			if(CurrentState == State.Duck){
				return true;
			}
		}
		return false;
	}

	public static void SetTrackPosition(TrackPosition position){
			_instance._position = position;
	}
	
	public static void ApproachingRamp(bool approaching){
			_instance._approachingRamp = approaching;
	}

	/// <summary>
	/// Overwrites the state directly, without updating the animation or _prevState.
	/// </summary>
	static public void SetState(TdRunner.State newstate){
			_instance._state = newstate;
	}
	
	/// <summary>
	/// A gender value of 1 selects the male clip arrays and any other value the female ones.
	/// Random.Range with int arguments excludes its upper bound, so any index of the chosen array
	/// can be picked, but the array must not be empty.
	/// </summary>
	public static void PlayOuchSound(){
		if(ServiceManager.GetCurrentAvatarGender() == 1){
			_instance.VoiceSource.PlayOneShot(_instance.OuchSoundsMale[UnityEngine.Random.Range(0, _instance.OuchSoundsMale.Length)]);
		}else{
			_instance.VoiceSource.PlayOneShot(_instance.OuchSoundsFemale[UnityEngine.Random.Range(0, _instance.OuchSoundsFemale.Length)]);
		}
	}
	
	/// <summary>
	/// Plays only when Random.value exceeds 0.4, which is roughly 60 percent of calls. The clip is
	/// assigned to VoiceSource.clip, so a later call made before the delay expires replaces it.
	/// </summary>
	public static void PlayExcitedSound(float delay){
		
		if(UnityEngine.Random.value > 0.4){
            if(ServiceManager.GetCurrentAvatarGender() == 1){
                _instance.VoiceSource.clip = _instance.ExcitedSoundsMale[UnityEngine.Random.Range(0, _instance.ExcitedSoundsMale.Length)];
            }else{
                _instance.VoiceSource.clip = _instance.ExcitedSoundsFemale[UnityEngine.Random.Range(0, _instance.ExcitedSoundsFemale.Length)];
            }
		    _instance.VoiceSource.PlayDelayed(delay);	
		}
	}
	
	/// <summary>
	/// Same pattern as PlayExcitedSound with a 0.5 threshold, so about half of all calls play a
	/// pickup clip.
	/// </summary>
	public static void PlayPickUp(float delay){
		
		if(UnityEngine.Random.value > 0.5){
            if(ServiceManager.GetCurrentAvatarGender() == 1){
                _instance.VoiceSource.clip = _instance.PickSoundsMale[UnityEngine.Random.Range(0, _instance.PickSoundsMale.Length)];
            }else{
                _instance.VoiceSource.clip = _instance.PickSoundsFemale[UnityEngine.Random.Range(0, _instance.PickSoundsFemale.Length)];
            }
		    _instance.VoiceSource.PlayDelayed(delay);	
		}
	}
	public static void aboutToLaunch(){
		_instance.animCtrl.condition = "rampLaunchPrepare";

	}

	/// <summary>
	/// Clears any pending dodge first and gives the controller the jump height and the object to
	/// move. It then snaps the lane to Center through CenterRunner before starting the animation,
	/// so every launch leaves from the center lane.
	/// </summary>
	public static void rampLaunch(float height, string animation){
        ClearDodge();
		_instance.animCtrl.jumpTrampHeight = height;
		_instance.animCtrl.jumpDunkSimpleObject = _instance.gameObject;
		CenterRunner();
        Debug.Log("RampLaunch "+_instance.animCtrl.jumpDunkSimpleObject);
		SetAvatarAnimation(animation);
	}


	public static void launchComplete(){
        ClearDodge();
	}

	static public void setFOV(float fov){
		_instance.CameraFOV.target = fov;
	}

	/// <summary>
	/// 60 is the default FOV, which ResetGame, RemoveSpeedBoost and StopSliding also restore;
	/// StartSliding raises it to 70 and ApplySpeedBoost to 75.
	/// </summary>
	static public void resetFOV(){
		setFOV(60f);
	}
	
	public AudioSource CatchClip;
	public AudioSource SwipeClip;
	public AudioClip swipeSound;
	public AudioSource ThrowClip;
	public AudioSource VoiceSource;
	
	public AudioClip[] OuchSoundsFemale, OuchSoundsMale, ExcitedSoundsFemale, ExcitedSoundsMale, PickSoundsFemale, PickSoundsMale, PostExcitedSoundsFemale, PostExcitedSoundsMale;
	
	/// <summary>
	/// Plays on about 80 percent of calls, those where Random.value is above 0.2.
	/// </summary>
	public static void PlayPostExcitedSound(float delay){
		
		if(UnityEngine.Random.value > 0.2){
            if(ServiceManager.GetCurrentAvatarGender() == 1){
                _instance.VoiceSource.clip = _instance.PostExcitedSoundsMale[UnityEngine.Random.Range(0, _instance.PostExcitedSoundsMale.Length)];
            }else{
                _instance.VoiceSource.clip = _instance.PostExcitedSoundsFemale[UnityEngine.Random.Range(0, _instance.PostExcitedSoundsFemale.Length)];
            }
		    _instance.VoiceSource.PlayDelayed(delay);	
		}
	}
	
	public static float AnimationSpeed {
		get {
			return _instance._speedAnimationFactor;
		}
	}
	
	public SmoothFOV CameraFOV;
	public SmoothFollow CameraSmoothFollow;
	public AvatarContainer Container;
	public Color[] PowerBoostColors;
	
	public static void playSphereHitEffect(){
		_instance.sphereHitEffect1.Emit();
		_instance.sphereHitEffect2.Emit();	
	}
	/// <summary>
	/// Plays the state at 1 plus the avatar's animation factor (a factor of 0.25 gives speed 1.25),
	/// then triggers any matching voice line.
	/// </summary>
	public static void SetAvatarAnimation(string state)
	{
		_instance.animCtrl.MecState (state, 1f+_instance._speedAnimationFactor);
		PlayVoiceEffect(state);
	}

	private static void PlayVoiceEffect(string state){
		if( state == SlideBegin){
			PlayExcitedSound( UnityEngine.Random.Range(0.0f, 0.25f));
		}

		if( state == SlideEnd){
			PlayPostExcitedSound(UnityEngine.Random.Range(0.2f, 0.5f));
		}

	}

	public static void SetAvatarAnimation(string state, float speed)
	{
		_instance.animCtrl.MecState (state, speed);
		PlayVoiceEffect(state);
	}
	
	/// <summary>
	/// Runs on the instance as a coroutine, so the animation starts after delay seconds; Unity
	/// stops the coroutine if the runner's GameObject is deactivated first.
	/// </summary>
	public static void SetAvatarAnimation(float delay, string state, float speed)
	{
		_instance.StartCoroutine( PlayAvatarAnimation( state,  speed, delay));
	}
	
	static private IEnumerator PlayAvatarAnimation(string state, float speed, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		_instance.animCtrl.MecState (state, speed);
		PlayVoiceEffect(state);
	}

	public static bool HasBall {
		get {
			return _instance._hasBall;
		}
	}

	/// <summary>
	/// Compares against BaseHealth, which is 100 plus the endurance stat; endurance 20 gives 120.
	/// </summary>
	public static bool HasFullHealth(){
		if(Health >= BaseHealth){
			return true;
		}
		return false;
	}

	public static int BaseHealth {
		get {
			return 100 + (int)BaseEndurance;
		}
	}
	public static int Health {
		get{
            return _instance._curHealth;
        }
	}
	public static int Lives {
		get{
			return _instance._extraLives;
		}
	}
	
	public static int TimeMulti {
		get{
			return _instance._timeMultiplier;
		}
	}
	
	/// <summary>
	/// Stores the value under a key built from the current avatar's ID plus a suffix, so each
	/// avatar keeps its own multiplier; Start reads the same key back.
	/// </summary>
	public static void SetTimeMulti(int val){
		_instance._timeMultiplier = val;
		PlayerPrefs.SetInt( ServiceManager.GetCurrentAvatar().ID + "timeMultiTD", _instance._timeMultiplier);
	}
	
	public static void AddLife(int amount){
	}
	
	public static void UseLife(){
	}
	private bool _flickerBoost;
	
	/// <summary>
	/// The speed boost is tracked only through the Invincible flag, which ApplySpeedBoost sets and
	/// RemoveSpeedBoost clears.
	/// </summary>
	public static bool HasSpeedBoost() {
		return _instance.Invincible;
	}

	/// <summary>
	/// Only changes the camera FOV target; StopSliding puts it back to 60.
	/// </summary>
	public static void StartSliding(){
		_instance.CameraFOV.target = 70f;
	}

	public static void StopSliding(){
		_instance.CameraFOV.target = 60f;
	}
	
	public static string BallOnSide {
		get {
			return _instance._sideToPass;
		}
	}

	public static float BaseSpeed {
		get {
			return _instance._speed;
		}
	}

	public static float BaseSkill {
		get {
			return _instance._skill;
		}
	}

	public static float BaseEndurance {
		get {
			return _instance._endurance;
		}
	}

	public static float BasePower {
		get {
			return _instance._power;
		}
	}

	public static float MaxSpeed {
		get {
			return _instance.maxSpeed;
		}
	}
	
	public static float MaxSkill {
		get {
			return _instance.maxSkill;
		}
	}
	
	public static float MaxEndurance {
		get {
			return _instance.maxEndurance;
		}
	}
	
	public static float MaxPower {
		get {
			return _instance.maxPower;
		}
	}
	
	/// <summary>
	/// Called when a lane change lands. If a dodge was queued in the meantime, it only raises
	/// QueuedDodgeSet so that Update performs the dodge on the next frame; otherwise the runner
	/// returns to Run. Does nothing after game over or while input is disabled.
	/// </summary>
	public static void DodgeComplete(){
		if(_instance.GameOver){
			return;	
		}
		if(!TdRunnerInput.Enabled)
			return;
		if(_instance._queueState != State.Run){
			QueuedDodgeSet = true;
			return;
		}
		
		if(_instance._state != State.Run){
			_instance.ResumeRunning();
		}
	}
	
	/// <summary>
	/// Drops any queued dodge together with its pending flag, so that a stale swipe is not replayed
	/// after a launch, a centering or a Stop or Jump animation.
	/// </summary>
	public static void ClearDodge(){
		_instance._queueState = State.Run;
		TdRunner.QueuedDodgeSet = false;
	}
	
	public static bool QueuedDodgeSet = false;
	
	/// <summary>
	/// Invoked from Update when QueuedDodgeSet is raised. The flag is cleared first, the runner is
	/// forced back to Run, and the queued state is performed through Dodge before the queue is
	/// emptied, so each queued dodge runs once.
	/// </summary>
	public void QueuedDodge(){
		if(_instance.GameOver){
			return;	
		}
		if(!TdRunnerInput.Enabled)
			return;
		TdRunner.QueuedDodgeSet = false;
		if(_instance._state != State.Run){
			_instance.ResumeRunning();
		}
		Dodge(_instance._queueState);
		_instance._queueState = State.Run;
	}

	/// <summary>
	/// Holds at most one pending dodge; a request is ignored while another is already queued.
	/// </summary>
	public static void AddtoQueue(State to){
		if(_instance.GameOver){
			return;	
		}
		if(!TdRunnerInput.Enabled)
			return;
		if(_instance._queueState != State.Run){
			return;
		}
		
		_instance._queueState = to;
	}
	
	/// <summary>
	/// A lane dodge sets _positionGoTo at once and moves one lane after DodgeTime via Invoke; a
	/// DodgeLeft from Right heads to Center, not to Left. A dodge toward the lane the runner
	/// already occupies does nothing. Duck and Jump change state and animation immediately. Sliding
	/// and game over block every dodge.
	/// </summary>
	public static void Dodge(State to){
		if(_instance.GameOver)
			return;
		if(isSliding()){
			return;
		}
		if(to == State.DodgeLeft && _instance._position != TrackPosition.Left){
			_instance._dodgeTimeEllapsed = 0;
			if(_instance._position == TrackPosition.Center){
				_instance._positionGoTo = TrackPosition.Left;
			}else{
				_instance._positionGoTo = TrackPosition.Center;
			}
			_instance.Invoke("RunnerGoLeft", DodgeTime);
		}else if(to == State.DodgeRight && _instance._position != TrackPosition.Right) {
			_instance._dodgeTimeEllapsed = 0;
			if(_instance._position == TrackPosition.Center){
				_instance._positionGoTo = TrackPosition.Right;
			}else{
				_instance._positionGoTo = TrackPosition.Center;
			}
			_instance.Invoke("RunnerGoRight", DodgeTime);
		}else if( to == State.Duck || to == State.Jump ){
			_instance._state = to;
			_instance.animCtrl.condition = "Dodge";
			_instance.SetAnimForState();
		}
	}

	/// <summary>
	/// Snaps the lane to Center at once, without the delayed Invoke that Dodge uses, and sets the
	/// controller condition for the trampoline dunk.
	/// </summary>
	public static void CenterRunner(){
        ClearDodge();
			_instance.animCtrl.condition = "JumpTrampDunk";
			_instance._position = TrackPosition.Center;


	}
	
	/// <summary>
	/// Delayed half of a right dodge: from Center the runner goes Right, and from any other lane it
	/// goes to Center, matching the target that Dodge already wrote into _positionGoTo.
	/// </summary>
	private void RunnerGoRight(){
		if(_position == TrackPosition.Center){
				_position = TrackPosition.Right;
		}else{
				_position = TrackPosition.Center;
		}
		_positionGoTo = TrackPosition.None;
		_dodgeTimeEllapsed = 0;
		DodgeComplete();
	}
	
	private void RunnerGoLeft(){
		if(_position == TrackPosition.Center){
				_position = TrackPosition.Left;
		}else{
				_position = TrackPosition.Center;
		}
		_positionGoTo = TrackPosition.None;
		_dodgeTimeEllapsed = 0;
		DodgeComplete();
	}
	
	/// <summary>
	/// Hides the held ball, disables input and spawns a copy at the ball's pose. The original ball
	/// is reparented under the copy at its origin, so it travels hidden with the thrown object. The
	/// side string picks the pass animation and is remembered for BallOnSide; anything other than
	/// "right" counts as left. The returned object goes back through ReturnBall.
	/// </summary>
	public static GameObject PassBall(string side){
		_instance.HideBall();
		TdRunnerInput.Enabled = false;
		GameObject thrown = Instantiate(_instance.ball, _instance.ball.transform.position, _instance.ball.transform.rotation) as GameObject;
		_instance.ball.transform.parent = thrown.transform;
		_instance.ball.transform.localPosition = Vector3.zero;
		if(side == "right"){
			_instance._sideToPass = "right";
			SetAvatarAnimation(PassRT, 1f+_instance._speedAnimationFactor);
		}else{
			_instance._sideToPass = "left";
			SetAvatarAnimation(PassLF, 1f+_instance._speedAnimationFactor);
		}
		_instance.ThrowClip.Play();
		return thrown;
	}
	
	private void HideBall(){
		_instance._hasBall = false;
		_instance.ball.SetActive(false);
	}
	
	private Vector3 _curDir;
	
	/// <summary>
	/// Predicts where the runner will be after time seconds along its current straight-line
	/// direction: speed 10, factor 1 and time 0.5 give a point 5 units ahead. _curDir is set only
	/// by the straight track moves in NextTarget.
	/// </summary>
	public static Vector3 GetReturnBallTarget(float time){
		return _instance.transform.position + _instance._curDir * _instance._speed * _instance._speedFactor * time;
	}
	
	/// <summary>
	/// Reattaches the original ball to the avatar's active ball controller before destroying the
	/// passed object, because Destroy also removes an object's children and the original ball was
	/// parented under the thrown copy.
	/// </summary>
	public static void ReturnBall(GameObject ball, string side){
		Debug.Log("TdRunner:Return ball: ");
		TdRunnerInput.Enabled = true;
		_instance.CatchClip.Play();
		_instance.ball.transform.parent = _instance.avatar.GetActiveBallController().transform;
		_instance.ball.transform.localPosition = Vector3.zero;
		Destroy(ball);
		_instance._hasBall = true;
		_instance.ball.SetActive(true);
	}
	
	/// <summary>
	/// Tweens bodyRoot's local z rotation to angle over time seconds at constant speed.
	/// </summary>
	public static void OrientBodyTo(float angle, float time){
		iTween.RotateTo(_instance.bodyRoot, iTween.Hash("z", angle, "islocal", true, "time", time, "easetype", iTween.EaseType.linear));
	}
	
	
	
	/// <summary>
	/// Uses a fixed dunk height of 1.45 and this runner as the object the controller moves.
	/// </summary>
	public static void ShowDunk(State dir, string animation, Vector3 position){
		_instance.animCtrl.jumpDunkSimpleHeight = 1.45f;
		_instance.animCtrl.jumpDunkSimpleObject = _instance.gameObject;
		_instance.animCtrl.condition = "JumpDunkSimple";
		
		SetAvatarAnimation(animation);
	}
	
	public void AnimateJumpAirTimeComplete(){
		Debug.Log("AnimateJumpAirTimeComplete");
		_instance.animCtrl.isDunkingDown = false;
		_instance.animCtrl.isDunkingUp = false;
	}
	
	/// <summary>
	/// Returns the camera to its default follow behaviour and clears both dunk flags on the
	/// controller.
	/// </summary>
	public static void ResetCameraLookAt(){
		TdRunnerGame.SetCameraLookAt(null);
		TdRunnerGame.EnableSmoothLookFollow(true);
		_instance.animCtrl.isDunkingDown = false;	
		_instance.animCtrl.isDunkingUp = false;
	}

	/// <summary>
	/// Unlike Hit, the damage is not reduced by endurance, and the continue prompt opens on every
	/// ramp hit whatever health remains; the method always returns false. hitLocations needs at
	/// least four entries: 0 for any unrecognised location, 1 for left, 2 for right and 3 for high.
	/// </summary>
	public static bool RampHit(int amount, string hitLocation){
		_instance._curHealth -= amount;
		TdHUD.SetHealth(_instance._curHealth);
		GameObject fx = _instance.hitEffect.gameObject;
		if(hitLocation == "left") {
			fx.transform.parent = _instance.hitLocations[1];
			fx.transform.localPosition = Vector3.zero;
		}else if( hitLocation == "right"){
			fx.transform.parent = _instance.hitLocations[2];
			fx.transform.localPosition = Vector3.zero;			
		}else if( hitLocation == "high"){
			fx.transform.parent = _instance.hitLocations[3];
			fx.transform.localPosition = Vector3.zero;			
		}else{
			fx.transform.parent = _instance.hitLocations[0];
			fx.transform.localPosition = Vector3.zero;
		}
		_instance.hitEffect.Play();
		_instance._death = DeathType.Hit;
		TdHUD.Continue(false);

		
		return false;
	}

	/// <summary>
	/// Defeat path: stops dash damage, pauses all tweens, reports the defeat, disables input and
	/// idles the avatar.
	/// </summary>
	public void DefeatCallBack(){
		_instance.CancelInvoke("DashUpdate");
		StopRunning();
		TdRunnerGame.Defeat();
		TdRunnerInput.Disable();
		SetAvatarAnimation("ForceIdle");
	}
	
	public void ExtraLifeCallBack(){
		ExtraLife();
	}
	
	/// <summary>
	/// Costs 15 coins, or 25 after a dash death. On payment, health is zeroed and refilled with
	/// BaseHealth, which AddHealth clamps to 100 plus power times 100; endurance 20 and power 0.5
	/// give 120, under the cap of 150. A dash death also adds 25 seconds of time. An analytics
	/// event records the round, score, distance and continue type, then the prompt closes and the
	/// time scale returns to 1.
	/// </summary>
	public static void ExtraLife(){
		int cost = 15;
		if(_instance._death == DeathType.DashHit){
			cost = 25;
		}
		if(ServiceManager.GetCoins() >= cost){
			ServiceManager.UpdateCoins(-cost);
			TdHUD.SetCoin(ServiceManager.GetCoins());
			_instance._curHealth = 0;
			AddHealth(BaseHealth, false);
			TdHUD.BonusMessage("Extra Life!");
			
			Dictionary<string, string> tags = new Dictionary<string, string>();
			tags.Add("TrunkerDunker", "Value");
			tags.Add("level",TdCompleteGame.TotalRound.ToString());
			tags.Add("score",TdRunnerGame.Score.ToString());
			tags.Add("distance",TdRunnerGame.Distance.ToString());
			if(_instance._death == DeathType.DashHit){
				TdRunnerGame.AddTime(25, true);
				tags.Add("Type","Time");
			}else{
				tags.Add("Type","Life");
			}
			SwrveComponent.Instance.NamedEvent("TrunkerDunker.ContinueLife", tags);
			
			TdHUD.DismissContinue();
			Time.timeScale = 1f;
		}else{
			TdHUD.NotEnoughZoins();
		}
	}
	
	/// <summary>
	/// Ignored while invincible or after game over. Each call removes amount health with no
	/// endurance reduction. At zero or below it stops the repeating drain, records a dash death and
	/// opens the continue prompt with true.
	/// </summary>
	public static void DashHit(int amount) {
		if(_instance.Invincible || _instance.GameOver){
			return;
		}
		_instance._curHealth -= amount;
		TdHUD.SetHealth(_instance._curHealth);
		if(_instance._curHealth <= 0){
			_instance.CancelInvoke("DashUpdate");
			_instance._death = DeathType.DashHit;
			TdHUD.Continue(true);
		}
	}
	
	public static void StopDash(){
		_instance.CancelInvoke("DashUpdate");	
	}
	
	/// <summary>
	/// Damage is reduced by half the endurance stat taken as a percentage: amount 20 with endurance
	/// 40 gives 20 - 20*20/100 = 16, truncated to an int. The effect plays only for the five known
	/// locations, so the default empty string skips it. Health at zero or below opens the continue
	/// prompt; otherwise an ouch sound plays.
	/// </summary>
	public static void Hit(float amount, string hitLocation = "")
	{
		if(_instance.Invincible || _instance.GameOver){
			return;
		}
		int amt = (int)(amount-((amount*(BaseEndurance/2)/100)));
		_instance._curHealth -= amt;
		TdHUD.SetHealth(_instance._curHealth);
		GameObject fx = _instance.hitEffect.gameObject;
		if(hitLocation == "left") {
			fx.transform.parent = _instance.hitLocations[1];
			fx.transform.localPosition = Vector3.zero;
			_instance.hitEffect.Play();
		}else if( hitLocation == "right"){
			fx.transform.parent = _instance.hitLocations[2];
			fx.transform.localPosition = Vector3.zero;
			_instance.hitEffect.Play();
		}else if( hitLocation == "high"){
			fx.transform.parent = _instance.hitLocations[3];
			fx.transform.localPosition = Vector3.zero;
			_instance.hitEffect.Play();
		}else if( hitLocation == "low"){
			fx.transform.parent = _instance.hitLocations[0];
			fx.transform.localPosition = Vector3.zero;
			_instance.hitEffect.Play();
		}else if( hitLocation == "center"){
			fx.transform.parent = _instance.hitLocations[0];
			fx.transform.localPosition = Vector3.zero;
			_instance.hitEffect.Play();
		}
		
		
		if(_instance._curHealth <= 0){
			_instance._death = DeathType.Hit;
			TdHUD.Continue(false);
		}else{
			PlayOuchSound();
		}
	}

	/// <summary>
	/// Clamps health between 0 and 100 plus power times 100; power 0.5 caps it at 150. A bonus past
	/// the cap is partly lost, while the message still shows the full amount.
	/// </summary>
	public static void AddHealth(int amount, bool bonuseffect = true) {
		_instance._curHealth += amount;
		Debug.Log("add health "+ _instance._curHealth);
		_instance._curHealth = Mathf.Clamp(_instance._curHealth, 0 ,100 + (int)(BasePower * 100));

		TdHUD.SetHealth(_instance._curHealth, bonuseffect);

		if(bonuseffect)
			TdHUD.BonusMessage("Bonus Health +"+amount);
	}
	
	public static void AddDistance(int amount) {
		_instance.distanceTravelled += amount;
		TdRunnerGame.AddDistance(amount);
	}
	
	public bool Invincible = false;
	
	public int distanceTravelled;
	public static bool resetSpeedFirstTime = false;

	/// <summary>
	/// Cancels pending speed resets and flicker so that an earlier boost cannot end this one. It
	/// then restarts the boost timer and makes the runner invincible. The factor is 1.8, or dash
	/// speed plus 1.8 while dashing: 1.05 + 1.8 = 2.85.
	/// </summary>
	public static void ApplySpeedBoost() {
		Debug.Log("ApplySpeedBoost");
		_instance.CancelInvoke("ResetSpeed");
		_instance.CancelInvoke("RemoveSpeedBoost");
		_instance.CancelInvoke("FlickerSpeedBoost");
		_instance._flickerBoost = false;
		_instance.CameraFOV.target = 75f;
		_instance.SpeedShield.transform.parent = _instance.avatar.GetActiveGender().transform;
		_instance.SpeedShield.transform.localPosition = new Vector3(0f, 0.7f, 0f);
		_instance.SpeedShield.renderer.materials[1].SetColor("_Emission",_instance.PowerBoostColors[0]);
		_instance.SpeedShield.renderer.materials[0].SetColor("_TintColor",_instance.PowerBoostColors[0]);
		_instance.SpeedShield.renderer.enabled = true;
		iTween.PunchScale(_instance.SpeedShield, new Vector3(.3f,.3f,.3f), 0.5f);
		_instance._speedBoostTime = 0;
		_instance.Invincible = true;
		if(_instance._dashing){
			SetMovementSpeedFactor(_instance.speedDashSpeed + 1.8f);
		}else{
			SetMovementSpeedFactor(1.8f);
		}
		
		TdHUD.BonusMessage("Speed Boost!");
	}
	
	/// <summary>
	/// Ignored while invincible. Otherwise the factor applies at once, and Update restores normal
	/// speed once slowDownTime seconds have passed since the Time.time recorded here.
	/// </summary>
	public static void ApplySlowdown(float factor){
		if(!_instance.Invincible){
			Debug.Log("ApplySlowdown: "+factor);
			SetMovementSpeedFactor(factor);
			_instance._slowDownTimeHit = Time.time;
		}
	}
	
	public static void ResetSpeedFirstRun(){
		TdRunner.resetSpeedFirstTime = true;
	}
	
	/// <summary>
	/// Starts DashUpdate repeating every 0.04 seconds. Each tick removes 1 health, about 25 health
	/// per second, until StopDash, death, defeat or a reset cancels it.
	/// </summary>
	public static void ApplyDash(){
		_instance._dashing = true;
		SetMovementSpeedFactor(_instance.speedDashSpeed);
		_instance.InvokeRepeating("DashUpdate", 0.04f, 0.04f);
	}
	
	private bool _dashing = false;
	
	/// <summary>
	/// Updates the stored factor and, if a tween is running on this object, that tween's
	/// speedFactor too, so the current move speeds up or slows down without restarting. Only the
	/// first iTween component found is changed.
	/// </summary>
	public static void SetMovementSpeedFactor(float factor){
		_instance._speedFactor = factor;
		iTween thisTween =_instance.gameObject.GetComponent("iTween") as iTween;
		if(thisTween){
			thisTween.speedFactor = _instance._speedFactor;
		}
	}
	
	public static void ForceBallBack(){
		_instance._hasBall = true;
		_instance.ball.transform.parent = _instance.avatar.GetActiveBallController().transform;
		_instance.ball.transform.localPosition = Vector3.zero;
		_instance.ball.SetActive(true);
	}
	
	private Vector3[] _path;
	private int _pathPos;

	public GameObject cameraLookAt;
	public GameObject FollowPlayer;
	public GameObject SpeedShield;
	public ParticleSystem hitEffect;
	public Transform[] hitLocations;
	public ParticleEmitter sphereHitEffect1, sphereHitEffect2;
	
	
	/// <summary>
	/// Hands the runner and body objects to the caller for scripted movement. It stops their
	/// tweens, cancels the return timers and disables input; ReleaseControl undoes this.
	/// </summary>
	public static void AssumeControl(out GameObject main, out GameObject body){
		_instance._state = TdRunner.State.Controlled;
		iTween.Stop(_instance.gameObject);
		iTween.Stop(_instance.bodyRoot);
		_instance.CancelInvoke("ResumeRunning");
		_instance.CancelInvoke("DodgeReturn");
		_instance.CancelInvoke("JumpReturn");
		main = _instance.gameObject;
		body = _instance.bodyRoot;
		TdRunnerInput.Enabled = false;
	}
	
    /// <summary>
    /// Restarts running and the path chain through NextTarget, which also counts another segment of
    /// distance.
    /// </summary>
    public static void ReleaseControl(){
        iTween.Stop(_instance.gameObject);
		iTween.Stop(_instance.bodyRoot);
	 	_instance.ResumeRunning();
        _instance.NextTarget();
        TdRunnerInput.Enabled = true;
	}
	
	public static void Hide(){
		_instance.gameObject.SetActive(false);	
	}
	
	/// <summary>
	/// Prepares for a new section: back to the center lane and the track start point, in the Stop
	/// state with the ball in hand, and with the ramp, dash and score timer cleared. If the object
	/// was hidden, reactivating it runs OnEnable, which cancels any pending Invoke calls.
	/// </summary>
	public static void ResetSection(){
        _instance._position = TrackPosition.Center;
        _instance.animCtrl.FixDrift();
        _instance.gameObject.SetActive(true);	
		_instance._state = State.Stop;
		_instance._prevState = State.Stop;
		_instance.transform.position = TdTrack.StartPoint;
		_instance.SetAnimForState();
		_instance._hasBall = true;
		_instance._approachingRamp = false;
		_instance._dashing = false;
		_instance._timerCount = 0;
		_instance.ball.SetActive(true);
	}
	
	/// <summary>
	/// Full reset for a new game. It ends any boost (which itself plays the dribble animation and a
	/// voice clip), cancels the timers, and restores FOV, speed factor, ball and camera. It then
	/// takes bodyRoot from the currently active gender before forcing idle.
	/// </summary>
	public static void ResetGame(){
        Debug.Log("TdRunner:ResetGame");
		_instance._timerCount = 0;
		_instance._slowDownTimeHit = -1f;
		_instance.RemoveSpeedBoost();
		_instance.CancelInvoke("DodgeReturn");
		_instance.CancelInvoke("JumpReturn");
		_instance.CancelInvoke("GiveScorePerSecond");
		_instance.CancelInvoke("DashUpdate");
        if(_instance.animCtrl != null)
			_instance.animCtrl.FixDrift();
		_instance._position = TrackPosition.Center;
		_instance.GameOver = false;
		_instance.CameraFOV.target = 60f;
		_instance.SpeedShield.renderer.enabled = false;
		_instance.Invincible = false;
		SetMovementSpeedFactor(1f);
		_instance.distanceTravelled = 0;
		_instance._approachingRamp = false;
		_instance._dashing = false;
		iTween.Stop(_instance.gameObject);
		iTween.Stop(_instance.bodyRoot);
		ForceBallBack();
		ResetCameraLookAt();
		_instance._state = State.Stop;
		_instance.bodyRoot = _instance.Container.GetActiveGender();
		_instance.animCtrl.ForceIdleState();
		_instance.animCtrl.MecState("ForceIdle", 1f);
	}

	/// <summary>
	/// Each avatar attribute is divided by 100 and used to interpolate between the inspector min
	/// and max: Speed 50 with minSpeed 4 and maxSpeed 8 gives 6. Mathf.Lerp clamps the fraction to
	/// 0..1. Speed is then scaled by the round number, and the animation factor is half the speed
	/// fraction, 0.25 here. Health is rebuilt from the new power value at the end.
	/// </summary>
	public static void SetBaseStats(){
        MiveVik.Data.Entities.Output.Account.Avatar avatar = ServiceManager.GetCurrentAvatar();
        float power = avatar.AttributeMatrix.Power.Value / 100.0f;
        float skill = avatar.AttributeMatrix.Agility.Value / 100.0f;
        float endurance = avatar.AttributeMatrix.Endurance.Value / 100.0f;
        float speed = avatar.AttributeMatrix.Speed.Value / 100.0f;

        _instance._power = Mathf.Lerp(_instance.minPower, _instance.maxPower, power);
        _instance._skill = Mathf.Lerp(_instance.minSkill, _instance.maxSkill, skill);
        _instance._endurance = Mathf.Lerp(_instance.minEndurance, _instance.maxEndurance, endurance);
        _instance._speed = Mathf.Lerp(_instance.minSpeed, _instance.maxSpeed, speed);
		_instance._speed *= (1+(TdCompleteGame.TotalRound/10));
        _instance._speedAnimationFactor = speed * 0.5f;

        Debug.Log("Avatar Stats:");
        Debug.Log("Power: " + BasePower + " --- " + power);
        Debug.Log("Speed: " + BaseSpeed+ " --- " + speed);
        Debug.Log("Endurance: " + BaseEndurance+ " --- " + endurance);
        Debug.Log("Skill: " + BaseSkill + " --- " + skill);

        ResetHealth();
	}
	
	/// <summary>
	/// Recomputes only the speed and animation factor, with the same formula as SetBaseStats, and
	/// leaves the other stats and health untouched.
	/// </summary>
	public static void SetSpeedStats(){
        MiveVik.Data.Entities.Output.Account.Avatar avatar = ServiceManager.GetCurrentAvatar();
        float speed = avatar.AttributeMatrix.Speed.Value / 100.0f;
        _instance._speed = Mathf.Lerp(_instance.minSpeed, _instance.maxSpeed, speed);
		_instance._speed *= (1+(TdCompleteGame.TotalRound/10));
        _instance._speedAnimationFactor = speed * 0.5f;
	}

    /// <summary>
    /// Full health is 100 plus power times 100, so power 0.3 gives 130; the value is also copied to
    /// the public health field.
    /// </summary>
    public static void ResetHealth()
    {
        _instance.health = 100 + (int)(BasePower * 100);
        _instance._curHealth = _instance.health;
        TdHUD.SetHealth(_instance._curHealth);
    }

    /// <summary>
    /// State and input come back only in RUN mode; in any mode the time scale, tweens and animation
    /// controller resume.
    /// </summary>
    public static void ResumeRunningAgain(){
        if(TdCompleteGame.GetGameMode() == TdGameMode.RUN){
            _instance._state = State.Run;
            TdRunnerInput.Enable();
        }
        Time.timeScale = 1f;
        iTween.Resume(_instance.bodyRoot);
	    iTween.Resume(_instance.gameObject);
	    _instance.animCtrl.ResumeItween();
		_instance.animCtrl.enabled = true;
    }
	
	/// <summary>
	/// Starts the movement chain with NextTarget, plays the dribble loop and resumes everything
	/// StopRunning paused. GameActive is set here only on round 0.
	/// </summary>
	public static void StartRunning (bool SetToDribbleState = true) {
		_instance._state = State.Run;
		
		_instance.NextTarget();
		_instance.animCtrl.MecState(Dribble, 1f+_instance._speedAnimationFactor);
		iTween.Resume(_instance.bodyRoot);
	    iTween.Resume(_instance.gameObject);
	    _instance.animCtrl.ResumeItween();
		_instance.animCtrl.enabled = true;
		Time.timeScale = 1f;
		TdRunnerInput.Enable();
	    if(TdCompleteGame.TotalRound == 0){
		TdCompleteGame.GameActive = true;
	    }
	}
	
	/// <summary>
	/// Stops running at a goal: cancels the return timers, disables input, leaves the runner in
	/// Stop and clears any boost or speed change.
	/// </summary>
	public static void ReachedGoal() {
		_instance._state = TdRunner.State.Controlled;
		_instance.CancelInvoke("ResumeRunning");
		_instance.CancelInvoke("DodgeReturn");
		_instance.CancelInvoke("JumpReturn");
		TdRunnerInput.Enabled = false;
		_instance._state = State.Stop;
		_instance.ResetSpeed();
		_instance.RemoveSpeedBoost ();
	}
	
	public static void staticResetSpeed(){
		_instance.ResetSpeed();
	}
	
	/// <summary>
	/// Pauses rather than stops the tweens, so ResumeRunningAgain or StartRunning can continue them
	/// from where they were.
	/// </summary>
	public static void StopRunning() {
		iTween.Pause(_instance.bodyRoot);
		iTween.Pause(_instance.gameObject);
		_instance.animCtrl.PauseItween();
	}
	
	/// <summary>
	/// Removes the avatar container component when the runner is destroyed and drops the reference
	/// to it.
	/// </summary>
	public void OnDestroy()
	{
		if(_instance.avatar != null)
		{
			Destroy (_instance.avatar);
			_instance.avatar = null;
		}
	}

	private TD_Avatar_Anim_Controller animCtrl;
	
	public static void FreezeAnimation(){
		_instance.avatar.DisableAnimator();
	}
	
	public static void UnFreezeAnimation(){
		_instance.avatar.EnableAnimator();
	}
	
	
	private void Awake(){
		_instance = this;
	}

	/// <summary>
	/// Order matters here. The animation controller comes from the active gender object, and the
	/// follow target and ball are attached to the matching avatar parts. Saved lives and the
	/// multiplier are then loaded per avatar ID, and stats and health are derived before the idle
	/// animation starts.
	/// </summary>
	private void Start () {
		GameObject activeGender = avatar.GetActiveGender();
		
		if(activeGender != null)
			animCtrl = activeGender.GetComponent<TD_Avatar_Anim_Controller>();
		
		if(ServiceManager.GetCurrentAvatarGender() == 1){
			FollowPlayer.transform.parent = avatar.Builder.MaleParent.transform;
		}else{
			FollowPlayer.transform.parent = avatar.Builder.FemaleParent.transform;	
		}
		ball.transform.parent = avatar.GetActiveBallController().transform;
		ball.transform.localPosition = Vector3.zero;
		
        _extraLives = PlayerPrefs.GetInt(ServiceManager.GetCurrentAvatar().ID + "extralivesTD", 0);
        _timeMultiplier = PlayerPrefs.GetInt(ServiceManager.GetCurrentAvatar().ID + "timeMultiTD", 0);
        _instance._state = State.Stop;
		SetAnimForState();
        SetBaseStats();
		animCtrl.MecState("ForceIdle", 1f);
		animCtrl.jumpDunkSimpleObject = gameObject;
	}
	
	private float _timerCount;
	
	/// <summary>
	/// Nothing runs unless the object is active, the game is active and input is enabled. Boost
	/// timing runs even during a tutorial check, while the rest of the method waits for the check
	/// to clear. A boost lasts 2.25 seconds, or 4.5, 9 or 13.5 seconds with a saved level of 2, 3
	/// or 4; flicker starts past 60 percent, which is 1.35 seconds for the base length.
	/// </summary>
	public void Update () {
		if(!active || !TdCompleteGame.GameActive  || !TdRunnerInput.Enabled)
			return;
		if(Invincible){
		
		_instance._slowDownTimeHit = -1;
		_instance._speedBoostTime += Time.deltaTime;
		float boostTime = 2.25f;
		int boost = PlayerPrefs.GetInt("Speed Boost",1);
		if(boost == 2){
			boostTime *= 2f;
		}else if(boost == 3){
			boostTime *= 4f;
		}else if(boost == 4){
			boostTime *= 6f;
		}
		if(_instance._speedBoostTime > boostTime){
			RemoveSpeedBoost();
		}else if(_instance._speedBoostTime > boostTime * 0.6f){
			StartFlickerSpeedBoost();
		}
		}
		
		if(TdRunnerInput.tutorialToCheck != State.None )
			return;
		
		// A value of -1 means no slowdown is active; speed resets only once slowDownTime seconds,
		// 1.5 by default, have passed.
		if(_instance._slowDownTimeHit != -1 && Time.time - _instance._slowDownTimeHit >= slowDownTime){
			_instance._slowDownTimeHit = -1f;
			ResetSpeed();
		}
		
		if(TdRunner.resetSpeedFirstTime){
			TdRunner.resetSpeedFirstTime = false;
			ResetSpeed();
		}
		if(QueuedDodgeSet){
			QueuedDodge();
		}
		// Once a second this adds 5 score and ticks the game countdown. The counter restarts at 0,
		// so a frame that reaches 1.03 drops the extra 0.03.
		_dodgeTimeEllapsed += Time.deltaTime;
		_timerCount += Time.deltaTime;
		if(_timerCount >= 1.0f){
			_timerCount = 0f;
			GiveScorePerSecond();
			TdRunnerGame.Countdown();
		}
	}
	
	private void GiveScorePerSecond(){
		if(TdCompleteGame.GameActive){
			TdRunnerGame.AddScore (5, false);
		}
	}
	
	/// <summary>
	/// Repeating tick started by ApplyDash; in SHOOT mode it cancels itself instead of dealing
	/// damage.
	/// </summary>
	private void DashUpdate(){
        if(TdCompleteGame.GameActive)
        {
		
		if(TdCompleteGame.GetGameMode() == TdGameMode.SHOOT){
			StopDash();
			return;
		}
		DashHit (1);
        }
    }
	
	/// <summary>
	/// Toggles the shield renderer and schedules itself again 0.1 seconds later, so the shield
	/// blinks until RemoveSpeedBoost cancels it.
	/// </summary>
	public void FlickerSpeedBoost() {
		SpeedShield.renderer.enabled = !SpeedShield.renderer.enabled;
		Invoke("FlickerSpeedBoost", 0.1f);
	}
	
	/// <summary>
	/// The _flickerBoost guard lets Update call this every frame while only one flicker chain
	/// starts.
	/// </summary>
	public void StartFlickerSpeedBoost() {
		if (_flickerBoost) {
			return;
		}
		_flickerBoost = true;
		_instance.SpeedShield.renderer.materials[0].SetColor("_Emission",_instance.PowerBoostColors[0]);
		SpeedShield.renderer.materials[0].SetColor("_TintColor",_instance.PowerBoostColors[1]);
		SpeedShield.renderer.enabled = !SpeedShield.renderer.enabled;
		Invoke("FlickerSpeedBoost", 0.1f);
	}
	
	/// <summary>
	/// Ends the boost: stops the flicker, restores FOV 60 and the dribble animation, hides the
	/// shield and drops invincibility. Speed returns to dash speed if a dash is active, and to
	/// factor 1 otherwise.
	/// </summary>
	public void RemoveSpeedBoost(){
		_instance._flickerBoost = false;
		CancelInvoke("FlickerSpeedBoost");
		_instance.CameraFOV.target = 60f;
		SetAvatarAnimation( Dribble,  1f+_instance._speedAnimationFactor);
		SpeedShield.renderer.enabled = false;
		PlayPostExcitedSound( Random.Range(0f, 0.2f));
        Invincible = false;
		if(_dashing){
			SetMovementSpeedFactor(_instance.speedDashSpeed);
		}else{
			ResetSpeed();
		}
	}
	
	public void ResetSpeed(){
		Debug.Log("ResetSpeed");
		SetMovementSpeedFactor(1f);
	}
	
	public static void WalkToSpot(){
		_instance.WalkToSpotHelper();	
	}
	
	/// <summary>
	/// Takes at most one step toward the center through Dodge, which lands after DodgeTime; the
	/// queued dodge is cleared afterwards.
	/// </summary>
	public static void ForceMoveToCenter(){

		if(_instance._position == TrackPosition.Left){
			TdRunner.Dodge(State.DodgeRight);
			
		}else if(_instance._position == TrackPosition.Right){
			TdRunner.Dodge(State.DodgeLeft);
		}
        ClearDodge();	
	}
	
	public static void ForceToIdleAvatar(){
		_instance.animCtrl.ForceIdleState();
	}
	
	/// <summary>
	/// Steps toward the center lane and clears any queue. It then tweens to the shooting spot at
	/// the current speed and factor, and arrival calls StartGame on the shooter game object.
	/// </summary>
	private void WalkToSpotHelper(){
        ClearDodge();	
		float speed = TdRunner.BaseSpeed;
		float Speedfactor = _instance._speedFactor;
		
		if(_instance._position == TrackPosition.Left){
			TdRunner.Dodge(State.DodgeRight);
			
		}else if(_instance._position == TrackPosition.Right){
			TdRunner.Dodge(State.DodgeLeft);
		}
		
		ClearDodge();	
		
        Debug.Log("WalkToSpot");
		iTween.MoveTo(gameObject, iTween.Hash("position", TdShooterGame.ShootLocation, 
		                                      "speed", speed, 
		                                      "speedfactor", Speedfactor, 
		                                      "delay", 0f, 
		                                      "easetype", "linear", 
		                                      "orienttopath", true,
		                                      "islocal", false,
		                                      "oncomplete", "StartGame", 
		                                      "oncompletetarget", TdShooterGame.Instance.gameObject));
	}
	
	private void NextTarget() {
		// Every segment start adds TdTrack.Distance to the running total and hands the same amount,
		// the distance just covered, on to TdRunnerGame.
		AddDistance(TdTrack.Distance);
		float speed = BaseSpeed;
		float SpeedFactor = _speedFactor;
		// Smooth tracks walk the segment's point list through NextTargetPath. Otherwise a single
		// move goes to TdTrack.NextTarget, and its completion calls NextTarget again, forming the
		// running loop. When no segment is returned, no move starts and the chain ends.
		if(TdTrack.SmoothPath){
			TdTrackSegment segment = TdTrack.GetNextSegment();
			_path = segment.NextPath();
			_pathPos = 0;
			NextTargetPath();
		}else if(TdShooterGame.isWalkToSpot()){
			Debug.Log("WalkToSpot");
			iTween.MoveTo(gameObject, iTween.Hash("position", TdShooterGame.ShootLocation, 
			                                      "speed", speed, 
			                                      "speedfactor", SpeedFactor, 
			                                      "delay", 0f, 
			                                      "easetype", "linear", 
			                                      "orienttopath", true,
			                                      "islocal", false,
			                                      "oncomplete", "StartGame", 
			                                      "oncompletetarget", TdShooterGame.Instance.gameObject));
		}else{
			Vector3 next = TdTrack.NextTarget();
			
			TdTrackSegment segment = TdTrack.GetNextSegment();
			if(segment != null)
	        {
				iTween.MoveTo(gameObject, iTween.Hash("position", next, 
				                                      "speed", speed, 
				                                      "speedfactor", SpeedFactor, 
				                                      "orienttopath", true,
				                                      "easetype", iTween.EaseType.linear,
				                                      "oncomplete", "NextTarget", 
				                                      "oncompletetarget", this.gameObject,
				                                      "name","PlayerRunning"));
				
				// Direction of the current straight move, used by GetReturnBallTarget.
				_curDir = (next - transform.position).normalized;
			}
		}
	}
	
	/// <summary>
	/// Each point gets its own move, whose completion calls back here with _pathPos advanced; after
	/// the last point, NextTarget fetches the next segment. Speed is read per move, so a stat
	/// change applies from the next point.
	/// </summary>
	private void NextTargetPath(){
		if(_pathPos < _path.Length){
			Vector3 next = _path[_pathPos];
			float speed = BaseSpeed;
			float SpeedFactor = _speedFactor;
				iTween.MoveTo(gameObject, iTween.Hash("position", next, 
				                                      "speed", speed, 
				                                      "speedfactor", SpeedFactor, 
				                                      "orienttopath", true,
				                                      "easetype", iTween.EaseType.linear, 
				                                      "oncomplete", "NextTargetPath", 
				                                      "oncompletetarget", this.gameObject,
				                                      "name","PlayerRunning"));
			_pathPos++;
		}else{
			NextTarget();
		}
	}
	
	/// <summary>
	/// No effect when the runner is already running. A running flicker chain is restarted 0.1
	/// seconds later, which keeps the boost shield blinking.
	/// </summary>
	private void ResumeRunning(){
		if(_state == State.Run){
			return;
		}
			TdRunnerInput.Enabled = true;
			_instance._state = State.Run;
		
		if(_flickerBoost){
			_instance.CancelInvoke("FlickerSpeedBoost");
			_instance.Invoke("FlickerSpeedBoost",0.1f);
		}
	}
	
	private float _defAnimSpeed;
	private TdRunner.State _state, _prevState;
	
	/// <summary>
	/// Sets the state and plays its animation without SetAnimForState's guards, swipe sounds or
	/// game-over check. Leaving a slide for Run plays SlideEnd and clears the queue.
	/// </summary>
	private void ForceAnimState(State to){
		_state = to;
		switch(_state){
		case State.Stop:
			animCtrl.MecState("Idle", 1f);
			break;
		case State.Run:
			if(_prevState == State.Sliding){
				animCtrl.MecState(TdRunner.SlideEnd, 1f+_instance._speedAnimationFactor);
				ClearDodge();
			}else{
				animCtrl.MecState(TdRunner.Dribble, 1f+_instance._speedAnimationFactor);
			}
			break;
		case State.Controlled:
			break;
		case State.DodgeLeft:
			break;
		case State.DodgeRight:
			break;
		case State.Jump:
            ClearDodge();
			if(!_approachingRamp){
				animCtrl.MecState(TdRunner.JumpOver, 1f);
			}
			break;
		case State.Duck:
			animCtrl.MecState(TdRunner.Duck, 1.2f);
			break;
		default:
			animCtrl.MecState(TdRunner.Dribble, 1f+_instance._speedAnimationFactor);
			break;
		}
		_prevState = _state;
		Debug.Log("Force State: "+_state);
	}
	
	/// <summary>
	/// Clears every pending Invoke on this component whenever it is enabled, so dodge, flicker or
	/// dash timers from before a Hide do not fire after reactivation.
	/// </summary>
	private void OnEnable(){
		CancelInvoke();
	}
	
	/// <summary>
	/// Plays the animation and swipe sound for the current state, then records the state as
	/// _prevState. Skipped when there is no controller, after game over, or while the previous
	/// state is Sliding; a Jump while _approachingRamp is set plays nothing.
	/// </summary>
	private void SetAnimForState(){
		if(animCtrl == null || _instance.GameOver){
			return;
		}
		if(_prevState == State.Sliding){
			return;
		}
		switch(_state){
		case State.Stop:
            ClearDodge();
			animCtrl.MecState("Idle", 1f);
			break;
		case State.Run:
			if(_prevState == State.Sliding){
				animCtrl.MecState(TdRunner.SlideEnd, 1f+_instance._speedAnimationFactor);
				DodgeComplete();
			}else if(_prevState != State.Controlled){
				animCtrl.MecState(TdRunner.Dribble, 1f+_instance._speedAnimationFactor);
			}
			break;
		case State.Controlled:
			break;
		case State.DodgeLeft:
				SwipeClip.PlayOneShot(swipeSound);
			break;
		case State.DodgeRight:
				SwipeClip.PlayOneShot(swipeSound);
			break;
		case State.Jump:
			if(!_approachingRamp){
				animCtrl.MecState(TdRunner.JumpOver, 1f);
				SwipeClip.PlayOneShot(swipeSound);
			}
			break;
		case State.Duck:
			animCtrl.MecState(TdRunner.Duck, 1.2f);
			SwipeClip.PlayOneShot(swipeSound);
			break;
		default:
			animCtrl.MecState(TdRunner.Idle, 1f);
			break;
		}
		_prevState = _state;
	}
}
