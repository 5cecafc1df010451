/*
 * Keeps a UI element over a world object and destroys the element once the tracked object's parent
 * goes inactive. An element named OurPlayerName finds its target by tag after half a second. For
 * other elements, if the target's parent is not tagged Player, the element's Text is copied into
 * the target's GetThisName after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PDTrackGameObject : MonoBehaviour
{
    public GameObject TrackObject;
    public Vector3 Offset;

    private void Awake()
    {
        if (gameObject.name == "OurPlayerName")
        {
            StartCoroutine("FindPlayerNameHandler");
        }

        if (TrackObject != null)
        {
            if (TrackObject.transform.parent.gameObject.tag != "Player")

                StartCoroutine("CopyNameToTarget");


        }
    }

    IEnumerator CopyNameToTarget()
    {
        yield return new WaitForSecondsRealtime(1f);
        TrackObject.GetComponent<GetThisName>().ThisName = this.GetComponent<Text>().text;
    }


    IEnumerator FindPlayerNameHandler()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        // If several objects carry this tag, the last one returned is kept.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("OurPlayerNameHandler"))
        {
            TrackObject = go;
        }
    }

    void LateUpdate()
    {

        if (TrackObject != null)
        {
            // The offset is added in screen coordinates: pixels in x and y, depth in z.
            transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset;

        }
        if (TrackObject != null && (TrackObject.transform.parent.gameObject.activeSelf == false))
        {
            Destroy(gameObject);
        }


    }
}
