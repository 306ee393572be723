// Stand-in for the Unity engine: value types and the static services the scripts call (time, input,
// screen, application, saved preferences, random numbers).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public record struct Vector2 (float x, float y) {
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	/// <summary>
	/// Keeps the Euler angles it was made from; the stand-in needs no more of a rotation.
	/// </summary>
	public record struct Quaternion (Vector3 eulerAngles) {
		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion (new Vector3 (x, y, z));
		}
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color yellow { get { return new Color (1, 1, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public static Color blue { get { return new Color (0, 0, 1, 1); } }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f, 1); } }
	}

	public record struct Rect (float x, float y, float width, float height);

	public enum TextAlignment { Left, Center, Right }

	public enum KeyCode { Escape }

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return Math.Clamp (value, min, max);
		}

		public static float Abs (float f) {
			return Math.Abs (f);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random ();

		public static void InitState (int seed) {
			random = new System.Random (seed);
		}

		/// <summary>From min up to, not including, max.</summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Time {
		/// <summary>The host's fixed frame time.</summary>
		public static float deltaTime = 1 / 60f;
	}

	/// <summary>
	/// The host sets what happens in the coming frame; the player loop clears down, up and key after it.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool down, held, up;
		public static KeyCode? key;

		public static bool GetKeyDown (KeyCode k) {
			return key == k;
		}

		public static bool GetMouseButtonDown (int button) {
			return down;
		}

		public static bool GetMouseButton (int button) {
			return held;
		}
	}

	public static class Screen {
		public static int width, height;
		public static bool fullScreen;

		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			Console.WriteLine ("resolution set: " + width + "x" + height + (fullscreen ? " fullscreen" : ""));
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static event Action quitting;

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel (string name) {
			Player.pendingLevel = name;
		}

		public static void Quit () {
			Console.WriteLine ("quit");
			quitting?.Invoke ();
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("URL opened: " + url);
		}
	}

	/// <summary>
	/// Keeps the values in a file outside the project, so progress survives a restart.
	/// </summary>
	public static class PlayerPrefs {
		public static string file = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PlayerPrefs.txt");
		private static Dictionary<string, string> values = File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => p [1])
			: new Dictionary<string, string> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out string v) ? int.Parse (v) : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0) {
			return values.TryGetValue (key, out string v) ? float.Parse (v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value.ToString ();
		}

		public static void SetFloat (string key, float value) {
			values [key] = value.ToString (CultureInfo.InvariantCulture);
		}

		public static void DeleteAll () {
			values.Clear ();
		}

		public static void Save () {
			File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
		}
	}
}
