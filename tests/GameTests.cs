// One test a job of the game: each loads the example's scenes, drives the frame loop with the start's commands
// and looks at what a player would see (labels, printed lines) or at what the scene holds.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests {
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		// The preferences go to a file in the temp folder, so the user's own file stays untouched.
		// Deleting it makes GetInt return 0 for every key until a test stores one, so each test
		// starts with a high score of 0.
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "garralor-test-playerprefs");
		File.Delete(PlayerPrefs.file);
		// Count reads this writer, so the engine's "scene:", "sound:" and "android:" lines must
		// land here. The writer belongs to this instance, so it holds only the current test's
		// lines.
		System.Console.SetOut(output);
		// timeScale is static, so a test that ends while paused would leave it at 0. At 0, Frame
		// skips FixedUpdate and the trigger checks.
		Time.timeScale = 1;
	}

	[Fact]
	public void MenuStartsWithSpaceOrATapAndQuitsWithEsc() {
		Game.Load("MainMenu");
		Game.Command("space");
		Assert.Equal(1, Count("android: callShowBannerAd(True)"));
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.NotNull(Find<GameManager>());
		Assert.NotNull(Find<Player>());
		Assert.Equal(1, Count("android: callShowBannerAd(False)"));
		// Game.Load goes straight back to the menu instead of waiting for Application.LoadLevel,
		// so the next command starts from a fresh scene.
		Game.Load("MainMenu");
		Game.Command("tap");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Game.Load("MainMenu");
		Game.Command("esc");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void DrivingSpeedsUpToTheMaximumWithTheCameraBehind() {
		Player player = Drive();
		Game.Command("wait 50");
		Assert.InRange(player.PlayerSpeed, 6.09f, 6.11f);
		Assert.InRange(player.transform.position.z, 6, 6.2f);
		Vector3 camera = Camera.main.transform.position;
		// The last argument compares to 3 decimal places, which absorbs float drift over many
		// frames.
		Assert.Equal(player.transform.position.y + 2.8f, camera.y, 3);
		Assert.Equal(player.transform.position.z - 1.2f, camera.z, 3);
		player.PlayerSpeed = 17.99f;
		Game.Command("wait 20");
		Assert.InRange(player.PlayerSpeed, 18, 18.003f);
	}

	[Fact]
	public void TouchesSteerLeftAndRightWithinTheRoad() {
		Player player = Drive();
		Game.Command("left 15");
		Assert.Equal(-0.3f, player.transform.position.x, 3);
		Game.Command("wait 10");
		Assert.Equal(-0.3f, player.transform.position.x, 3);
		Game.Command("right 60");
		Assert.Equal(0.9f, player.transform.position.x, 3);
		Game.Command("left 90");
		Assert.Equal(-0.9f, player.transform.position.x, 3);
	}

	[Fact]
	public void RoadIsLaidAheadAndClearedBehind() {
		Player player = Drive();
		Game.Command("wait 500");
		float z = player.transform.position.z;
		Transform[] road = Named("RoadPlatform_");
		Assert.Contains(road, platform => platform.position.z > z + 9.5f);
		Assert.All(road, platform => Assert.True(platform.position.z > z - 10));
		// The first platform has to be gone from the scene, not just moved. The engine removes
		// destroyed objects from its list at the end of the frame in which their delay runs out.
		Assert.Null(GameObject.Find("RoadPlatform_0"));
	}

	[Fact]
	public void OncomingCarsComeInLanesThreeAndFourAndOneInThePlayersLaneEndsTheRun() {
		Game.Load("GameScene");
		GameManager manager = Find<GameManager>();
		manager.SlotMesh1 = manager.SlotMesh2 = manager.transform;
		Player player = Find<Player>();
		Transform car = WaitFor("car1");
		float z = car.position.z;
		Game.Command("wait");
		Assert.True(car.position.z < z);
		Assert.Contains(car.position.x, new[] { -0.3f, -0.9f });
		Assert.True(car.position.z > player.transform.position.z + 6);
		Assert.True(car.forward.z < -0.99f);
		// Lanes sit 0.6 apart (-0.9, -0.3, 0.3, 0.9), so the player moves one lane to the right of
		// the car. A car at -0.9 leaves the player at -0.3.
		Put(player, car.position.x + 0.6f);
		Game.Command("wait 150");
		Assert.True(player.isAlive);
		Assert.True(car.position.z < player.transform.position.z);
		Put(player, WaitFor("car2").position.x);
		Game.Command("wait 150");
		Assert.False(player.isAlive);
		Assert.Equal(1, Count("sound: crash"));
	}

	[Fact]
	public void CoinsLieInARowAddToTheScoreWhenCaughtAndAreClearedBehind() {
		Game.Load("GameScene");
		GameManager manager = Find<GameManager>();
		// Lanes 2 to 4 are taken and the first car waits: the coins come in lane 1, the player's.
		manager.SlotMesh2 = manager.SlotMesh3 = manager.SlotMesh4 = manager.transform;
		Find<TrafficGenerator>().carActive = true;
		Player player = Find<Player>();
		WaitFor("coin1");
		Transform[] row = Named("coin");
		Assert.All(row, coin => Assert.Equal(0.3f, coin.position.x));
		Assert.All(row, coin => Assert.True(coin.position.z > player.transform.position.z + 11));
		int score = manager.playerScore;
		Game.Command("wait 120");
		int caught = Count("sound: coin");
		Assert.InRange(caught, 1, row.Length - 1);
		Assert.Null(GameObject.Find("coin1"));
		// The score grows by 120 over the wait, plus 10 for each coin sound. With 3 coins caught
		// it rises by 150.
		Assert.Equal(score + 120 + 10 * caught, manager.playerScore);
		Put(player, 0.9f);
		Game.Command("wait 300");
		Assert.Equal(caught, Count("sound: coin"));
		Assert.All(row, coin => Assert.Null(GameObject.Find(coin.name)));
	}

	[Fact]
	public void TreesStandAtBothSidesAhead() {
		Player player = Drive();
		Game.Command("wait 55");
		Transform[] trees = Named("Tree");
		Assert.Contains(trees, tree => tree.position.x == 1.3f && tree.position.z > player.transform.position.z);
		Assert.Contains(trees, tree => tree.position.x == -1.3f && tree.position.z > player.transform.position.z);
	}

	[Fact]
	public void HudShowsScoreSpeedAndTime() {
		Player player = Drive();
		Game.Command("wait 60");
		Assert.Equal(3, GUI.labels.Count);
		Assert.Equal("60", GUI.labels[0]);
		Assert.Equal(Mathf.RoundToInt(player.PlayerSpeed * 16) + " Kmh", GUI.labels[1]);
		Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d$"), GUI.labels[2]);
	}

	[Fact]
	public void GameOverExplodesShowsTheScoresAndCallsTheAdsOnce() {
		Crash();
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		string score = Find<GameManager>().playerScore.ToString();
		// GUI.labels is cleared before each OnGUI, so this is the whole list from the last frame,
		// in drawing order.
		Assert.Equal(new[] { "Game Over", "Score: " + score, "High Score: " + score, "Tap screen to restart", "Press 'return' button for Mainmenu" }, GUI.labels);
		Assert.Equal(score, PlayerPrefs.GetInt("HighScore").ToString());
		Game.Command("wait 150");
		Assert.Null(GameObject.Find("Explosion(Clone)"));
		Assert.Equal(1, Count("android: callShowInterstitialAd()"));
		Assert.Equal(1, Count("android: callShowBannerAd(True)"));
		// A stored record above any reachable score must survive the next crash unchanged.
		PlayerPrefs.SetInt("HighScore", 1000000);
		Crash();
		Assert.Contains("High Score: 1000000", GUI.labels);
		Assert.Equal(1000000, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void AfterGameOverATapRestartsAndEscGoesToTheMenu() {
		Crash();
		Game.Command("tap");
		Assert.Equal(2, Count("scene: GameScene"));
		Assert.True(Find<Player>().isAlive);
		Crash();
		Game.Command("esc");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTheGameUntilItIsPressedAgainButNotAfterGameOver() {
		Player player = Drive();
		Game.Command("wait");
		Game.Command("pause");
		float z = player.transform.position.z;
		Game.Command("wait 50");
		Assert.Empty(GUI.labels);
		// Frame sets deltaTime to 0.02 × timeScale, which is 0 while paused.
		Assert.Equal(z, player.transform.position.z);
		Game.Command("pause");
		Assert.NotEmpty(GUI.labels);
		Assert.True(player.transform.position.z > z);
		Crash();
		Game.Command("pause");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Game Over", GUI.labels);
	}

	[Fact]
	public void ControlsSignFollowsThePlayerAndGoesAfterFiveSecondsOrAtGameOver() {
		Player player = Drive();
		Game.Command("wait 100");
		Assert.Equal(player.transform.position.z + 2, GameObject.Find("ControlsInstructions").transform.position.z, 3);
		Game.Command("wait 151");
		Assert.Null(GameObject.Find("ControlsInstructions"));
		Crash();
		Assert.Null(GameObject.Find("ControlsInstructions"));
	}

	[Fact]
	public void CrystalAndWheelsTurn() {
		Drive();
		Quaternion crystal = GameObject.Find("Crystal").transform.rotation;
		Quaternion wheel = GameObject.Find("FrontWheel").transform.rotation;
		Game.Command("wait");
		Assert.NotEqual(crystal, GameObject.Find("Crystal").transform.rotation);
		Assert.NotEqual(wheel, GameObject.Find("FrontWheel").transform.rotation);
	}

	// GameScene with all four lanes taken, so that no car or coin comes: the player drives alone.
	static Player Drive() {
		Game.Load("GameScene");
		GameManager manager = Find<GameManager>();
		manager.SlotMesh1 = manager.SlotMesh2 = manager.SlotMesh3 = manager.SlotMesh4 = manager.transform;
		return Find<Player>();
	}

	// GameScene with the player put in the first car's lane, run until the car has hit it and it has exploded.
	static Player Crash() {
		Game.Load("GameScene");
		Player player = Find<Player>();
		Put(player, WaitFor("car1").position.x);
		// The bound of 200 makes a run that never crashes fail at the next assert instead of
		// looping forever.
		for (int i = 0; i < 200 && player.isAlive; i++) {
			Game.Command("wait");
		}
		Assert.False(player.isAlive);
		Game.Command("wait");
		return player;
	}

	static Transform WaitFor(string name) {
		// If the object never appears within 200 waits, Find returns null and reading its
		// transform throws, which fails the test.
		for (int i = 0; i < 200 && GameObject.Find(name) == null; i++) {
			Game.Command("wait");
		}
		return GameObject.Find(name).transform;
	}

	static void Put(Player player, float x) {
		// Only x changes: y is reset to 0 and the distance along the road is kept.
		player.transform.position = new Vector3(x, 0, player.transform.position.z);
	}

	static T Find<T>() where T : Object {
		return Object.FindObjectOfType<T>();
	}

	static Transform[] Named(string prefix) {
		// Only objects in the running scene are searched, so prefabs are never counted. The match
		// is on the name's start, so "coin" covers "coin1" and the rest of the row.
		return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name.StartsWith(prefix)).ToArray();
	}

	int Count(string line) {
		// TrimEnd strips a trailing '\r', so lines written with either line ending compare equal.
		return output.ToString().Split('\n').Count(printed => printed.TrimEnd() == line);
	}
}
