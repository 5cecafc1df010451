using UnityEngine;

// Rotates the camera around a given Transform
public class CFX_Demo_RotateCamera : MonoBehaviour {

	/// <summary>
	/// Static, so one toggle pauses every rotating camera at once.
	/// </summary>
	public static bool rotating = true;

	public Transform rotationCenter;
	public float speed = 30;

	// Update is called once per frame
	void Update () {
		if(rotating)
			transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
