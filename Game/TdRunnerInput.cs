/*
 * Turns arrow and WASD keys, mouse or finger drags and device tilt into runner moves. All three
 * sources call FingerGestures_OnSwipe, which maps a direction to a TdRunner.State and clears a
 * pending tutorial. It then starts the move, queues it while the runner is busy, or drops it.
 * FingerDown and FingerUp from FingerGestures begin and end a drag, Update reads the keys and the
 * drag offset every frame, and FixedUpdate samples the accelerometer through a low-pass filter.
 * The static Enabled flag gates most paths, and no input is taken while sliding or without the
 * ball.
 */
using System;
using UnityEngine;
public class TdRunnerInput : MonoBehaviour {

	#region Enable/Disable
	/// <summary>
	/// The handlers read this flag; setting it directly, as TdRunnerGame does, does not change the
	/// component or re-register the handlers.
	/// </summary>
	public static bool Enabled { get; set; }

	/// <summary>
	/// Calling OnEnable directly re-registers the handlers and resets the drag state even when the
	/// component was already enabled, in which case Unity would not call OnEnable itself.
	/// </summary>
	public static void Enable() {
		Enabled = true;
		_instance.enabled = true;
		if (Enabled) {
			_instance.OnEnable();
		} else {
			_instance.OnDisable();
		}
	}

	/// <summary>
	/// Calls OnDisable directly so the handlers are removed even if the component was already
	/// disabled.
	/// </summary>
	public static void Disable() {
		Enabled = false;
		_instance.enabled = false;
		if (Enabled) {
			_instance.OnEnable();
		} else {
			_instance.OnDisable();
		}
	}
	#endregion

	public Vector3 mouseInputPrev;
	/// <summary>
	/// While this is above zero, FixedUpdate skips the tilt check.
	/// </summary>
	int slide_friend_delay_input = 0;
	private bool lastBallandSlide=false;
	/// <summary>
	/// Seconds spent in a dodge, jump or duck state; once it reaches 1.5, Update forces
	/// DodgeComplete.
	/// </summary>
	private float timeOutAnim = 0f;

	/// <summary>
	/// Set by each accepted swipe and cleared on finger down, enable and disable.
	/// </summary>
	private bool readInputAlready = false;


	/// <summary>
	/// While not None, only this move is accepted; a match resumes running, dismisses the tutorial
	/// and clears this back to None.
	/// </summary>
	public static TdRunner.State tutorialToCheck = TdRunner.State.None;

	void OnStart() {
		timeOutAnim=0f;
		OnEnable();
	}

	void Awake() {
		_instance = this;
	}

    /// <summary>
    /// The filtered tilt must move this far past the angle of the last tilt dodge before another
    /// one fires.
    /// </summary>
    public float tiltThreshold = .4f;
	private Vector3 _deviceAcc;
	private Vector3 _deviceDir;
	private float _lastAngle = 0;
	public static TdRunnerInput _instance;

	/// <summary>
	/// Each sample moves the filtered value 40% of the way toward the new reading.
	/// </summary>
	private float _lowPassFilterFactor = .4f;
	private Vector3 _lowPassValue = Vector3.zero;

	private Vector3 _mouseAcc = Vector3.zero;
	private Vector3 _mouseInputStart = Vector3.zero;
	/// <summary>
	/// Measured in screen pixels of Input.mousePosition: 20 for sideways moves, and 22 for vertical
	/// ones after the 1.1 factor.
	/// </summary>
	public float userDragThreshold = 20;
	private bool _userIsDragging;
	/// <summary>
	/// Raised only for moves passed to TdRunner.Dodge, not for queued ones.
	/// </summary>
	public static Action<TdRunner.State> swipeEvent;

    private void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {
		TdRunner.State input = TdRunner.State.Stop;
		switch (direction) {
		case FingerGestures.SwipeDirection.Left:
			input = TdRunner.State.DodgeLeft;
			break;
		case FingerGestures.SwipeDirection.Right:
			input = TdRunner.State.DodgeRight;
			break;
		case FingerGestures.SwipeDirection.Up:
			input = TdRunner.State.Jump;
			break;
		case FingerGestures.SwipeDirection.Down:
			input = TdRunner.State.Duck;
			break;               
		}

		// The tutorial check runs before the sliding, ball and enabled checks, so a matching move
		// resumes the runner even if those checks then drop it.
		if (TDCompleteTutorial(input) == false)
			return;


		if(TdRunner.isSliding() || TdRunner.HasBall == false || Enabled == false) 
		{			
			return; 
		}

		// Only one swipe per finger press; OnFingerDown clears the flag, so a long drag cannot
		// fire several dodges. Keys and tilt come with no finger down, so the flag holds only a drag.
		if (readInputAlready == true && _userIsDragging)
		{
			return;
		}

		readInputAlready = true;

		// Outside Run, a jump or duck made while jumping or ducking is queued, and a dodge made
		// then falls through to the checks below; in any other state the input is dropped, though
		// readInputAlready is already set.
		if (Enabled == false || TdRunner.CurrentState != TdRunner.State.Run) {
			if (TdRunner.CurrentState == TdRunner.State.Jump || TdRunner.CurrentState == TdRunner.State.Duck) {
				if (input == TdRunner.State.Jump || input == TdRunner.State.Duck) {
					TdRunner.AddtoQueue(input);
					_mouseAcc = Vector3.zero;
					_mouseInputStart = Input.mousePosition;
					mouseInputPrev = _mouseInputStart;
					return;
				}
			} else {
				return;
			}
		}

		// While a lane change is under way, sideways moves are queued, and jump and duck go on to
		// Dodge.
		if (TdRunner.TrackPosGoTo != TdRunner.TrackPosition.None) {
			if (input == TdRunner.State.DodgeLeft || input == TdRunner.State.DodgeRight) {

				Debug.Log("AddtoQueue");
				TdRunner.AddtoQueue(input);
				_mouseAcc = Vector3.zero;
				_mouseInputStart = Input.mousePosition;
				mouseInputPrev=_mouseInputStart;
				return;

			}
		}

		// Stop, the value for an unmapped direction, is never sent to the runner.
		if (input != TdRunner.State.Stop) {
			TdRunner.Dodge (input);
			if (swipeEvent != null) {
				swipeEvent (input);
			}
		}
		_mouseAcc = Vector3.zero;
		_mouseInputStart = Input.mousePosition;
		mouseInputPrev=_mouseInputStart;
	}

