/*
 * Animates a square. After Hide, it spins at 720 degrees per second while its scale rises, then
 * falls until it deactivates itself. IsFlySquare makes it flicker among six colours every 0.04 s.
 */
using UnityEngine;

public class Square : MonoBehaviour {
	private float angle;
	private bool isRunning;
	private float scale;
	private float scaleStep;
	private bool isFlySquare;
	private Color[] colors;
	private float delayTime;

	public void IsFlySquare () {
		isFlySquare = true;

		colors = new Color[]{
			Color.red,
			Color.yellow,
			Color.white,
			Color.green,
			Color.blue,
			Color.gray
		};
	}

	// Use this for initialization
	void Start () {
		scale = 1;
		scaleStep = 0.1f;
	}
	
	// Update is called once per frame
	void Update () {
		if (isRunning) {
			angle += 720 * Time.deltaTime;

			transform.rotation = Quaternion.Euler (0, 0, angle);

			// Changes per frame, not per second. Starting at 1, the scale peaks near 1.55 after
			// about 10 frames and reaches 0 after about 29.
			scale += scaleStep;

			transform.localScale = new Vector3 (scale, scale, 1);

			scaleStep -= 0.01f;

			if (scale <= 0) {
				gameObject.SetActive (false);
			}
		}

		if (isFlySquare) {
			delayTime += Time.deltaTime;

			if (delayTime >= 0.04f) {
				gameObject.GetComponent<SpriteRenderer> ().color = colors [Random.Range (0, colors.Length)];

				delayTime = 0;
			}
		}
	}

	public void Hide () {
		isRunning = true;
	}
}
