// Stand-in for the Unity engine's built-in components and assets: Camera, audio (the speaker prints the
// clip it plays), Animator, renderers, particle systems, materials, textures and sprites. They keep the
// state the scripts set and read; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public partial class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		/** The enabled camera tagged "MainCamera". */
		public static Camera main { get { return (Camera)Engine.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
		/// <summary>
		/// Converts as an orthographic camera looking straight down the z axis and ignores
		/// rotation, whereas Unity's camera also applies rotation and perspective.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public partial class AudioClip : Object {
		public static AudioClip Create(string name) { return new AudioClip { name = name }; }
	}

	public partial class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/** The speaker: prints the clip's name. */
		public void Play() { isPlaying = true; if (clip != null) Console.WriteLine("[sound] " + clip.name + (loop ? " (looping)" : "")); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Console.WriteLine("[sound] " + oneShot.name); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { PlayOneShot(oneShot); }
	}

	/** Keeps the parameters and the state that the scripts set. */
	public partial class Animator : Behaviour {
		internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public string currentState;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		/// <summary>
		/// The trigger stays true until something sets it again, whereas Unity resets a trigger
		/// once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void Play(string stateName) { currentState = stateName; }
	}

	public partial class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
	public partial class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}
	public partial class TrailRenderer : Renderer {
		public float time = 1f;
		public Color startColor = Color.white, endColor = Color.white;
	}
	public partial class LineRenderer : Renderer {
		/// <summary>
		/// The colours are dropped here, whereas Unity's SetColors sets the line's start and end
		/// colours.
		/// </summary>
		public void SetColors(Color start, Color end) { }
	}

	public partial class ParticleSystem : Component {
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public partial class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		/// <summary>
		/// The property name is ignored, so any property replaces mainTexture, whereas Unity sets
		/// only the named property.
		/// </summary>
		public void SetTexture(string property, Texture value) { mainTexture = value; }
	}

	public partial class Texture : Object {
		public FilterMode filterMode;
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	/** Keeps its pixels and the bytes of an image it loaded (the size read from a PNG header). */
	public partial class Texture2D : Texture {
		Color[] pixels;
		byte[] encoded;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }
		void Resize(int w, int h) { width = w; height = h; pixels = new Color[Math.Max(0, w * h)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void Apply() { }
		/// <summary>
		/// Only PNG-like data is accepted and nothing is decoded: the pixels come back all zero at
		/// the new size, whereas Unity decodes PNG and JPG into the texture.
		/// </summary>
		public bool LoadImage(byte[] data) {
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P') return false;
			encoded = data;
			Resize(BigEndian(data, 16), BigEndian(data, 20));
			return true;
		}
		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
		/** The bytes of the image it loaded, or a PNG header of its size. */
		public byte[] EncodeToPNG() {
			// Pixels written with SetPixel never reach these bytes, whereas Unity encodes the
			// current pixels.
			if (encoded != null) return encoded;
			var png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0 };
			for (int i = 0; i < 4; i++) { png[16 + i] = (byte)(width >> (24 - 8 * i)); png[20 + i] = (byte)(height >> (24 - 8 * i)); }
			return png;
		}
	}

	public partial class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object { }
}
