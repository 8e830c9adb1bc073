// The start of GarraLor. It does the part of Unity's scenes and player: it builds the scenes "MainMenu" and
// "GameScene" from the game's own classes and runs the frame loop, with the player's input read as commands,
// one a line on standard input (README.md lists them).
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main loads the menu and turns each line of standard input into a command until input ends or
/// Application.Quit stops play; a Quit takes effect only once the current command has returned.
/// </summary>
public static class Game {
	public static void Main() {
		Load("MainMenu");
		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// Both builders are registered before each load so that Engine.Load can call scenes[scene]; a
	/// scene change the game asks for later goes through the same dictionary.
	/// </summary>
	public static void Load(string scene) {
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["GameScene"] = GameScene;
		Engine.Load(scene);
	}

	// Runs the command's frames with its input held and, but for wait, one more frame with it let go; then prints
	// the labels of the last frame and what stands on the road ahead of the camera.
	public static void Command(string line) {
		string[] words = line.Split(' ');
		int frames = 1;
		if (words.Length > 1) {
			// A count that does not parse leaves frames at 0, so no held frame runs; "left 3"
			// holds the input for three frames and lets it go on a fourth.
			int.TryParse(words[1], out frames);
		}
		switch (words[0]) {
		case "wait":
			break;
		case "left":
			// With the 800-wide screen the finger lands at x 200, inside leftTexture's inset of 0
			// to 400; right gives 600, inside rightTexture's.
			Input.touches = new[] { Finger(Screen.width / 4) };
			break;
		case "right":
			Input.touches = new[] { Finger(Screen.width * 3 / 4) };
			break;
		case "tap":
			Input.mouseButton = true;
			break;
		case "space":
			Input.keys.Add(KeyCode.Space);
			break;
		case "esc":
			Input.keys.Add(KeyCode.Escape);
			break;
		case "pause":
			// The call is null-conditional because the menu scene has no GameManager; the frames
			// after it still run.
			UnityEngine.Object.FindObjectOfType<GameManager>()?.pauseGame();
			break;
		default:
			// An unknown or empty command returns here and runs no frame.
			Console.WriteLine("commands: wait N, left N, right N, tap, space, esc, pause");
			return;
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame();
		}
		// The extra frame lets the game see the input let go; wait skips it and leaves the input
		// as the last command released it.
		if (words[0] != "wait") {
			Input.touches = new Touch[0];
			Input.mouseButton = false;
			Input.keys.Clear();
			Engine.Frame();
		}
		// The engine clears the labels before each OnGUI pass, so only the last frame's labels
		// appear.
		Console.WriteLine("gui: " + string.Join(" | ", GUI.labels));
		// Lists each collider whose object stands from the camera's z to 15 ahead of it, giving
		// its name, x and z to one decimal.
		float z = Camera.main.transform.position.z;
		Console.WriteLine("road:" + string.Concat(UnityEngine.Object.FindObjectsOfType(typeof(Collider))
			.Cast<Collider>().Select(collider => collider.transform).Where(t => t.position.z >= z && t.position.z <= z + 15)
			.Select(t => " " + t.name + " " + t.position.x.ToString("0.0") + " " + t.position.z.ToString("0.0"))));
	}

	static Touch Finger(float x) {
		return new Touch { position = new Vector2(x, Screen.height / 2), phase = TouchPhase.Began };
	}

	static void MainMenu() {
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("Mainmenu").AddComponent<Mainmenu>();
		new GameObject("JavaCalls").AddComponent<JavaCalls1>();
	}

	/// <summary>
	/// Four slots at x 0.9, 0.3, -0.3 and -0.9 mark the lanes, 0.6 apart; the player starts in the
	/// 0.3 lane, and roadLeft and roadRight sit on the outer two.
	/// </summary>
	static void GameScene() {
		new GameObject("Main Camera").AddComponent<Camera>();
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.HUDSkin = new GUISkin();
		manager.SlotPosition1 = Place("SlotPosition1", 0.3f);
		manager.SlotPosition2 = Place("SlotPosition2", 0.9f);
		manager.SlotPosition3 = Place("SlotPosition3", -0.3f);
		manager.SlotPosition4 = Place("SlotPosition4", -0.9f);
		Player player = Place("Player", 0.3f).gameObject.AddComponent<Player>();
		// Boxes touch when their centres are closer than half their summed sizes. Player and car
		// are 0.4 apart across at the most, less than the 0.6 between lanes, so boxes centred in
		// neighbouring lanes never touch.
		Box(player.gameObject, 0.4f, 0.8f);
		player.roadLeft = Place("roadLeft", -0.9f);
		player.roadRight = Place("roadRight", 0.9f);
		player.leftTexture = Half("leftTexture", 0);
		player.rightTexture = Half("rightTexture", Screen.width / 2);
		// Prefab objects get no messages and stay out of Find; the components built here hold them
		// by reference.
		player.Explode = Engine.Prefab("Explosion").AddComponent<SmokeParticles>().transform;
		player.FrontWheel = new GameObject("FrontWheel").AddComponent<Wheels>().transform;
		player.BackWheel = new GameObject("BackWheel").AddComponent<Wheels>().transform;
		new GameObject("RoadGenerator").AddComponent<RoadGenerator>().road = new[] { Engine.Prefab("Road").transform };
		new GameObject("TrafficGenerator").AddComponent<TrafficGenerator>().carMesh = new[] { Car("Car"), Car("Truck") };
		Types coin = Engine.Prefab("Coin").AddComponent<Types>();
		coin.catchScore = 10;
		coin.sound = new AudioClip { name = "coin" };
		Box(coin.gameObject, 0.3f, 0.3f);
		new GameObject("CoinGenerator").AddComponent<CoinGenerator>().coinMesh = new[] { coin.transform };
		new GameObject("TreeGenerator").AddComponent<TreeGenerator>().tree = Engine.Prefab("Tree");
		new GameObject("ControlsInstructions").AddComponent<ControlsInstructions>();
		new GameObject("JavaCalls").AddComponent<JavaCalls>();
		new GameObject("Crystal").AddComponent<Crystal>();
	}

	static Transform Car(string name) {
		Types car = Engine.Prefab(name).AddComponent<Types>();
		car.EntityType = Types.TypeEntity.Cars;
		car.carMaterial = new Material();
		car.canCarRandomChangeColor = true;
		car.sound = new AudioClip { name = "crash" };
		car.gameObject.AddComponent<AICar>();
		Box(car.gameObject, 0.4f, 0.8f);
		return car.transform;
	}

	static Transform Place(string name, float x) {
		Transform place = new GameObject(name).transform;
		place.position = new Vector3(x, 0, 0);
		return place;
	}

	static void Box(GameObject gameObject, float width, float length) {
		gameObject.AddComponent<Collider>().size = new Vector3(width, width, length);
	}

	/// <summary>
	/// The inset spans x to x + 400 over the full height; HitTest leaves out the right edge, so x
	/// 400 counts for the right half.
	/// </summary>
	static GUITexture Half(string name, float x) {
		GUITexture half = new GameObject(name).AddComponent<GUITexture>();
		half.pixelInset = new Rect(x, 0, Screen.width / 2, Screen.height);
		return half;
	}
}
