using UnityEngine;
using Xunit;

public class InventoryTests : RoomTest {
	// Pick-ups fill the first empty slots and are saved, and go with the player through a door;
	// the arrow drag opens the panel; a tap selects, a double tap describes; two matching items
	// combine and the gap closes; an item dragged onto an interact object that needs it is taken.
	[Fact]
	public void PickUpsSelectDescribeCombineCloseTheGapAndUnlock() {
		COD_Item thread = Item("Thread", "A reel of thread."), gum = Item("Moist Gum"), key = Item("Small Key");
		thread.combineTarget = "Moist Gum";
		thread.combinationProduct = Item("Sticky Thread").gameObject;
		Level(1, () => {
			Lay(thread, 400, 300);
			Lay(gum, 500, 300);
			Lay(key, 600, 300);
			Put<COD_SwitchLevel>("Door", "interact", 700, 200).level = 2;
		});
		Level(2, () => {
			COD_FullInteract box = Interact("LockBox", 800, 300);
			box.itemNeeded = true;
			box.reqItem = "Small Key";
			box.text2 = "It opened.";
		});
		StartMenu();
		NewGame();
		Tap(400, 300);
		Tap(500, 300);
		Tap(600, 300);
		Assert.Equal(new[] { "Thread", "Moist Gum", "Small Key", "blank" }, new[] { Slot(0), Slot(1), Slot(2), Slot(3) });
		Assert.Equal("Moist Gum", PlayerPrefs.GetString("item1"));
		Tap(700, 200);
		Assert.Equal(2, Application.loadedLevel);

		Assert.True(Find<GUITexture>("0").ScreenRect().x < -100);
		OpenInventory();
		Assert.True(Find<GUITexture>("0").ScreenRect().x > 0);
		Tap("0");
		Assert.True(Find<GUITexture>("0").transform.Find("Selected").guiTexture.enabled);
		Tap("0");
		Assert.Contains("A reel of thread.", Engine.Drawn);
		Assert.False(Find<GUITexture>("0").transform.Find("Selected").guiTexture.enabled);

		Tap("0");
		Tap("1");
		Engine.Run(1);
		Assert.Equal(new[] { "Sticky Thread", "Small Key", "blank" }, new[] { Slot(0), Slot(1), Slot(2) });
		Assert.Equal("Small Key", PlayerPrefs.GetString("item2"));

		DragSlot(1, 800, 300);
		Assert.Contains("It opened.", Engine.Drawn);
		Assert.Equal("blank", Slot(1));
		Assert.Equal("Sticky Thread", PlayerPrefs.GetString("item0"));
		Assert.False(PlayerPrefs.HasKey("item1"));
		NoErrors();
	}

	// Continue rebuilds the saved slots through the item database; the open panel scrolls; with
	// the last slot full an interact object keeps its item.
	[Fact]
	public void ContinueRebuildsTheSlotsAndAFullInventoryRefusesMore() {
		Level(1, () => {
			COD_FullInteract shelf = Interact("Shelf", 600, 300);
			shelf.item = Item("Needle").gameObject;
			shelf.oneShot = shelf.isDestroyed = true;
		});
		Prefabs(() => {
			ItemDB().thread = Item("Thread").gameObject;
			ItemDB().match = Item("Match").gameObject;
		});
		object[] saved = new object[26];
		saved[0] = "GameInProgress";
		saved[1] = 1;
		for (int i = 0; i < 12; i++) {
			saved[2 * i + 2] = "item" + i;
			saved[2 * i + 3] = i == 0 ? "Thread" : "Match";
		}
		Saved(saved);
		StartMenu();
		Continue();
		Assert.Equal(new[] { "Thread", "Match", "Match" }, new[] { Slot(0), Slot(1), Slot(11) });
		OpenInventory();
		GUITexture last = Find<GUITexture>("11");
		float y = last.ScreenRect().y;
		Host.Drag(Host.Centre("3"), Host.Centre("3") - new Vector2(0, 400));
		Engine.Run(1);
		Assert.True(last.ScreenRect().y < y - 400);

		DoubleTap(600, 300);
		Engine.Frame();
		Assert.Contains("I can't carry any more items. I'll have to come back to this later.", Engine.Drawn);
		Assert.Equal(0, PlayerPrefs.GetInt("Shelf"));
		Engine.Run(2);
		Assert.NotNull(GameObject.Find("Shelf"));
		NoErrors();
	}

