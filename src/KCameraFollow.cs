/*
 * Makes the camera glide after FollowedObject from an offset, and eases that offset toward targets
 * that other scripts can raise through the static fields. Start fixes Y at 18 and Z at -20 and
 * seeds the statics from them. Each physics step then moves five percent of the remaining way to
 * the target position.
 */
using System.Collections;
using UnityEngine;

public class KCameraFollow : MonoBehaviour
{

    public Transform FollowedObject;
    public float Yoffset;
    public float Zoffset;
    public float Xoffset;
    public static float newxoffset;
    public static float newyoffset;
    public static float newzoffset;
    public GameObject SizeUp;
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
        Yoffset = 18;
        Zoffset = -20;
        newxoffset = Xoffset;
        newyoffset = Yoffset;
        newzoffset = Zoffset;
    }
    public void DoSize()
    {
        StartCoroutine("DoSizeUp");
    }

    IEnumerator DoSizeUp() => WCameraFollow.SizeUpPulse(SizeUp);

    // Update is called once per frame
    void FixedUpdate()
    {
        var newposition = new Vector3(FollowedObject.position.x + Xoffset, Yoffset, FollowedObject.position.z + Zoffset);

        var smoothposition = Vector3.Lerp(this.transform.position, newposition, 0.05f);
        this.transform.position = smoothposition;
        if (Yoffset != newyoffset)
        {
            // This runs only while the height differs from its target. With a 0.02 s fixed step it
            // closes 20 percent of the gap each step, and depth is eased in the same step.
            Yoffset = Mathf.Lerp(Yoffset, newyoffset, Time.fixedDeltaTime * 10);
            Zoffset = Mathf.Lerp(Zoffset, newzoffset, Time.fixedDeltaTime * 10);
        }
    }
}
