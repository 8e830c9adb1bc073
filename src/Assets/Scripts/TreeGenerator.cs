/*
 * While the player is alive, places a pair of trees ahead of it, one on each roadside, about once
 * per second.
 */
using UnityEngine;

public class TreeGenerator : MonoBehaviour {

	public GameObject tree;
	Player player;
	float timer;
	Vector3 posRight;
	Vector3 posLeft;

	void Start () {
		player = (Player) FindObjectOfType (typeof(Player));
	}
	
	void Update () {
		if(!player.isAlive) return;
		timer += Time.deltaTime;
		if(timer > 1) {
			// Resetting to zero drops any overshoot, so each interval runs slightly longer than a
			// second.
			timer = 0;
			// The right tree goes 9 units ahead and the left one 8 units ahead, so the pair is
			// staggered.
			posRight = new Vector3(1.3f, 0.0f, player.transform.position.z + 9.0f);
			posLeft = new Vector3(-1.3f, 0.0f, player.transform.position.z + 8.0f);
			Instantiate(tree, posRight, Quaternion.Euler(new Vector3(270, 0, 0)));
			Instantiate(tree, posLeft, Quaternion.Euler(new Vector3(270, 0, 0)));
		}
	}
}