	// A double-tapped item runs its action: the gum is chewed in its slot; the old photo is
	// shown, closed by a tap and turned into a note; the phone view is left by the back button,
	// which then leads where it did before the phone (COD_RootOverride).
	[Fact]
	public void GumPhotoAndPhoneActions() {
		COD_Item gum = Item("Stick of Gum"), photo = Item("Old Photograph"), phone = Item("Phone");
		Action<COD_ChewGum>(gum, 1).prefab = Item("Moist Gum").gameObject;
		COD_Item_OldPhotoDisplay shown = Overlay<COD_Item_OldPhotoDisplay>("PhotoDisplay");
		Sound(shown.gameObject, 0.5f);
		(shown.img = Scenes.Blank(512, 512)).name = "photo";
		shown.text = "It tore.";
		shown.note = Note("PhotoNote", "A photograph", "Someone wrote on the back.");
		Action<COD_Item_OldPhoto>(photo, 0.5f).prefab = shown.gameObject;
		GameObject phoneView = Engine.Prefab("PhoneView");
		phoneView.AddComponent<COD_RootOverride>();
		Scenes.Child(phoneView.transform, "CamPos", 0);
		Action<COD_Item_Phone>(phone, 0).prefab = phoneView;
		Level(1, () => {
			Lay(gum, 400, 300);
			Lay(photo, 500, 300);
			Lay(phone, 600, 300);
			Put<COD_GenericTrigger>("DeskTrigger", "interact", 700, 200).destination = Scenes.View("Desk", Quaternion.Euler(0, 90, 0));
		});
		StartMenu();
		NewGame();
		Tap(400, 300);
		Tap(500, 300);
		Tap(600, 300);
		OpenInventory();

		Tap("0");
		Tap("0");
		Engine.Run(1.1f);
		Assert.Equal("Moist Gum", Slot(0));
		Assert.Equal("Moist Gum", PlayerPrefs.GetString("item0"));

		Tap("1");
		Tap("1");
		Engine.Run(2.1f);
		Assert.Equal(0.5f, Find<GUITexture>("PhotoDisplay(Clone)").color.a);
		Assert.Contains("texture photo", Engine.Drawn);
		Tap(512, 300);
		Assert.Contains("It tore.", Engine.Drawn);
		Engine.Run(2.2f);
		Assert.Null(GameObject.Find("PhotoDisplay(Clone)"));
		Assert.Equal("Phone", Slot(1));
		Assert.Equal(1, PlayerPrefs.GetInt("ONPU"));
		Assert.Equal("PhotoNote", PlayerPrefs.GetString("note0"));

		Tap(700, 200);
		Engine.Run(1.2f);
		Transform cam = Camera.main.transform;
		COD_BackButton back = cam.Find("BackButton").GetComponent<COD_BackButton>();
		Assert.Equal("StartView", back.dest.name);
		Tap("1");
		Tap("1");
		Engine.Run(1.5f);
		Assert.Equal("Phone", cam.parent.name);
		Assert.Equal("Desk", back.dest.name);
		Tap("BackButton");
		Engine.Run(1.2f);
		Assert.Equal("Desk", cam.parent.name);
		Assert.Equal("StartView", back.dest.name);
		NoErrors();
	}

	/// <summary>An item with a special action: its "SpecAction" child holds the action and its sound.</summary>
	static T Action<T>(COD_Item item, float sound) where T : Component {
		item.specAction = true;
		GameObject action = Scenes.Child(item.transform, "SpecAction", 0, typeof(T));
		Sound(action, sound);
		return action.GetComponent<T>();
	}
}
