/*
 * Turns touch gestures and arrow keys into shooter commands: a drag that starts in the shooting
 * area makes the shooter jump, and lifting the finger throws. Static Enable and Disable toggle a
 * shared Enabled flag and the FingerGestures subscriptions, with enabledInput guarding each
 * change. StartTurnLeft and StartTurnRight nudge the angle at once; if no finger lifts within 0.5
 * s, Update keeps turning every frame. Drags are ignored during the first 0.2 s of a turn and
 * while turning continuously.
 */
using UnityEngine;

public class TdShooterInput : MonoBehaviour
{
	
    public float curAngle = 0;
	public static bool Enabled { get; set; }

	public bool enabledInput = false;
	public GameObject shootBtn;
	
	public float angleFactor = 1f;

	private static TdShooterInput _instance;
	
	/// <summary>
	/// Does nothing once six shots have been thrown, so input stays off after the phase ends.
	/// </summary>
	public static void Enable()
	{
		if (TdShooterGame.isShootingPhaseOver()) {
			return;
		}
		_instance.shootBtn.collider.enabled = true;
		Enabled = true;

            _instance._dragging = false;
            _instance._dragStart = Vector3.zero;
        if (!_instance.enabledInput)
        {
            
            _instance.enabledInput = true;
            _instance.OnEnable();
        }
	}

	/// <summary>
	/// Also runs before every throw, so a single release cannot throw twice.
	/// </summary>
	public static void Disable()
	{
		_instance.shootBtn.collider.enabled = false;
		Enabled = false;
		
		_instance._dragging = false;
		_instance._dragStart = Vector3.zero;
        if (_instance.enabledInput)
        {
            _instance.enabledInput = false;
            _instance.OnDisable();
        }
	}
	
	private bool _dragging = false;
	private Vector2 _dragStart;
	
	private bool _turnUpdate = false;
	private bool _turning = false;

    private string _turnDir = string.Empty;

	
	/// <summary>
	/// Nudges the angle by 0.05 at once; continuous turning starts only if no finger lifts within
	/// 0.5 s.
	/// </summary>
	public static void StartTurnLeft()
	{
        _instance.curAngle = 0.05f;
        TdShooter.SetAngle(Mathf.Clamp(_instance.curAngle, -1, 1));

		_instance._turnUpdate = false;
		_instance.BeginTurning("left");
        
		
	}
	
	public static void StartTurnRight()
	{

        _instance.curAngle = -0.05f;
        TdShooter.SetAngle(Mathf.Clamp(_instance.curAngle, -1, 1));


		_instance._turnUpdate = false;
		_instance.BeginTurning("right");
        
	}
	
	public void Awake()
	{
		_instance = this;
	}
	
	/// <summary>
	/// Cancelling the pending UpdateTurn means a second press restarts the 0.5 s wait.
	/// </summary>
	private void BeginTurning(string dir)
	{
		CancelInvoke("UpdateTurn");
        _instance._turnDir = dir;
		_turning = true;
		Invoke("TurnEnd", 0.2f);
		Invoke("UpdateTurn", 0.5f);
	}
	
	private void UpdateTurn()
	{
		_turnUpdate = true;
	}
	
	private void TurnEnd()
	{
		_turning = false;
	}
	
    private float _testPos = 0;
    private void OnEnable()
    {
		// Unity's call and Enable's both come here, so the handlers are removed before they are added.
		OnDisable();
		FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;

        _dragging = false;
		_dragStart = Vector3.zero;


    }

    /// <summary>
    /// Lifting a finger cancels a turn that has not yet gone continuous; within 0.2 s of a turn
    /// press the lift is ignored altogether.
    /// </summary>
    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        CancelInvoke("UpdateTurn");
        
        if (_turning)
			return;
		
		if (_turnUpdate)
		{
			// End curAngle change
			if (_turnDir == "left" || _turnDir == "right")
			{
				_turnDir = string.Empty;
				_turnUpdate = false;
                // OnEnable resets the drag; it removes the handlers before adding them again.
                OnEnable();
				return;
			}			
		}
		
		if (!Enabled)
		{
			return;
		}
		
		_dragging = false;
		
		Debug.Log("OnDragEnd:Manual");
		

