using UnityEngine;

public class Crystal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns a fixed 90 degrees each frame, so the spin rate depends on frame rate.
		transform.Rotate(new Vector3(0, 90, 0));
	}
}
