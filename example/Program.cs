// The start: does the host's part that Unity would do and no more. It registers the scenes
// (Scenes.cs), starts level 0 and runs the frame loop on commands typed one a line (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public const string SaveFile = "escape-room.prefs";

	public static void Main() {
		Engine.Reset();
		Scenes.Register();
		Engine.Start(SaveFile);
		Engine.Frame();
		int errors = 0;
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			if (a[0] == "quit") break;
			else if (a[0] == "tap" && a.Length == 2) {
				try { Host.Tap(Host.Centre(a[1])); } catch (ArgumentException e) { Console.WriteLine(e.Message); }
			}
			else if (a[0] == "tap" && a.Length == 3) Host.Tap(new Vector2(F(a[1]), F(a[2])));
			else if (a[0] == "drag" && a.Length == 5) Host.Drag(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])));
			else if (a[0] == "key" && a.Length == 2 && a[1] == "escape") { Engine.Key(KeyCode.Escape); Engine.Frame(); }
			else if (a[0] == "type" && TouchScreenKeyboard.last != null) {
				TouchScreenKeyboard.last.text = line.Substring(line.IndexOf("type") + 5);
				TouchScreenKeyboard.last.done = true;
				Engine.Frame();
			}
			else if (a[0] == "wait" && a.Length == 2) Engine.Run(F(a[1]));
			else if (a[0] == "look") Console.Write(Host.Look());
			else Console.WriteLine("commands: tap X Y | tap NAME | drag X1 Y1 X2 Y2 | key escape | type TEXT | wait SECONDS | look | quit");
			for (; errors < Engine.Errors.Count; errors++) Console.WriteLine("error: " + Engine.Errors[errors]);
		}
		if (Engine.QuitRequested) Console.WriteLine("The game quit.");
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}

/// <summary>The player's hand and eye: touches over frames, and what the screen shows.</summary>
public static class Host {
	/// <summary>A touch that begins and ends on one screen point.</summary>
	public static void Tap(Vector2 point) {
		Engine.Touch(point, TouchPhase.Began, Vector2.zero);
		Engine.Frame();
		Engine.Touch(point, TouchPhase.Ended, Vector2.zero);
		Engine.Frame();
	}

	/// <summary>A touch that moves from one point to another in ten steps, a frame each.</summary>
	public static void Drag(Vector2 from, Vector2 to) {
		Vector2 step = (to - from) / 10;
		Engine.Touch(from, TouchPhase.Began, Vector2.zero);
		Engine.Frame();
		for (int i = 1; i <= 10; i++) {
			Engine.Touch(from + step * i, TouchPhase.Moved, step);
			Engine.Frame();
		}
		Engine.Touch(to, TouchPhase.Ended, Vector2.zero);
		Engine.Frame();
	}

	/// <summary>The centre of the enabled GUITexture of the active object of that name.</summary>
	public static Vector2 Centre(string name) {
		GUITexture g = Shown().FirstOrDefault(t => t.name == name);
		if (g == null) throw new ArgumentException("nothing named " + name + " is shown");
		return Centre(g);
	}

	/// <summary>The centre of a GUITexture, refused where a finger can't touch it: off the screen.</summary>
	public static Vector2 Centre(GUITexture g) {
		Rect r = g.ScreenRect();
		Vector2 c = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		if (c.x < 0 || c.x > Screen.width || c.y < 0 || c.y > Screen.height) throw new ArgumentException(g.name + " is off the screen");
		return c;
	}

	public static GUITexture[] Shown() {
		return Engine.SceneObjects().Where(o => o.activeInHierarchy)
			.Select(o => o.GetComponent<GUITexture>()).Where(g => g != null && g.enabled).ToArray();
	}

	/// <summary>The loaded level, the GUITextures shown and the texts that OnGUI drew.</summary>
	public static string Look() {
		string s = "level " + Application.loadedLevel + "\n";
		foreach (GUITexture g in Shown()) {
			Rect r = g.ScreenRect();
			s += string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:0}, {2:0}) size {3:0} x {4:0} alpha {5:0.##}\n", g.name, r.x, r.y, r.width, r.height, g.color.a);
		}
		foreach (string text in Engine.Drawn) if (!text.StartsWith("texture ")) s += "  text: " + text + "\n";
		return s;
	}
}
