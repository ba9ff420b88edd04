/*
 * Drives one hopping blocker. Prepare and Disappear show or hide it at its parent's origin and
 * mute or unmute its idle loop. Jump plays a spring sound, sets an animation state and blocks
 * further jumps until a timer clears the flag. Awake hides the object at once, so Start (the Idle
 * state) first runs when Prepare activates it.
 */
using UnityEngine;

public class TdBallBlocker : MonoBehaviour {

   public float jumpHeight = 5.0f;
   public float jumpTime = 0.25f;
   public float peakTime = 1.0f;
   public Vector3 roamArea = Vector3.zero;
   public GameObject head;

   public AudioSource SpringSound;
   public AudioSource IdleSound;
   private TD_Blocker_Anim_Controller animCtrl;
   public AudioClip[] SpringSounds;


   private Vector3 _startPos;
   private bool _jumping = false;

   public void Prepare() {
      IdleSound.mute = false;
      transform.localPosition = Vector3.zero;
      transform.localRotation = Quaternion.identity;

      gameObject.SetActive(true);
   }
   public void Disappear() {
      IdleSound.mute = true;
      transform.localPosition = Vector3.zero;
      transform.localRotation = Quaternion.identity;

      gameObject.SetActive(false);
   }

   public void Jump(string animation) {

      // A jump request during the lockout is dropped, not queued.
      if (_jumping) {
         return;
      }

      _jumping = true;

      if( SpringSound !=null){
         SpringSound.Play();
      }

      if(TdCompleteGame.GetGameMode() == TdGameMode.SHOOT){

      // Int Random.Range excludes the upper bound, so this is a 1 in 8 chance, and the 0 to 2
      // index needs at least three SpringSounds.
      var randSound = Random.Range(0,8);
      if( randSound == 5){

         var randomSound = Random.Range(0,3);
         audio.PlayOneShot(SpringSounds[randomSound]);
      }
      }

      animCtrl.MecState(animation, 1);

      // The lockout is jumpTime*2+peakTime, 1.5 s with the defaults.
      Invoke("JumpDone", (jumpTime*2.0f) + peakTime);
     
   }

   void JumpDone() {
      _jumping = false;
   }
   void Awake() {
      Disappear();
      _startPos = transform.localPosition;
      animCtrl = GetComponent<TD_Blocker_Anim_Controller>();

      transform.localPosition = Vector3.zero;
      transform.localRotation = Quaternion.identity;
   }

	public void Start () {
      animCtrl.MecState("Idle", 1);
      transform.localPosition = Vector3.zero;
      transform.localRotation = Quaternion.identity;
	}



   void OnDrawGizmos() {
      if (roamArea.x > float.Epsilon || roamArea.z > float.Epsilon) {
         Gizmos.color = Color.green;
         Gizmos.DrawWireCube(transform.position, roamArea);
      }
   }
}
