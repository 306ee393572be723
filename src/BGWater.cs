/*
 * Picks a level-specific background or water sprite from Resources on start: levelIndex 5 loads
 * from folder "BackGround/6/", as bg when isBg is set and as water otherwise.
 */
using UnityEngine;

public class BGWater : MonoBehaviour
{
		public bool isBg;
		void Start ()
		{
				if (isBg) {
						gameObject.GetComponent<SpriteRenderer> ().sprite = Resources.Load <Sprite> ("BackGround/" + (Attr.levelIndex + 1) + "/bg");
				} else {
						gameObject.GetComponent<SpriteRenderer> ().sprite = Resources.Load <Sprite> ("BackGround/" + (Attr.levelIndex + 1) + "/water");
				}
		}
}
