// Stand-in for Unity's built-in components and assets (Camera, GUILayer, GUITexture, GUIText,
// AudioSource, Renderer, colliders, textures, clips, fonts): only what src/ calls. Nothing is drawn
// or heard; the values, rays and hit tests are real.
using System;

namespace UnityEngine {

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Font : Object {
		public Material material = new Material();
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>Distance along a normalized ray to where it enters this box, or -1.</summary>
		internal float Intersect(Ray ray) {
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			Vector3 h = size * 0.5f;
			if (Mathf.Abs(o.x) <= h.x && Mathf.Abs(o.y) <= h.y && Mathf.Abs(o.z) <= h.z) return -1;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
				float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float hi = i == 0 ? h.x : i == 1 ? h.y : h.z;
				if (Mathf.Abs(di) < 1e-9f) {
					if (Mathf.Abs(oi) > hi) return -1;
					continue;
				}
				float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float vol = 1;
		[NonSerialized] float endTime = -1;
		public float volume { get { return vol; } set { vol = Mathf.Clamp(value, 0, 1); } }
		public bool isPlaying { get { return Time.time < endTime; } }
		public void Play() { endTime = Time.time + (clip != null ? clip.length : 0); }
		public void Stop() { endTime = -1; }
		public void Pause() { endTime = -1; }
	}

	public class Camera : Behaviour {
		public float fov = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public int cullingMask = -1;
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

		public static Camera main {
			get {
				foreach (GameObject go in Engine.SceneObjects())
					if (go.activeInHierarchy && go.tag == "MainCamera") {
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		/// <summary>
		/// Both rays here start at the camera's own position, whereas Unity starts the ray from the
		/// screen point on the near clip plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			float aspect = (float)Screen.width / Screen.height;
			float x = position.x / Screen.width * 2 - 1, y = position.y / Screen.height * 2 - 1;
			if (orthographic)
				return new Ray(transform.position + transform.right * (x * orthographicSize * aspect) + transform.up * (y * orthographicSize), transform.forward);
			float tan = Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad);
			return new Ray(transform.position, transform.rotation * new Vector3(x * tan * aspect, y * tan, 1));
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>Where it sits on screen: its position read as a viewport point, plus the inset.</summary>
		public Rect ScreenRect() {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement {
		public string text = "";
		public Font font;
		public Vector2 pixelOffset;
	}

	public class GUILayer : Behaviour {
		/// <summary>
		/// Unlike Unity, whose HitTest also hits GUIText and only checks elements drawn by this
		/// layer's camera, this stub checks every enabled GUITexture of every active object in the
		/// scene, whatever camera it belongs to.
		/// </summary>
		public GUIElement HitTest(Vector3 screenPosition) {
			GUITexture best = null;
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				GUITexture g = go.GetComponent<GUITexture>();
				if (g == null || !g.enabled) continue;
				Rect r = g.ScreenRect();
				if (screenPosition.x < Mathf.Min(r.x, r.x + r.width) || screenPosition.x > Mathf.Max(r.x, r.x + r.width)) continue;
				if (screenPosition.y < Mathf.Min(r.y, r.y + r.height) || screenPosition.y > Mathf.Max(r.y, r.y + r.height)) continue;
				if (best == null || go.transform.position.z > best.transform.position.z) best = g;
			}
			return best;
		}
	}
}
