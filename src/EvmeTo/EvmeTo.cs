/*
 * Shows an in-game ad built from two tappable sprites. AdButton greys its sprite while pressed,
 * and on release it reports its buttonIndex to one listener. MyAd's Start wires the banner as
 * index 0 and the close button as index 1 to itself. A banner tap opens the chosen store link. A
 * close tap tells MyAd's own listener and then destroys the ad object.
 */
using UnityEngine;

namespace EvmeTo {
	public class AdButton : MonoBehaviour {
		public int buttonIndex { get; set; }

		private IAdButtonListener adButtonListener;

		/// <summary>
		/// Holds a single listener, so a second call replaces the first.
		/// </summary>
		public void addAdButtonListener (IAdButtonListener adButtonListener) {
			this.adButtonListener = adButtonListener;
		}

		public void OnMouseDown () {
			if (gameObject.GetComponent <SpriteRenderer> () != null) {
				gameObject.GetComponent <SpriteRenderer> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
			}
		}


		/// <summary>
		/// Restores the white tint before notifying, so the tint resets even when no listener is
		/// set.
		/// </summary>
		void OnMouseUp () {
			if (gameObject.GetComponent <SpriteRenderer> () != null) {
				gameObject.GetComponent <SpriteRenderer> ().color = Color.white;
			}

			if (adButtonListener != null) {
				adButtonListener.AdButton_Clicked (buttonIndex);
			}
		}

		public interface IAdButtonListener {
			void AdButton_Clicked (int buttonIndex);
		}
	}

	public class MyAd : MonoBehaviour, AdButton.IAdButtonListener {
		public AdButton banner;
		public AdButton close;

		private string link;

		private IMyAdListener myAdListener;

		public void addMyAdListener (IMyAdListener myAdListener) {
			this.myAdListener = myAdListener;
		}

		public void Start () {
			string[] links = new string[] {
				"https://play.google.com/store/apps/details?id=com.example.gameone",
				"https://play.google.com/store/apps/details?id=com.example.gametwo"
			};

			// Always 0 here, so the first link and the sprite MyAds/ad_banner_1 are used; sprite
			// names count from 1.
			int adIndex = 0;

			link = links [adIndex];

			banner.gameObject.GetComponent <SpriteRenderer> ().sprite = Resources.Load <Sprite> ("MyAds/ad_banner_" + (adIndex + 1));

			banner.addAdButtonListener (this);
			banner.buttonIndex = 0;

			close.addAdButtonListener (this);
			close.buttonIndex = 1;
		}

		#region IAdButtonListener implementation
		public void AdButton_Clicked (int buttonIndex) {
			if (buttonIndex == 0) {
				Application.OpenURL (link);
			} else {
				if (myAdListener != null) {
					myAdListener.MyAd_Closed ();
				}

				Destroy (gameObject);
			}
		}
		#endregion

		public interface IMyAdListener {
			void MyAd_Closed ();
		}
	}
}
