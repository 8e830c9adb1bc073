using UnityEngine;

public class SmokeParticles : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		// The smoke object removes itself 3 seconds after it spawns.
		Destroy(this.gameObject,3);

	}
}
