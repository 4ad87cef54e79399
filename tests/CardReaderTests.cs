using System;
using UnityEngine;
using Xunit;

/// <summary>Builders for rooms placed by local position, and the inventory drag.</summary>
public abstract class PuzzleTest : GameTest {
	/// <summary>Pulls the inventory open by its arrow and drags the item of a slot onto a point.</summary>
	protected static void Use(int slot, Vector2 target) {
		Host.Drag(Host.Centre("Arrow"), new Vector2(400, 300));
		Engine.Run(0.5f);
		Host.Drag(Host.Centre(slot.ToString()), target);
		Engine.Frame();
	}

	protected static GameObject Item(string name) {
		GameObject item = Engine.Prefab(name);
		COD_Item script = item.AddComponent<COD_Item>();
		script.itemName = name;
		script.itemDesc = name;
		script.uses = 1;
		script.cuTex = Scenes.Blank(128, 128);
		return item;
	}

	/// <summary>A tappable object at a local position, with a box collider facing its parent's forward.</summary>
	protected static GameObject Thing(Transform parent, string name, string tag, float x, float y, float z, params Type[] components) {
		GameObject go = Scenes.Child(parent, name, 0);
		go.tag = tag;
		go.transform.localPosition = new Vector3(x, y, z);
		go.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.2f);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	protected static COD_FullInteract Interact(GameObject go, string reference, string text) {
		COD_FullInteract interact = go.AddComponent<COD_FullInteract>();
		interact.reference = reference;
		interact.text = text;
		interact.text2 = interact.fText = "";
		return interact;
	}
}

public class CardReaderTests : PuzzleTest {
	public CardReaderTests() {
		Prefabs(() => ItemDB().idCard = Item("IDCard"));
		Level(2, Office);
	}

	/// <summary>Level 2's card reader: the panel in the start view leads to the reader's pad;
	/// the reader (its manager) holds the keys, the swiper and the two sounds.</summary>
	static void Office() {
		GameObject cardLock = new GameObject("CardLock");
		cardLock.AddComponent<Renderer>();
		GameObject reader = Scenes.View("CardReader", Quaternion.Euler(0, 90, 0));
		reader.AddComponent<COD_CRManager>().cardLock = cardLock;
		GameObject error = Sound(Scenes.Child(reader.transform, "ErrorSound", 0));
		Sound(Scenes.Child(reader.transform, "SuccessSound", 0));
		foreach (int n in new[] { 1, 3, 7 }) {
			COD_CRButton key = Sound(Thing(reader.transform, "Key" + n, "envInteract", n / 2 - 1.5f, 1, 5)).AddComponent<COD_CRButton>();
			key.number = n;
			key.manager = reader;
			key.errorSound = error;
		}
		COD_CRClear clear = Sound(Thing(reader.transform, "Clear", "envInteract", -1.5f, -0.5f, 5)).AddComponent<COD_CRClear>();
		clear.manager = reader;
		clear.errorSound = error;
		COD_CREnter enter = Sound(Thing(reader.transform, "Enter", "envInteract", 1.5f, -0.5f, 5)).AddComponent<COD_CREnter>();
		enter.manager = reader;
		enter.errorSound = error;
		GameObject swiper = Thing(reader.transform, "Swiper", "envInteract", 0, -2, 5);
		COD_FullInteract swipe = Interact(swiper, "CardSwiper", "");
		swipe.itemNeeded = true;
		swipe.reqItem = "IDCard";
		swipe.specActions = true;
		Scenes.Child(swiper.transform, "SpecAction", 0, typeof(COD_CRSwiper));

		GameObject panel = Thing(null, "ReaderPanel", "envInteract", 0.5f, 0.5f, 10);
		Interact(panel, "ReaderPanel", "A card reader.").specActions = true;
		COD_CardReaderInput input = Scenes.Child(panel.transform, "SpecAction", 0, typeof(COD_CardReaderInput)).GetComponent<COD_CardReaderInput>();
		input.destination = Scenes.View("ReaderPad", Quaternion.Euler(0, 90, 0));
		input.origin = reader;
	}

	static void Press(int n) { TapOn("Key" + n); }

	static void GoToReader() {
		DoubleTap(OnScreen("ReaderPanel"));
		Engine.Run(1.1f);
	}

	// J18: refused before the swipe; a wrong code errs and clears, Clear clears, 3 1 Enter opens,
	// and the solved reader comes back after a reload.
	[Fact]
	public void CardReaderOpensWith31AfterTheCardIsSwiped() {
		Saved("lastLevel", 2, "GameInProgress", 1, "item0", "IDCard");
		StartMenu();
		Continue();
		GoToReader();
		Assert.Equal("ReaderPad", Camera.main.transform.parent.name);
		AudioSource error = GameObject.Find("ErrorSound").audio, success = GameObject.Find("SuccessSound").audio;
		Press(3);
		Assert.True(error.isPlaying);
		Assert.False(GameObject.Find("Key3").audio.isPlaying);

		Use(0, OnScreen("Swiper"));
		Assert.False(PlayerPrefs.HasKey("item0"));
		COD_CRManager reader = Find<COD_CRManager>("CardReader");
		Press(3);
		Press(7);
		Assert.True(GameObject.Find("Key7").audio.isPlaying);
		TapOn("Enter");
		Engine.Run(0.3f);
		Assert.True(error.isPlaying);
		Assert.Equal("", reader.code);
		Press(1);
		TapOn("Clear");
		Press(3);
		Press(1);
		TapOn("Enter");
		Engine.Run(0.3f);
		Assert.True(success.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("CRComplete"));
		Assert.NotNull(GameObject.Find("CardLock"));
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("CardLock"));
		Engine.Run(1);
		Assert.Equal("CardReader", Camera.main.transform.parent.name);

		Restart();
		Continue();
		Assert.Equal("31", Find<COD_CRManager>("CardReader").code);
		Assert.Null(GameObject.Find("CardLock"));
		NoErrors();
	}

	// The swipe is saved: after a reload the keys take input without a second card.
	[Fact]
	public void SwipedCardIsKeptOverAReload() {
		Saved("lastLevel", 2, "GameInProgress", 1, "item0", "IDCard");
		StartMenu();
		Continue();
		GoToReader();
		Use(0, OnScreen("Swiper"));
		Restart();
		Continue();
		GoToReader();
		Press(3);
		Assert.True(GameObject.Find("Key3").audio.isPlaying);
		Assert.False(GameObject.Find("ErrorSound").audio.isPlaying);
		NoErrors();
	}
}
