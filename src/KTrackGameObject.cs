/*
 * Pins this UI element to TrackObject's screen position plus Offset, and renames that object after
 * this element's Text.
 */
using UnityEngine;

public class KTrackGameObject : MonoBehaviour
{
    public GameObject TrackObject;
    public Vector3 Offset;
    private void LateUpdate()
    {
        if(TrackObject != null)
        {
            transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset;
            TrackObject.name = GetComponent<UnityEngine.UI.Text>().text;
        }
    }

}
