using UnityEngine;

// Sets the GameObject to a random direction and translate it
public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {

	public bool gravity;
	public float speed = 30;
	public Vector3 baseDir = new Vector3(0,0,0);
	public Vector3 axis = new Vector3(0,0,1);

	Vector3 dir;
	
	// Use this for initialization
	void Start () {
		// The random angles are used as a vector and normalized to length 1, then masked by axis.
		// With the default axis, only Z stays nonzero.
		dir = new Vector3(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f)).normalized;
		dir.Scale(axis);
		dir += baseDir;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(dir * speed * Time.deltaTime);
		if(gravity)
			transform.Translate(Physics.gravity * Time.deltaTime);
	}
}
