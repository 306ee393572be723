using UnityEngine;

namespace EvmeTo {
	/// <summary>
	/// Shows a text with BitmapFontGui on its own GameObject. The sheet and its glyph list are parsed
	/// once, and that font serves every label.
	/// </summary>
	public class LabelGui : MonoBehaviour {
		public float kerning;
		public float scale = 1;
		public Color color = Color.white;
		public TextAlignment alignment = TextAlignment.Left;

		private static BitmapFontGui font;
		private string text;

		public void setText (string text) {
			this.text = text;
		}

		public void Build () {
			if (font == null) {
				font = new BitmapFontGui (Resources.Load <Texture2D> ("Font/font"), Resources.Load <TextAsset> ("Font/font"));
			}

			BitmapFontGui bitmapFont = new BitmapFontGui (font, gameObject);
			bitmapFont.setText (text);
			bitmapFont.setKerning (kerning);
			bitmapFont.setScale (scale, scale);
			bitmapFont.setColor (color);
			bitmapFont.setAlignment (alignment);
			bitmapFont.build ();
		}
	}
}
