/*
 * Runs the title screen. Start seeds saved-progress defaults, shows the current character, and
 * locks it when its index exceeds the unlocked STAGE. The PK buttons open settings or cycle
 * through four characters. A tap on this object starts the map only while canRun is true, and
 * Escape opens a quit dialog whose answer returns through DialogButtonClicked.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour, BridgeHelper.IDialogListener, PKButton.IPKButtonListener {
	public PKButton[] pkButtons;
	public GameObject[] mrJumps;
	public GameObject tapToPlay;

	private float time;

	public GameObject lockObject;
	public EvmeTo.LabelGui unlockLabel;
	private int levelUnlock;

	private bool canRun;
	
	// Use this for initialization
	void Start () {
		// Each key is written back with its own value or a default (STAGE 0, PERCENT0 to PERCENT5
		// at 0, JX0 to JX5 at -5), so later plain GetInt calls in this and other scenes find them
		// set.
		PlayerPrefs.SetInt ("STAGE", PlayerPrefs.GetInt ("STAGE", 0));

		for (int i = 0; i < 6; i++) {
			PlayerPrefs.SetInt ("PERCENT" + i, PlayerPrefs.GetInt ("PERCENT" + i, 0));
		}

		for (int i = 0; i < 6; i++) {
			PlayerPrefs.SetFloat ("JX" + i, PlayerPrefs.GetFloat ("JX" + i, -5));
		}

		PlayerPrefs.Save ();

		levelUnlock = PlayerPrefs.GetInt ("STAGE");

		for (int i = 0; i < pkButtons.Length; i++) {
			pkButtons [i].addPKButtonListener (this);
			pkButtons [i].buttonIndex = i;
		}

		SoundManger.PlayMenuAudio ();

		mrJumps [Attr.characterIndex].SetActive (true);

		// A locked character kept from before the settings shows its lock again.
		canRun = levelUnlock >= Attr.characterIndex;

		if (!canRun) {
			lockObject.SetActive (true);
			unlockLabel.gameObject.SetActive (true);

			unlockLabel.setText ("" + Attr.characterIndex);

			unlockLabel.Build ();

			tapToPlay.transform.localScale = new Vector3 (0, 0, 1);
		}

		BridgeHelper.setAdVisibility (true, true);
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;

		// Flips tapToPlay every 0.1 s, so it blinks five times a second; while the character is
		// locked, its zero scale keeps it hidden anyway.
		if (time >= 0.1) {
			tapToPlay.SetActive (!tapToPlay.activeSelf);
			time = 0;
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			BridgeHelper.showDialog (this, "MainMenu", "PositiveMethod", "NegativeMethod");
		}
	}

	public void PKButton_Clicked (int buttonIndex) {
		switch (buttonIndex) {
		case 0:
			Application.LoadLevel ("Setting");

			break;
		case 1:
			// Steps forward through characters 0 to 3 and wraps 3 to 0. For example, with STAGE 1,
			// moving to 2 shows the lock and blocks starting.
			Attr.characterIndex++;
			
			if (Attr.characterIndex == 4) {
				Attr.characterIndex = 0;
			}
			
			for (int i = 0; i < mrJumps.Length; i++) {
				mrJumps [i].SetActive (i == Attr.characterIndex);
			}

			if (levelUnlock < Attr.characterIndex) {
				lockObject.SetActive (true);
				unlockLabel.gameObject.SetActive (true);

				unlockLabel.setText ("" + Attr.characterIndex);

				unlockLabel.Build ();

				canRun = false;

				tapToPlay.transform.localScale = new Vector3 (0, 0, 1);
			} else {
				lockObject.SetActive (false);
				unlockLabel.gameObject.SetActive (false);

				canRun = true;

				tapToPlay.transform.localScale = Vector3.one;
			}

			break;
		case 2:
			// Steps back and wraps 0 to 3, then applies the same lock check as the forward case.
			Attr.characterIndex--;

			if (Attr.characterIndex == -1) {
				Attr.characterIndex = 3;
			}

			for (int i = 0; i < mrJumps.Length; i++) {
				mrJumps [i].SetActive (i == Attr.characterIndex);
			}

			if (levelUnlock < Attr.characterIndex) {
				lockObject.SetActive (true);
				unlockLabel.gameObject.SetActive (true);
				
				unlockLabel.setText ("" + Attr.characterIndex);
				
				unlockLabel.Build ();
				
				canRun = false;
				
				tapToPlay.transform.localScale = new Vector3 (0, 0, 1);
			} else {
				lockObject.SetActive (false);
				unlockLabel.gameObject.SetActive (false);
				
				canRun = true;
				
				tapToPlay.transform.localScale = Vector3.one;
			}

			break;
		}
	}

	/// <summary>
	/// Needs a collider on this object; a tap loads the map only for an unlocked character.
	/// </summary>
	void OnMouseDown () {
		if (canRun) {
			Application.LoadLevel ("MapMenu");
		}
	}

	#region IDialogListener implementation
	public void DialogButtonClicked (int buttonIndex) {
		if (buttonIndex == 0) {
			PositiveMethod ();
		} else if (buttonIndex == 1) {
			NegativeMethod ();
		}
	}

	public void PositiveMethod () {
		Application.Quit ();
	}

	/// <summary>
	/// Empty, so a negative answer leaves the menu running.
	/// </summary>
	public void NegativeMethod () {

	}
	#endregion
}
