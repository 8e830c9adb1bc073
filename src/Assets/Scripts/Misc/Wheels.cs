/*
 * Spins the wheel 100 degrees per second about its local Y axis until the player stops being
 * alive.
 */
using UnityEngine;

public class Wheels : MonoBehaviour {

    Player player;

    void Start()
    {
        player = FindObjectOfType<Player>();
    }

	// Update is called once per frame
	void Update () {
       
        if (player.isAlive)
        {
            transform.Rotate(new Vector3(0, -Time.deltaTime * 100, 0));
        }
	}
}
