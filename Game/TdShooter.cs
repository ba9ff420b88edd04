/*
 * Drives the player's shooter: it holds a ball, turns within a fixed yaw range, jumps, and
 * launches the ball along a parabola whose speed depends on how long the jump has lasted. Static
 * methods forward to the single instance stored in Awake, so that instance must have woken before
 * any of them is called. A throw moves _state from Ready to Jumping in Jump, then to Landing in
 * LaunchBall, and back through Land or Ready. Timers started with Invoke schedule the landing, the
 * catch animation and the next pass. TdShooterGame's shot count gates jumps and throws, and the
 * sixth throw ends the phase instead of asking for another pass.
 */
using UnityEngine;
using System.Collections;

public class TdShooter : MonoBehaviour
{
	
	public float jumpHeight = 1.5f;
	
	public float turnRange = 20f;
	
	public float launchAngle = 45f;
	
	public float minDistance = 15f;
	public float maxDistance = 25f;

	public Transform ballOrigin;
	public Transform ballPassTo;
	public GameObject targetMarker;
	public AvatarContainer avatar; 
	
	public Transform[] arc;
	public Transform[] arc1;
	public Transform[] arc2;
	
	public GameObject arcParent;
	
	public enum State
	{
        Ready,
        Jumping,
        Landing,
		Waiting
	}
	
	/// <summary>
	/// Waiting lasts until a ball arrives through RecieveBall; Jump acts only in Ready and
	/// ThrowBall only in Jumping.
	/// </summary>
	private State _state = State.Waiting;

	public static void ResetAnimation()
	{
		_instance.animCtrl.shootingPhaseComplete = false;
	}
    public AudioSource ThrowSound;
	/// <summary>
	/// Parents the ball to the avatar's active ball controller at its origin, hides the avatar's
	/// active ball renderer, and marks the shooter Ready, which is what lets the next Jump through.
	/// </summary>
	public static void RecieveBall(GameObject ball)
	{
		_instance._ball = ball;
		
		_instance._ball.transform.parent = _instance.avatar.GetActiveBallController().transform;
		_instance.avatar.GetActiveBall().renderer.enabled = false;
		
		ball.transform.localPosition = Vector3.zero;
		ball.transform.localRotation = Quaternion.identity;
		
		_instance._state = State.Ready;
	}
	
	public static State GetState()
	{
		return _instance._state;
	}

    public TD_Avatar_Anim_Controller animCtrl;
	
	/// <summary>
	/// Looks up the animation controller through Start while it is still null, so this can run
	/// before Unity has called Start.
	/// </summary>
	public static void SetAvatarAnimation(string state, float speed = 1f)
	{
		if (_instance.animCtrl == null)
		{
			_instance.Start();
		}
		
		_instance.animCtrl.MecState(state, speed);
	}
	
	/// <summary>
	/// Same as the overload above, but the state change waits delay seconds in a coroutine on this
	/// instance.
	/// </summary>
	public static void SetAvatarAnimation(float delay, string state, float speed = 1f)
	{
		if (_instance.animCtrl == null)
		{
			_instance.Start();
		}
		
		_instance.StartCoroutine(_instance.PlayAvatarAnimation(state, speed, delay) );

	}
	
	private IEnumerator PlayAvatarAnimation(string state, float speed = 1f, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		
		_instance.animCtrl.MecState(state, speed);
	}
	
	/// <summary>
	/// Ignored unless a ball is held and shots remain; the angle at jump time is kept in
	/// _lastAngle.
	/// </summary>
	public static void Jump()
	{
		if (_instance._state != State.Ready || TdShooterGame.isShootingPhaseOver())
		{
			return;
		}

		_instance._lastAngle = _instance._curAngle;
		_instance.JumpAnim();
	}
	
	public static void ThrowBall() {
		if (TdShooterGame.isShootingPhaseOver())
			return;
		if (_instance._state != State.Jumping)
		{
			return;
		}
        _instance.ThrowSound.Play();

		_instance.LaunchBall();
	}
	
