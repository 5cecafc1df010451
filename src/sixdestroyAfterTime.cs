/*
 * On the first mouse press, fades the SpriteRenderer out over one second, then destroys the parent
 * object, or this object if it has no parent. Done stops later presses from starting the fade
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class sixdestroyAfterTime : MonoBehaviour
{
    bool Done;

    IEnumerator FadeAndDestroy()
    {
        GetComponent<SpriteRenderer>().DOFade(0, 1);
        yield return new WaitForSecondsRealtime(1);
        if (transform.parent == null)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(transform.parent.gameObject);
        }
       
    }
    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            if(Done == false)
            {
                Done = true;
                StartCoroutine("FadeAndDestroy");
            }
        }
    }
}
