/*
 * On the first left mouse click, sets the shared gameStart flag, shows Fjoy and ObjImage1, hides
 * ObjText1, then destroys this object or its parent.
 */
using UnityEngine;

public class GWBDestroyAfterTime : MonoBehaviour {

	public GameObject Fjoy;

	public GameObject ObjText1;

	public GameObject ObjImage1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            GWBGlobal.gameStart = true;
            Fjoy.SetActive(true);
            ObjText1.SetActive(false);
            ObjImage1.SetActive(true);
            // With a parent, the whole parent object is destroyed rather than just this child.
            if (transform.parent == null)
            {
                Destroy(gameObject);
            }
            else
            {
                Destroy(transform.parent.gameObject);
            }
        }
	}
}
