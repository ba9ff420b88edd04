/*
 * Runs the shooting round as a static facade over the instance stored in Awake: it places the hoop
 * and blockers, counts throws and baskets, awards score and extra runner time, and ends the round.
 * The per-round counters _curTries and _curBaskets decide when the six-shot phase is over, and
 * ResetGame and EndGame clear them. The totals _tries and _baskets keep growing until
 * ResetNewGame. TdShooter reports each launch through AddBall; ScoreBasket and RemoveBall take
 * each ball's outcome, and the ball flagged finalBall ends the round.
 */
using UnityEngine;
using System.Collections.Generic;

public class TdShooterGame : MonoBehaviour
{
	
	public int time = 60;
	
	public Camera shooterCamera;
	
	public static Camera Camera
	{
		get { return _instance.shooterCamera; }
	}
	
	public static TdShooterGame Instance
	{
		get { return _instance; }
	}
	
	
	public Light mainLight;
	
	public GameObject[] BasketRings;
	
	//stat Control
	public GameObject ballPasserParent;
	public SpriteText HoopScoreTxt;
	
	public GameObject HoopGlow;
	public GameObject HoopFrame;

	//Shooter - Game Addition
	public GameObject ShooterObject;
	public GameObject ShootPosition;
	
	public static Transform ShootLocation
	{
		get
		{
			return _instance.ShootPosition.transform;
		}
	}
	
	public AudioClip[] SoundClips;
	
	public static void WalkToSpot()
	{
		_walkToSpot = true;
	}
	public static bool isWalkToSpot()
	{
		return _walkToSpot;
	}
	public static bool shot_side=true;
	/// <summary>
	/// Only stores the boost time and hands control to the runner's walk; stage is not read here.
	/// </summary>
	public static void EnterGame(int stage, int boostTime)
	{
		
		_boostTime = boostTime;
		
		TdRunnerInput.Disable();
		
		// Move into position
		TdRunner.WalkToSpot();
		
	}
	
	/// <summary>
	/// Stops the previous blocker pattern first so two never run together, then copies the hoop
	/// location's passer pose and starts the new pattern and hoop.
	/// </summary>
	public static void SetupHoopGame(int stage)
	{
		if (_blockers != null)
		{
			_blockers.StopSequence();
		}
		
		_hoopLoc = TdCourt.HoopLocation;
		// Kept, but nothing reads _scoreMod.
		_scoreMod = TdCourt.ScoreMod * 10f;
		_blockers = TdCourt.BlockerPattern;
		
		
		_instance.ballPasserParent.transform.localPosition = _hoopLoc.trunkerLocation.localPosition;
		_instance.ballPasserParent.transform.localRotation = _hoopLoc.trunkerLocation.localRotation;
        // A passer placed at this named location sets shot_side to false; every other location
        // sets it to true.
        if (_hoopLoc.trunkerLocation.name == "Trunker_Position 2"){
            shot_side = false;
        } else {
            shot_side = true;
        }

		// Blockers moving around
		_blockers.StartSequence();
		
		// Flickering hoop
		_hoopLoc.StartPlaying(TdCourt.Hoop);
		
	}
	
	private void StartGame()
	{

		TdRunner.ForceMoveToCenter();
		
		
		// Add some free time
		TdRunnerGame.AddBasketTime(15);
		TdCompleteGame.HideRunnerBall();
		
		TdHUD.SetGameMode();
		
		// Resets the shooter and clears the round's counters and balls before input is enabled.
		ResetGame();
		
		
		
		
		TdShooter.SetAvatarAnimation("Idle", 1f);
		
		// Input comes on only after 0.15 s, through DelayStartGame.
		Invoke("DelayStartGame", 0.15f);
		
		_instance.ballPasserParent.gameObject.SetActive(true);
		
		TdHUD.DismissTutorial();
		
		// Only ScoreBasket sets MadeShot, so the shoot tutorial keeps returning until a basket has
		// been scored; the turn tutorial appears once, from the second round on.
		if (!PlayerPrefs.HasKey("TdTutorialShoot") || !PlayerPrefs.HasKey("MadeShot")) {
			TdHUD.BringInShootTutorial();
			PlayerPrefs.SetInt("TdTutorialShoot", 1);
		} else if (TdCompleteGame.TotalRound >= 2 && !PlayerPrefs.HasKey("TdTutorialTurn")) {
			TdHUD.BringInTurnTutorial();
			PlayerPrefs.SetInt("TdTutorialTurn", 1);
		}
	
	}
	
