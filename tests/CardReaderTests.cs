/*
 * Builds level 2 around a card reader and drives it through taps on the screen, checking sounds,
 * the reader's code, the saved prefs and the camera's parent. The constructor registers the ID
 * card prefab and the room builder. Each fact writes a save with the card in slot 0, continues
 * into level 2 and moves the camera to the reader pad. Nothing carries between steps except
 * PlayerPrefs and the static engine, so Restart followed by Continue shows what the save file
 * kept.
 */
using UnityEngine;
using Xunit;

public class CardReaderTests : RoomTest {
	public CardReaderTests() {
		// Prefabs runs this again on each Restart, after Launch has reset the engine, so the
		// database holds the card prefab there too.
		Prefabs(() => ItemDB().idCard = Item("IDCard").gameObject);
		Level(2, Office);
	}

	/// <summary>Level 2's card reader: the panel in the start view leads to the reader's pad;
	/// the reader (its manager) holds the keys, the swiper and the two sounds.</summary>
	static void Office() {
		GameObject cardLock = new GameObject("CardLock");
		cardLock.AddComponent<Renderer>();
		GameObject reader = Scenes.View("CardReader", Quaternion.Euler(0, 90, 0));
		reader.AddComponent<COD_CRManager>().cardLock = cardLock;
		GameObject error = SoundChild(reader, "ErrorSound", 0.5f);
		SoundChild(reader, "SuccessSound", 0.5f);
		// Only keys 1, 3 and 7 are built, which covers every code the facts press.
		foreach (int n in new[] { 1, 3, 7 }) {
			// n / 2 is integer division, so keys 1, 3 and 7 sit at x = -1.5, -0.5 and 1.5, one
			// unit apart in the row above Clear and Enter.
			COD_CRButton key = Sound(Solid(reader.transform, "Key" + n, "envInteract", new Vector3(n / 2 - 1.5f, 1, 5), Thin)).AddComponent<COD_CRButton>();
			key.number = n;
			key.manager = reader;
			key.errorSound = error;
		}
		COD_CRClear clear = Sound(Solid(reader.transform, "Clear", "envInteract", new Vector3(-1.5f, -0.5f, 5), Thin)).AddComponent<COD_CRClear>();
		clear.manager = reader;
		clear.errorSound = error;
		COD_CREnter enter = Sound(Solid(reader.transform, "Enter", "envInteract", new Vector3(1.5f, -0.5f, 5), Thin)).AddComponent<COD_CREnter>();
		enter.manager = reader;
		enter.errorSound = error;
		GameObject swiper = Solid(reader.transform, "Swiper", "envInteract", new Vector3(0, -2, 5), Thin);
		COD_FullInteract swipe = Interact(swiper, "CardSwiper");
		swipe.itemNeeded = true;
		swipe.reqItem = "IDCard";
		Spec(swipe, typeof(COD_CRSwiper));

		GameObject panel = Solid(null, "ReaderPanel", "envInteract", new Vector3(0.5f, 0.5f, 10), Thin);
		COD_CardReaderInput input = Spec(Interact(panel, "ReaderPanel", "A card reader."), typeof(COD_CardReaderInput)).GetComponent<COD_CardReaderInput>();
		input.destination = Scenes.View("ReaderPad", Quaternion.Euler(0, 90, 0));
		input.origin = reader;
	}

	static void Press(int n) { TapOn("Key" + n); }

	static void GoToReader() {
		DoubleTap(OnScreen("ReaderPanel"));
		// The double tap on the panel starts the camera's move to the pad; 1.1 seconds lets that
		// move finish before the camera's parent is checked.
		Engine.Run(1.1f);
	}

	// Refused before the swipe; a wrong code errs and clears, Clear clears, 3 1 Enter opens,
	// and the solved reader comes back after a reload.
	[Fact]
	public void CardReaderOpensWith31AfterTheCardIsSwiped() {
		Saved("lastLevel", 2, "GameInProgress", 1, "item0", "IDCard");
		StartMenu();
		Continue();
		GoToReader();
		Assert.Equal("ReaderPad", Camera.main.transform.parent.name);
		AudioSource error = GameObject.Find("ErrorSound").audio, success = GameObject.Find("SuccessSound").audio;
		// Before the swipe a key is refused: the shared error sound plays and the key's own sound
		// does not.
		Press(3);
		Assert.True(error.isPlaying);
		Assert.False(GameObject.Find("Key3").audio.isPlaying);

		// Using slot 0 on the swiper consumes the card, so item0 leaves the save.
		Use(0, OnScreen("Swiper"));
		Assert.False(PlayerPrefs.HasKey("item0"));
		COD_CRManager reader = Find<COD_CRManager>("CardReader");
		Press(3);
		Press(7);
		Assert.True(GameObject.Find("Key7").audio.isPlaying);
		TapOn("Enter");
		// Enter's result is checked only after 0.3 seconds have run.
		Engine.Run(0.3f);
		Assert.True(error.isPlaying);
		// 3 7 is wrong, so Enter plays the error and empties the code.
		Assert.Equal("", reader.code);
		Press(1);
		// Clear drops the pending 1, so the next presses enter 3 1 from an empty code.
		TapOn("Clear");
		Press(3);
		Press(1);
		TapOn("Enter");
		Engine.Run(0.3f);
		Assert.True(success.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("CRComplete"));
		Assert.NotNull(GameObject.Find("CardLock"));
		// The lock is still there right after success and is gone 0.3 seconds later.
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("CardLock"));
		Engine.Run(1);
		Assert.Equal("CardReader", Camera.main.transform.parent.name);

		Restart();
		Continue();
		// After the reload the reader shows its solved code and the lock stays gone.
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
		// The card is swiped once and not saved again; after the reload the save alone must let
		// the keys accept input.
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
