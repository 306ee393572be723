/*
 * Drag-scrolls the level strip sideways and starts a level when a child Item reports a click on an
 * unlocked index. Any drag of a pixel or more flags every Item, which drops its pending click.
 */
using UnityEngine;

public class Panel : MonoBehaviour, Item.IItemListener {
	private Vector3 touchDown;

	// Use this for initialization
	void Start () {
		Item[] items = transform.GetComponentsInChildren<Item> ();

		for (int i = 0; i < items.Length; i++) {
			items [i].itemIndex = i;
			items [i].addItemListener (this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			touchDown = Input.mousePosition;
		} else if (Input.GetMouseButton (0)) {
			Vector3 deltaPosition = Input.mousePosition - touchDown;

			// Pixel delta times deltaTime: 30 px in a 1/60 s frame moves 0.5 units.
			transform.position += new Vector3 (deltaPosition.x * Time.deltaTime, 0, 0);

			touchDown = Input.mousePosition;

			if (Mathf.Abs (deltaPosition.x) >= 1) {
				Item[] items = transform.GetComponentsInChildren<Item> ();

				for (int i = 0; i < items.Length; i++) {
					items [i].hasDragged = true;
				}
			}
		}

		// Keeps x between -12.4 and 0 and forces y and z to 0.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -12.4f, 0), 0, 0);
	}

	#region IItemListener implementation
	public void Item_Clicked (int itemIndex) {
		// With STAGE 2, items 0 to 2 are playable.
		if (itemIndex <= PlayerPrefs.GetInt ("STAGE")) {
			Attr.levelIndex = itemIndex;
			
			Application.LoadLevel ("GameScreen");
		}
	}
	#endregion
}
