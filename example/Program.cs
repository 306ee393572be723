using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using EvmeTo;

/// <summary>
/// The start: plays the engine's part. It builds the scenes, runs frames at a fixed frame time and
/// turns typed commands into taps, drags and keys, printing the scene after each.
/// </summary>
public static class Program {
	static bool quit;

	public static void Main () {
		Start ();
		Console.WriteLine (Show ());
		string line;
		while (!quit && (line = Console.ReadLine ()) != null) {
			if (Run (line)) {
				Console.WriteLine (Show ());
			}
		}
	}

	/// <summary>
	/// Opens the first scene and runs it for a quarter second.
	/// </summary>
	public static void Start () {
		quit = false;
		Player.buildScene = Scenes.Build;
		Application.quitting -= Quit;
		Application.quitting += Quit;
		Run ("load MainMenu");
	}

	static void Quit () {
		quit = true;
	}

	/// <summary>
	/// Runs one command, then frames for a quarter second; false for one it doesn't know.
	/// </summary>
	public static bool Run (string command) {
		string[] words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words [1] : null;
		float seconds = 0.25f;

		switch (words.FirstOrDefault ()) {
		case "tap":
			if (GameObject.Find (arg) == null) {
				return Unknown ("object " + arg);
			}
			Mouse (GameObject.Find (arg), 0);
			break;
		case "drag":
			if (!float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)) {
				return Unknown ("drag " + arg);
			}
			Mouse (words.Length > 2 ? GameObject.Find (words [2]) : null, dx);
			break;
		case "key":
			if (!Enum.TryParse (arg, true, out KeyCode key)) {
				return Unknown ("key " + arg);
			}
			Input.key = key;
			break;
		case "wait":
			if (!float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				return Unknown ("wait " + arg);
			}
			break;
		case "yes":
		case "no":
			// The dialog that the activity shows answers through UnitySendMessage.
			int shown = AndroidJavaObject.calls.FindLastIndex (c => c.method == "showDialog");
			if (shown < 0) {
				return Unknown ("dialog");
			}
			object[] args = AndroidJavaObject.calls [shown].args;
			AndroidJavaObject.calls.RemoveAt (shown);
			UnityPlayer.UnitySendMessage ((string)args [0], (string)args [words [0] == "yes" ? 1 : 2], "");
			break;
		case "load":
			if (arg == null || !Scenes.all.ContainsKey (arg)) {
				return Unknown ("scene " + arg);
			}
			Application.LoadLevel (arg);
			break;
		default:
			return Unknown ("command " + command);
		}

		for (float t = 0; t < seconds && !quit; t += Time.deltaTime) {
			Player.Frame ();
		}
		return !quit;
	}

	/// <summary>
	/// Presses on the target, moves dx pixels over five frames while held, and releases.
	/// </summary>
	static void Mouse (GameObject target, float dx) {
		Player.target = target;
		Input.mousePosition = new Vector3 (0, 0, 0);
		Input.down = Input.held = true;
		Player.Frame ();
		for (int i = 1; i <= 5 && dx != 0; i++) {
			Input.mousePosition = new Vector3 (dx * i / 5, 0, 0);
			Player.Frame ();
		}
		Input.held = false;
		Input.up = true;
		Player.Frame ();
		Player.target = null;
	}

	static bool Unknown (string what) {
		Console.WriteLine ("unknown " + what);
		return false;
	}

	/// <summary>
	/// The scene's name, then each object active in the hierarchy that shows something: its sprite and
	/// its colour when not white, or a label's text read from its glyph objects.
	/// </summary>
	public static string Show () {
		string shown = "[" + Application.loadedLevelName + "]";
		foreach (GameObject obj in Player.objects.Where (o => o.activeInHierarchy)) {
			SpriteRenderer renderer = obj.GetComponent<SpriteRenderer> ();
			if (obj.GetComponent<LabelGui> () != null && Text (obj) != "") {
				shown += "\n" + obj.name + ": \"" + Text (obj) + "\"";
			} else if (renderer != null && renderer.sprite != null && obj.transform.localScale.x != 0 && obj.transform.parent?.name != "BitmapFont") {
				shown += "\n" + obj.name + ": " + renderer.sprite.name + (renderer.color == Color.white ? "" : " " + renderer.color);
			}
		}
		return shown;
	}

	/// <summary>
	/// A label's text: the names of the glyph objects under its BitmapFont child.
	/// </summary>
	public static string Text (GameObject label) {
		Transform font = label.transform.GetComponentsInChildren<Transform> ().FirstOrDefault (t => t.name == "BitmapFont");
		return font == null ? "" : string.Concat (font.GetComponentsInChildren<Transform> ().Skip (1).Select (t => t.name));
	}
}
