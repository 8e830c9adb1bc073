/*
 * Space or a mouse press or touch loads GameScene; holding Escape quits the application.
 */
using UnityEngine;

[AddComponentMenu("TruckSpeedSimulator/MainMenu")]
public class Mainmenu : MonoBehaviour {
	
	
	void Update () {
		if(Input.GetKey(KeyCode.Space) || Input.GetMouseButton(0) ){
				Application.LoadLevel("GameScene");
	}
	
	if(Input.GetKey(KeyCode.Escape) ){
		Application.Quit();
	}
	}
}