	/// <summary>
	/// A press hitting a TdFriend asks it for a pass, but only in Run and when no drag is already
	/// active; a press in a dodge, jump or duck state starts a drag without the raycast.
	/// </summary>
	private void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{

		readInputAlready = false;

		if(TdRunner.isSliding() || TdRunner.HasBall == false || Enabled == false) 
		{			
			_userIsDragging=false; 
			return; 
		}

		//TO INDICATE STOP RUNNING 
		if (Enabled == false || TdRunner.CurrentState != TdRunner.State.Run)
		{
			// Left empty so that a drag may also begin while a dodge, jump or duck is under way.
			if(TdRunner.CurrentState == TdRunner.State.DodgeLeft || TdRunner.CurrentState == TdRunner.State.DodgeRight || TdRunner.CurrentState == TdRunner.State.Jump || TdRunner.CurrentState == TdRunner.State.Duck)
			{}
			else
			{
				_userIsDragging = false;
				return;
			}
		}

		RaycastHit hit;
		if (TdRunner.CurrentState != TdRunner.State.DodgeLeft && TdRunner.CurrentState != TdRunner.State.DodgeRight && TdRunner.CurrentState != TdRunner.State.Jump && TdRunner.CurrentState != TdRunner.State.Duck) {
		
			if (_userIsDragging == false)
			{
				Ray ray = TdRunnerGame.Camera.ScreenPointToRay(fingerPos);
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, int.MinValue))
				{
					TdFriend friend = hit.collider.GetComponent<TdFriend>();
					if (friend != null) 
					{
						Debug.Log("Receive Pass");
						friend.RecievePass();
						_userIsDragging = false;
					}
				}
			}
		}
		
		// The drag is measured from the pointer position taken here.
		_userIsDragging = true;
		
		_mouseAcc = Vector3.zero;
		_mouseInputStart = Input.mousePosition;
	}

	/// <summary>
	/// Returns true when no tutorial is pending or the move matches it; false makes the caller drop
	/// the move.
	/// </summary>
	private bool TDCompleteTutorial(TdRunner.State inputPassed)
	{
		if (tutorialToCheck != TdRunner.State.None) 
		{
			if(inputPassed == tutorialToCheck) 
			{
				TdRunner.ResumeRunningAgain ();
				tutorialToCheck = TdRunner.State.None;
				TdHUD.DismissTutorial();
				return true;
			}
			else
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// The drag ends on release in every case; the offset is only zeroed when the runner could take
	/// input.
	/// </summary>
	private void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeld)
	{
		if (Enabled == false || TdRunner.isSliding () || TdRunner.CurrentState != TdRunner.State.Run || TdRunner.HasBall == false) {

			_userIsDragging = false;	
			return; 
		}
		else
		{
			_userIsDragging = false;	
			_mouseAcc = Vector3.zero;
			
		}
	}

	/// <summary>
	/// When input is blocked, a tap cancels any drag; otherwise a tap does nothing here.
	/// </summary>
	private void FingerGestures_OnTap(Vector2 fingerPos)
	{
		if (Enabled == false || TdRunner.isSliding () || TdRunner.CurrentState != TdRunner.State.Run || TdRunner.HasBall == false) {

			_userIsDragging = false;	
			return; 
		}
	}

	private void OnEnable() {
		Debug.Log("enable mouse gestures");
		// Enable calls this after Unity has, so the handlers are removed before they are added.
		OnDisable();
		FingerGestures.OnTap += FingerGestures_OnTap;
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
		_userIsDragging = false;
		_mouseAcc = Vector3.zero;
		_mouseInputStart = Input.mousePosition;

		readInputAlready = false;
	}

	private void OnDisable() {
		FingerGestures.OnTap -= FingerGestures_OnTap;
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		_userIsDragging = false;
		_mouseAcc = Vector3.zero;
		_mouseInputStart = Input.mousePosition;

		readInputAlready = false;
	
	}

	/// <summary>
	/// The FingerGestures events are static and hold delegates to this instance, so they are
	/// removed here to stop calls on a destroyed component.
	/// </summary>
	void OnDestroy() {
		FingerGestures.OnTap -= FingerGestures_OnTap;
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;

		_userIsDragging = false;
		_mouseAcc = Vector3.zero;
		_mouseInputStart = Input.mousePosition;
		readInputAlready = false;
	}
    
    /// <summary>
    /// The steps run in a fixed order: block while sliding or without the ball, check the move
    /// timeout, gate on state, read the keys, then read the drag.
    /// </summary>
    private void Update() {
		if(TdRunner.isSliding() || TdRunner.HasBall == false) 
		{			
			_userIsDragging=false; 
			return; 
		}
		if (TdRunner.CurrentState == TdRunner.State.DodgeLeft || TdRunner.CurrentState == TdRunner.State.DodgeRight || TdRunner.CurrentState == TdRunner.State.Jump || TdRunner.CurrentState == TdRunner.State.Duck) {
			timeOutAnim += Time.deltaTime;
		}else
		{
			timeOutAnim = 0.0f;
		}

		// A move that lasts 1.5 s of accumulated frames is completed by force; leaving the state
		// earlier resets the timer to zero.
		if (timeOutAnim >= 1.5f) {
			timeOutAnim = 0;
			TdRunner.DodgeComplete ();
			return;
		}

		//TO INDICATE STOP RUNNING 
		if (Enabled == false || TdRunner.CurrentState != TdRunner.State.Run)
		{
			if(TdRunner.CurrentState == TdRunner.State.DodgeLeft || TdRunner.CurrentState == TdRunner.State.DodgeRight || TdRunner.CurrentState == TdRunner.State.Jump || TdRunner.CurrentState == TdRunner.State.Duck)
			{}
			else
			{
				_userIsDragging = false;
				return;
			}
		}
		
		// Keys come with no finger down, so several of them pressed in one frame each reach the
		// swipe handler.
		if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
			FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 0);
		}
		if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
			FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Right, 0);
		}
		if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
			FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Up, 0);
		}
		if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
			FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Down, 0);
		}
		
		if (_userIsDragging) {
			userDragUpdate();
		}
    }
	
	/// <summary>
	/// Sideways wins when the horizontal offset is larger than the vertical one, and only one
	/// direction fires per frame. With a threshold of 20, an offset of (-25, 10) dodges left, (5,
	/// 23) jumps because 23 &gt; 22, and (5, 21) does nothing.
	/// </summary>
	void userDragUpdate() {	
		// The offset from the press point, or from where the last swipe ended.
		_mouseAcc = Input.mousePosition - _mouseInputStart;
		if (_mouseAcc.x < -userDragThreshold && Mathf.Abs(_mouseAcc.x) > Mathf.Abs(_mouseAcc.y)) {
			FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 0);
		} else if (_mouseAcc.x > userDragThreshold && Mathf.Abs(_mouseAcc.x) > Mathf.Abs(_mouseAcc.y)) {
			FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Right, 0);
		} else if (_mouseAcc.y > userDragThreshold*1.1f) {
					FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Up, 0);
		} else if (_mouseAcc.y < -userDragThreshold*1.1f) { 
			FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Down, 0);
		}
	}

	/// <summary>
	/// Tilt is read only in Run, with the ball, while enabled and with no input delay.
	/// </summary>
	private void FixedUpdate() {
		if(Enabled == false) return;
		if(TdRunner.isSliding() || TdRunner.CurrentState != TdRunner.State.Run || TdRunner.HasBall == false) return;
		if (slide_friend_delay_input > 0) return;
		
		_deviceAcc = Input.acceleration;
		_deviceDir = LowPassFilter(_deviceAcc);
		CheckTilt();
	}

	/// <summary>
	/// From 0 with repeated samples of 1, the filtered value goes 0.4, then 0.64.
	/// </summary>
	private Vector3 LowPassFilter(Vector3 newSample) {
		_lowPassValue = Vector3.Lerp(_lowPassValue, newSample, _lowPassFilterFactor);
		return _lowPassValue;
	}

	/// <summary>
	/// Uses minus the y of the filtered acceleration. When the sign changes from the last dodge
	/// angle, the reference resets to 0, so crossing level is measured from there. With a threshold
	/// of 0.4 and a reference of 0, a value of -0.5 dodges right and becomes the new reference, so
	/// the next right dodge needs a value below -0.9.
	/// </summary>
	private void CheckTilt() {
		float val = -_deviceDir.y;

		if (Mathf.Sign(val) != Mathf.Sign(_lastAngle)) {
			_lastAngle = 0f;
		}
		
		if (val < _lastAngle - tiltThreshold) {
			FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Right, 0);
			_lastAngle = val;
		} else if (val > _lastAngle + tiltThreshold) {
			FingerGestures_OnSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 0);
			_lastAngle = val;
		}
	}
}
