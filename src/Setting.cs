/*
 * Settings screen whose buttons are indexed by array order: 0 back, 1 sound, 2 music, 3 rate, 4
 * help. Back and Escape close the help panel first and otherwise return to the main menu.
 */
using UnityEngine;

public class Setting : MonoBehaviour, PKButton.IPKButtonListener {
	public PKButton[] pkButtons;
	public Sprite[] audioSprites;
	public GameObject helpObject;

	#region IPKButtonListener implementation
	public void PKButton_Clicked (int buttonIndex) {
		switch (buttonIndex) {
		case 0:
			if (helpObject.activeSelf) {
				helpObject.SetActive (false);
			} else {
				Application.LoadLevel ("MainMenu");
			}

			break;
		case 1:
			Attr.isSound = !Attr.isSound;
			// audioSprites is laid out as 0 sound on, 1 music on, 2 sound off, 3 music off, so it
			// needs at least four entries.
			pkButtons [1].gameObject.GetComponent<SpriteRenderer> ().sprite = audioSprites [Attr.isSound ? 0 : 2];
			break;
		case 2:
			Attr.isMusic = !Attr.isMusic;
			pkButtons [2].gameObject.GetComponent<SpriteRenderer> ().sprite = audioSprites [Attr.isMusic ? 1 : 3];
			// Only the music toggle is passed to SoundManger here; the sound flag is just stored
			// in Attr.
			SoundManger.settingAudio (Attr.isMusic, true);
			break;
		case 3:
			BridgeHelper.rate ();

			break;
		case 4:
			helpObject.SetActive (true);

			break;
		}
	}
	#endregion

	// Use this for initialization
	void Start () {
		for (int i = 0; i < pkButtons.Length; i++) {
			pkButtons [i].buttonIndex = i;
			pkButtons [i].addPKButtonListener (this);
		}

		pkButtons [1].gameObject.GetComponent<SpriteRenderer> ().sprite = audioSprites [Attr.isSound ? 0 : 2];
		pkButtons [2].gameObject.GetComponent<SpriteRenderer> ().sprite = audioSprites [Attr.isMusic ? 1 : 3];
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (helpObject.activeSelf) {
				helpObject.SetActive (false);
			} else {
				Application.LoadLevel ("MainMenu");
			}
		}
	}
}
