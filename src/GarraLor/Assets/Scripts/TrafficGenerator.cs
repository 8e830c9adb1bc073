/*
 * Spawns one traffic car at a time in a random free lane ahead of the player, and clears it after
 * the player has driven past. The flow mirrors CoinGenerator. Each fixed step, generatecars tries
 * to claim an empty SlotMesh field on GameManager, and addcars places the car. checkForLastcar
 * frees the lane once the player is far enough beyond it. Because both generators share these slot
 * fields, a lane claimed by one is skipped by the other while its field is set.
 */
using UnityEngine;

[AddComponentMenu("TrafficRace/Car and Enemy Generator")]
public class TrafficGenerator : MonoBehaviour {
	private GameManager gameManager;
	private Player player;
	
	public Transform[] carMesh;
	/// <summary>
	/// The car spawns this far ahead of the player's z.
	/// </summary>
	private float respawnDistance = 8f;
	/// <summary>
	/// Distance the player must get past the car before it is removed.
	/// </summary>
	private float playerDistance = 7;
	
	private int chance;
	private int whatcars;
	public bool carActive;
	private Transform carAdd;
	private int carCount;
	private int countRandom;
	private float tempLastcar;
	private int lastSlot;
	private float tempPosZ;
	
	// Use this for initialization
	void Start () {
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		player = (Player)FindObjectOfType(typeof(Player));
	}
	
	void FixedUpdate () {
		generatecars();
		checkForLastcar();
	}
	
	private void generatecars () {
		
		chance = Random.Range(0,5);
		// Every run is a single car.
		countRandom = 1;
		if(carMesh.Length != 0){
			whatcars = Random.Range(0, carMesh.Length);
		}
		
		if(!carActive){
		switch(chance){
		case 1:
			if(gameManager.SlotMesh1 == null){
				gameManager.SlotMesh1 = carMesh[whatcars];
				// Marks the prefab's Types component with the lane before cloning, so the spawned
				// car carries that carSlot value.
				gameManager.SlotMesh1.GetComponent<Types>().carSlot = 1;
				addcars(1,countRandom);
				lastSlot = 1;
			}else{
				// The lane is occupied, so reroll at once.
				generatecars();
			}		
			break;
		
		case 2:
			if(gameManager.SlotMesh2 == null){
				gameManager.SlotMesh2 = carMesh[whatcars];
				gameManager.SlotMesh2.GetComponent<Types>().carSlot = 2;
				addcars(2,countRandom);
				lastSlot = 2;
			}else{
				generatecars();
			}			
			break;
			
		case 3:
			if(gameManager.SlotMesh3 == null){
				gameManager.SlotMesh3 = carMesh[whatcars];
				gameManager.SlotMesh3.GetComponent<Types>().carSlot = 3;
				addcars(3,countRandom);
				lastSlot = 3;
			}else{
				generatecars();
			}			
			break;
			
		case 4:
			if(gameManager.SlotMesh4 == null){
				gameManager.SlotMesh4 = carMesh[whatcars];
				gameManager.SlotMesh4.GetComponent<Types>().carSlot = 4;
				addcars(4,countRandom);
				lastSlot = 4;
			}else{
				generatecars();
			}			
			break;	
		}	
		}
		}
		
		private void addcars (int slot, int count) {
		// All lanes use slot 1's height, lowered by 0.12 units.
		float y = gameManager.SlotPosition1.position.y - 0.12f;
		switch(slot){
		case 1:
			tempPosZ = 0;
			for(int i = 0; i < countRandom; i += 1) {
			carCount += 1;
			// Example: with the player at z 50, the car is placed at z 58, at the chosen lane's x.
			carAdd = (Transform)Instantiate(gameManager.SlotMesh1, new Vector3 (gameManager.SlotPosition1.position.x, 
				y, 
				player.transform.position.z + respawnDistance + tempPosZ), 
				gameManager.SlotMesh1.rotation);
				carAdd.name = "car" + carCount.ToString();
				tempPosZ++;
			}
			tempPosZ = 0;
			// With one car per run, this is the car just placed; its z is the reference for
			// removal.
			tempLastcar = GameObject.Find("car" + carCount.ToString()).transform.position.z;
			carActive = true;
		break;	
		
		case 2:
			tempPosZ = 0;
			for(int i = 0; i < countRandom; i += 1) {
			carCount += 1;
			carAdd = (Transform)Instantiate(gameManager.SlotMesh2, new Vector3 (gameManager.SlotPosition2.position.x, 
				y, 
				player.transform.position.z + respawnDistance + tempPosZ), 
				gameManager.SlotMesh2.rotation);
				carAdd.name = "car" + carCount.ToString();
				tempPosZ++;
			}
			tempPosZ = 0;
			tempLastcar = GameObject.Find("car" + carCount.ToString()).transform.position.z;
			carActive = true;
		break;
	
		case 3:
			tempPosZ = 0;
			for(int i = 0; i < countRandom; i += 1) {
			carCount += 1;
			carAdd = (Transform)Instantiate(gameManager.SlotMesh3, new Vector3 (gameManager.SlotPosition3.position.x, 
				y, 
				player.transform.position.z + respawnDistance + tempPosZ), 
				gameManager.SlotMesh3.rotation);
				carAdd.name = "car" + carCount.ToString();
				tempPosZ++;
			}
			tempPosZ = 0;
			tempLastcar = GameObject.Find("car" + carCount.ToString()).transform.position.z;
			carActive = true;
		break;
		
		case 4:
			tempPosZ = 0;
			for(int i = 0; i < countRandom; i += 1) {
			carCount += 1;
			carAdd = (Transform)Instantiate(gameManager.SlotMesh4, new Vector3 (gameManager.SlotPosition4.position.x, 
				y, 
				player.transform.position.z + respawnDistance + tempPosZ), 
				gameManager.SlotMesh4.rotation);
				carAdd.name = "car" + carCount.ToString();
				tempPosZ++;
			}
			tempPosZ = 0;
			tempLastcar = GameObject.Find("car" + carCount.ToString()).transform.position.z;
			carActive = true;
		break;
		}
		}
		
		private void checkForLastcar () {
		// With the car at z 58, removal happens once the player passes z 65.
		if(player.transform.position.z > tempLastcar + playerDistance){
			carActive = false;
			// Checks a window of names around the latest index; with carCount 10 and countRandom 1
			// it covers car4 to car20.
			for(int i = carCount - countRandom - 5; i < carCount + countRandom + 10; i += 1) {
			if(GameObject.Find("car" + i.ToString())!=null){
			Destroy(GameObject.Find("car" + i.ToString()));
			}
			}
			// Frees only the lane this generator last claimed.
			if(lastSlot == 1){
			gameManager.SlotMesh1 = null;
			} 
			if(lastSlot == 2){
			gameManager.SlotMesh2 = null;
			} 
			if(lastSlot == 3){
			gameManager.SlotMesh3 = null;
			} 
			if(lastSlot == 4){
			gameManager.SlotMesh4 = null;
			}
		}
		}

		}
