/*
 * Tracks one ball after it is thrown. Collisions switch it from a tweened path to physics and
 * detect blockers, floor and death volumes, while triggers report a basket or a miss to
 * TdShooterGame. Removal goes through RemoveBall or Disintegrate, both ending in Destroy. Update
 * keeps the trail width matched to the ball's scale and holds the shadow's world rotation.
 */
using UnityEngine;

public class TdBasketball : MonoBehaviour {

   public TrailRenderer trail;

   public Texture2D finalTexture;
   public Material finalTrailMaterial;
   public AudioSource[] bounceClips;
   public bool finalBall = false;

   public Renderer ballRenderer;
   public Renderer trailRenderer;

   public GameObject shadow;
   public GameObject ball;
   public float disintegrateDelay = 1.0f;
   public float disintegrateTime = 2.0f;

   public AudioSource missClip;
   public AudioClip Mocking_Blocker_01;
   public AudioClip Mocking_Blocker_02;
   public AudioClip Mocking_Blocker_03;


   private bool _scored = false;
   private bool _triggerRemove = false;
   private bool _hitBlocker = false;
   private bool _onPath = false;
   private bool _spin = false;

   public void Disintegrate() {

      InvokeRepeating("Flicker", 0.1f, 0.1f);
      Invoke("Disintegrated", disintegrateTime);
   }
   
   public void RemoveBall() {
      
      // The guard means repeated floor hits, each scheduling this call, report and destroy the
      // ball once; CancelInvoke also drops any pending Disintegrated or Flicker.
      if (_triggerRemove) {
         return;
      }
      
      _triggerRemove = true;
      CancelInvoke();
      
      TdShooterGame.RemoveBall(this);
      Destroy(gameObject);
   }
   
   public void SetFinalShot() {
      finalBall = true;
      
      ballRenderer.material.mainTexture = finalTexture;
      trailRenderer.material = finalTrailMaterial;
   }
   
   public void SetRegularShot() {
      finalBall = false;
      
      ball.renderer.material.mainTexture = finalTexture;
      trail.renderer.material = finalTrailMaterial;
   }
   
   void DropBall() {
      _onPath = false;
      rigidbody.useGravity = true;
      rigidbody.isKinematic = false;
      
      _spin = false;
   }
   
   void ScaleBall() {
      _onPath = true;
      _spin = true;
      iTween.ScaleTo(ball, iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "delay", 0.2f, "time", 0.75f));
   }
   
   void OnCollisionEnter(Collision collision) {
      
      // A hit while following a path stops this object's tween and hands the ball to gravity.
      if (_onPath) {
         iTween.Stop(gameObject);
         DropBall();
      }
      
      if (collision.gameObject.tag == "Death") {
         TdShooterGame.RemoveBall(this);
         Destroy(gameObject);
      }
      else if (collision.gameObject.tag == "Floor") {
         Invoke("RemoveBall", 0.1f);
      }
      else if( collision.gameObject.name == "Colliders" && _hitBlocker == false) {

         _hitBlocker = true;
         // Only the first blocker hit mocks, and the int range picks 1, 2 or 3 for one of the
         // three clips.
         int rand = Random.Range(1,4);
         switch(rand){
            case 1:
               audio.PlayOneShot(Mocking_Blocker_01);
            break;
            case 2:
               audio.PlayOneShot(Mocking_Blocker_02);
            break;
            case 3:
               audio.PlayOneShot(Mocking_Blocker_03);
            break;

         }
      }
   }
   
   public void Awake() {
      
   }
   
   public void Update() {

      if(trail.renderer.enabled){
      // The width follows the ball child's scale, so the half-size tween in ScaleBall narrows the
      // trail to match.
      trail.startWidth = ball.transform.localScale.x;
      shadow.transform.rotation = Quaternion.identity;
      }
   }
   
   void OnTriggerEnter(Collider other) {
      
      // A ball makes at most one ScoreBasket call, but a miss trigger can play its clip on each
      // entry until removal starts.
      if (_scored) {
         return;
      }
      
      // scored
      if (other.tag == "Hoop") {
         _scored = true;
         TdShooterGame.ScoreBasket(finalBall);
      }
      else if (other.gameObject.name == "TriggerMiss" && _triggerRemove == false) {
         missClip.Play();
      }
   }


   void Flicker(){
   }

   void Disintegrated() {
      CancelInvoke("Flicker");
      Destroy(gameObject);
   }
}
