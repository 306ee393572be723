using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, from empty PlayerPrefs and Attr's defaults, and
/// reads the scene and what the stand-ins print.
/// </summary>
public abstract class GameTest : IDisposable {
	/// <summary>Random seeds whose first draw hides or shows the in-house ad.</summary>
	protected const int NoAd = 0, Ad = 171;

	protected StringWriter output = new StringWriter ();

	protected GameTest () {
		foreach (GameObject obj in Player.objects.ToArray ()) {
			UnityEngine.Object.DestroyImmediate (obj);
		}
		PlayerPrefs.file = Path.GetTempFileName ();
		PlayerPrefs.DeleteAll ();
		Attr.score = Attr.jumps = Attr.attempt = Attr.percent = Attr.characterIndex = 0;
		Attr.isFullScreen = false;
		Attr.isMusic = Attr.isSound = Attr.isGameOver = true;
		Attr.levelIndex = 5;
		AndroidJavaObject.calls.Clear ();
		UnityEngine.Random.InitState (NoAd);
		Console.SetOut (output);
		Program.Start ();
	}

	public void Dispose () {
		File.Delete (PlayerPrefs.file);
	}

	protected static void Run (params string[] commands) {
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	/// <summary>An object of the scene by name, active or not.</summary>
	protected static GameObject Obj (string name) {
		return Player.objects.First (o => o.name == name);
	}

	protected static string Sprite (string name) {
		return Obj (name).GetComponent<SpriteRenderer> ().sprite.name;
	}

	protected static string Text (string name) {
		return Program.Text (Obj (name));
	}

	protected static string Scene { get { return Application.loadedLevelName; } }
}
