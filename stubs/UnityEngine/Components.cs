// Stand-in for the Unity engine (UnityEngine): renderers, materials, sprites, textures, camera, audio and 2D physics bodies as plain state; nothing is drawn, heard or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material sharedMaterial;
		Material own;
		// Like Unity, the first read gives this renderer its own copy of the shared material.
		public Material material {
			get {
				if (own == null) own = sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
				return own;
			}
			set { own = sharedMaterial = value; }
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer {
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		[SerializeField] Vector3[] positions = new Vector3[2];
		public int numPositions { get { return positions.Length; } set { Array.Resize(ref positions, Math.Max(0, value)); } }
		public void SetPosition(int index, Vector3 position) {
			if (index < 0 || index >= positions.Length) Debug.LogError("LineRenderer.SetPosition index out of bounds!");
			else positions[index] = position;
		}
	}

	// Keeps no trail points: nothing moves it along a drawn path.
	public class TrailRenderer : Renderer {
		public float time = 5f;
		public Color startColor = Color.white, endColor = Color.white;
		public void Clear() { }
	}

	public class ParticleSystem : Component { }

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class Material : Object {
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { SetColor("_Color", Color.white); }
		public Material(Material source) { name = source.name + " (Instance)"; props = new Dictionary<string, object>(source.props); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) { return props.TryGetValue(name, out var v) && v is Color c ? c : Color.clear; }
		public void SetFloat(string name, float value) { props[name] = value; }
		public float GetFloat(string name) { return props.TryGetValue(name, out var v) && v is float f ? f : 0f; }
		public void SetTexture(string name, Texture value) { props[name] = value; }
	}

	public class Sprite : Object { }

	public enum FilterMode { Point, Bilinear, Trilinear }

	// Textures hold a size but no pixels: nothing is ever drawn, so every image is blank.
	public class Texture : Object {
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }   // the screen is blank
		public void Apply() { }
		// Takes the size from a PNG header.
		public bool LoadImage(byte[] data) {
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
		// A valid PNG of this size, fully transparent.
		public byte[] EncodeToPNG() {
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true)) {
				var row = new byte[1 + 4 * width];
				for (int i = 0; i < height; i++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			Int(ihdr, 0, width); Int(ihdr, 4, height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Int(byte[] b, int at, int v) { b[at] = (byte) (v >> 24); b[at + 1] = (byte) (v >> 16); b[at + 2] = (byte) (v >> 8); b[at + 3] = (byte) v; }
		static void Chunk(Stream s, string type, byte[] data) {
			var b = new byte[12 + data.Length];
			Int(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte) type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint) -(int) (crc & 1));
			}
			Int(b, 8 + data.Length, (int) ~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public class RenderTexture : Texture {
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public static class Graphics {
		// Both images are blank, so the copy leaves the destination as it was.
		public static void Blit(Texture source, RenderTexture dest, Material mat) { dest.width = source.width; dest.height = source.height; }   // all a texture holds
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f, nearClipPlane = 0.3f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float aspect { get { return (float) Screen.width / Screen.height; } }

		// The first enabled camera tagged (or named) MainCamera.
		public static Camera main {
			get {
				foreach (var g in Host.objects)
					if (!g.prefab && g.activeInHierarchy && (g.tag == "MainCamera" || g.name == "MainCamera")) {
						var c = g.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		// Orthographic projection: viewport (0..1, 0..1, distance) to world.
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			var local = new Vector3((v.x * 2f - 1f) * orthographicSize * aspect, (v.y * 2f - 1f) * orthographicSize, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) {
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}
	}

	public class AudioClip : Object { }

	// Each clip played prints one line "[sound] <clip name>".
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1f;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; Sound(clip); }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { Sound(clip); }
		static void Sound(AudioClip c) { if (c) Console.WriteLine("[sound] " + c.name); }
	}

	public enum ForceMode2D { Force, Impulse }

	// No simulation: the host moves bodies and reports contacts.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic, simulated = true;
		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
		public void MovePosition(Vector2 position) { this.position = position; }
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;   // unit mass
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	// What OnCollisionEnter2D gets; the host makes it with the other collider and the contact points.
	public class Collision2D {
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint2D[] contacts { get; }
		public Collision2D(Collider2D collider, params Vector2[] points) {
			this.collider = collider;
			contacts = Array.ConvertAll(points, p => new ContactPoint2D { point = p });
		}
	}
}