	/// <summary>
	/// relAngle is added to the stored angle, which stays within -1..1 and maps linearly onto yaw:
	/// with turnRange 20 and a start yaw of 90, an angle of 0.5 gives 100 degrees, and the clamp
	/// stops the turn at 70 and 110.
	/// </summary>
	public static void SetAngle(float relAngle)
	{
		_instance._curAngle = Mathf.Clamp(_instance._curAngle + relAngle, -1, 1);
		
		Vector3 e = _instance.transform.eulerAngles;
		e.y = _instance._startAngle + _instance._curAngle * _instance.turnRange;
		_instance.transform.eulerAngles = e;
	}
	
	public static void Hide() 
	{
		iTween.Stop(_instance.gameObject);
		_instance.avatar.gameObject.SetActive(false);
		_instance.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Rebuilds the shooter for a new round: it re-reads the animation controller, places the
	/// shooter at the court start, takes that pose as the new base for turning and height, destroys
	/// any ball still held, and receives a fresh one, which leaves it Ready.
	/// </summary>
	public static void ResetGame()
	{
		Debug.Log("TdShooter:ResetGame");
		
		_instance.Start();
		
		_instance.animCtrl.shootingPhaseComplete = false;
		
		_instance.gameObject.SetActive(true);
		_instance.avatar.gameObject.SetActive(true);
		
		_instance._lastAngle = 0;
		_instance._curAngle = 0;
		
		_instance.transform.position = TdCourt.StartPosition.position;
		_instance.transform.rotation = TdCourt.StartPosition.rotation;
		
		// Captured after the move so that SetAngle and PositionMarker measure from the court
		// start, not from the previous round.
		_instance._startAngle = _instance.transform.eulerAngles.y;
		_instance._startPos = _instance.transform.position.y;
		
		
		if (_instance._ball != null)
		{
			Destroy(_instance._ball);
		}
		
		_instance._state = State.Waiting;
		
		_instance._passTo = _instance.ballPassTo.position;

		RecieveBall( TdCourt.BallPasser.GetInstantBall() );
		_instance.avatar.GetActiveBall().renderer.enabled = false;
		
	}
	
	/// <summary>
	/// After delay seconds the held ball is detached from the controller and handed to physics.
	/// </summary>
	public static void DropBall(float delay)
	{
		_instance.Invoke("DropTimedBalls", delay);
	}
	
	private void DropTimedBalls()
	{

			_instance._ball.transform.parent = null;
			_instance._ball.rigidbody.isKinematic = false;
		
	}
	
	public static void ApplyBoost()
	{
		_instance.GiveBoost();
	}

	// Instance Code	
	private static TdShooter _instance;
	
	private void Awake()
	{
		_instance = this;
		
		// A whole jump lasts twice this, 1.3 seconds, until Land runs.
		_halfJumpTime = 0.65f;
		
		_startAngle = transform.eulerAngles.y;
		_startPos = transform.position.y;
		
		_targetMarkerTrans = targetMarker.transform;
	}
	
	
	private void Start()
	{
		Debug.Log ("start");
        targetMarker.SetActive(false);
		GameObject activeGender = avatar.GetActiveGender();
		if (activeGender != null)
		{
			animCtrl = activeGender.GetComponent ("TD_Avatar_Anim_Controller") as TD_Avatar_Anim_Controller;
		}
	}
	
	private float _halfJumpTime;
	private float _startAngle;
	private float _startPos;
	
	private float _lastAngle;
	private float _curAngle;
	
	private GameObject _ball;
	private Vector3 _passTo;
	
	private float _landTime;
	private float _jumpTime;
	
	private bool _boost = false;
	
	
	
	private Vector2 _mousePosAtJump;
	public GameObject ArcTrail;
	private Transform _targetMarkerTrans;

	
	
	private void JumpAnim()
	{
		if (TdShooterGame.isShootingPhaseOver())
			return;
		_state = State.Jumping;
		
        _mousePosAtJump = Input.mousePosition;
		
		// Start animation
		SetAvatarAnimation("Shoot", 1f);
		
		// Start timer for land
		Invoke("Land", _halfJumpTime * 2f);
		// LaunchBall measures the time left until this moment to schedule the catch animation and
		// the next pass.
		_landTime = Time.time + _halfJumpTime * 2f;
		_jumpTime = Time.time;
		
		Debug.Log("JumpAnim:" + _jumpTime);
		
		// Places the marker at minDistance at once; FixedUpdate then moves it outward for as long
		// as the jump lasts.
		PositionMarker();
		targetMarker.SetActive(true);
		
	}
	
	private void DrawArc()
	{
        iTween.MoveTo(ArcTrail.gameObject, iTween.Hash("path", arc, "time", .1f, "delay", 0, "movetopath", false, "orienttopath", false, "easetype", "linear"));
	}
	
	private void Land() 
	{
		// A ball passed before the landing has already made the shooter Ready.
		if (_state != State.Ready)
			_state = State.Waiting;
		targetMarker.SetActive(false);
		
	}
	
	private void Ready()
	{
		_state = State.Ready;
		targetMarker.SetActive(false);
	}
	
	private void SetAnimForState() {
		switch (_state) {
		case State.Ready:
			break;
		}
	}
	
	private void PlayCatchBall() {
		animCtrl.landed = true;
	}
	
	/// <summary>
	/// Both passes aim at the ballPassTo position stored by ResetGame; the bool passed to PassBall
	/// is the only difference between them.
	/// </summary>
	private void CatchBall()
	{
		TdCourt.BallPasser.PassBall(_passTo, true);
	}
	
	private void CatchBallSnout()
	{
		TdCourt.BallPasser.PassBall(_passTo, false);
	}
	
	private void GiveBoost()
	{
		_boost = true;
		// The boost lasts 10 seconds from the last call: a pending RemoveBoost is dropped first.
		CancelInvoke("RemoveBoost");
		Invoke("RemoveBoost", 10f);

		iTween.ScaleTo(targetMarker, new Vector3(2f, 0.1f, 2f), 0.5f);
	}
	
	private void RemoveBoost()
	{
		iTween.ScaleTo(targetMarker, new Vector3(1f, 0.1f, 1f), 0.5f);
		_boost = false;
	}
	
	
	private void LaunchBall()
	{
        
		// timer based distance - timed via the jump anim
		float bt = Mathf.Clamp01((Time.time - _jumpTime) / 0.68f);
		
		// dy is the height of the target above the launch point, and all three speed calculations
		// share it.
		float dy = TdCourt.Target.y - ballOrigin.transform.position.y;
		float low = CalcV(launchAngle, minDistance, dy);
		float high = CalcV(launchAngle, maxDistance, dy);
		
		float dist = (TdCourt.Target - ballOrigin.transform.position).magnitude;
		float boost = CalcV(launchAngle, dist, dy);
		
		// bt runs from 0 at the jump to 1 after 0.68 s, so a throw 0.34 s in gets the speed
		// halfway between the ones for 15 and 25 units with the default distances.
		float initForce = Mathf.Lerp(low, high, bt);
		
		// A boost ignores timing and uses the speed that reaches the target from where the ball
		// actually is.
		if (_boost)
		{
			initForce = boost;
		}
		
		
		_ball.transform.parent = null;
		_ball.transform.rotation *= Quaternion.Euler(-launchAngle, 0, 0);
		
		// AddBall counts this throw before the phase check below, so the sixth throw already takes
		// the else branch.
		TdShooterGame.AddBall(_ball.GetComponent<TdBasketball>());
		
		_jumpTime = -1f;
		
		_ball.rigidbody.isKinematic = false;
		_ball.rigidbody.useGravity = true;
		_ball.SendMessage ("ScaleBall");
		_ball.rigidbody.AddTorque(new Vector3(-2500,0,0));
        // Forward tilted up by launchAngle, the angle the speed is worked out for; VelocityChange
        // sets the speed directly without using mass.
        _ball.rigidbody.AddForce(Quaternion.AngleAxis(-launchAngle, transform.right) * transform.forward * initForce, ForceMode.VelocityChange);
		// Dropping the reference ends LateUpdate's pinning and lets ResetGame skip destroying a
		// ball that is in flight.
		_ball = null;
		
		_state = State.Landing;
		
		// This time-left value sets every timer below: a throw 0.4 s into the jump leaves 0.9 s,
		// so CatchBall fires after 0.54 s, CatchBallSnout after 0.18 s and PlayCatchBall after 0.8
		// s.
		float delayAnim = _landTime - Time.time;
		
		if (!TdShooterGame.isShootingPhaseOver())
		{
			Invoke("PlayCatchBall", delayAnim - 0.1f);
			
			// Nose pass, 20% chance
			if (Random.value < 0.2f)
			{
				Invoke("CatchBallSnout", delayAnim * 0.2f);
			}
			else
			{
				Invoke("CatchBall", delayAnim * 0.6f);
			}
		}
		else
		{
			// No pass follows the last throw; the shooter is made Ready at landing time without a
			// ball.
			animCtrl.shootingPhaseComplete=true;
			Invoke("Ready", delayAnim);
		}
	
			_jumpTime = -1f;

	}
	
	/// <summary>
	/// Launch speed for a projectile fired at theta degrees to cover horizontal distance x while
	/// rising y, from v² = g·x² / (2·cos²θ·(x·tanθ − y)); Abs removes the sign of the negative
	/// gravity. At 45°, x 15, y 0 and gravity −9.81, it gives √(2207.25/15) ≈ 12.1.
	/// </summary>
	private float CalcV(float theta, float x, float y)
	{
		theta *= Mathf.Deg2Rad;
		
		float c = Mathf.Cos(theta);
		
		float n = Physics.gravity.y * x * x;
		float d = 2f * c * c * (-y + x * Mathf.Tan(theta));

		return Mathf.Sqrt( Mathf.Abs( n / d ) );
	}
	
	private void PositionMarker()
	{
		// -1 marks that no timed jump is running; LaunchBall and the branch below set it.
		if (_jumpTime != -1f)
		{
			float t = Time.time - _jumpTime;
			
			Debug.Log(t);
			
			// Holding past 0.68 s throws the ball without a release, through
			// TdShooterInput.TimedJump, at the full distance.
			if (t >= 0.68f)
			{
				TdShooterInput.TimedJump();
				_jumpTime = -1f;
				return;
			}
			
			float bt = Mathf.Clamp01(t / 0.68f);
			
			// With the default distances the marker sits 15 units out at the jump, 20 at 0.34 s
			// and 25 at 0.68 s, along the shooter's facing, with its height taken from _startPos.
			float dist = Mathf.Lerp(minDistance, maxDistance, bt);
			
			_targetMarkerTrans.position = (ballOrigin.position + transform.forward * dist).WithY(_startPos);
		}
	}
	
	private void FixedUpdate()
	{
		if (_state != State.Jumping)
		{
            
			return;
		}
	
		
		// While jumping, once the animation flag reports the throw, the ball is detached from its
		// controller.
		if (animCtrl.ballThrown)
		{
			_ball.transform.parent = null;
		}
		
	
		
		PositionMarker();
       
	}
	
	private void LateUpdate()
    {
		
		// Runs after each frame's updates and keeps a held ball on its controller's origin while
		// Ready.
		if (_instance._state == State.Ready)
		{
			if (_ball != null)
			{
				_ball.transform.localPosition = Vector3.zero;
			}
		}
	}
	
}
