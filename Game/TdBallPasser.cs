/*
 * Throws a basketball along a lob from one of two origin points to a target. PassBall starts a
 * Throw or Shoot animation and schedules DoPass. DoPass spawns a kinematic ball inside a temporary
 * parent and hands both to iTweenExt.MoveLob with PassDone as the callback. PassDone frees the
 * ball, gives it to TdShooter and re-enables input a second later. The in-flight ball and target
 * sit in single fields, so one pass is tracked at a time.
 */
using UnityEngine;

public class TdBallPasser : MonoBehaviour {

   public float passTime = 1.0f;
   public float passHeight = 3.0f;

   public GameObject ball;
   public Transform ballOrigin;
   public Transform ballOriginSnout;
   public Animation bodyAnimation;
   public AudioSource passSoundClip;

   private bool _regularPass = false;
   private TD_Trunker_Anim_Controller _animCtrl;
   private Vector3 _defaultPos;
   
   private Vector3 _target;
   private GameObject _ball;

   public void PassBall(Vector3 to, bool regularpass) {
      
      _target = to;
      if( _animCtrl == null){
         _animCtrl = GetComponent<TD_Trunker_Anim_Controller>();
      }


      passSoundClip.Play();
      _regularPass = true;
      _regularPass = regularpass;
      // DoPass is scheduled only when an anim controller is found, after 0.3 s for the throw or
      // 0.9 s for the shoot.
      if( _animCtrl != null){
      if( _regularPass) {
         Invoke("DoPass", 0.3f);
         _animCtrl.MecState("Throw",1.5f);
      }else{
         Invoke("DoPass", 0.9f);
         _animCtrl.MecState("Shoot",1.5f);
      }
      }
   }

   public GameObject GetInstantBall(){

      GameObject go = Instantiate(ball) as GameObject;
      go.rigidbody.isKinematic = true;

      return go;
   }
   
   void DoPass() {
      
      // clone origin
      GameObject origin = new GameObject();
      origin.name = "BasketballLobber";
      
      if(_regularPass == true){
         origin.transform.position = ballOrigin.position;
         _ball = Instantiate(ball, ballOrigin.position, Quaternion.identity) as GameObject;
      }else{
         origin.transform.position = ballOriginSnout.position;
         _ball = Instantiate(ball, ballOriginSnout.position, Quaternion.identity) as GameObject;
      }

      // face and parent
      _ball.transform.LookAt(_target, Vector3.up);
      // The ball is parented at local zero so that moving the temporary origin carries it, and
      // being kinematic keeps physics from pulling it off the lob.
      _ball.transform.parent = origin.transform;
      _ball.transform.localPosition = Vector3.zero;
      _ball.rigidbody.isKinematic = true;
      if(TdShooterGame.isOnLastBall()){
         _ball.SendMessage("SetFinalShot");
      }

      
      Debug.Log("Do Pass");
      
      // destroy origin and reparent
      iTweenExt.MoveLob(origin, _ball, _target, passHeight, passTime, "PassDone", gameObject);
     
   }
   
   void PassDone() {

      Debug.Log("Pass Done");

      Transform parent = _ball.transform.parent;
      _ball.transform.parent = null;
      // This parent is the temporary BasketballLobber object made in DoPass.
      Destroy(parent.gameObject);
      TdShooter.RecieveBall(_ball);
      Invoke("EnableInput",  1.0f);
   }

   void EnableInput() {
      Debug.Log("Pass Done Enable" );
      TdShooterInput.Enable();

   }

   void Awake() {
      _defaultPos = transform.localPosition;
      _animCtrl = GetComponent<TD_Trunker_Anim_Controller>();
   }

   public void Start (){
      setDefaultPosition();
   }

   public void setDefaultPosition(){
      transform.localPosition = _defaultPos;
      transform.localRotation = Quaternion.identity;
   }

}
