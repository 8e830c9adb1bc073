// Stand-in for Unity's engine: the screen, the input and the immediate-mode GUI. No device is read: the input is
// state that whoever runs the frames sets. Nothing is drawn: GUI.Label records its text for the frame.
using System.Collections.Generic;

namespace UnityEngine;

public static class Screen {
	public static int width = 800;
	public static int height = 480;
}

public enum KeyCode { Space, Escape }

public enum TouchPhase { Began, Ended, Canceled }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	public static bool multiTouchEnabled;
	public static Touch[] touches = new Touch[0];
	public static List<KeyCode> keys = new List<KeyCode>();
	public static bool mouseButton;
	internal static bool mouseWasDown;

	public static int touchCount { get { return touches.Length; } }

	public static bool GetKey(KeyCode key) {
		return keys.Contains(key);
	}

	public static bool GetMouseButton(int button) {
		return mouseButton;
	}

	// True on the first frame of a press only.
	public static bool GetMouseButtonDown(int button) {
		return mouseButton && !mouseWasDown;
	}

	// There is no keyboard or joystick axis here: the game steers by touch.
	public static float GetAxis(string axisName) {
		return 0;
	}
}

public static class GUI {
	public static GUISkin skin;
	public static List<string> labels = new List<string>();

	public static void Label(Rect position, string text) {
		labels.Add(text);
	}
}

public class GUISkin {
	public GUIStyle label = new GUIStyle();
}

public class GUIStyle {
	public int fontSize;
}
