using UnityEngine;

/// <summary>
/// The menu music plays on one looping AudioSource, kept across scene loads.
/// </summary>
public class SoundManger {
	private static AudioSource menuAudio;

	/// <summary>
	/// Plays only when music is on and it isn't playing yet, so coming back to the menu neither
	/// restarts nor doubles it.
	/// </summary>
	public static void PlayMenuAudio () {
		if (Attr.isMusic && !getMenuAudio ().isPlaying) {
			menuAudio.Play ();
		}
	}

	public static void settingAudio (bool isMusic, bool isMenu) {
		if (!isMusic) {
			getMenuAudio ().Stop ();
		} else if (isMenu && !getMenuAudio ().isPlaying) {
			menuAudio.Play ();
		}
	}

	private static AudioSource getMenuAudio () {
		if (menuAudio == null) {
			GameObject audioObject = new GameObject ("MenuAudio");
			Object.DontDestroyOnLoad (audioObject);

			menuAudio = audioObject.AddComponent <AudioSource> ();
			menuAudio.clip = Resources.Load <AudioClip> ("Sounds/menu");
			menuAudio.loop = true;
		}
		return menuAudio;
	}
}
