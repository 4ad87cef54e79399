// Stand-in for the Unity host: the player loop, messages, coroutines, cloning and level loading,
// plus the few host-side calls (register a level, start, run frames, queue touches and keys, read
// logged errors and what OnGUI drew) that the start and the tests use to drive the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Invoke { public MonoBehaviour owner; public string method; public float next, rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invoke> invokes = new List<Invoke>();
		static List<Object> toDestroy = new List<Object>();
		static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static int pendingLevel = -1;
		static long counter;
		internal static bool building;
		internal static int frame;

		/// <summary>Errors and exceptions logged by the game since the last Reset.</summary>
		public static List<string> Errors = new List<string>();
		/// <summary>Texts and textures that OnGUI drew in the last frame.</summary>
		public static List<string> Drawn = new List<string>();
		public static bool QuitRequested;

		internal static long NextOrder() { return ++counter; }

		/// <summary>Clears the whole engine state: objects, levels, time, input, prefs in memory.</summary>
		public static void Reset() {
			objects.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); levels.Clear();
			Errors.Clear(); Drawn.Clear();
			pendingLevel = -1; frame = 0; building = false; QuitRequested = false;
			Time.time = 0; Time.deltaTime = 1f / 60;
			Screen.width = 1024; Screen.height = 600;
			Application.loadedLevel = 0;
			Input.Clear();
			TouchScreenKeyboard.last = null;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
			PlayerPrefs.Load(null);
		}

		public static void RegisterLevel(int index, Action builder) { levels[index] = builder; }

		/// <summary>Makes a template object that is not in the scene: never found, updated or awoken.</summary>
		public static GameObject Prefab(string name) {
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>Reads the saved prefs and builds the first level, as the player does at start-up.</summary>
		public static void Start(string prefsPath) {
			PlayerPrefs.Load(prefsPath);
			Build(0);
		}

		static void Build(int level) {
			int first = objects.Count;
			building = true;
			try { levels[level](); } finally { building = false; }
			Application.loadedLevel = level;
			foreach (GameObject go in objects.Skip(first).ToList())
				if (!go.prefab && go.activeInHierarchy) foreach (Component c in go.components.ToList()) Awake(c);
		}

		public static IEnumerable<GameObject> SceneObjects() {
			return objects.Where(o => !o.prefab && !o.destroyed).ToList();
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects()) foreach (Component c in go.components) if (c is MonoBehaviour m) list.Add(m);
			return list.OrderBy(b => b.order).ToList();
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.go.activeInHierarchy; }

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame() {
			frame++;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (Live(b) && b.enabled && !b.started) {
					b.started = true;
					Call(b, "Start", null, false);
				}
			foreach (MonoBehaviour b in all) if (Live(b) && b.enabled && b.started) Call(b, "Update", null, false);
			foreach (Coroutine c in coroutines.ToList()) c.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (Invoke i in invokes.ToList())
				while (Live(i.owner) && Time.time >= i.next && invokes.Contains(i)) {
					i.next += i.rate;
					Call(i.owner, i.method, null, false);
				}
			foreach (MonoBehaviour b in all) if (Live(b) && b.enabled && b.started) Call(b, "LateUpdate", null, false);
			// FixedUpdate runs exactly once per frame in this stub, after LateUpdate; Unity calls
			// it on its own fixed timestep, zero or more times per frame, ahead of Update.
			foreach (MonoBehaviour b in all) if (Live(b) && b.enabled && b.started) Call(b, "FixedUpdate", null, false);
			Drawn.Clear();
			GUI.color = Color.white;
			foreach (MonoBehaviour b in all) if (Live(b) && b.enabled && b.started) Call(b, "OnGUI", null, false);
			DestroyPending();
			Input.Clear();
			if (pendingLevel >= 0) LoadPending();
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds) {
			int frames = Mathf.CeilToInt(seconds / Time.deltaTime - 0.001f);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		/// <summary>Queues a touch for the next frame.</summary>
		public static void Touch(Vector2 position, TouchPhase phase, Vector2 delta) {
			Input.touches.Add(new Touch { position = position, phase = phase, deltaPosition = delta });
		}
		public static void Key(KeyCode key) { Input.keys.Add(key); }

		internal static void LoadLevel(int level) { pendingLevel = level; }

		static void LoadPending() {
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.kept) Destroy(go);
			DestroyPending();
			Build(level);
			foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Call(b, "OnLevelWasLoaded", level, true);
			DestroyPending();
		}

		internal static void Awake(Component c) {
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (c is MonoBehaviour m) Call(m, "Awake", null, false);
		}

		/// <summary>
		/// Changing activation sends no OnEnable or OnDisable in this stub, though Unity sends
		/// both; all it does is wake newly active components and drop the coroutines of objects
		/// that are now inactive.
		/// </summary>
		internal static void ActivationChanged(GameObject go) {
			if (go.prefab || building) return;
			foreach (Transform t in go.transform.Descendants()) {
				if (t.gameObject.activeInHierarchy) foreach (Component c in t.gameObject.components.ToList()) Awake(c);
				else coroutines.RemoveAll(r => r.owner.go == t.gameObject);
			}
		}

		// Messages ---------------------------------------------------------------------------------

		internal static MethodInfo Find(Type type, string name, bool withValue) {
			MethodInfo exact = null, other = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.GetParameters().Length > 1) continue;
					if ((m.GetParameters().Length == 1) == withValue) exact = exact ?? m;
					else other = other ?? m;
				}
			return exact ?? other;
		}

		/// <summary>Calls a method by name as Unity does: any access, value converted, coroutines started.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value, bool withValue) {
			MethodInfo m = Find(b.GetType(), name, withValue);
			if (m == null) return false;
			object[] args = new object[0];
			if (m.GetParameters().Length == 1) {
				Type p = m.GetParameters()[0].ParameterType;
				object v = value;
				if (v != null && !p.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, p);
				if (v == null && p.IsValueType) v = Activator.CreateInstance(p);
				args = new object[] { v };
			}
			try {
				object result = m.Invoke(b, args);
				if (result is IEnumerator e) StartCoroutine(b, e);
			} catch (TargetInvocationException ex) {
				LogException(ex.InnerException);
			}
			return true;
		}

		internal static void LogException(Exception ex) { Errors.Add(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }

		internal static void Send(GameObject go, string name, object value, bool withValue, SendMessageOptions options, bool broadcast) {
			bool received = false;
			IEnumerable<Transform> targets = broadcast ? go.transform.Descendants() : new[] { go.transform };
			foreach (Transform t in targets.ToList()) {
				if (!t.gameObject.activeInHierarchy || t.destroyed) continue;
				foreach (Component c in t.gameObject.components.ToList())
					if (c is MonoBehaviour m && !m.destroyed && Call(m, name, value, withValue)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		// Coroutines -------------------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (!Live(owner)) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			c.Step();
			return c;
		}

		// Destroy and Instantiate ------------------------------------------------------------------

		internal static void Destroy(Object obj) {
			if ((object)obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		/// <summary>
		/// Destroyed objects and components get no OnDisable or OnDestroy message in this stub,
		/// unlike Unity, which sends them to the scripts being destroyed.
		/// </summary>
		static void DestroyPending() {
			foreach (Object obj in toDestroy.ToList()) {
				if (obj is GameObject go) {
					foreach (Transform t in go.transform.Descendants()) {
						t.gameObject.destroyed = true;
						foreach (Component c in t.gameObject.components) c.destroyed = true;
					}
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					objects.RemoveAll(o => o.destroyed);
				} else if (obj is Component c) {
					c.destroyed = true;
					c.go.components.Remove(c);
				} else obj.destroyed = true;
			}
			toDestroy.Clear();
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source.transform, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			if (copy.activeInHierarchy)
				foreach (Transform t in copy.transform.Descendants())
					if (t.gameObject.activeInHierarchy) foreach (Component c in t.gameObject.components.ToList()) Awake(c);
			return map[original];
		}

		static GameObject CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map) {
			GameObject s = source.gameObject;
			GameObject g = new GameObject(s.name);
			g.tag = s.tag;
			g.activeSelf = s.activeSelf;
			if (parent != null) {
				g.transform.parent = parent;
				g.transform.localPosition = source.localPosition;
				g.transform.localRotation = source.localRotation;
			}
			g.transform.localScale = source.localScale;
			map[s] = g;
			map[source] = g.transform;
			foreach (Component c in s.components)
				if (!(c is Transform) && !c.destroyed) {
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					map[c] = n;
				}
			foreach (Transform child in source.children) if (!child.destroyed) CloneTree(child, g.transform, map);
			return g;
		}

		static object CloneValue(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a) {
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CloneValue(n.GetValue(i), map), i);
				return n;
			}
			return v;
		}

		/// <summary>Copies what Unity serializes: an engine component whole, a script's public fields.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Transform) return;
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					// Private script fields are skipped here even when marked [SerializeField],
					// which Unity does copy on Instantiate.
					if (!engineType && t.Assembly != typeof(Engine).Assembly && !f.IsPublic) continue;
					object v = f.GetValue(from);
					Type ft = f.FieldType;
					if (v == null || ft.IsValueType || ft == typeof(string) || v is Object || ft.IsArray) f.SetValue(to, CloneValue(v, map));
					else if (ft.IsDefined(typeof(SerializableAttribute), false)) f.SetValue(to, typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null));
				}
			if (to is Renderer r && r.material != null) r.material = new Material(r.material);
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		object waitFor;
		float resumeAt;
		int resumeFrame;

		internal void Step() {
			if (done) return;
			if (owner.destroyed || !owner.go.activeInHierarchy) { done = true; return; }
			if (Engine.frame < resumeFrame || Time.time < resumeAt) return;
			if (waitFor is Coroutine c && !c.done) return;
			bool more;
			try { more = routine.MoveNext(); } catch (Exception ex) { Engine.LogException(ex); more = false; }
			if (!more) { done = true; return; }
			object current = routine.Current;
			resumeFrame = Engine.frame + 1;
			waitFor = current;
			resumeAt = current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