	private void DelayStartGame()
	{
		TdShooter.SetAvatarAnimation("Idle", 1f);
		TdShooterInput.Enable();
	}
	
	public static void Pause()
	{
	}
	
	public static void Resume()
	{
		TdShooterInput.Enable();
	}
	
	/// <summary>
	/// Expects SetupHoopGame to have run, since _hoopLoc and _blockers are used here without a null
	/// check.
	/// </summary>
	public static void LeaveGame()
	{
		_walkToSpot = false;
		
		_instance.HoopScoreTxt.Text = "0";
		
		
		// Stop hoop playing
		_hoopLoc.StopPlaying();
		
		_blockers.StopSequence();
		
		_instance.shooterCamera.gameObject.SetActive(false);
		
		TdShooterInput.Disable();
	}
	
	/// <summary>
	/// Unlike ResetGame, this also clears the totals _tries and _baskets.
	/// </summary>
	public static void ResetNewGame()
	{
		
		_score = 0;
		_curBaskets = 0;
		_curTries = 0;
		
		_baskets = 0;
		_tries = 0;
		
		
		_instance.HoopScoreTxt.Text = "0";	
		
		if (_hoopLoc)
			{
		   _hoopLoc.StopPlaying();
			}
		if(_blockers)
			{
		  _blockers.StopSequence();
			}
	}
	
	public static void ResetGame()
	{
		Debug.Log("TdShooterGame:ResetGame");
		
		
		TdShooter.ResetGame();
		
		CleanupBalls();
		
		_score = 0;
		_curBaskets = 0;
		_curTries = 0;
		
	}
	
	
	public static void AddBall(TdBasketball ball)
	{
		ball.trail.enabled = true;
		
		_balls.Add(ball);
		
		_tries ++;
		_curTries ++;
	}
	
	public static void RemoveBall(TdBasketball ball)
	{
		ball.trail.enabled = false;
		_balls.Remove(ball);
		if (ball.finalBall)
		{
			EndGame();
		}
	}
	public static void ScoreBasket(bool lastshot)
	{		
        PlayerPrefs.SetInt("MadeShot",1);

		// Expects at least six entries in crowdObjStat.
		for(int i = 0;i<6;i++)
		{
		tdcrowdController crowdobj =  (crowdInstance[i].GetComponent("tdcrowdController") as tdcrowdController);
		crowdobj.cheer = 1;
		}
		_baskets ++;
		_curBaskets ++;
		
		_instance.HoopScoreTxt.Text = _curBaskets.ToString();
		
		// Calculate score here for the board
		int score = 100;
		
		// _score gets 100 here; the last-shot bonus raises only the local value, so the runner
		// score and the message show 120 while _score keeps 100.
		_score += score;
		
		// Punch the flat rings on score
		iTween.PunchScale(_instance.BasketRings[1], iTween.Hash("x", 0.4f, "y", 0.4f, "time", 2f));
		// BasketRings needs at least three entries; the second punch starts 0.1 s after the first.
		iTween.PunchScale(_instance.BasketRings[2], iTween.Hash("x", 0.4f, "y", 0.4f, "time", 2f, "delay", 0.1f));
		
		// Add some time to runner timer
		if (lastshot)
		{
			score += 20;
			TdRunnerGame.AddBasketTime(TdPartData.LastShotTime);
		}
		else
		{
			TdRunnerGame.AddBasketTime(TdPartData.ShotTime);
		}
		
		// Reset Hoop Location
		_hoopLoc.SetHoop();
		
		TdHUD.BonusMessage("Scores Bonus +" + score);
		
		TdRunnerGame.AddScore(score, false);
		
		_instance.StartFlicker();
	}
	
