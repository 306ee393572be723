/*
 * Drives the end-of-level screen from the static values in Attr. Start wires the buttons, fills
 * the labels and, on a cleared level, swaps in the second title and button sprite and may unlock
 * the next stage. Update walks the chosen character across the screen, and button clicks route to
 * other scenes.
 */
using UnityEngine;
using EvmeTo;

public class GameOver : MonoBehaviour, PKButton.IPKButtonListener
{
		public PKButton[] pkButtons;
		public LabelGui scoreLabel, bestLabel, percentLabel;
		public Sprite[] titleSprites, buttonSprites;
		public GameObject titleObject;
		public Transform[] mrJumps;
		void Start ()
		{
				for (int i=0; i<pkButtons.Length; i++) {
						pkButtons [i].addPKButtonListener (this);
						// The array position is the index PKButton_Clicked switches on: 0 main
						// menu, 1 game or map, any other shares.
						pkButtons [i].buttonIndex = i;
				}
				scoreLabel.setText ("a : " + Attr.attempt);
				bestLabel.setText ("j : " + Attr.jumps);
				scoreLabel.Build ();
				bestLabel.Build ();
				if (!Attr.isGameOver) {
						titleObject.GetComponent<SpriteRenderer> ().sprite = titleSprites [1];
						pkButtons [1].gameObject.GetComponent<SpriteRenderer> ().sprite = buttonSprites [1];
			// Unlocks only when the cleared level equals the stored stage: levelIndex 5 with STAGE
			// 5 saves 6.
			if (Attr.levelIndex == PlayerPrefs.GetInt ("STAGE")) {
								PlayerPrefs.SetInt ("STAGE", Attr.levelIndex + 1);
								PlayerPrefs.Save ();
						}
				} else {
						percentLabel.setText (Attr.percent + "%");
						percentLabel.Build ();
				}
		mrJumps [Attr.characterIndex].gameObject.SetActive (true);
		}

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.LoadLevel ("MainMenu");
				}
				 
		mrJumps [Attr.characterIndex].position += new Vector3 (5, 0, 0) * Time.deltaTime;
				// Moves right at 5 units per second and wraps from 6.6 back to -6.6, keeping y and
				// z.
				if (mrJumps [Attr.characterIndex].position.x >= 6.6f) {
			mrJumps [Attr.characterIndex].position = new Vector3 (-6.6f, mrJumps [Attr.characterIndex].position.y, mrJumps [Attr.characterIndex].position.z);
				} 
		}



		public void PKButton_Clicked (int buttonIndex)
		{ 
				if (buttonIndex == 0) {
						Application.LoadLevel ("MainMenu");
				} else if (buttonIndex == 1) {
						if (Attr.isGameOver) {
								Application.LoadLevel ("GameScreen");
						} else {
								Application.LoadLevel ("MapMenu");
						}
				} else {
						BridgeHelper.share ();

				}
		}
}
