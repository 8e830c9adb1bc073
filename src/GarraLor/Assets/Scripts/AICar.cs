using UnityEngine;

/*
Simple AI car's driving in a strait line.
*/

[AddComponentMenu("TrafficRace/AI Car Mover")]
public class AICar : MonoBehaviour {
	private float Speed = 2;

	void Update () {
		// Moves along its own forward axis at 2 units per second; scaling by Time.deltaTime keeps
		// the speed independent of frame rate.
		transform.position += transform.forward * Speed * Time.deltaTime;
	}
}
