// Stand-in for the UnityEngine value types, time, input and level loading that the scripts in src/
// call. Unity is the host that loads these scripts and can't be had here; the caller presses the
// keys and names the scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		/// <summary>Equal when less than 1e-5 apart, as in the engine.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

		/// <summary>Moves current at most maxDistanceDelta towards target, without passing it.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float distance = d.magnitude;
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			float k = maxDistanceDelta / distance;
			return new Vector3(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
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

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Time {
		/// <summary>Set by Engine.Frame: the frame's time times timeScale.</summary>
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { E, Escape, Space }

	public static class Input {
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>Holds the key down for the next frame only.</summary>
		public static void Press(KeyCode key) => keys.Add(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
	}

	/// <summary>Loading a level records it; the scenes themselves are not built here.</summary>
	public static class Application {
		/// <summary>The scene names in build order, set by the caller.</summary>
		public static string[] levelNames = { };
		public static int levelLoads;
		public static bool quitting;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName => levelNames[loadedLevel];

		public static void LoadLevel(int index) {
			loadedLevel = index;
			levelLoads++;
		}

		public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(levelNames, name));
		public static void LoadLevelAsync(string name) => LoadLevel(name);
		public static void Quit() => quitting = true;
	}
}
