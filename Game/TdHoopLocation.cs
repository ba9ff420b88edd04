/*
 * Places a hoop along a set of location transforms in one of three styles. Stationary leaves it at
 * the first location, and Sequential steps it to the next location on each SetHoop call. Moving
 * tweens it without pause, each finished move starting the next through the iTween callback.
 * StartPlaying takes the hoop and snaps it to the first location, and StopPlaying halts its tweens
 * and drops it. Gizmos draw each location's axes in a colour per style.
 */
using UnityEngine;

public class TdHoopLocation : MonoBehaviour {
	
   public enum Style {
      Stationary,
      Sequential,
      Moving
   }
   public Style style;
   
   public bool loop = true;
   public float time = 10.0f;
   public int baskets = 2;
   
   public Transform[] locations;
   public Transform trunkerLocation;
	private GameObject _hoop;
   int _scored = 0;
   int _curLoc = 0; 
   
   public void StartPlaying(GameObject hoop) {
      _hoop = hoop;

      // If we don't reset this when the game starts, we can't
      // do loops and retries
      _scored = 0;
      _curLoc = 0;
      
      Debug.Log(hoop + " " +locations[_curLoc]);
      // locations must hold at least one entry, because index 0 is read without a check.
      _hoop.transform.position = locations[_curLoc].position;
      _hoop.transform.rotation = locations[_curLoc].rotation;

      if (style == Style.Moving) {
         MoveToNext();
      }
   }

   public void SetHoop(){
      // Does nothing after StopPlaying or for styles other than Sequential.
      if (_hoop == null || style != Style.Sequential) {
         return;
      }
      
      MoveToNext();
   }
   
   public void StopPlaying() {
      
      if (_hoop != null) {
         iTween.Stop(_hoop);
      }
      _hoop = null;
   }
   
   void Awake() {
   }
   
   // dummy method used to request an event callback after the hoop is in place
   void NothingHere() {
   }
	
   void MoveToNext() {

      _curLoc += 1;
      
      // Without loop, stepping past the last location returns and leaves the hoop where it is,
      // which also ends the Moving chain. With loop, 3 locations wrap from index 2 back to 0.
      if (_curLoc >= locations.Length && !loop) {
         return;
      }
      else if (_curLoc >= locations.Length) {
         _curLoc = 0;
      }
      
      Vector3 position = locations[_curLoc].position;
      Quaternion rotation = locations[_curLoc].rotation;

      
      // set position in place
      if (style == Style.Sequential) {
         
         iTween.MoveTo(_hoop, iTween.Hash(
            "position", position,
            "time", 0.7,
            "easetype", iTween.EaseType.easeInOutCubic,
            "oncomplete", "NothingHere",
            "oncompletetarget", gameObject));

         // The rotation snaps at once while the position eases over 0.7 s.
         _hoop.transform.rotation = rotation;
      }
      else {
         // move to position
         iTween.MoveTo(_hoop, iTween.Hash(
            "position", position,
            "time", time,
            "easetype", iTween.EaseType.easeInOutCubic,
            "oncomplete", "MoveToNext",
            "oncompletetarget", gameObject));
         
         // rotate
         iTween.RotateTo(_hoop, iTween.Hash(
            "rotation", rotation,
            "time", time,
            "easetype", iTween.EaseType.easeInOutCubic));
      }
   }
   
   void OnDrawGizmos() {
      
      // Nothing is drawn until locations are set.
      if (locations == null || locations.Length < 1) {
         Awake();
         return;
      }
      
      switch (style) {
         
      case Style.Stationary:
         Gizmos.color = Color.green;
         DrawAxes(locations[0], 4.0f);
         break;
         
      case Style.Sequential:
         Gizmos.color = Color.yellow;
         for (int i = 0; i < locations.Length; i++) {
            DrawAxes(locations[i], 3.5f);
         }
         break;
         
      case Style.Moving:
         Gizmos.color = Color.red;
         for (int i = 0; i < locations.Length; i++) {
            
            DrawAxes(locations[i], 3.0f);
            
            // Lines join consecutive locations to show the Moving route.
            if (i > 0) {
               Gizmos.DrawLine(locations[i - 1].position, locations[i].position);
            }
         }
         // loop from end to start
         if (loop) {
            Gizmos.DrawLine(locations.Last().position, locations[0].position);
         }
         break;
      }
   }

   void DrawAxes(Transform tr, float height) {
      Gizmos.DrawRay(tr.position, tr.right * 0.5f);
      // Only the up ray uses height, and the height differs per style.
      Gizmos.DrawRay(tr.position, tr.up * height);
      Gizmos.DrawRay(tr.position, tr.forward * 0.5f);
   }
}
