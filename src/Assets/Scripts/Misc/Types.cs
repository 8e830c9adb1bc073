/*
 * Gives coins and traffic cars their behaviour. On start it finds the Player and GameManager and
 * can tint the car material. On trigger contact with the player, a car ends the run and a coin
 * adds its score and removes itself. FixedUpdate spins coins and turns cars in slots 3 and 4. Gas
 * and PowerUps get no behaviour here.
 */
using UnityEngine;
using System;

[AddComponentMenu("TrafficRace/Type Manager")]
public class Types : MonoBehaviour {
		
	public enum TypeEntity {
		Coins,
		Gas,
		Cars,
		PowerUps
	}
		
	public TypeEntity EntityType = TypeEntity.Coins;
	public bool canCarRandomChangeColor;
	public Material carMaterial;		
	private Player player;
	private GameManager gameManager;
	public int catchScore;	
	public int carSlot;
	public AudioClip sound;
	private int rotateValue;

	void Start() {
		player = (Player)FindObjectOfType(typeof(Player));
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		
		if(canCarRandomChangeColor && carMaterial != null) {
			// Red and blue are picked from 0 to 0.9 and green from 0.1 to 0.9, at full alpha. This
			// changes the referenced Material itself, so every renderer that shares it shows the
			// new colour.
			carMaterial.color = new Color(UnityEngine.Random.Range(0.0f, 0.9f), UnityEngine.Random.Range(0.1f, 0.9f), UnityEngine.Random.Range(0.0f, 0.9f), 1.0f);
		}
	}
	
	void OnTriggerEnter(Collider c) {
		// The collider is matched by name, so any object named like the player's transform counts.
		if(EntityType == TypeEntity.Cars && c.name == player.transform.name) {
			gameManager.addScore(0);
			if(sound != null) {
				// The AudioSource is added on demand so that PlayOneShot always has a source on
				// the player.
				if(player.GetComponent<AudioSource>() == null) {
					player.gameObject.AddComponent<AudioSource>();
				}
				player.GetComponent<AudioSource>().PlayOneShot(sound);
			}
			// Clearing isAlive stops the Wheels spin and the TreeGenerator spawning, since both
			// check it.
			player.isAlive = false;
		}
		if(EntityType == TypeEntity.Coins && c.name == player.transform.name) {
			gameManager.addScore(catchScore);
			if(sound != null) {
				if(player.GetComponent<AudioSource>() == null) {
					player.gameObject.AddComponent<AudioSource>();
				}
				player.GetComponent<AudioSource>().PlayOneShot(sound);
			}
			Destroy(this.gameObject);
		}
	}
	
	void Rotator() {
		// Adds one degree per fixed step and wraps at 360, so at Unity's default 0.02 s step a
		// coin turns once about every 7.2 seconds.
		rotateValue++;
		if(rotateValue == 360) { rotateValue = 0; }
		this.transform.rotation = Quaternion.Euler(-90, this.transform.rotation.y + rotateValue, 0);
	}
	void CarRotate() {
		// Slots 3 and 4 get the same turn, and it is reapplied on every fixed step.
		switch(carSlot) {
		case 3:
			this.transform.rotation = Quaternion.Euler(this.transform.rotation.x, this.transform.rotation.y - 180, this.transform.rotation.z);
			break;
		case 4:
			this.transform.rotation = Quaternion.Euler(this.transform.rotation.x, this.transform.rotation.y - 180, this.transform.rotation.z);
			break;
		}
	}
	public void FixedUpdate () {
		if(EntityType == TypeEntity.Coins) {
			Rotator();
		}
		if(EntityType == TypeEntity.Cars) {
			CarRotate();
		}
	}
}
