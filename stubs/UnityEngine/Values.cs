// Stand-in for the Unity engine: vectors, rotations, input and saved settings, as the scripts and the host use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	/// <summary>A rotation kept as the Euler angles it was given: nothing here combines rotations.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles { get; set; }
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	/// <summary>Input of one frame: the host sets it, and the frame clears it.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static bool mouseButtonDown;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}
}
