/*
 * Builds the level map from the saved STAGE. Levels below it lose their lock and read 100%, the
 * current level shows its stored PERCENT, and later labels are hidden. Back or Escape first closes
 * the ad if it is shown and otherwise returns to the main menu.
 */
using UnityEngine;

public class MapMenu : MonoBehaviour, EvmeTo.MyAd.IMyAdListener, PKButton.IPKButtonListener {
	public PKButton backButton;
	public GameObject[] locks;
	public EvmeTo.LabelGui[] percentLabels;
	public EvmeTo.MyAd myAd;

	// Use this for initialization
	void Start () {
		backButton.addPKButtonListener (this);
		myAd.addMyAdListener (this);

		BridgeHelper.setAdVisibility (true, true);

		Attr.attempt = 0;

		int stage = PlayerPrefs.GetInt ("STAGE");

		for (int i = 0; i < locks.Length; i++) {
			// i <= stage - 1 means i < stage; for example, STAGE 2 unlocks levels 0 and 1.
			if (i <= stage - 1) {
				locks [i].SetActive (false);
			}
		}

		for (int i = 0; i < 6; i++) {
			if (i > stage) {
				percentLabels [i].gameObject.SetActive (false);
			}
			if (i <= stage - 1) {
				percentLabels [i].setText ("100%");
			} else {
				percentLabels [i].setText (PlayerPrefs.GetInt ("PERCENT" + i) + "%");
			}

			percentLabels [i].Build ();
		}

		// Draws an int from 0 to 99, so 15 of the 100 values show the ad, a 15% chance.
		if (Random.Range (0, 100) < 15) {
			myAd.gameObject.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			BackPressed ();
		}
	}

	#region IPKButtonListener implementation
	public void PKButton_Clicked (int buttonIndex) {
		Application.LoadLevel ("MainMenu");
	}

	void BackPressed () {
		if (myAd.gameObject.activeSelf) {
			myAd.gameObject.SetActive (false);
		} else {
			Application.LoadLevel ("MainMenu");
		}
	}
	#endregion

	#region IMyAdListener implementation
	public void MyAd_Closed () {
		Application.LoadLevel ("MainMenu");
	}
	#endregion
}
