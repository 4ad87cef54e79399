using UnityEngine;
using Xunit;

public class RoomTests : RoomTest {
	// A tap on a COD_FullInteract shows its text and enlarges its hitbox until the double-tap
	// window ends (a blocked tap leaves it as it is); a double tap gives its
	// item, saves the one-shot, fades and removes the target and runs the SpecAction child (here
	// COD_ShowFolder, taken by a tap); one that needs an item shows fText; on the next load the used
	// one-shot's target is gone.
	[Fact]
	public void FullInteractShowsTextActsOnADoubleTapAndStaysUsed() {
		GameObject file = Note("Note3", "Case file", "Closed.");
		Level(1, () => {
			COD_FullInteract cupboard = Interact("Cupboard", 500, 300);
			cupboard.text = "A cupboard.";
			cupboard.text2 = "Something inside.";
			cupboard.item = Item("Small Key").gameObject;
			cupboard.target = Thing(null, "CupboardDoor", "Untagged");
			cupboard.oneShot = cupboard.specActions = true;
			cupboard.scaleFactor = 2;
			GameObject folder = Thing(cupboard.transform, "SpecAction", "envInteract", typeof(COD_ShowFolder));
			folder.transform.localPosition = new Vector3(0, 0, -1);
			folder.GetComponent<COD_ShowFolder>().note = file;
			Sound(folder, 0.5f);
			COD_FullInteract safe = Interact("Safe", 700, 300);
			safe.itemNeeded = true;
			safe.reqItem = "Code";
			safe.fText = "It's locked.";
		});
		Prefabs(() => {
			ItemDB().key = Item("Small Key").gameObject;
			NoteDB().note3 = file;
		});
		StartMenu();
		NewGame();
		BoxCollider box = Find<BoxCollider>("Cupboard");
		Tap(500, 300);
		Assert.Contains("A cupboard.", Engine.Drawn);
		Assert.Equal(2, box.size.x);
		Engine.Run(1.1f);
		Assert.Equal(1, box.size.x);
		Tap(500, 300); // within the half second that taps stay blocked
		Engine.Run(1.5f);
		Assert.Equal(1, box.size.x);
		Tap(500, 300);
		Assert.Equal(2, box.size.x);
		Tap(500, 300);
		Engine.Frame();
		Assert.Contains("Something inside.", Engine.Drawn);
		Assert.Equal(1, box.size.x);
		Assert.Equal("Small Key", Slot(0));
		Assert.Equal(1, PlayerPrefs.GetInt("Cupboard"));
		Engine.Run(1.1f);
		Assert.Null(GameObject.Find("CupboardDoor"));
		Assert.True(Find<Renderer>("SpecAction").enabled);

		Tap(500, 300);
		Assert.Contains("Strange, I better take this with me...", Engine.Drawn);
		Assert.Equal("Note3", PlayerPrefs.GetString("note0"));
		Assert.Equal(1, PlayerPrefs.GetInt("BSR"));
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("SpecAction"));
		Assert.False(box.enabled);

		DoubleTap(700, 300);
		Engine.Frame();
		Assert.Contains("It's locked.", Engine.Drawn);

