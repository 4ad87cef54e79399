using System;
using UnityEngine;

/// <summary>The scene builders that the rooms of every test are made with, and the inventory's drags.</summary>
public abstract class RoomTest : GameTest {
	/// <summary>The size of a thin box collider, as on a key or a dot.</summary>
	protected static readonly Vector3 Thin = new Vector3(0.8f, 0.8f, 0.2f);

	/// <summary>An object at a local position under its parent, tagged, with these components.</summary>
	protected static GameObject Obj(Transform parent, string name, string tag, Vector3 local, params Type[] components) {
		GameObject go = Scenes.Child(parent, name, 0, components);
		go.tag = tag;
		go.transform.localPosition = local;
		return go;
	}

	/// <summary>An object with a box collider of that size, which the camera ray can hit.</summary>
	protected static GameObject Solid(Transform parent, string name, string tag, Vector3 local, Vector3 size, params Type[] components) {
		GameObject go = Obj(parent, name, tag, local, components);
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>An object with a renderer and a unit box collider.</summary>
	protected static GameObject Thing(Transform parent, string name, string tag, params Type[] components) {
		GameObject go = Solid(parent, name, tag, Vector3.zero, Vector3.one, typeof(Renderer));
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>Moves an object 10 units in front of the start view's camera, under screen point (x, y).</summary>
	protected static GameObject Place(GameObject go, float x, float y) {
		go.transform.position = Camera.main.ScreenPointToRay(new Vector2(x, y)).GetPoint(10);
		return go;
	}

	/// <summary>A room object with a renderer and a unit box collider under screen point (x, y).</summary>
	protected static T Put<T>(string name, string tag, float x, float y, Transform parent = null) where T : Component {
		return Place(Thing(parent, name, tag, typeof(T)), x, y).GetComponent<T>();
	}

	/// <summary>A hidden GUITexture at the screen's centre, at depth z, that its script shows.</summary>
	protected static GameObject Hidden(string name, float z, string tag, params Type[] components) {
		GameObject go = Scenes.Gui(null, name, z, tag, components);
		go.transform.position = new Vector3(0.5f, 0.5f, z);
		go.guiTexture.enabled = false;
		return go;
	}

	protected static GameObject SoundChild(GameObject parent, string name, float length) {
		return Sound(Scenes.Child(parent.transform, name, 0), length);
	}

	protected static Texture2D Tex(string name) {
		Texture2D t = Scenes.Blank(64, 64);
		t.name = name;
		return t;
	}

	/// <summary>A COD_FullInteract on the object, with its other texts empty as the inspector leaves them.</summary>
	protected static COD_FullInteract Interact(GameObject go, string reference, string text = "") {
		COD_FullInteract f = go.AddComponent<COD_FullInteract>();
		f.text = text;
		f.text2 = f.fText = "";
		f.reference = reference;
		return f;
	}

	/// <summary>A COD_FullInteract in the room (tag envInteract) under screen point (x, y).</summary>
	protected static COD_FullInteract Interact(string name, float x, float y, Transform parent = null) {
		return Interact(Place(Thing(parent, name, "envInteract"), x, y), name);
	}

	/// <summary>A COD_FullInteract (tag envInteract) with a unit box at a local position.</summary>
	protected static COD_FullInteract Interact(Transform parent, string name, Vector3 local, string reference) {
		return Interact(Solid(parent, name, "envInteract", local, Vector3.one), reference);
	}

	/// <summary>The interaction's "SpecAction" child, which runs these actions.</summary>
	protected static GameObject Spec(COD_FullInteract f, params Type[] actions) {
		f.specActions = true;
		return Scenes.Child(f.transform, "SpecAction", 0, actions);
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
		item.cuTex = Tex(name);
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

	/// <summary>Pulls the inventory open and drags the item of a slot onto a point.</summary>
	protected static void Use(int slot, Vector2 target) {
		OpenInventory();
		Engine.Run(0.5f);
		DragSlot(slot, target.x, target.y);
		Engine.Frame();
	}
}
