/*
 * Spawns runs of pickup objects in one of four lanes ahead of the player, and removes them once
 * the player has passed the run. Each fixed step, generatecoins rolls a lane. When no run is
 * active and that lane's SlotMesh field on GameManager is empty, it claims the lane and calls
 * addcoins to place the run. checkForLastcoin then frees the lane after the player passes the last
 * piece. The SlotMesh fields are shared with TrafficGenerator, so a lane claimed here is skipped
 * there while its field is set.
 */
using UnityEngine;

[AddComponentMenu("TrafficRace/coin Generator")]
public class CoinGenerator : MonoBehaviour {
    private GameManager gameManager;
    private Player player;
	
	public Transform[] coinMesh;
	/// <summary>
	/// Spawn offset ahead of the player's z, in world units.
	/// </summary>
	private float generateDistance = 12;
	
	private int chance;
	private int whatcoins;
	/// <summary>
	/// True while a run exists; it blocks new runs and stops countRandom from being rerolled.
	/// </summary>
	public bool coinActive;
	private Transform coinAdd;
	private int coinCount;
	private int countRandom;
	/// <summary>
	/// World z of the last piece in the current run; checkForLastcoin compares the player's z
	/// against it.
	/// </summary>
	private float tempLastcoin;
	/// <summary>
	/// Lane claimed by the current run, so checkForLastcoin knows which SlotMesh field to clear.
	/// </summary>
	private int lastSlot;
	private float tempPosZ;
	
	// Use this for initialization
	void Start () {
        gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		player = (Player)FindObjectOfType(typeof(Player));
	}
	
	void FixedUpdate () {
		generatecoins();
		checkForLastcoin();
	}
	
		private void generatecoins () {
		
		// Random.Range with ints excludes the upper bound, so chance is 0 to 4; 0 matches no case
		// and spawns nothing this step.
		chance = Random.Range(0,5);
		// Run length is 5 to 19. It is rerolled each step until a run starts, then held so the
		// cleanup window stays matched to that run.
		if(!coinActive) countRandom = Random.Range(5,20);
		if(coinMesh.Length != 0){
			whatcoins = Random.Range(0, coinMesh.Length);
		}
		
		if(!coinActive){
		switch(chance){
		case 1:
			if(gameManager.SlotMesh1 == null){
				gameManager.SlotMesh1 = coinMesh[whatcoins];
				addcoins(1,countRandom);
				lastSlot = 1;
			}else{
				// The lane is taken, so roll again at once instead of waiting for the next step.
				generatecoins();
			}		
			break;
		
		case 2:
			if(gameManager.SlotMesh2 == null){
				gameManager.SlotMesh2 = coinMesh[whatcoins];
				addcoins(2,countRandom);
				lastSlot = 2;
			}else{
				generatecoins();
			}			
			break;
			
		case 3:
			if(gameManager.SlotMesh3 == null){
				gameManager.SlotMesh3 = coinMesh[whatcoins];
				addcoins(3,countRandom);
				lastSlot = 3;
			}else{
				generatecoins();
			}			
			break;
			
		case 4:
			if(gameManager.SlotMesh4 == null){
				gameManager.SlotMesh4 = coinMesh[whatcoins];
				addcoins(4,countRandom);
				lastSlot = 4;
			}else{
				generatecoins();
			}			
			break;	
		}	
		}
		}

		private void addcoins (int slot, int count) {
		
		switch(slot){
		case 1:
			tempPosZ = 0;
			// The loop bound is the countRandom field, which equals the count argument as passed
			// from generatecoins. Example: with the player at z 100 and a count of 5, pieces land
			// at z 112 to 116, one unit apart.
			for(int i = 0; i < countRandom; i += 1) {
			coinCount += 1;
			coinAdd = (Transform)Instantiate(gameManager.SlotMesh1, new Vector3 (gameManager.SlotPosition1.position.x, 
				gameManager.SlotPosition1.position.y, 
				player.transform.position.z + generateDistance + tempPosZ), 
				gameManager.SlotMesh1.rotation);
				// Names carry a running index so checkForLastcoin and the lookup below can find
				// pieces with GameObject.Find.
				coinAdd.name = "coin" + coinCount.ToString();
				tempPosZ++;
			}
			tempPosZ = 0;
			// The highest index is the last piece placed, so its z marks the end of the run.
			tempLastcoin = GameObject.Find("coin" + coinCount.ToString()).transform.position.z;
			coinActive = true;
		break;	
		
		case 2:
			tempPosZ = 0;
			for(int i = 0; i < countRandom; i += 1) {
			coinCount += 1;
			coinAdd = (Transform)Instantiate(gameManager.SlotMesh2, new Vector3 (gameManager.SlotPosition2.position.x, 
				gameManager.SlotPosition2.position.y, 
				player.transform.position.z + generateDistance + tempPosZ), 
				gameManager.SlotMesh2.rotation);
				coinAdd.name = "coin" + coinCount.ToString();
				tempPosZ++;
			}
			tempPosZ = 0;
			tempLastcoin = GameObject.Find("coin" + coinCount.ToString()).transform.position.z;
			coinActive = true;
		break;
	
		case 3:
			tempPosZ = 0;
			for(int i = 0; i < countRandom; i += 1) {
			coinCount += 1;
			coinAdd = (Transform)Instantiate(gameManager.SlotMesh3, new Vector3 (gameManager.SlotPosition3.position.x, 
				gameManager.SlotPosition3.position.y, 
				player.transform.position.z + generateDistance + tempPosZ), 
				gameManager.SlotMesh3.rotation);
				coinAdd.name = "coin" + coinCount.ToString();
				tempPosZ++;
			}
			tempPosZ = 0;
			tempLastcoin = GameObject.Find("coin" + coinCount.ToString()).transform.position.z;
			coinActive = true;
		break;
		
		case 4:
			tempPosZ = 0;
			for(int i = 0; i < countRandom; i += 1) {
			coinCount += 1;
			coinAdd = (Transform)Instantiate(gameManager.SlotMesh4, new Vector3 (gameManager.SlotPosition4.position.x, 
				gameManager.SlotPosition4.position.y, 
				player.transform.position.z + generateDistance + tempPosZ), 
				gameManager.SlotMesh4.rotation);
				coinAdd.name = "coin" + coinCount.ToString();
				tempPosZ++;
			}
			tempPosZ = 0;
			tempLastcoin = GameObject.Find("coin" + coinCount.ToString()).transform.position.z;
			coinActive = true;
		break;
		}
		}

		private void checkForLastcoin () {
		// Two units of grace past the last piece: with it at z 116, the run clears once the player
		// passes z 118.
		if(player.transform.position.z > tempLastcoin + 2){
			coinActive = false;
			// Destroys pieces by name over a window around the latest indexes; with coinCount 20
			// and countRandom 5 it checks coin10 to coin34, which covers the whole run.
			for(int i = coinCount - countRandom - 5; i < coinCount + countRandom + 10; i += 1) {
			if(GameObject.Find("coin" + i.ToString())!=null){
			Destroy(GameObject.Find("coin" + i.ToString()));
			}
			}
			// Releases only the lane this generator claimed, reopening it to both generators.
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