		Restart();
		Continue();
		Assert.NotNull(GameObject.Find("Cupboard"));
		Assert.Null(GameObject.Find("CupboardDoor"));
		Assert.Equal("Small Key", Slot(0));
		NoErrors();
	}

	// COD_EnableGUI shows its element; COD_GenericText speaks; COD_SimpleInteract gives its item,
	// fades its target and goes once its sound ends, or at once without one; COD_DrawerError hints at a wrong item; COD_ShelvesTrigger is locked
	// until the right item is dropped on it, then leads to its view for good, where COD_GhostSound
	// plays once.
	[Fact]
	public void PropsSpeakGiveAndHintAndTheShelvesOpenForGood() {
		AudioSource ghost = null;
		Level(1, () => {
			Scenes.Gui(null, "Vignette", 5, "Untagged", typeof(COD_EnableGUI)).guiTexture.enabled = false;
			Put<COD_GenericText>("Painting", "interact", 600, 450).text = "A dull painting.";
			COD_SimpleInteract jar = Put<COD_SimpleInteract>("Jar", "envInteract", 400, 300);
			jar.item = Item("Needle").gameObject;
			jar.target = Thing(null, "JarLid", "Untagged");
			jar.reference = "Jar";
			Sound(jar.gameObject, 0.5f);
			COD_SimpleInteract vase = Put<COD_SimpleInteract>("Vase", "envInteract", 250, 300);
			vase.target = Thing(null, "Flowers", "Untagged");
			vase.reference = "Vase";
			Lay(Item("Small Key"), 450, 200);
			Put<COD_DrawerError>("Drawer", "interact", 700, 300);
			COD_ShelvesTrigger shelves = Put<COD_ShelvesTrigger>("Shelves", "interact", 850, 300);
			shelves.itemNeeded = "Small Key";
			shelves.text = "Locked tight.";
			shelves.destination = Scenes.View("ShelvesView", Quaternion.Euler(0, -90, 0));
			ghost = Sound(shelves.destination, 1.5f).audio;
			shelves.destination.AddComponent<COD_GhostSound>().soundSource = shelves.destination;
		});
		StartMenu();
		NewGame();
		Assert.Contains(Host.Shown(), g => g.name == "Vignette");
		Tap(600, 450);
		Assert.Contains("A dull painting.", Engine.Drawn);
		Material lid = Find<Renderer>("JarLid").material;
		Assert.Equal(1, lid.color.a);
		Tap(400, 300);
		Assert.Equal("Needle", Slot(0));
		Engine.Run(0.25f);
		Assert.InRange(lid.color.a, 0.3f, 0.7f);
		Engine.Run(0.35f);
		Assert.Null(GameObject.Find("Jar"));
		Assert.Null(GameObject.Find("JarLid"));
		Assert.Equal(1, PlayerPrefs.GetInt("Jar"));
		Tap(250, 300); // one with no sound
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("Vase"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vase"));
		Tap(450, 200);
		Tap(850, 300);
		Assert.Contains("Locked tight.", Engine.Drawn);

		OpenInventory();
		DragSlot(0, 700, 300);
		Assert.Contains("It's far too weak to break anything.", Engine.Drawn);
		Assert.Equal("Needle", Slot(0));
		DragSlot(1, 850, 300);
		Engine.Run(1.1f);
		Assert.Equal("blank", Slot(1));
		Assert.Equal(1, PlayerPrefs.GetInt("DRShelvesUnlocked"));
		Assert.Equal("ShelvesView", Camera.main.transform.parent.name);
		Assert.True(ghost.isPlaying);

		Tap("BackButton");
		Engine.Run(1.1f);
		Tap(850, 300);
		Assert.DoesNotContain("Locked tight.", Engine.Drawn);
		Engine.Run(1.1f);
		Assert.Equal("ShelvesView", Camera.main.transform.parent.name);
		Assert.False(ghost.isPlaying);
		NoErrors();
	}

	// The drawers of a chest whose puzzles are solved (COD_DrawerPuzzles opens the bottom one):
	// COD_DrawerMgr shuts the bottom drawer with the root's sound, then opens the top one with its own;
	// COD_TopDrawer / COD_BotDrawer fade and switch their colliders, the note in the top drawer can be
	// taken once it is open; COD_TopDrawerClose and COD_BotDrawerClose shut them with the root's sound,
	// which COD_CheckBoxOpen then disables and COD_BoxOpen enables.
	[Fact]
	public void DrawersOpenAndShutWithTheirSounds() {
		Level(1, () => {
			GameObject root = Scenes.Child(null, "Drawers", 0, typeof(COD_CheckBoxOpen));
			Sound(root, 0.5f);
			Transform bottom = Put<COD_BotDrawer>("Drawers_Bottom", "Untagged", 400, 150, root.transform).transform;
			Sound(Spec(Interact("Drawers_BottomHit", 400, 300, bottom), typeof(COD_DrawerPuzzles)), 0.5f).GetComponent<COD_DrawerPuzzles>().origin = root;
			COD_BotDrawerClose shut = Spec(Interact("BottomClose", 400, 450, root.transform), typeof(COD_BotDrawerClose)).GetComponent<COD_BotDrawerClose>();
			shut.root = root;
			shut.botMgr = bottom.gameObject;
			Sound(Spec(Interact("Drawers_TopHit", 600, 300, root.transform), typeof(COD_DrawerMgr)), 0.5f).GetComponent<COD_DrawerMgr>().root = root;
			Transform top = Put<COD_TopDrawer>("Drawers_Top", "Untagged", 600, 150, root.transform).transform;
			COD_NoteInteract note = Put<COD_NoteInteract>("Drawers_Top_Note", "envInteract", 550, 350, top);
			note.note = Note("Note4", "Receipt", "Paid.");
			note.reference = "DrawerNote";
			Interact("Drawers_Top_Nozzle", 650, 350, top);
			Spec(Interact("Drawer_Top_Close", 600, 450, top), typeof(COD_TopDrawerClose)).GetComponent<COD_TopDrawerClose>().root = root;
			Spec(Interact("Box", 850, 300), typeof(COD_BoxOpen)).GetComponent<COD_BoxOpen>().target = root;
		});
		Saved("GameInProgress", 1, "SlidingComplete", 1, "RotatingComplete", 1);
		StartMenu();
		Continue();
		GameObject bottom = GameObject.Find("Drawers_Bottom"), top = GameObject.Find("Drawers_Top");
		AudioSource rootSound = Find<AudioSource>("Drawers");
		DoubleTap(400, 300);
		Engine.Run(1.1f);
		Assert.Equal(0, bottom.renderer.material.color.a);
		Assert.False(bottom.collider.enabled);

		DoubleTap(600, 300);
		Engine.Frame();
		Assert.True(rootSound.isPlaying);
		Engine.Run(1.05f);
		Assert.Equal(1, bottom.renderer.material.color.a);
		Assert.True(Find<Collider>("Drawers_BottomHit").enabled);
		Assert.True(GameObject.Find("Drawers_TopHit").transform.Find("SpecAction").audio.isPlaying);
		Assert.False(Find<Collider>("Drawers_Top_Note").enabled);
		Engine.Run(1.1f);
		Assert.Equal(1, top.renderer.material.color.a);
		Tap(550, 350);
		Assert.Equal("Note4", PlayerPrefs.GetString("note0"));

		DoubleTap(600, 450);
		Engine.Frame();
		Assert.True(rootSound.isPlaying);
		Engine.Run(1.1f);
		Assert.Equal(0, top.renderer.material.color.a);
		Assert.False(top.collider.enabled);
		Assert.False(rootSound.enabled);
		DoubleTap(850, 300);
		Engine.Frame();
		Assert.True(rootSound.enabled);

		DoubleTap(400, 300);
		Engine.Run(1.1f);
		DoubleTap(400, 450);
		Engine.Frame();
		Assert.True(rootSound.isPlaying);
		Engine.Run(1.1f);
		Assert.Equal(1, bottom.renderer.material.color.a);
		Assert.True(bottom.collider.enabled);
		NoErrors();
	}
}
