using UnityEngine;

public class ControlsInstructions : MonoBehaviour {
	 	private Player player;
	// Use this for initialization
	void Start () {
		player = (Player)FindObjectOfType(typeof(Player));
		// Removed after 5 seconds, or sooner if the player dies.
		Destroy(this.gameObject,5);
	}
	
	// Update is called once per frame
	void Update () {
		if(player.isAlive == false){
			Destroy(this.gameObject);
		}
		// Follows the player, staying 2 units ahead in z.
		transform.position = new Vector3 (
			transform.position.x, 
			transform.position.y, 
			player.transform.position.z+2);
	}
}
