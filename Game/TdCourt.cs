/*
 * Holds the active court as a static instance set in Awake. Static properties read its hoop, start
 * point, target, passer, chosen hoop location and blocker pattern from that instance. SetupCourt
 * picks the hoop location and blocker pattern by child name. MatchTo moves the whole court so its
 * first entrance meets a given point.
 */
using UnityEngine;

public class TdCourt : MonoBehaviour {

   public GameObject hoop;
   public Transform hoopLocations;
   public Transform blockerPatterns;
   public Transform[] entrances;
   public Transform[] exits;
   public Transform startPosition;
   public Transform target;
   public TdBallPasser ballPasser;
   public GameObject ballPasserParent;

   private TdHoopLocation _hoopLoc;
   private float _scoreMod;
   private TdBallBlockerPattern _blockerSeq;

   private static TdCourt _instance;
   
   public static Transform StartPosition{ get { return Current.startPosition; } }
   public static Vector3 Target{ get{ return Current.target.position; } }
   public static TdHoopLocation HoopLocation{ get { return Current._hoopLoc; } }
   public static float ScoreMod{ get{ return Current._scoreMod; } }
   public static TdBallBlockerPattern BlockerPattern{ get { return Current._blockerSeq; } }
   public static TdBallPasser BallPasser{ get{ return Current.ballPasser; } }
   
   // MatchTo assumes a single entrance positioned at the location matching the center
   // of the entry end
   public static void MatchTo(Vector3 endPos, Quaternion endRot) {

      // The rotation is applied before measuring because the entrance's world position changes
      // with it. For example, an entrance at (0,0,10) and an endPos of (5,0,0) give an offset of
      // (5,0,-10).
      Current.transform.rotation = endRot;
      Vector3 offset = endPos - Current.entrances[0].position;
      Current.transform.position += offset;
   }
   
   // returns a random exit point
   public static Transform Exit {
      get { 
         return Current.exits.GetRandom();
      }
   }
   
   public static void SetupCourt(string hoop, float scoreMod, string blockers) {

      Debug.Log("SetupCout:"+ hoop + " " + blockers );

      // Transform.Find looks up a child by name under hoopLocations.
      Transform hoopLoc = Current.hoopLocations.Find(hoop);
      if( hoopLoc != null) {
         Current._hoopLoc = hoopLoc.GetComponent<TdHoopLocation>();
      }
      // This also catches a name that was found but has no TdHoopLocation, and a name not found at
      // all, whatever an earlier setup left in the field.
      if (hoopLoc == null || Current._hoopLoc == null) {
         Debug.LogError("TdCourt: Invalid hoop location: " + hoop);
         Current._hoopLoc = Current.hoopLocations.GetComponentInChildren<TdHoopLocation>();
      }

      Transform blockLoc= Current.blockerPatterns.Find(blockers);
      if( blockLoc != null) {
         Current._blockerSeq = blockLoc.GetComponent<TdBallBlockerPattern>();
      }
      
      if (blockLoc == null || Current._blockerSeq == null) {
         Debug.LogError("TdCourt: Invalid blocker pattern: " + blockers);
         // The blocker pattern falls back the same way as the hoop: to the first
         // TdBallBlockerPattern found under blockerPatterns.
         Current._blockerSeq = Current.blockerPatterns.GetComponentInChildren<TdBallBlockerPattern>();
      }

      Current.ballPasser.setDefaultPosition();

      // score modifier
      Current._scoreMod = scoreMod;
   }
   
	public static GameObject Hoop{ 
      get { 
         return Current.hoop; 
      } 
   }
	
   static TdCourt Current { get { return _instance; } }

   /// <summary>
   /// With several courts awake, the last to run Awake becomes Current.
   /// </summary>
   void Awake() {
      _instance = this;
   }
}
