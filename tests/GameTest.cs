using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start does, from the same scenes, with a save file of its own.</summary>
public abstract class GameTest : IDisposable {
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "escape-room-test-" + Guid.NewGuid().ToString("N") + ".prefs");
	readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
	Action prefabs;

	protected GameTest() { Launch(); }

	void Launch() {
		Engine.Reset();
		COD_GameManager.newGame = false;
		COD_GameManager.guiAlphaOverride = 1;
		Scenes.Register();
		if (prefabs != null) prefabs();
		foreach (KeyValuePair<int, Action> l in levels) Engine.RegisterLevel(l.Key, l.Value);
	}

	/// <summary>Level n holds the start's level frame plus this room, as its scene file would; kept over a Restart.</summary>
	protected void Level(int n, Action room) {
		Engine.RegisterLevel(n, levels[n] = () => { Scenes.LevelFrame(); room(); });
	}

	/// <summary>Fills in the start's prefabs, now and again on each Restart.</summary>
	protected void Prefabs(Action fill) {
		prefabs = fill;
		fill();
	}

	/// <summary>Level 0 as the player first sees it; saved prefs may be set beforehand.</summary>
	protected void StartMenu() {
		Engine.Start(prefsFile);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>The game quit and started again on the same save file.</summary>
	protected void Restart() {
		Launch();
		StartMenu();
	}

	/// <summary>A game saved by an earlier run (keys with int, float or string values), written before the start.</summary>
	protected void Saved(params object[] keyValues) {
		string[] lines = new string[keyValues.Length / 2];
		for (int i = 0; i < lines.Length; i++) {
			object v = keyValues[2 * i + 1];
			lines[i] = (v is int ? "i\t" : v is float ? "f\t" : "s\t") + keyValues[2 * i] + "\t" + Uri.EscapeDataString(Convert.ToString(v, CultureInfo.InvariantCulture));
		}
		File.WriteAllLines(prefsFile, lines);
	}

	protected static void NewGame(float seconds = 2) {
		Tap("NewGame");
		Engine.Run(seconds);
	}

	protected static void Continue(float seconds = 2) {
		Tap("LoadGame");
		Engine.Run(seconds);
	}

	protected static void Tap(string shown) { Host.Tap(Host.Centre(shown)); }
	protected static void Tap(GUITexture g) { Host.Tap(Centre(g)); }
	protected static void Tap(float x, float y) { Host.Tap(new Vector2(x, y)); }
	protected static void DoubleTap(Vector2 at) { Host.Tap(at); Host.Tap(at); }
	protected static void DoubleTap(float x, float y) { DoubleTap(new Vector2(x, y)); }

	/// <summary>Taps the object of that name where the main camera shows it.</summary>
	protected static void TapOn(string name) { Host.Tap(OnScreen(name)); }

	protected static Vector2 OnScreen(string name) { return OnScreen(GameObject.Find(name).transform.position); }

	/// <summary>Where the main camera shows a world point, perspective or orthographic (the inverse of its ScreenPointToRay).</summary>
	protected static Vector2 OnScreen(Vector3 world) {
		Camera cam = Camera.main;
		Vector3 p = Quaternion.Inverse(cam.transform.rotation) * (world - cam.transform.position);
		float k = (cam.orthographic ? 1 / cam.orthographicSize : 1 / (p.z * Mathf.Tan(cam.fov * 0.5f * Mathf.Deg2Rad))) * Screen.height / 2;
		return new Vector2(Screen.width / 2f + p.x * k, Screen.height / 2f + p.y * k);
	}

	protected static Vector2 Centre(GUITexture g) { return Host.Centre(g); }

	protected static GameObject Sound(GameObject go, float length = 0.5f) {
		go.AddComponent<AudioSource>().clip = Scenes.Clip(length);
		return go;
	}

	/// <summary>The item and note databases of the start's manager prefabs.</summary>
	protected static COD_ItemDatabase ItemDB() { return Scenes.InventoryManager.transform.Find("ItemDB").GetComponent<COD_ItemDatabase>(); }

	protected static COD_NoteDB NoteDB() { return Scenes.NoteManager.transform.Find("NoteDB").GetComponent<COD_NoteDB>(); }

	protected static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static void NoErrors() {
		Assert.Empty(Engine.Errors);
	}

	public void Dispose() {
		File.Delete(prefsFile);
	}
}
