using UnityEngine;

// Randomizes the GameObject rotation (around Z axis) on Start() and translate it locally
public class CFX_Demo_Translate : MonoBehaviour {
	
	public bool gravity;
	public float speed = 30;
	public Vector3 rotation = new Vector3(0,0,1);
	public Vector3 axis = new Vector3(0,0,1);
	
	Vector3 dir;
	// Use this for initialization
	void Start () {
		dir = new Vector3(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f));
		// Scale keeps only the axes whose rotation weight is nonzero; the default rotates around Z
		// only.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}
	
	// Update is called once per frame
	void Update () {
		// Moves along axis in its own space, so the random rotation decides the direction.
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
