/*
 * A generic sprite button that greys while pressed and, on release, reports its buttonIndex to one
 * listener; each screen assigns the indices.
 */
using UnityEngine;

public class PKButton : MonoBehaviour {
	public int buttonIndex { get; set; }

	private IPKButtonListener pkButtonListener;

	public void addPKButtonListener (IPKButtonListener pkButtonListener) {
		this.pkButtonListener = pkButtonListener;
	}

	void OnMouseDown () {
		if (gameObject.GetComponent <SpriteRenderer> () != null) {
			gameObject.GetComponent <SpriteRenderer> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
		}
	}

	void OnMouseUp () {
		if (gameObject.GetComponent <SpriteRenderer> () != null) {
			gameObject.GetComponent <SpriteRenderer> ().color = Color.white;
		}

		// OnMouseUp also runs when the release happens off the collider, so dragging off still
		// counts as a click.
		if (pkButtonListener != null) {
			pkButtonListener.PKButton_Clicked (buttonIndex);
		}
	}

	public interface IPKButtonListener {
		void PKButton_Clicked (int buttonIndex);
	}
}
