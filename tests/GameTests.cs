// One test a job of the game: each loads the example's scenes, drives the frame loop with the start's commands
// and looks at what a player would see (labels, printed lines) or at what the scene holds.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "garralor-test-playerprefs");
		File.Delete(PlayerPrefs.file);
		System.Console.SetOut(output);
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
		Game.Load("MainMenu");
		Game.Command("tap");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Game.Load("MainMenu");
		Game.Command("esc");
		Assert.False(Application.isPlaying);
	}

	static T Find<T>() where T : Object {
		return Object.FindObjectOfType<T>();
	}

	int Count(string line) {
		return output.ToString().Split('\n').Count(printed => printed.TrimEnd() == line);
	}
}