	/// <summary>
	/// Reports the round's basket count as a named event, removes the remaining balls, clears the
	/// round counters and turns input off; _tries and _baskets are kept.
	/// </summary>
	public static void EndGame()
	{
		Dictionary<string, string> payload = new Dictionary<string, string>();
		payload.Add("baskets", _curBaskets.ToString());
		SwrveComponent.Instance.NamedEvent("TrunkerDunker.EndShootingGame", payload);
		
		CleanupBalls();

		_curTries = 0;
		_curBaskets = 0;
		
		TdShooterInput.Disable();
		TdShooterInput.Enabled = false;
		
		TdHUD.BringInPowerBand();
		
		TdShooter.ResetAnimation();
	}
	



	private void Continue()
	{
		TdCompleteGame.NextStage();
	}
	
	
	private void Awake()
	{
		_instance = this;
		crowdInstance = crowdObjStat;
		
		_baskets = 0;
		_curBaskets = 0;
		_tries = 0;

	}
	
	private static TdShooterGame _instance;
	
	private static tdcrowdController[] crowdInstance;
	
	private static int _score;
	
	private static int _baskets;
	private static int _curBaskets;
	
	private static int _tries;
	private static int _curTries;
	
	private static int _seconds;
	
	private static TdHoopLocation _hoopLoc;
	private static TdBallBlockerPattern _blockers;
	
	private static float _scoreMod;
	
	private static List<TdBasketball> _balls = new List<TdBasketball>();
	
	private static int _boostTime;
	
	private static bool _walkToSpot = false;
	
	/// <summary>
	/// AddBall raises _curTries on each launch, so this becomes true once six balls have been
	/// thrown in the round.
	/// </summary>
	public static bool isShootingPhaseOver()
	{
		if (_curTries >= 6)
			return true;
		else
		return false;
	}
	/// <summary>
	/// True from the fifth throw on, when one ball remains.
	/// </summary>
	public static bool isOnLastBall()
	{
		if (_curTries >=5)
			return true;
		 else 
			return false;
	}
	
	public static tdcrowdController test = new tdcrowdController();
	
	public static int Tries
	{
		get { return _tries; }
	}
	
	public static int Baskets
	{
		get { return _baskets; }
	}
	
	/// <summary>
	/// Each ball is told to disintegrate, then the list is emptied in one step.
	/// </summary>
	private static void CleanupBalls()
	{
		for (int i = _balls.Count - 1; i >= 0; i --)
		{
			_balls[i].Disintegrate();
		}
		
		_balls.Clear();
	}
	
	// Basket Hoop Flickering
	private void StartFlicker()
	{
		// The hoop frame flashes white while two clips play together, so SoundClips needs at least
		// three entries; StopFlicker restores the frame after 1.5 s.
		iTween.ColorTo(HoopFrame, iTween.Hash("Color", Color.white,"includechildren",true,"time",0.3f));
		
		
		audio.PlayOneShot(SoundClips[0]);
		audio.PlayOneShot(SoundClips[2]);
		
		Invoke("StopFlicker", 1.5f);
	}
	
	private void StopFlicker()
	{
		iTween.ColorTo(HoopFrame, iTween.Hash("Color", new Color(0.609375f,0.609375f,0.609375f,1),"includechildren",true,"time",0.3f));
		HoopGlow.renderer.enabled = false;
		
	}
	
	void FlickerHoopGlow()
	{
		HoopGlow.renderer.enabled = !HoopGlow.renderer.enabled;
	}
	
	
	public tdcrowdController[] crowdObjStat;
	
}
