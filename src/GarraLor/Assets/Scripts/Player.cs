/*
 * Drives the player vehicle and its follow camera. FixedUpdate runs movement until the explosion
 * has happened, then only polls restart input; Update places the camera each frame. While the
 * player is alive, PlayerMovement reads steering, raises speed, spins the wheels, moves the
 * vehicle and clamps it to the road edges. Once isAlive is false, it saves the high score,
 * explodes and queues ads through JavaCalls.
 */
using UnityEngine;

[AddComponentMenu("TrafficSpeedSimulator/Player Controller")]
public class Player : MonoBehaviour
{
	public bool forMobile;
	public Camera PlayerCamera = null;
	public Transform Explode;
	private bool Exploded = false;
	public Transform FrontWheel;
	public Transform BackWheel;
	public Transform roadRight;
	public Transform roadLeft;
	private GameManager gameManager;
	private bool left = false;
	private bool right = false;
	private bool leftORrightPressed = false;
	public GUITexture leftTexture;
	public GUITexture rightTexture;
	
	private float rotateWheel = 0.0f;
	private float horizontal;
	public float MinSpeed = 5.0f;
	public float PlayerSpeed = 6.0f;
	private float increaseSpeedRatio = 0.1f;
	private float maxSpeed = 18.0f;
	public bool isAlive = true;
	private float SteerSpeed = 2.0f;
	public Vector3 cameraOffset = new Vector3(0.0f, -2.8f, 1.2f);

	void Start ()
	{
	// Overrides the inspector value, so touch steering is always used.
	forMobile = true;
		Input.multiTouchEnabled = true;
		if (PlayerCamera == null)
		{
			PlayerCamera = Camera.main;
		}
		
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));

	}
	
	void CameraMovementUpdate()
	{
		// Subtracting the offset keeps the camera centred on x 0: the default offset gives (0, y +
		// 2.8, z - 1.2).
		PlayerCamera.transform.position = new Vector3(cameraOffset.x, transform.position.y, transform.position.z) - cameraOffset;
	}
	
	void PlayerMovement()
	{	if(isAlive){
		if(forMobile){
		Touch[] touches = Input.touches;
        left = false;
        right = false;
        leftORrightPressed = false;
        
		foreach (Touch touch in touches)
     	 {	
     	 // Ended or canceled touches don't steer.
     	 if((touch.phase != TouchPhase.Ended) && (touch.phase != TouchPhase.Canceled)){
		 
		 if(leftTexture.HitTest(touch.position)){
       	 // A held touch sets horizontal, which keeps its last value until all touches lift; the
       	 // check below then zeroes it.
       	 horizontal = -1;
       	 }
        
        if(rightTexture.HitTest(touch.position)){
           horizontal = 1;
        }
        
        if(left || right){
          leftORrightPressed = true;
        }
        
        }
		}
		
		if(Input.touchCount == 0) {
        horizontal = 0;
        }
        
		}else{
		horizontal = Input.GetAxis("Horizontal");
		}
		
		// Speed grows by 0.1 per second; from 6 it takes 120 seconds to pass 18, after which
		// growth stops.
		if(maxSpeed >= PlayerSpeed){
		PlayerSpeed += increaseSpeedRatio *Time.deltaTime;
		}
		
		if (rotateWheel == 360.0f) {
            rotateWheel = 0.0f;
        }
        // Wheel spin scales with speed: at 6 it is 1800 degrees per second.
        rotateWheel += PlayerSpeed * 300 * Time.deltaTime;
        if (BackWheel != null)
            BackWheel.transform.localRotation = Quaternion.Euler(new Vector3(rotateWheel, 0.0f, BackWheel.transform.localRotation.z));
        if (FrontWheel != null)
            FrontWheel.transform.localRotation = Quaternion.Euler(new Vector3(rotateWheel, 0.0f, FrontWheel.transform.localRotation.z));
		
		transform.Translate(Vector3.forward*PlayerSpeed*Time.deltaTime);
		// Steering moves the vehicle sideways at up to 2 units per second, and x is then clamped
		// between the two road markers.
		transform.Translate(Vector3.right * horizontal * SteerSpeed * Time.deltaTime);
		
		if(transform.position.x < roadLeft.position.x){
		transform.position = new Vector3(roadLeft.position.x,transform.position.y,transform.position.z);
		}
		
		if(transform.position.x > roadRight.position.x){
		transform.position = new Vector3(roadRight.position.x,transform.position.y,transform.position.z);
		}
		
		// The first alive step after an interstitial was flagged hides the banner and resets the
		// handshake.
		if(JavaCalls.isInterstitialAdShowing){
				JavaCalls.isInterstitialAdShowing = false;
				JavaCalls.hideBannerAds = true;
			}

		}
		if(isAlive == false)
		{
		// This branch runs once: Die sets Exploded, so the next FixedUpdate goes to
		// InputRestartKey instead.
		gameManager.setHighscore(gameManager.playerScore);
		Die();
		
		if(JavaCalls.isInterstitialAdShowing == false){
				JavaCalls.isInterstitialAdShowing = true;
				JavaCalls.showInterstitialAds = true;
				JavaCalls.showBannerAds = true;
			}
		}
	}
	
	public bool Die () {
    if (!Exploded) {
    // The explosion spawns only on the first call.
    Instantiate(Explode, transform.position, transform.rotation);
	}
	Exploded = true;
	return true;
	}

	void InputRestartKey()
	{
	// Any click or tap after death reloads the game scene; Escape returns to the menu.
	if (Input.GetMouseButtonDown(0))
        {
                    Application.LoadLevel("GameScene");
        }
	if(Input.GetKey(KeyCode.Escape)){
	Application.LoadLevel("MainMenu");
	}
	}
	
	void Update()
	{
		CameraMovementUpdate();
	}
	
	void FixedUpdate()
	{
		if (Exploded == false) {
			PlayerMovement ();
		} else {
			InputRestartKey();
		}
	}
}
