/*
 * Turns a press and release into a delayed click: Update waits 0.2 s after mouse up and reports
 * itemIndex only if no drag was flagged meanwhile.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	public int itemIndex { get; set; }

	public bool hasDragged { get; set; }

	private float delayTime;
	private bool clickPending;

	private IItemListener itemListener;

	public void addItemListener (IItemListener itemListener) {
		this.itemListener = itemListener;
	}

	void OnMouseDown () {
		hasDragged = false;
	}

	void OnMouseUp () {
		// Further releases during the wait do not restart the timer.
		if (!clickPending) {
			clickPending = true;
			delayTime = 0;
		}
	}

	// Update is called once per frame
	void Update () {
		if (clickPending) {
			delayTime += Time.deltaTime;

			if (delayTime >= 0.2f) {
				clickPending = false;

				if (!hasDragged && itemListener != null) {
					itemListener.Item_Clicked (itemIndex);
				}

				hasDragged = false;
			}
		}
	}

	public interface IItemListener {
		void Item_Clicked (int itemIndex);
	}
}
