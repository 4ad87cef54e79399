using System;
using UnityEngine;

/// <summary>Builders for a room in level 1 placed under screen points, and the inventory's drags.</summary>
public abstract class RoomTest : GameTest {
	/// <summary>An object with a renderer and a unit box collider.</summary>
	protected static GameObject Thing(Transform parent, string name, string tag, params Type[] components) {
		GameObject go = Scenes.Child(parent, name, 0, typeof(Renderer), typeof(BoxCollider));
		go.tag = tag;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A room object 10 units in front of the start view's camera, under screen point (x, y).</summary>
	protected static T Put<T>(string name, string tag, float x, float y, Transform parent = null) where T : Component {
		GameObject go = Thing(parent, name, tag, typeof(T));
		go.transform.position = Camera.main.ScreenPointToRay(new Vector2(x, y)).GetPoint(10);
		return go.GetComponent<T>();
	}

	/// <summary>A COD_FullInteract in the room (tag envInteract), with its texts empty as the inspector leaves them.</summary>
	protected static COD_FullInteract Interact(string name, float x, float y, Transform parent = null) {
		COD_FullInteract f = Put<COD_FullInteract>(name, "envInteract", x, y, parent);
		f.text = f.text2 = f.fText = "";
		f.reference = name;
		return f;
	}

	/// <summary>An item prefab: its icon texture carries the item's name.</summary>
	protected static COD_Item Item(string name, string desc = "") {
		GameObject go = Engine.Prefab(name);
		go.tag = "item";
		go.AddComponent<BoxCollider>();
		COD_Item item = go.AddComponent<COD_Item>();
		item.itemName = name;
		item.itemDesc = desc;
		item.uses = 1;
		item.cuTex = Scenes.Blank(128, 128);
		item.cuTex.name = name;
		return item;
	}

	/// <summary>An item lying in the room under screen point (x, y).</summary>
	protected static void Lay(COD_Item prefab, float x, float y) {
		UnityEngine.Object.Instantiate(prefab.gameObject, Camera.main.ScreenPointToRay(new Vector2(x, y)).GetPoint(10), Quaternion.identity);
	}

	/// <summary>A note as the note database holds it.</summary>
	protected static GameObject Note(string id, string title, string body) {
		COD_RawNote raw = Engine.Prefab(id).AddComponent<COD_RawNote>();
		raw.ID = id;
		raw.title = title;
		raw.body = body;
		return raw.gameObject;
	}

	/// <summary>A full-screen overlay prefab that takes taps as a note button does (Down, Up), with the paper and hand behind it.</summary>
	protected static T Overlay<T>(string name) where T : Component {
		GameObject go = Engine.Prefab(name);
		go.tag = "NoteButton";
		go.AddComponent<GUITexture>();
		foreach (string part in new[] { "PaperBG", "ScrollIndicator", "Hand_BG" }) Scenes.Gui(go.transform, part, -1, "Untagged");
		return go.AddComponent<T>();
	}

	protected static void OpenInventory() {
		Vector2 arrow = Host.Centre("Arrow");
		Host.Drag(arrow, arrow + new Vector2(200, 0));
	}

	/// <summary>The icon that inventory slot i shows.</summary>
	protected static string Slot(int i) { return Find<GUITexture>(i.ToString()).texture.name; }

	protected static void DragSlot(int i, float x, float y) { Host.Drag(Host.Centre(i.ToString()), new Vector2(x, y)); }
}
