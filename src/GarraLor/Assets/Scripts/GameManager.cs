/*
 * Holds the score, the lane slots and the HUD. Update adds a point each frame while the player is
 * alive and the game is unpaused. OnGUI draws the score, speed and a clock while the player is
 * alive, and a game-over panel with the stored high score after death. The Slot fields are shared
 * lane state written by the coin and traffic generators.
 */
using UnityEngine;

[AddComponentMenu("TruckSpeedSimulator/Game Manager")]
public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Multiplier that turns PlayerSpeed into the displayed Kmh figure; a speed of 6 shows 96.
	/// </summary>
	public int playerSpeedRatio = 16;
	public int playerScore;
	public int playerHighScore;
    public Transform SlotPosition1;
    public Transform SlotPosition2;
    public Transform SlotPosition3;
    public Transform SlotPosition4;
	public Transform SlotMesh1;
	public Transform SlotMesh2;
	public Transform SlotMesh3;
	public Transform SlotMesh4;
	public GUISkin HUDSkin;
	private Player player;
	
	private int sec;
	private int min;
	private int hour;
	/// <summary>
	/// Whole seconds of Time.time; it stops advancing once the player dies.
	/// </summary>
	private int timer;
	private string sSec;
	private string sMin;
	private string sHour;
	public bool paused;
	
	public bool isGameStarted(){
		return true;
	}
	
	void Start () {
		player = (Player)FindObjectOfType(typeof(Player));
	}
	
	private void timeManager(){
		if(player.isAlive == true){
		timer = Mathf.RoundToInt(Time.time);
		}
		// Example: a timer of 125 gives sec 5, min 2 and hour 0, drawn as 00:02:05; single digits
		// get a leading zero.
		sec = timer % 60;
		min = timer / 60;
		hour = min/60;
		if(sec.ToString().Length == 1){
			sSec = "0"+sec.ToString();
		}else{
			sSec = sec.ToString();
		}
		if(min.ToString().Length == 1){
			sMin = "0"+min.ToString();
		}else{
			sMin = min.ToString();
		}
		
		if(hour.ToString().Length == 1){
			sHour = "0"+hour.ToString();
		}else{
			sHour = hour.ToString();
		}
		
		// This runs inside OnGUI, so drawing here is valid.
		GUI.Label(new Rect(Screen.width - 200,10,200,50),sHour+":"+sMin+":"+sSec);
	}

	void OnGUI(){
		if(isGameStarted()){
			if(player.isAlive && !paused && HUDSkin != null){
			GUI.skin = HUDSkin;
			// Font size is set on the shared skin before each group of labels, because labels use
			// whatever size is current.
			GUI.skin.label.fontSize = 40;
			GUI.Label(new Rect(2,10,200,50),playerScore.ToString());
			GUI.Label(new Rect(Screen.width - 180,70,200,50),Mathf.RoundToInt(player.PlayerSpeed * playerSpeedRatio).ToString()+" Kmh");
			timeManager();
			}
			
			if(!player.isAlive){
			// Reloads from PlayerPrefs on every GUI pass, so the panel shows the value
			// setHighscore just stored.
			GetHighscore();
				if(HUDSkin != null){
				GUI.skin = HUDSkin;
				GUI.skin.label.fontSize = 90;
				GUI.Label(new Rect(Screen.width/2 - 300,40,600,200),"Game Over");
				GUI.skin.label.fontSize = 40;
				GUI.Label(new Rect(Screen.width/2 - 300,130,600,200),"Score: "+playerScore.ToString());
				GUI.Label(new Rect(Screen.width/2 - 300,180,600,200),"High Score: "+playerHighScore.ToString());
				GUI.skin.label.fontSize = 30;
				GUI.Label(new Rect(Screen.width/2 - 300,Screen.height*0.5f,600,200),"Tap screen to restart");
				
				GUI.skin.label.fontSize = 30;
				GUI.Label(new Rect(Screen.width/2 - 300,Screen.height*0.7f,600,200),"Press 'return' button for Mainmenu");
				}
			}
		}
	}
	
	public void GetHighscore(){
		playerHighScore = PlayerPrefs.GetInt("HighScore");
	}
	
	public void setHighscore(int score){
		GetHighscore();
		// Writes only when the new score beats the stored one; a missing key reads as 0.
		if(playerHighScore < score){
		PlayerPrefs.SetInt("HighScore",score);
		}
	}
	
	public void  pauseGame (){
		// Toggles only while the player is alive, but timeScale is applied either way.
		if( player.isAlive == true ){
			paused = !paused;
		}
		if(paused == true){
			Time.timeScale = 0;
		}else{
			Time.timeScale = 1;
		}
	}
	
	public void addScore(int score){
		playerScore += score;
	}
	
	void Update(){
		if(player.isAlive && !paused){
		// One point per rendered frame, so the score grows with the frame rate.
		addScore(1);
		}
	}
	
}
