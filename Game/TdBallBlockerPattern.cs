/*
 * Fires groups of blockers in a repeating timed cycle. StartSequence shows every blocker and runs
 * NextGroup, which jumps one group and reschedules itself after a random gap. StopSequence cancels
 * the pending call and hides the blockers.
 */
using UnityEngine;

public class TdBallBlockerPattern : MonoBehaviour {

   public enum Mode {
      Random,
      Sequential,
      PingPong
   }
   public Mode mode;

   public TdBallBlocker[] blockers;

   public int groupSize = 1;
   public float minGap = 1.0f;
   public float maxGap = 1.0f;
   public string animation = "FrontHigh";

   private int _cur = 0;
   private int _dir = 1;
   
   public void StartSequence() {
      
      for (int i = 0; i < blockers.Length; i++) {
         blockers[i].Prepare();
      }
      NextGroup();
   }
   public void StopSequence() {
      
      CancelInvoke("NextGroup");
      for (int i = 0; i < blockers.Length; i++) {
         blockers[i].Disappear();
      }
   }
   
   void NextGroup() {
      
      if (mode == Mode.Random) {
         TdBallBlocker[] group = blockers.GetRandomUnique(groupSize);
         for (int i = 0; i < group.Length; i++) {
            group[i].Jump(animation);
         }
      }
      else {
         
         // move group size in current direction
         int destination= _cur + (_dir * groupSize);    // not inclusive!
         // The clamp makes the walk stop one step past either end. With 5 blockers, groupSize 2
         // and a start at 0, it jumps 0-1, then 2-3, then only 4, leaving _cur at 5.
         destination = Mathf.RoundToInt(Mathf.Clamp(destination, -1, blockers.Length));
         for (int i = _cur; i != destination; i += _dir) {
            blockers[i].Jump(animation);
         }
         
         _cur = destination;
         
         // hit the end of the row
         if (_cur >= blockers.Length || _cur < 0) {
            
            if (mode == Mode.Sequential) {
               _cur = 0;
            }
            else {
               _dir = -_dir;
               // PingPong steps back two from the overshoot so the end blocker isn't jumped twice:
               // 5 becomes 3, giving 3-2, then 1-0, then -1 becomes 1.
               _cur = _cur + (_dir * 2);
            }
         }
      }
      
      // setup next group
      Invoke("NextGroup", Random.Range(minGap, maxGap));
   }
}
