// Stand-in for the Unity engine: sprites, textures, text and audio assets, and Resources.Load, which
// reads them from the Resources folder beside the program.
using System;
using System.IO;

namespace UnityEngine {
	public class Texture2D : Object {
		public int width, height;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioClip : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
			Console.WriteLine ("music played: " + clip?.name);
		}

		public void Stop () {
			isPlaying = false;
			Console.WriteLine ("music stopped: " + clip?.name);
		}
	}

	public static class Resources {
		/// <summary>
		/// Reads Resources/path with the extension that fits T (.png, .xml or .wav); null when missing.
		/// </summary>
		public static T Load<T> (string path) where T : Object {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			Object asset = null;

			if (typeof (T) == typeof (TextAsset) && File.Exists (file + ".xml")) {
				asset = new TextAsset { text = File.ReadAllText (file + ".xml") };
			} else if (typeof (T) == typeof (AudioClip) && File.Exists (file + ".wav")) {
				asset = new AudioClip ();
			} else if ((typeof (T) == typeof (Texture2D) || typeof (T) == typeof (Sprite)) && File.Exists (file + ".png")) {
				// The PNG header holds the width and height, big-endian, at bytes 16 and 20.
				byte[] png = File.ReadAllBytes (file + ".png");
				Texture2D texture = new Texture2D (BigEndian (png, 16), BigEndian (png, 20));
				asset = typeof (T) == typeof (Sprite) ? Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), Vector2.zero) : texture;
			}

			if (asset != null) {
				asset.name = path;
			}
			return (T)asset;
		}

		private static int BigEndian (byte[] bytes, int at) {
			return bytes [at] << 24 | bytes [at + 1] << 16 | bytes [at + 2] << 8 | bytes [at + 3];
		}
	}
}
