/*
 * Keeps road pieces ahead of the player by spawning batches of three and deleting old ones by
 * name.
 */
using UnityEngine;

[AddComponentMenu("TrafficRace/RoadGenerator")]
public class RoadGenerator : MonoBehaviour {
	public Transform[] road;
	private Transform roadCache;
	private Player player;
	
	private float tempPositionZ;
	private int counter;
	private int tempRandomPlatformIndex;
	private int generateCount = 3;
	private float distanceToGenNext = 10f;
	
	void Start () {
		player = (Player)FindObjectOfType(typeof(Player));
		RoadUpdate(generateCount);
	}
	
	private void RoadUpdate(int count) {
	// Piece length: with tempPositionZ starting at 0, the first batch lands at z 2.56, 5.12 and
	// 7.68.
	float roadScale = 2.56f;
		for(int i = 0; i < count; i += 1) {
			tempRandomPlatformIndex = Random.Range(0, road.Length);
			roadCache = (Transform)Instantiate(road[tempRandomPlatformIndex], 
				new Vector3 (transform.position.x, transform.position.y, tempPositionZ + roadScale), 
				transform.rotation);
			tempPositionZ = roadCache.position.z;
			roadCache.name = "RoadPlatform_" + counter.ToString();
			counter ++;
		}	
    }
	
	private void playerDistanceCheck() {
		GameObject lastRoad = GameObject.Find("RoadPlatform_" + (counter - 1).ToString());
					// When the player comes within 10 units of the newest piece, three more are
					// added.
					if(player.transform.position.z > (lastRoad.transform.position.z - distanceToGenNext) ){
						RoadUpdate(generateCount);
						// Destroys every piece except the newest eight; with counter at 9, only
						// RoadPlatform_0 goes.
						for(int i = 0; i < counter - generateCount - 5; i += 1) {
							Destroy(GameObject.Find("RoadPlatform_" + i.ToString()));
						}
					}
	}
	
	void FixedUpdate() {
				playerDistanceCheck ();
		}
}
