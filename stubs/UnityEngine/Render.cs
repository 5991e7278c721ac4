// Stand-in for the Unity engine, which is not here: renderers, particles, sound, colours,
// textures and the assets in the Resources folder. Nothing is drawn and no sound is heard; a
// sound played prints one line.
using System;
using System.Buffers.Binary;
using System.IO;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;

		/// <summary>
		/// The box of the transform's position and localScale.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class SpriteRenderer : Renderer {
		public Color color;
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class AudioSource : Component {
		public float volume = 1;

		public void Play () {
			Console.WriteLine("Sound played: " + gameObject.name);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public float this[int index] {
			get { return index == 0 ? r : index == 1 ? g : index == 2 ? b : a; }
		}

		public static implicit operator Color (Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// Here a key's colour carries its alpha too.
	/// </summary>
	public struct GradientColorKey {
		public Color color;
		public float time;

		public GradientColorKey (Color color, float time) {
			this.color = color;
			this.time = time;
		}
	}

	public class Gradient {
		public GradientColorKey[] colorKeys;

		/// <summary>
		/// Blends the two keys around time; before the first key or after the last, that key.
		/// </summary>
		public Color Evaluate (float time) {
			int next = Array.FindIndex(colorKeys, key => key.time >= time);
			if (next <= 0)
				return colorKeys[next < 0 ? colorKeys.Length - 1 : 0].color;
			Color from = colorKeys[next - 1].color, to = colorKeys[next].color;
			float t = (time - colorKeys[next - 1].time) / (colorKeys[next].time - colorKeys[next - 1].time);
			return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		int width, height;
		Color[] pixels;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// x and y wrap into the texture, as the repeat wrap mode does.
		/// </summary>
		public void SetPixel (int x, int y, Color color) {
			pixels[Index(x, y)] = color;
		}

		public Color GetPixel (int x, int y) {
			return pixels[Index(x, y)];
		}

		/// <summary>
		/// Uploads the pixels to the graphics card; there is none here.
		/// </summary>
		public void Apply () {
		}

		int Index (int x, int y) {
			return (y % height + height) % height * width + (x % width + width) % width;
		}
	}

	public class Font : Object {
	}

	public static class Resources {
		/// <summary>
		/// The asset of that name in the Resources folder beside the program: a PNG image as a
		/// texture of its size, a TTF file as a font; null where there is none.
		/// </summary>
		public static Object Load (string path) {
			foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*")) {
				if (Path.GetExtension(file) == ".png") {
					byte[] png = File.ReadAllBytes(file);
					return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = path };
				}
				if (Path.GetExtension(file) == ".ttf")
					return new Font { name = path };
			}
			return null;
		}

		public static Object Load (string path, Type type) {
			Object asset = Load(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}
	}
}
