/*
 * Drives the player character. FixedUpdate sets the Rigidbody's horizontal velocity from the
 * joystick while Walk is true. Update picks Animator CurrentStat values from that speed and from a
 * walk variant that RandomWalkingType rerolls every 3 to 6 seconds. Touching a Target object may
 * grab it: the object's own movement is switched off, it is parented to the player and tweened
 * above the head, and releasing the mouse button throws it forward and up. Falling below y = -4
 * shows the camera's continue button and deactivates the player, and one interstitial ad request
 * is then made through the Android activity.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PDPlayerMovement : MonoBehaviour
{
  /// <summary>
  /// Overwritten in Start by the first Joystick found in the scene, so a value set in the Inspector
  /// is not kept.
  /// </summary>
  public Joystick joystick;
  Rigidbody rb;
  public float Speed;
  /// <summary>
  /// Horizontal part of the velocity, used as the facing direction in FixedUpdate.
  /// </summary>
  Vector3 VelocityExceptY;
  /// <summary>
  /// The Target that is being carried or was last carried; it stays referenced after the throw.
  /// </summary>
  public GameObject CollectedGameObject;
  public Animator MyAnim;
  /// <summary>
  /// True from a grab until about 1.2 real seconds after release; while true it blocks new grabs
  /// and the movement animations.
  /// </summary>
  public bool HaveSomethingInTheHand;
  /// <summary>
  /// Walk variant 1, 2 or 3, mapped in Update to CurrentStat 2, 3 or 4.
  /// </summary>
  int randomWalking;
  /// <summary>
  /// While false, FixedUpdate stops writing velocity; touching an Arena-tagged object sets it back
  /// to true.
  /// </summary>
  public bool Walk = true;
  public GameObject TapToContiniue;
  /// <summary>
  /// Rerolled to 1, 2 or 3 on every collision; a grab needs a value above 1, so two of the three
  /// values allow it.
  /// </summary>
  int vulnerable;
  /// <summary>
  /// Latches after the first ad request, so Update asks only once while the continue button stays
  /// active.
  /// </summary>
  bool isShowAds = false;

  [DllImport("__Internal")]
  private static extern void show_Inter_Video_Ad(int str);

  [DllImport("__Internal")]
  private static extern void show_Cm_Dialog(int index);

  [DllImport("__Internal")]
  private static extern void check_Budan_Now(int str);

  [DllImport("__Internal")]
  private static extern void SDKPay(int index1, int index2);

  [DllImport("__Internal")]
  private static extern void in_Maps_Screen();
  [DllImport("__Internal")]
  private static extern void in_Game_Screen();
  [DllImport("__Internal")]
  private static extern void get_Show_Video_Button();
  [DllImport("__Internal")]
  private static extern void get_Show_Cm_Button();
  [DllImport("__Internal")]
  private static extern void show_Ex_Dialog();
  [DllImport("__Internal")]
  private static extern void get_NoTest_BL();
  [DllImport("__Internal")]
  private static extern void check_Budan_Now();
  [DllImport("__Internal")]
  private static extern void get_Show_Ad_Level();
  [DllImport("__Internal")]
  private static extern void show_Inter_Ad();
  [DllImport("__Internal")]
  private static extern void checkSendFlag_Again();
  [DllImport("__Internal")]
  private static extern void showToast(string str);
  [DllImport("__Internal")]
  private static extern void gameExit();
  [DllImport("__Internal")]
  private static extern void JD_MoreGame();
  [DllImport("__Internal")]
  private static extern void get_UI_Type();

  /// <summary>
  /// Registers this transform as the camera's follow target, caches the Animator on the child
  /// Chr_v001, and stores that Animator's avatar name in PlayerPrefs under OurPlayerAvatar.
  /// </summary>
  void Start()
  {
    Camera.main.GetComponent<WCameraFollow>().FollowedObject = this.transform;
    MyAnim = transform.Find("Chr_v001").GetComponent<Animator>();
    joystick = GameObject.FindObjectOfType<Joystick>();
    rb = GetComponent<Rigidbody>();
    StartCoroutine("RandomWalkingType");
    PlayerPrefs.SetString("OurPlayerAvatar", transform.Find("Chr_v001").gameObject.GetComponent<Animator>().avatar.name);
  }

  /// <summary>
  /// Tweens all three axes to 1.1 times the current x scale over 0.4 s and raises the camera's y
  /// and z goals by 5%; calls compound, so two calls give 1.21x size and 1.1025x offsets.
  /// </summary>
  public void Scale()
  {
    transform.DOScale(transform.localScale.x * 1.1f, 0.4f);
    WCameraFollow.newyoffset *= 1.05f;
    WCameraFollow.newzoffset *= 1.05f;
    Camera.main.GetComponent<WCameraFollow>().DoSize();
  }

  /// <summary>
  /// One unscaled second after a grab, moves the carry animation from state 5 to state 6.
  /// </summary>
  IEnumerator PickToWalkPick()
  {
    yield return new WaitForSecondsRealtime(1);
    MyAnim.SetInteger("CurrentStat", 6);
  }

  /// <summary>
  /// Lets other code start the picked-up sequence: state 8, then state 9 after one real second.
  /// </summary>
  public void PickedUpAnimationTrigger()
  {
    StartCoroutine("PickedUpAnim");
  }

  IEnumerator PickedUpAnim()
  {
    MyAnim.SetInteger("CurrentStat", 8);
    yield return new WaitForSecondsRealtime(1);
    MyAnim.SetInteger("CurrentStat", 9);
  }

  /// <summary>
  /// Physics is turned back on before the forward push of 250 and the upward push of 350, and the
  /// object is unparented only after that.
  /// </summary>
  IEnumerator FromThrowTowalk()
  {
    CollectedGameObject.GetComponent<Rigidbody>().isKinematic = false;
    CollectedGameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 250);
    CollectedGameObject.GetComponent<Rigidbody>().AddForce(0, 350, 0);

    CollectedGameObject.transform.parent = null;
    yield return new WaitForSecondsRealtime(0.2f);
    // The thrown object gets 0.2 s to move away before its collider can touch anything again.
    CollectedGameObject.GetComponent<BoxCollider>().enabled = true;
    yield return new WaitForSecondsRealtime(1f);
    HaveSomethingInTheHand = false;
  }

  IEnumerator RandomWalkingType()
  {
    // Integer Random.Range excludes the upper bound, so the result is 1, 2 or 3.
    randomWalking = Random.Range(1, 4);
    yield return new WaitForSecondsRealtime(Random.Range(3f, 6f));
    StartCoroutine("RandomWalkingType");
  }


  void OnCollisionEnter(Collision col)
  {

    vulnerable = Random.Range(1, 4);

    // The Arena branch is tested first, so the Target grab is considered only when this branch
    // does not match.
    if (col.gameObject.tag == "Arena" && Walk == false)
    {
      Walk = true;
    }
    else
    if (col.gameObject.tag == "Target" && vulnerable > 1 && !col.gameObject.GetComponent<EnemyBehaviour>().HaveSomethingInTheHand && !HaveSomethingInTheHand)
    {

      // A grab needs both sides empty-handed. The target's walking, NavMeshAgent, physics and
      // collider are switched off so that it only rides with the player.
      col.gameObject.GetComponent<EnemyBehaviour>().Walk = false;
      col.gameObject.GetComponent<EnemyBehaviour>().isjump = true;
      col.gameObject.GetComponent<NavMeshAgent>().enabled = false;
      col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
      col.gameObject.GetComponent<BoxCollider>().enabled = false;
      CollectedGameObject = col.gameObject;
      // Update checks this parenting before it allows a throw.
      col.gameObject.transform.parent = gameObject.transform;
      col.gameObject.GetComponent<EnemyBehaviour>().WhoShootedMe = gameObject;

      HaveSomethingInTheHand = true;
      MyAnim.SetInteger("CurrentStat", 5);
      col.gameObject.GetComponent<EnemyBehaviour>().IsInHand = true;
      col.gameObject.GetComponent<EnemyBehaviour>().PickedUpAnimationTrigger();
      StartCoroutine("PickToWalkPick");

      // Moves the object to a local point above the player over 0.8 s and turns it 180 degrees
      // over 0.5 s; a release before these finish kills them in Update.
      col.gameObject.transform.DOLocalMove(new Vector3(0.015f, 2.2f, 0), 0.8f);
      col.gameObject.transform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f);
    }
  }


  void FixedUpdate()
  {
    if (Walk)
    {
      // Keeps the current y velocity so gravity still acts; for example, Horizontal 0.5 with Speed
      // 8 gives x = 4.
      rb.velocity = new Vector3(joystick.Horizontal * Speed,
                                       rb.velocity.y, joystick.Vertical * Speed);
      // Facing follows the movement only while the button is held; zero horizontal velocity is
      // skipped because LookRotation needs a non-zero vector.
      if (Input.GetMouseButton(0))
      {
        VelocityExceptY = new Vector3(rb.velocity.x, 0.0f, rb.velocity.z);
        if (VelocityExceptY != Vector3.zero)
        {
          transform.rotation = Quaternion.LookRotation(VelocityExceptY);
        }
      }
    }
  }

  void Update()
  {
    // DOKill stops the lift tweens first so that they do not keep moving the object during the
    // throw.
    if (Input.GetMouseButtonUp(0) && HaveSomethingInTheHand && CollectedGameObject.transform.parent == transform)
    {
      CollectedGameObject.transform.DOKill();
      MyAnim.SetInteger("CurrentStat", 7);

      StartCoroutine("FromThrowTowalk");
    }
    if (!HaveSomethingInTheHand && Walk)
    {
      // A speed of exactly 0.2 matches neither branch and leaves the previous state in place.
      if (rb.velocity.magnitude < 0.2f)
      {
        MyAnim.SetInteger("CurrentStat", 1);
      }
      else
      if (rb.velocity.magnitude > 0.2f)
      {

        if (randomWalking == 1)
        {
          MyAnim.SetInteger("CurrentStat", 2);
        }
        if (randomWalking == 2)
        {
          MyAnim.SetInteger("CurrentStat", 3);
        }
        if (randomWalking == 3)
        {
          MyAnim.SetInteger("CurrentStat", 4);
        }
      }
    }

    // Deactivating the object stops later Update calls, but the rest of this call still runs.
    if (transform.position.y < -4)
    {
      Camera.main.GetComponent<WCameraFollow>().Continuebutton.SetActive(true);
      gameObject.SetActive(false);
    }

    // Runs in the same frame as the fall, so the ad request is made before the player goes
    // inactive.
    if (Camera.main.GetComponent<WCameraFollow>().Continuebutton.activeSelf == true && isShowAds == false)
    {

      CallShowAds();
      isShowAds = true;
    }





  }


  /// <summary>
  /// Gets the Android activity from UnityPlayer.currentActivity and calls its Java method
  /// show_Inter_Ad; this works only in an Android player whose activity defines that method.
  /// </summary>
  public void CallShowAds()
  {
    AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject AJO = ajc.GetStatic<AndroidJavaObject>("currentActivity");
    AJO.Call("show_Inter_Ad");
  }








}
