// Stand-in for Unity's static services (Application, Time, Screen, Input, Physics, PlayerPrefs,
// Debug, RenderSettings, the immediate GUI, the touch keyboard) and its small enums, as src/ calls
// them. The host fills Screen, Input and the keyboard; PlayerPrefs saves to a plain file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TouchScreenKeyboardType { Default, NumberPad }

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Application {
		public static int loadedLevel;
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		/// <summary>
		/// Only sets a flag here, where Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 1f / 60;
	}

	public static class Screen {
		public static int width = 1024, height = 600;
		public static int sleepTimeout;
	}

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		internal static List<KeyCode> keys = new List<KeyCode>();
		internal static void Clear() { touches.Clear(); keys.Clear(); }

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get { return touches.Count > 0 ? (Vector3)touches[0].position : Vector3.zero; } }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			Ray ray = new Ray(origin, direction);
			hitInfo = new RaycastHit();
			float nearest = distance;
			bool found = false;
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					// Only enabled, undestroyed BoxColliders on active objects can be hit here,
					// where Unity casts against every kind of collider.
					if (!(c is BoxCollider box) || !box.enabled || box.destroyed) continue;
					float t = box.Intersect(ray);
					if (t < 0 || t > nearest) continue;
					nearest = t;
					found = true;
					hitInfo = new RaycastHit { collider = box, distance = t, point = ray.GetPoint(t) };
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		/// <summary>Host side: sets the save file and reads what it holds (nothing when it is missing).</summary>
		internal static void Load(string file) {
			values.Clear();
			path = file;
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		public static void Save() {
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values) {
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(kind + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
			}
			File.WriteAllLines(path, lines);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}

	public static class Debug {
		/// <summary>
		/// Does nothing here, where Unity writes the message to the console.
		/// </summary>
		public static void Log(object message) { }
		/// <summary>
		/// Collects the message in Engine.Errors rather than writing it to Unity's console.
		/// </summary>
		public static void LogError(object message) { Engine.Errors.Add(Convert.ToString(message)); }
		/// <summary>
		/// Draws nothing here, where Unity draws the line in the scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public static class RenderSettings {
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public class GUIContent {
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	/// <summary>Measures text with a plain fixed-width rule: each character is half the font size
	/// wide and each line 1.2 times the font size high.</summary>
	[Serializable]
	public class GUIStyle {
		public int fontSize = 14;

		float CharWidth { get { return fontSize * 0.5f; } }
		float LineHeight { get { return fontSize * 1.2f; } }

		public Vector2 CalcSize(GUIContent content) {
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			return new Vector2(longest * CharWidth, lines.Length * LineHeight);
		}

		public float CalcHeight(GUIContent content, float width) {
			int perLine = Math.Max(1, (int)(width / CharWidth));
			int count = 0;
			foreach (string paragraph in (content.text ?? "").Split('\n')) {
				int used = 0;
				count++;
				foreach (string word in paragraph.Split(' ')) {
					int need = used == 0 ? word.Length : used + 1 + word.Length;
					if (need > perLine && used > 0) { count++; used = word.Length; }
					else used = need;
					while (used > perLine) { count++; used -= perLine; }
				}
			}
			return count * LineHeight;
		}
	}

	/// <summary>The immediate GUI: what is drawn in a frame is recorded in Engine.Drawn.</summary>
	public static class GUI {
		public static Color color = Color.white;
		public static int depth;

		public static void DrawTexture(Rect position, Texture image) { Engine.Drawn.Add("texture " + (image == null ? "none" : image.name)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }
		/// <summary>
		/// Only records the text and draws no box, unlike Unity; the style is ignored.
		/// </summary>
		public static void Box(Rect position, string text, GUIStyle style) { Engine.Drawn.Add(text); }
		/// <summary>
		/// Clips and offsets nothing here, unlike Unity, whose groups shift and clip what is drawn
		/// inside them.
		/// </summary>
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public class TouchScreenKeyboard {
		/// <summary>Host side: the keyboard opened last.</summary>
		public static TouchScreenKeyboard last;
		public string text;
		public bool done;

		/// <summary>
		/// The keyboard type, autocorrection, multiline and secure arguments are ignored and no
		/// keyboard is shown, unlike Unity; the host ends input by setting text and done on last.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) {
			last = new TouchScreenKeyboard { text = text };
			return last;
		}
	}
}
