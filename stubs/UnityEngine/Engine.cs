// Stand-in for Unity's player: the scenes, the frame loop that sends the messages, the clock, the scene change
// and the saved preferences. There is no editor: the scenes are built in code by whoever registers them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
	const float frameTime = 0.02f;
	public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	internal static List<GameObject> objects = new List<GameObject>();
	internal static Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	// A prefab stands outside the running scene: it gets no messages and GameObject.Find does not see it.
	public static GameObject Prefab(string name) {
		GameObject prefab = new GameObject(name);
		objects.Remove(prefab);
		return prefab;
	}

	// The old scene's objects all go; static fields stay.
	public static void Load(string name) {
		objects.Clear();
		destroys.Clear();
		touching.Clear();
		Application.loadedLevelName = name;
		Console.WriteLine("scene: " + name);
		scenes[name]();
	}

	public static void Frame() {
		Time.deltaTime = frameTime * Time.timeScale;
		Time.time += Time.deltaTime;
		if (Time.timeScale > 0) {
			Send("FixedUpdate");
			Triggers();
		}
		Send("Update");
		GUI.labels.Clear();
		Send("OnGUI");
		foreach (GameObject gameObject in destroys.Where(due => due.Value <= Time.time).Select(due => due.Key).ToList()) {
			objects.Remove(gameObject);
			destroys.Remove(gameObject);
		}
		Input.mouseWasDown = Input.mouseButton;
		string level = Application.levelToLoad;
		if (level != null) {
			Application.levelToLoad = null;
			Load(level);
		}
	}

	static void Send(string message) {
		foreach (GameObject gameObject in objects.ToArray()) {
			SendTo(gameObject, message);
		}
	}

	// Start reaches a MonoBehaviour before any other message does; private methods get messages too.
	static void SendTo(GameObject gameObject, string message, params object[] args) {
		foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray()) {
			if (!behaviour.started) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			Call(behaviour, message, args);
		}
	}

	static void Call(MonoBehaviour behaviour, string message, params object[] args) {
		MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	// Both objects get OnTriggerEnter when their colliders begin to overlap.
	static void Triggers() {
		Collider[] colliders = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().ToArray();
		HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Length; i++) {
			for (int j = i + 1; j < colliders.Length; j++) {
				Collider a = colliders[i], b = colliders[j];
				Vector3 apart = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
				if (Math.Abs(apart.x) >= reach.x || Math.Abs(apart.y) >= reach.y || Math.Abs(apart.z) >= reach.z) {
					continue;
				}
				now.Add((a, b));
				if (!touching.Contains((a, b))) {
					SendTo(a.gameObject, "OnTriggerEnter", b);
					SendTo(b.gameObject, "OnTriggerEnter", a);
				}
			}
		}
		touching = now;
	}
}

public static class Time {
	public static float timeScale = 1;

	public static float deltaTime { get; internal set; }

	// Runs on from the program's start.
	public static float time { get; internal set; }
}

public static class Application {
	internal static string levelToLoad;

	public static bool isPlaying { get; private set; } = true;

	public static string loadedLevelName { get; internal set; }

	// The scene changes at the end of the frame.
	public static void LoadLevel(string name) {
		levelToLoad = name;
	}

	public static void Quit() {
		isPlaying = false;
	}
}

// Kept in a file, so that they outlive the program.
public static class PlayerPrefs {
	public static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".garralor-playerprefs");

	public static int GetInt(string key) {
		Dictionary<string, string> prefs = Read();
		return prefs.ContainsKey(key) ? int.Parse(prefs[key]) : 0;
	}

	public static void SetInt(string key, int value) {
		Dictionary<string, string> prefs = Read();
		prefs[key] = value.ToString();
		File.WriteAllLines(file, prefs.Select(pref => pref.Key + "=" + pref.Value));
	}

	static Dictionary<string, string> Read() {
		if (!File.Exists(file)) {
			return new Dictionary<string, string>();
		}
		return File.ReadLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1]);
	}
}

public class AddComponentMenuAttribute : Attribute {
	public AddComponentMenuAttribute(string menuName) {
	}
}
