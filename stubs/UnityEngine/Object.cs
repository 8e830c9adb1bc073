// Stand-in for Unity's engine (UnityEngine.dll): the objects of the running scene, their components and
// transforms. There is no renderer: an object is a name, a place and its components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object {
	public virtual string name { get; set; }

	// Clones a GameObject with its components into the running scene, and hands back the same kind it was given.
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject source = original as GameObject ?? ((Component)original).gameObject;
		GameObject clone = new GameObject(source.name + "(Clone)");
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		foreach (Component component in source.components.Skip(1)) {
			Component copy = (Component)component.MemberwiseClone();
			copy.gameObject = clone;
			copy.started = false;
			clone.components.Add(copy);
		}
		return original is GameObject ? clone : clone.GetComponent(original.GetType());
	}

	// Takes effect at the end of the frame in which the delay runs out.
	public static void Destroy(Object obj, float t = 0) {
		// Anything but a GameObject is ignored here; Unity's Destroy also removes a single
		// component.
		if (obj is GameObject gameObject) {
			Engine.destroys[gameObject] = Time.time + t;
		}
	}

	public static Object FindObjectOfType(Type type) {
		return FindObjectsOfType(type).FirstOrDefault();
	}

	public static T FindObjectOfType<T>() where T : Object {
		return (T)FindObjectOfType(typeof(T));
	}

	public static Object[] FindObjectsOfType(Type type) {
		return Engine.objects.SelectMany(gameObject => gameObject.components).Where(type.IsInstanceOfType).ToArray();
	}
}

public class GameObject : Object {
	internal List<Component> components = new List<Component>();

	// A new GameObject joins the running scene.
	public GameObject(string name) {
		this.name = name;
		AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public Transform transform { get { return (Transform)components[0]; } }

	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() where T : Component {
		return (T)GetComponent(typeof(T));
	}

	internal Component GetComponent(Type type) {
		return components.FirstOrDefault(type.IsInstanceOfType);
	}

	public static GameObject Find(string name) {
		return Engine.objects.FirstOrDefault(gameObject => gameObject.name == name);
	}
}

public class Component : Object {
	internal bool started;

	public GameObject gameObject { get; internal set; }

	public Transform transform { get { return gameObject.transform; } }

	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

	public T GetComponent<T>() where T : Component {
		return gameObject.GetComponent<T>();
	}
}

public class Behaviour : Component {
}

public class MonoBehaviour : Behaviour {
	public static void print(object message) {
		Console.WriteLine(message);
	}
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;

	// No object has a parent here: local is world.
	public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

	public Vector3 forward { get { return rotation * Vector3.forward; } }

	public void Translate(Vector3 translation) {
		position += rotation * translation;
	}

	public void Rotate(Vector3 eulerAngles) {
		rotation = rotation * Quaternion.Euler(eulerAngles);
	}
}
