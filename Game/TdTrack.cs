/*
 * Builds and walks the runner course. Construct instantiates alternating part and padding
 * segments, chaining each one's start to the previous end, and spawns power-ups on the parts. The
 * runner then reads targets and paths from the current segment and advances with NextSegment,
 * which hides segments three behind and calls Victory past the end. The state lives on one
 * instance held in a static field, set by the first Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class TdTrack : MonoBehaviour
{
  public TdTrackSegment firstSegment;
  public string[] segmentNames;
  public GameObject[] segments;
  public GameObject lastSegment;
  public GameObject paddingSegment;

  private static TdTrack _current;
  private static TdTrack _next;
  private static TdTrack _prev;
  private static bool _refNext;

  private TdTrackSegment[] _segments;
  private int _curSegment = 0;
  private Vector3 _lastEnd;
  private Quaternion _lastEndFacing;
  /// <summary>
  /// Maps segment names to prefabs for GetPrefab; the Dictionary indexer throws
  /// KeyNotFoundException for an unknown name.
  /// </summary>
  private Dictionary<string, GameObject> _trackDict;

  private float _turnAmount = 0f;

  /// <summary>
  /// The first TdTrack to wake claims this, and later ones build their own dictionary but do not
  /// become Current.
  /// </summary>
  private static GameObject _reference = null;
    
    public static void ClearAllTracks()
	{
		Current._clearAllTracks();
	}
	

  public static Vector3 StartPoint
  {
    // Valid only after Construct has filled _segments.
    get { return Current._segments[0].StartPoint; }
  }

  public static Vector3 EndPoint
  {
    get { return Current._lastEnd; }
  }

  public static Quaternion EndFacing
  {
    get { return Current._lastEndFacing; }
  }

  public static float TurnAmount
  {
    get { return Current._turnAmount; }
    set { Current._turnAmount = value; }
  }

  public static int Distance
  {
    // Unchecked index, so this throws once _curSegment has passed the last segment.
    get { return Current._segments[Current._curSegment].distance; }
  }

  /// <summary>
  /// Adds the turn amounts of whichever of the three tracks are set.
  /// </summary>
  public static float TotalTurnAmount
  {
    get {
      float val = 0;
      if(_prev != null) val += _prev._turnAmount;
      if(_current != null) val += _current._turnAmount;
      if(_next != null) val += _next._turnAmount;
      return val;
    }
  }

  public static GameObject GetPrefab(string name)
  {
    return Current._trackDict[name];
  }

  /// <summary>
  /// Slot 0 is the scene's firstSegment, followed by part and padding pairs; TrackLength 3 gives 7
  /// slots (0 first; 1, 3, 5 parts; 2, 4, 6 padding). Each Construct takes the running end point by
  /// ref and moves it forward.
  /// </summary>
  public static void Construct(int level)
  {
    Current.ClearTrack();

    // The level must be set before NextPart is asked for parts.
    TdPartData.SetLevel(level);

    // Clean memory every time we initiate track.
    Resources.UnloadUnusedAssets();
    System.GC.Collect();

    Current._segments = new TdTrackSegment[TdPartData.TrackLength*2+1];
    Current._segments[0] = Current.firstSegment;
    Current._lastEnd = Current.firstSegment.EndPoint;
    Current._lastEndFacing = Current.firstSegment.EndFacing;

    for(int i=1; i<Current._segments.Length; i++)
    {
      GameObject go = GameObject.Instantiate(TdPartData.NextPart()) as GameObject;

      go.transform.parent = Current.transform;
      Current._segments[i] = go.GetComponent<TdTrackSegment>();
      Current._segments[i].Construct(ref Current._lastEnd, ref Current._lastEndFacing);

	// Parts in the last four slots get no power-ups; with 7 slots, only slot 1 qualifies. Each
	// power-up slot spawns a GetBoost pick and then a time pickup, and every GetBoost call also
	// lowers the speed-boost countdown.
	if(i <= Current._segments.Length - 5 && Current._segments[i].powerUps != null)
          for(int p=0; p<Current._segments[i].powerUps.Length; p++) {
              Current._segments[i].powerUps[p].Spawn(TdRunnerGame.GetBoost(level));
		Current._segments[i].powerUps[p].Spawn("Td Boost TimeS");
          }
      
      // The second increment in each pass puts the padding segment right after its part; the odd
      // slot count makes the pairs fill the array exactly.
      i++;
      go = GameObject.Instantiate(Current.paddingSegment) as GameObject;
      go.transform.parent = Current.transform;
      Current._segments[i] = go.GetComponent<TdTrackSegment>();
      Current._segments[i].Construct(ref Current._lastEnd, ref Current._lastEndFacing);
    }
    ResetFirstSegment();
  }

  /// <summary>
  /// Only rewinds the index; it does not reactivate segments that NextSegment hid.
  /// </summary>
  public static void ResetGame()
  {
    Current._curSegment = 0;
  }

  /// <summary>
  /// Returns Vector3.zero once past the last segment.
  /// </summary>
  public static Vector3 NextTarget()
  {
    if(Current._curSegment >= Current._segments.Length) return Vector3.zero;

    return Current._segments[Current._curSegment].NextTarget();
  }

  public static bool SmoothPath
  {
    get
    {
      if(Current._curSegment >= Current._segments.Length) return false;
      return Current._segments[Current._curSegment].SmoothPath;
    }
  }

  public static Vector3[] NextPath()
  {
    return Current._segments[Current._curSegment].NextPath();
  }

  /// <summary>
  /// Returns null outside the segment array.
  /// </summary>
  public static TdTrackSegment GetNextSegment()
  {
    if (Current._curSegment >= 0 && 
        Current._curSegment < Current._segments.Length &&
        Current._segments.Length > 0){
        return Current._segments[Current._curSegment];
    }else{
        return null;
    }
  }

  public static void ResetFirstSegment()
  {
      Current.firstSegment.gameObject.transform.localScale = new Vector3(1, 1, 1);
      Current.firstSegment.gameObject.SetActive(true);
  }

  /// <summary>
  /// Moving to index 3 hides segment 0, so only the current segment and the two behind it stay
  /// active. When the index reaches the array length, seven calls for 7 slots, Victory is called.
  /// </summary>
  public static void NextSegment()
  {
    Current._curSegment++;

    //  turn off the segment we already passed
    if ((Current._curSegment - 3) >= 0)
    {
		if (Current._segments[Current._curSegment - 3] != null)
		{
		  Current._segments[Current._curSegment - 3].gameObject.SetActive(false);

		  if (Current.firstSegment.gameObject.activeSelf == true)
		  {
		    //  turn off firstSegment if it detected in second section
		    Current.firstSegment.gameObject.transform.localScale = new Vector3(0, 0, 0);
		    Current.firstSegment.gameObject.SetActive(false);
		  }
	    }
    }

    if (Current._curSegment >= Current._segments.Length)
    {
      TdRunnerGame.Victory();
    }
  }

    /// <summary>
    /// Reparents the track under the game container, clears the old segments, builds from the
    /// origin, then lines the court up with the new end.
    /// </summary>
    public static void CreateTracks(int level = 1){
    _current.transform.parent = TdCompleteGame.GetContainer().transform;
        _current.ClearTrack();
        BuildTrack(Vector3.zero, Quaternion.identity, level);
        ResetFirstSegment();
        
        TdCourt.MatchTo(TdTrack.EndPoint, TdTrack.EndFacing);
        
    }

    /// <summary>
    /// Recalculate runs after the move so firstSegment's end point, which Construct reads, reflects
    /// the new position and rotation.
    /// </summary>
    public static void BuildTrack(Vector3 startPos, Quaternion startRot, int level)
    {
        Current.firstSegment.transform.position = startPos;
        Current.firstSegment.transform.rotation = startRot;
        Current.firstSegment.Recalculate();
        Construct(level);
        
    }
    
    public static void ResetAll(){
        ResetGame();
    }

    /// <summary>
    /// Rebuilds the track, resets its position and lines the court up with the end again.
    /// </summary>
    public static void NextTrack(int level)
    {
    CreateTracks(level);
    _current.transform.position = Vector3.zero;
	TdCourt.MatchTo (TdTrack.EndPoint, TdTrack.EndFacing);
	Transform targetPos = TdCourt.Exit;
    }

  private static TdTrack Current
  {
    get { return _current; }
  }

  void Awake()
  {
    if(_reference == null)
    {
      _reference = gameObject;
      _current = this;
    }

    _trackDict = ArrayExt.CrossReference<string, GameObject>(segmentNames, segments);
  }

  private void _clearAllTracks()
  {
  }

  /// <summary>
  /// Stops at index 1, keeping slot 0, the scene's firstSegment, which is never destroyed.
  /// </summary>
  private void ClearTrack()
  {
    if(_segments == null) return;
    for(int i=_segments.Length-1; i>0; i--)
    {
      GameObject.Destroy(_segments[i].gameObject);
    }
    _segments = null;
  }

  /// <summary>
  /// Shifts the stored end point by the offset and has every segment recalculate.
  /// </summary>
  private void Reposition(Vector3 off)
  {
    _lastEnd += off;
    if(_segments == null) return;
    for(int i=0; i<_segments.Length; i++)
    {
      _segments[i].Recalculate();
    }
  }
}
