/*
 * Tests the square's hide and fly effects and the label's glyph layout by calling Player.Frame by
 * hand and reading transforms and renderers. Each fact builds its own object, so the timing
 * assertions count frames from the call under test.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeTo;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest {
	[Fact]
	public void HideSpinsAndShrinksTheSquareToNothing () {
		GameObject obj = new GameObject ("square");
		Square square = obj.AddComponent<Square> ();
		// This first frame sends Start before Hide is called.
		Player.Frame ();
		square.Hide ();
		for (int i = 0; i < 10; i++) {
			Player.Frame ();
		}
		Assert.Equal (1.55f, obj.transform.localScale.x, 3);
		// At the fixed 1/60 s frame, ten frames at 720 degrees a second give 120 degrees.
		Assert.Equal (10 * 720 * Time.deltaTime, obj.transform.rotation.eulerAngles.z, 2);
		for (int i = 10; i < 28; i++) {
			Player.Frame ();
		}
		// Twenty-eight frames after Hide the square is still active; the twenty-ninth deactivates
		// it.
		Assert.True (obj.activeSelf);
		Player.Frame ();
		Assert.False (obj.activeSelf);
	}

	[Fact]
	public void FlySquareFlashesColoursFromItsList () {
		GameObject obj = new GameObject ("square");
		SpriteRenderer renderer = obj.AddComponent<SpriteRenderer> ();
		obj.AddComponent<Square> ().IsFlySquare ();
		HashSet<Color> seen = new HashSet<Color> ();
		// Sixty frames cover one second at the fixed frame time.
		for (int i = 0; i < 60; i++) {
			Player.Frame ();
			seen.Add (renderer.color);
		}
		Assert.Subset (new HashSet<Color> { Color.red, Color.yellow, Color.white, Color.green, Color.blue, Color.gray }, seen);
		Assert.True (seen.Count > 2);
	}

	[Fact]
	public void LabelPlacesGlyphsByAdvanceKerningAndAlignmentAndARebuildReplacesThem () {
		GameObject obj = new GameObject ("label");
		LabelGui label = obj.AddComponent<LabelGui> ();
		label.kerning = 2;
		label.scale = 2;
		label.alignment = TextAlignment.Center;
		label.setText ("a:1");
		label.Build ();

		// The label's first child holds the glyphs, one per character, in order.
		Transform font = obj.transform.GetChild (0);
		Assert.Equal ("a:1", Program.Text (obj));
		// 'a' is at x 176, y 0 from the top of a 32 high sheet; ':' is 12 high with yoffset 8.
		Assert.Equal (new Rect (176, 8, 16, 24), font.GetChild (0).GetComponent<SpriteRenderer> ().sprite.rect);
		Assert.Equal (0.2f, font.GetChild (1).localPosition.x, 3);
		Assert.Equal (0.04f, font.GetChild (1).localPosition.y, 3);
		Assert.Equal (0.4f, font.GetChild (2).localPosition.x, 3);
		Assert.Equal (0, font.GetChild (2).localPosition.y, 3);
		Assert.Equal (-0.6f, font.localPosition.x, 3);
		Assert.Equal (new Vector3 (2, 2, 1), font.localScale);

		label.alignment = TextAlignment.Right;
		label.setText ("7");
		label.Build ();
		// The frame lets any Destroy from the rebuild take effect, since Destroy acts only at the
		// end of a frame.
		Player.Frame ();
		Assert.Equal (1, obj.transform.childCount);
		Assert.Equal ("7", Program.Text (obj));
		Assert.Equal (-0.4f, obj.transform.GetChild (0).localPosition.x, 3);
	}
}
