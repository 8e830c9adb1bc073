// Stand-in for Unity's engine: vectors, rotations, colours, rectangles, Mathf and Random.
using System;

namespace UnityEngine;

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y) {
		this.x = x;
		this.y = y;
	}

	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	// Unity's order: z degrees around the z axis, then x around the x axis, then y around the y axis.
	public static Quaternion Euler(float x, float y, float z) {
		return Around(0, 1, 0, y) * Around(1, 0, 0, x) * Around(0, 0, 1, z);
	}

	public static Quaternion Euler(Vector3 euler) {
		return Euler(euler.x, euler.y, euler.z);
	}

	static Quaternion Around(float ax, float ay, float az, float degrees) {
		float s = (float)Math.Sin(degrees * Math.PI / 360);
		return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	// v + w t + u x t, with u the vector part of q and t = 2 u x v
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
		return new Vector3(
			v.x + q.w * tx + q.y * tz - q.z * ty,
			v.y + q.w * ty + q.z * tx - q.x * tz,
			v.z + q.w * tz + q.x * ty - q.y * tx);
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
}

public struct Rect {
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}

public static class Mathf {
	public static int RoundToInt(float f) {
		return (int)Math.Round(f);
	}
}

public static class Random {
	static System.Random random = new System.Random();

	// max is left out
	public static int Range(int min, int max) {
		return random.Next(min, max);
	}

	/// <summary>
	/// Unity's float Range can return max; here NextDouble stays below one, so the result falls
	/// below max unless float rounding reaches it.
	/// </summary>
	public static float Range(float min, float max) {
		return min + (float)random.NextDouble() * (max - min);
	}
}
