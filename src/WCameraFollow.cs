/*
 * Follows the player from above and also runs the round. Awake spawns one of six character prefabs
 * chosen by the CurrentChar preference, and after 0.8 s counts Target-tagged objects into
 * PlayersAmount. FixedUpdate eases the camera toward the followed object plus the offsets, and
 * eases those offsets toward the static goals that player scaling raises. The Paudium scene loads
 * once PDGlobal.KillsNumber equals that count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class WCameraFollow : MonoBehaviour
{
  public Transform FollowedObject;
  public float Yoffset;
  public float Zoffset;
  public float Xoffset;
  /// <summary>
  /// Shared offset goals, seeded in Start and multiplied by the player's Scale; FixedUpdate eases y
  /// and z toward them.
  /// </summary>
  public static float newxoffset;
  public static float newyoffset;
  public static float newzoffset;

  public GameObject SizeUp;

  public GameObject char1;
  public GameObject char2;
  public GameObject char3;
  public GameObject char4;
  public GameObject char5;
  public GameObject char6;
  public int PlayersAmount;
  public GameObject Continuebutton;
  bool StartLookingForGameEnd;

  private void Awake()
  {
    PlayersAmount = 0;
    StartCoroutine("CountTargets");

    // The default of 1 picks char1 when nothing is saved; a value outside 1 to 6 spawns nothing,
    // which leaves FollowedObject unset.
    if (PlayerPrefs.GetInt("CurrentChar", 1) == 1)
    {
      Instantiate(char1);
    }
    else
    if (PlayerPrefs.GetInt("CurrentChar", 1) == 2)
    {
      Instantiate(char2);
    }
    else
    if (PlayerPrefs.GetInt("CurrentChar", 1) == 3)
    {
      Instantiate(char3);
    }
    else
    if (PlayerPrefs.GetInt("CurrentChar", 1) == 4)
    {
      Instantiate(char4);
    }
    else
    if (PlayerPrefs.GetInt("CurrentChar", 1) == 5)
    {
      Instantiate(char5);
    }
    else
    if (PlayerPrefs.GetInt("CurrentChar", 1) == 6)
    {
      Instantiate(char6);
    }
  }

  IEnumerator CountTargets()
  {

    // The delay lets spawned Targets exist before they are counted, and the end check in
    // FixedUpdate waits for the flag set here.
    yield return new WaitForSecondsRealtime(0.8f);
    foreach (GameObject go in GameObject.FindGameObjectsWithTag("Target"))
    {

      PlayersAmount += 1;
    }
    StartLookingForGameEnd = true;
  }

  public void DoSize()
  {
    StartCoroutine("DoSizeUp");
  }

  IEnumerator DoSizeUp() => SizeUpPulse(SizeUp);

  // The SizeUp pulse, KCameraFollow's too.
  public static IEnumerator SizeUpPulse(GameObject SizeUp)
  {
    // Running tweens are killed so a repeat restarts at once; the badge then grows 1.2x and fades
    // in over 0.2 s, holds for two real seconds, and shrinks back by the same factor.
    SizeUp.transform.DOKill();
    SizeUp.GetComponent<Image>().DOKill();
    SizeUp.transform.DOScale(SizeUp.transform.localScale * 1.2f, 0.2f);
    SizeUp.GetComponent<Image>().DOFade(1, 0.2f);
    yield return new WaitForSecondsRealtime(2f);
    SizeUp.transform.DOScale(SizeUp.transform.localScale / 1.2f, 0.2f);
    SizeUp.GetComponent<Image>().DOFade(0, 0.5f);
  }

  void Start()
  {
      Application.targetFrameRate=60;
    newxoffset = Xoffset;
    newyoffset = Yoffset;
    newzoffset = Zoffset;
  }

  void FixedUpdate()
  {

    // Y is taken directly from Yoffset rather than added to the target's height; a lerp of 0.05
    // closes 5% of the gap on each physics step.
    Vector3 targetPosition = new Vector3(FollowedObject.position.x + Xoffset, Yoffset, FollowedObject.position.z + Zoffset);

    Vector3 movementVector = Vector3.Lerp(transform.position, targetPosition, 0.05f);

    transform.position = movementVector;


    if (Yoffset != newyoffset)
    {

      // At the default 0.02 s step, the factor is 0.2 per step.
      Yoffset = Mathf.Lerp(Yoffset, newyoffset, Time.fixedDeltaTime * 10);
      Zoffset = Mathf.Lerp(Zoffset, newzoffset, Time.fixedDeltaTime * 10);
    }


    if (PDGlobal.KillsNumber == PlayersAmount && StartLookingForGameEnd == true)
    {

      SceneManager.LoadScene("Paudium");
    }



  }
}
