using UnityEngine;

/// <summary>
/// A run of path points in world space that the runner walks; Construct chains each segment onto
/// the end and facing of the one before.
/// </summary>
public class TdTrackSegment : MonoBehaviour {

   public bool smoothPath = false;
   public PathNode[] presetPath = null;
 
   public int distance = 0;
   public TdPowerupSpawner[] powerUps = null;

   private Vector3[] _path;
   private TdObstacle[] _obstacles;
   private int _curPathNode = 0;
   private Quaternion _pathEndRotation;

   public float Length { get; private set; }
   public bool SmoothPath { get { return smoothPath; } }
   public Vector3 StartPoint { get { return _path[0]; } }
   public Vector3 EndPoint { 
      get { 
         return _path.Last();
      }
   }
   public Quaternion EndFacing { get { return _pathEndRotation; } }

   /// <summary>
   /// Both refs are in/out: on return they hold this segment's end point and end facing, ready for
   /// the next segment.
   /// </summary>
   public void Construct(ref Vector3 lastEnd, ref Quaternion lastEndFacing) {
   
      // Assume last start and end are direct lines, connection should transform
      // perfectly
      transform.rotation = lastEndFacing;
   
      SetPath();
   
      // using path[0] to determine offset, since this is in local space
      // This is an interesting hack:
      // Rigidbodies overwrite the transform.position when the game starts with
      // their center of mass. To get around this set the position in Awake or
      // earlier, save the offset, and calculate your new end position from the
      // offset instead of from transform.position.
      Vector3 offset = lastEnd - _path[0];
      transform.position += offset;
   
      // The path is rebuilt after the move so its world points include the offset; without this
      // the end handed on would be the pre-move one.
      Recalculate();
   
      lastEnd = _path.Last();
      lastEndFacing = _pathEndRotation;
   }
   
   public void Recalculate() {

      SetPath();
      _pathEndRotation = PathNode.GetPathEndRotation(transform);
   }
   public void ResetGame() {
    
      _curPathNode = 0;
      if (_obstacles != null) {
         for (int i = 0; i < _obstacles.Length; i++) {
            _obstacles[i].ResetGame();
         }
      }
   }
   /// <summary>
   /// Advances one node; past the last node it moves the track on and returns the next segment's
   /// first target instead.
   /// </summary>
   public Vector3 NextTarget() {
     _curPathNode += 1;
      if (_curPathNode >= _path.Length) {
         TdTrack.NextSegment();
        
         return TdTrack.NextTarget();
      }
     return _path[_curPathNode];
   }
   public Vector3[] NextPath() {
      _curPathNode += 1;
      // Holds the nodes after the current one, e.g. 5 nodes with current 1 gives nodes 2..4. If
      // already on the last node this is empty.
      Vector3[] newPath = new Vector3[_path.Length - _curPathNode];
      for (int i = _curPathNode; i < _path.Length; i++) {
         newPath[i - _curPathNode] = _path[i];
      }
      // Leaves the cursor on the last node, so the next NextTarget call passes on to the next
      // segment.
      _curPathNode = _path.Length - 1;
      smoothPath = false;
      return newPath;
   }

   void SetPath() {
   
      // auto-generate path OR use preset path
      if (presetPath == null || presetPath.Length <= 1)
         _path = PathNode.GetPath(transform);
      else
         _path = PathNode.GetPath(presetPath);
   }
   
   void Awake() {
      
      _obstacles = transform.GetComponentsInChildren<TdObstacle>();
      SetPath();

      // not a valid path
      if (_path == null || _path.Length < 2) {
         Debug.LogError("TrackSegment at " + transform.position + " has no path!");
         return;
      }
      
      // Length is summed only in Awake, so later calls to Recalculate or Construct never change
      // it.
      for (int i = 0; i < _path.Length - 1; i++) {
         Length += (_path[i] - _path[i + 1]).magnitude;
      }
   }
   void OnDrawGizmos() {
      
      PathNode.DrawPath(transform);
   }
}
