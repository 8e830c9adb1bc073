// Stand-in for Unity's engine: the components that the game's scenes hold. Nothing is drawn or heard: a
// Collider is an axis-aligned box around its object, and AudioSource prints the clip it would play.
using System;

namespace UnityEngine;

public class Camera : Behaviour {
	public static Camera main { get { return FindObjectOfType<Camera>(); } }
}

public class Collider : Component {
	public Vector3 size;
}

public class GUITexture : Behaviour {
	public Rect pixelInset;

	public bool HitTest(Vector3 screenPosition) {
		return screenPosition.x >= pixelInset.x && screenPosition.x < pixelInset.x + pixelInset.width
			&& screenPosition.y >= pixelInset.y && screenPosition.y < pixelInset.y + pixelInset.height;
	}
}

public class AudioSource : Behaviour {
	public void PlayOneShot(AudioClip clip) {
		Console.WriteLine("sound: " + clip.name);
	}
}

public class AudioClip : Object {
}

public class Material : Object {
	public Color color;
}