		// Only a release while the shooter is Jumping throws; Disable comes first, so later
		// gestures are ignored until Enable runs again.
		if (TdShooter.GetState() == TdShooter.State.Jumping)
		{
			Disable();
			TdShooter.ThrowBall();
		}
    }
	
    private void OnDisable()
    {
        FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
    }
	
	public static void OnDestroyStatic()
	{
		FingerGestures.OnDragBegin -= _instance.FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove -= _instance.FingerGestures_OnDragMove;
        FingerGestures.OnFingerUp -= _instance.FingerGestures_OnFingerUp;
	}
	
	private void OnDestroy()
    {
		FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;

    }

    void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        if (!Enabled || _dragging || _turnUpdate || _turning)
		{
			return;
		}

        Debug.Log(startPos);

        Debug.Log("OnDragBegin");
        // The area test reads the current mouse position, not startPos.
        if (isInShootingSection(Input.mousePosition))
        {
            _dragging = true;
            _dragStart = startPos;
            TdShooter.Jump();
        }
	}
    void OnBeginShooting()
    {
        if (!Enabled || _dragging || _turnUpdate || _turning)
        {
            return;
        }
        if (isInShootingSection(Input.mousePosition))
        {
            _dragging = true;
            _dragStart = Input.mousePosition;
            TdShooter.Jump();
        }
    }
    /// <summary>
    /// Screen y starts at the bottom. On an 800-wide, 1000-high screen, taps above y 860 are
    /// refused, and below y 200 only x between 240 and 560 counts; while timeScale is 0 every tap
    /// is refused.
    /// </summary>
    bool isInShootingSection(Vector3 tapPos)
    {
        if (Time.timeScale == 0)
            return false;
        if (tapPos.y > Screen.height - Screen.height * 0.14)
            return false;
        float shootingAreaReserved = Screen.height * 0.2f;
        if (tapPos.y < shootingAreaReserved)
        {
            if (tapPos.x < Screen.width * 0.3 || tapPos.x > Screen.width - Screen.width * 0.3)
            {
                return false;
            }
        }
        return true;

    }
    void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 stepDelta)
    {
		if (!_dragging || !Enabled || _turnUpdate || _turning)
		{
			return;
		}
		
		if (fingerPos.y > _dragStart.y && TdShooter.GetState() == TdShooter.State.Ready)
		{
       }
    }
	
	private void FingerGestures_OnDragEnd(Vector2 fingerPos)
	{
		
		if (!_dragging || !Enabled || _turnUpdate || _turning)
		{
			return;
		}
		
		_dragging = false;
		
		Debug.Log("OnDragEnd:Manual");
		
		if (TdShooter.GetState() == TdShooter.State.Jumping)
		{
			Disable();
			
			TdShooter.ThrowBall();
			
		}
		
	}
	
	/// <summary>
	/// Called when the jump runs past 0.68 s; does nothing while a turn press is under 0.2 s old.
	/// </summary>
	public static void TimedJump()
	{
		if (_instance._turning)
		{
			return;
		}

        Debug.Log("OnDragEnd:Timed");
		
		_instance._dragging = false;
		
		Disable();
		TdShooter.ThrowBall();
	}
	
    private void Update()
    {
		if (!Enabled)
		{
			return;
		}
		
        // Arrow keys stand in for gestures: pressing Up begins a drag at mid-width and releasing
        // it ends the drag, while Left and Right move _testPos at half the screen width per
        // second.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            _testPos = Screen.width / 2f;

            FingerGestures_OnDragBegin(Vector2.zero, Vector2.right * _testPos);
        }

        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            FingerGestures_OnDragEnd(Vector2.zero);
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            
            if (_testPos < Screen.width)
            {
                _testPos += Time.deltaTime * Screen.width * 0.5f;
            }

            FingerGestures_OnDragMove(Vector2.right * _testPos, Vector2.zero);
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            if (_testPos > 0)
            {
                _testPos -= Time.deltaTime * Screen.width * 0.5f;
            }

            FingerGestures_OnDragMove(Vector2.right * _testPos, Vector2.zero);
        }
		
		// While turning continuously the angle changes by one unit per second; with TdShooter's
		// turnRange at 20, that is 20 degrees of yaw per second until the ±1 limit.
		if (_turnUpdate)
		{
			if (_turnDir == "left")
			{
                this.curAngle = 1 * Time.deltaTime;
                TdShooter.SetAngle(Mathf.Clamp(curAngle, -1, 1));
			}
			if (_turnDir == "right")
			{
                this.curAngle = -1 * Time.deltaTime;
                TdShooter.SetAngle(Mathf.Clamp(curAngle, -1, 1));
			}
		}
    }
	
}
