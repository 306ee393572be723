/*
 * Renders text as bitmap-font glyph sprites under a label object. The texture-and-XML constructor
 * parses each glyph element into three dictionaries keyed by the character string: its source
 * rectangle, a sprite cut from the texture, and its offsets and advance. A second constructor
 * reuses those same dictionary instances for one particular label object. After the setters supply
 * text, color, kerning, scale and alignment, build replaces the label's children with one sprite
 * object per known character, laid out left to right under a fresh container.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
using System.IO;

namespace EvmeTo {
public class BitmapFontGui {
		private Dictionary<string, Sprite> sprites;
		/// <summary>
		/// x holds xoffset, y holds yoffset and z holds xadvance, all in font pixels.
		/// </summary>
		private Dictionary<string, Vector3> xyoffset_xadvances;
		private Dictionary<string, Rect> rects;
		private GameObject labelObject;
		private GameObject fontObject;
		private Color color;
		private TextAlignment alignment = TextAlignment.Left;
		private float kerning;
		private float scaleX;
		private float scaleY;
	private string text;
		/// <summary>
		/// Shares the dictionary references of bitmapFont, since its getters return the fields
		/// themselves; color, kerning, text and scale stay at defaults, so without setScale and
		/// setColor build yields zero-scale glyphs with zero alpha.
		/// </summary>
		public BitmapFontGui(BitmapFontGui bitmapFont, GameObject labelObject){

				this.labelObject = labelObject;
	
		sprites = bitmapFont.getSprites ();
		xyoffset_xadvances = bitmapFont.getXYOffsetXAdvances ();
		rects = bitmapFont.getRects ();

		}

		/// <summary>
		/// A duplicate id, including one mapping to space or tab that addSpaces inserts afterwards,
		/// makes Dictionary.Add throw.
		/// </summary>
		public BitmapFontGui (Texture2D texture, TextAsset xmlAsset) {
				sprites = new Dictionary<string, Sprite> ();
				xyoffset_xadvances = new Dictionary<string, Vector3> ();
		 		rects = new Dictionary<string, Rect> ();

		
				float textureHeight = texture.height;
				XmlDocument xmlDoc = new XmlDocument ();
				xmlDoc.Load (new StringReader (xmlAsset.text));

				XmlNodeList chars = xmlDoc.DocumentElement.ChildNodes;
		
				foreach (XmlNode c in chars) {
						XmlAttributeCollection attList = c.Attributes;

						// Flips y from the top-down XML position to Unity's bottom-up texture
						// space: with a texture 256 high, y 10 and height 20 give a rect y of 226.
						Rect charRect = new Rect ((float.Parse (attList ["x"].Value)), textureHeight - (float.Parse (attList ["y"].Value))
			                          - (float.Parse (attList ["height"].Value)), (float.Parse (attList ["width"].Value)), (float.Parse (attList ["height"].Value)));
						// id is a character code, so 65 becomes the key "A".
						string key = ((char)Int32.Parse (attList ["id"].Value)).ToString ();
						rects.Add (key, charRect);
						// Pivot Vector2.zero puts each glyph's origin at its bottom-left corner.
						sprites.Add (key, Sprite.Create (texture, charRect, Vector2.zero));
						xyoffset_xadvances.Add (key, new Vector3 ((float.Parse (attList ["xoffset"].Value)),
			                                          (float.Parse (attList ["yoffset"].Value)),
			                                         (float.Parse (attList ["xadvance"].Value))));
			
				}
		
				addSpaces ();
		}
		/// <summary>
		/// Space and tab get null sprites and only an advance of 12 or 36, so they draw nothing but
		/// still move the pen.
		/// </summary>
		private void addSpaces () {
				sprites.Add (" ", null);
				sprites.Add ("\t", null);
				rects.Add (" ", new Rect (0, 0, 12, 0));
				xyoffset_xadvances.Add (" ", new Vector3 (0, 0, 12));
				rects.Add ("\t", new Rect (0, 0, 36, 0));
				xyoffset_xadvances.Add ("\t", new Vector3 (0, 0, 36));
		}
		/// <summary>
		/// Needs labelObject, which only the copy constructor sets, and a non-empty text.
		/// </summary>
		public void build ()
		{
				removeChildren ();
				fontObject = new GameObject ("BitmapFont");
				fontObject.transform.parent = labelObject.transform;
				fontObject.transform.localPosition = Vector3.zero;
				fontObject.transform.localRotation = Quaternion.identity;
		

				float baseOffsetY = 0f;
				float correctOffsetX = 0f;
				// The first character sits at y 0 and fixes baseOffsetY as its yoffset plus height
				// over 100; every later glyph is placed relative to it.
				string charText = text [0].ToString ();
				if(sprites.ContainsKey (charText)) {
				 	GameObject charObject = new GameObject (charText);

						SpriteRenderer sprRd = charObject.AddComponent <SpriteRenderer> ();								
						sprRd.sprite = sprites [charText];
						sprRd.color = color;
						charObject.transform.parent = fontObject.transform;

						charObject.transform.localRotation = Quaternion.identity;

						Vector3 xyo_adv = xyoffset_xadvances [charText];
						charObject.transform.localPosition = new Vector3 (correctOffsetX, 0f, 0f);


						 // Pixel values are divided by 100: an xadvance of 12 with kerning 0.01
						 // moves the pen 0.13.
						 correctOffsetX += (xyo_adv.z / 100 + kerning);
			 		baseOffsetY = ((xyo_adv.y+rects[charText].height)/100);

			}		
				for (int i = 1, maxLen = text.Length; i < maxLen; i++) {
						
						string tmpText = text [i].ToString ();
						// Characters with no glyph are skipped and add no advance.
						if(sprites.ContainsKey (tmpText)) {
								
								GameObject charObject = new GameObject (tmpText);
								
								SpriteRenderer sprRd = charObject.AddComponent <SpriteRenderer> ();						
								sprRd.sprite = sprites [tmpText];
								sprRd.color = color;
								charObject.transform.parent = fontObject.transform;
								
								charObject.transform.localRotation = Quaternion.identity;


					 		Vector3 xyo_adv = xyoffset_xadvances [tmpText];
					 		// Aligns each glyph against the first: if the first has yoffset 2 and
					 		// height 30 (base 0.32), a glyph with yoffset 10 and height 20 goes to
					 		// y -0.30 + 0.32 = 0.02.
					 		charObject.transform.localPosition = new Vector3 (correctOffsetX, -xyo_adv.y / 100 - (rects [tmpText].height) / 100 + baseOffsetY, 0f);
								correctOffsetX += (xyo_adv.z / 100 + kerning);
					
			}
		}
		// correctOffsetX now holds the total run width; Center shifts the container left by half
		// of it times scaleX (width 2.0, scaleX 0.5 gives -0.5), Right by all of it, and Left
		// keeps the zero set above.
		if (alignment == TextAlignment.Center) {
				fontObject.transform.localPosition = new Vector3 (-(correctOffsetX)*scaleX / 2, 0f, 0f);
			} else if (alignment == TextAlignment.Right) {
				fontObject.transform.localPosition = new Vector3 (-(correctOffsetX)*scaleX, 0f, 0f);
			}
		fontObject.transform.localScale = new Vector3 (scaleX, scaleY, fontObject.transform.localScale.z);
		}
		
		private void removeChildren ()
		{

				if (labelObject.transform.childCount > 0) {
						// Walks backwards because DestroyImmediate removes a child at once and
						// shifts later indices; Destroy cannot be used in edit mode, so the
						// immediate form is chosen there.
						for (int j = labelObject.transform.childCount - 1; j >= 0; j--) {
							if (Application.isEditor && !Application.isPlaying) {
								GameObject.DestroyImmediate (labelObject.transform.GetChild (j).gameObject);
							}else{
							 	GameObject.Destroy (labelObject.transform.GetChild (j).gameObject);
							}
				}
				}
		}
		public void setAlignment (TextAlignment alignment)
		{
				this.alignment = alignment;
		}
		public void setColor (Color color)
		{
				this.color = color;
		}
		public void setScale (float scaleX, float scaleY) {
				this.scaleX = scaleX;
				this.scaleY = scaleY;
		}

		public void setKerning (float kerning)
		{
				// Stored in the same per-100 units as glyph advances; setParams, by contrast,
				// stores its kerning value as given.
				this.kerning = kerning/100;
		}
		public void setText (string text)
		{
				this.text = text;
		}
	
		public void setParams(string text, float kerning) {
				this.text = text;
				this.kerning = kerning;
		}
		public Dictionary<string, Sprite> getSprites () {
			return sprites;
		}
		public Dictionary<string, Vector3> getXYOffsetXAdvances () {
			return xyoffset_xadvances;
		}
		public Dictionary<string, Rect> getRects () {
			return rects;
		}
}
}
