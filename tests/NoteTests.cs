/*
 * Checks the in-game notes from pickup to reading. The first test builds level 1 with two notes,
 * collects them, and checks that the save holds a count plus one ID per index. It then opens the
 * notes pane and reads and closes one note. The second test seeds that save and a note database
 * directly, then continues a game so the list is rebuilt from the saved IDs. The last two saved
 * notes are non-standard and open their own overlay prefabs. Entries() serves both tests to find
 * the listed note buttons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NoteTests : RoomTest {
	/// <summary>
	/// Thirty joined lines, so the body is long enough to need scrolling and to bring up the scroll
	/// indicator.
	/// </summary>
	static readonly string Long = string.Join("\n", Enumerable.Repeat("The ink has run.", 30));

	// Notes picked up (COD_NoteInteract, COD_BottleNote) appear in the notes pane, which opens
	// and closes; a tap shows the note, a drag scrolls it, two taps close it.
	[Fact]
	public void NotesAreCollectedReadScrolledAndClosed() {
		Level(1, () => {
			COD_NoteInteract letter = Put<COD_NoteInteract>("Letter", "envInteract", 500, 300);
			letter.note = Note("Note1", "A letter", Long);
			letter.reference = "Letter";
			letter.isDestroyed = letter.oneShot = letter.hasText = true;
			letter.text = "A letter.";
			Spec(Interact("Bottle", 650, 300), typeof(COD_BottleNote)).GetComponent<COD_BottleNote>().note = Note("Note2", "In a bottle", "Help.");
		});
		StartMenu();
		NewGame();
		Tap(500, 300);
		Assert.Contains("A letter.", Engine.Drawn);
		DoubleTap(650, 300);
		Engine.Run(1);
		Assert.Null(GameObject.Find("Letter"));
		Assert.Equal(1, PlayerPrefs.GetInt("Letter"));
		// All three saved values are compared as one array, so a failure shows the count and both
		// IDs together.
		Assert.Equal(new object[] { 2, "Note1", "Note2" }, new object[] { PlayerPrefs.GetInt("noteLength"), PlayerPrefs.GetString("note0"), PlayerPrefs.GetString("note1") });

		Tap("NoteManager");
		Engine.Run(0.6f);
		Assert.Equal(0.5f, Host.Shown().Single(g => g.name == "NF_M").color.a);
		GUITexture[] entries = Entries();
		Assert.Equal(new[] { "A letter", "In a bottle" }, entries.Select(e => e.transform.Find("NoteTitle").guiText.text));

		Tap(entries[0]);
		Engine.Run(0.6f);
		Assert.Contains("A letter", Engine.Drawn);
		Assert.Contains(Long, Engine.Drawn);
		GUITexture indicator = Find<GUITexture>("ScrollIndicator");
		Assert.Equal(0.5f, indicator.color.a);
		// Dragging up scrolls the body, and the indicator is expected to drop from 0.5 to 0 alpha.
		Host.Drag(new Vector2(500, 100), new Vector2(500, 500));
		Engine.Frame();
		Assert.Equal(0f, indicator.color.a);
		// The first tap only prompts; the second closes the note and removes its body from the
		// screen.
		Tap(500, 300);
		Assert.Contains("Tap again to close the message", Engine.Drawn);
		Tap(500, 300);
		Engine.Run(0.6f);
		Assert.DoesNotContain(Long, Engine.Drawn);

		Tap("CloseButton");
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("NoteUI"));
		Assert.Equal(0.5f, Find<GUITexture>("NoteManager").color.a);
		NoErrors();
	}

	// Continue rebuilds the list from noteLength and note0.. through COD_NoteDB; more than six
	// notes scroll; the other kinds of note show their own displays (COD_NoteDisplayAlt, COD_NoteDisplayImg).
	[Fact]
	public void ContinueRebuildsNotesThatScrollAndShowTheirKinds() {
		Prefabs(() => {
			COD_NoteDB db = NoteDB();
			// All six standard slots point at one prefab, so only the two non-standard entries
			// carry distinct titles.
			db.note1 = db.note2 = db.note3 = db.note4 = db.note5 = db.note6 = Note("Note1", "Diary", "Dear diary.");
			db.encKey = Note("EncKey", "Key", "");
			db.prNote = Note("PRNote", "Report", "");
			db.encKey.GetComponent<COD_RawNote>().nonStandard = db.prNote.GetComponent<COD_RawNote>().nonStandard = true;
			COD_NoteDisplayAlt text = Overlay<COD_NoteDisplayAlt>("TextNote");
			text.bodyStyle = text.bodyStyleL = text.bodyStyleXL = new GUIStyle();
			text.bodyText = "A is for apple.";
			COD_NoteDisplayImg picture = Overlay<COD_NoteDisplayImg>("PictureNote");
			(picture.img = Scenes.Blank(512, 512)).name = "picture";
			db.encKey.GetComponent<COD_RawNote>().nonStandardPrefab = text.gameObject;
			db.prNote.GetComponent<COD_RawNote>().nonStandardPrefab = picture.gameObject;
		});
		Saved("GameInProgress", 1, "noteLength", 8, "note0", "Note1", "note1", "Note2", "note2", "Note3", "note3", "Note4",
			"note4", "Note5", "note5", "Note6", "note6", "EncKey", "note7", "PRNote");
		StartMenu();
		Continue();
		Tap("NoteManager");
		Engine.Run(0.6f);
		Assert.Equal(8, Entries().Length);
		Assert.Equal(new[] { "Key", "Report" }, Entries().Skip(6).Select(e => e.transform.Find("NoteTitle").guiText.text));

		Tap(Entries()[6]);
		Engine.Run(0.6f);
		Assert.Contains("A is for apple.", Engine.Drawn);
		// The alternative display draws its own body text instead of the note's title.
		Assert.DoesNotContain("Key", Engine.Drawn);
		Tap(500, 300);
		Tap(500, 300);
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("TextNote"));

		Tap(Entries()[7]);
		Engine.Run(0.6f);
		Assert.Contains("texture picture", Engine.Drawn);
		Tap(500, 300);
		Tap(500, 300);
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("PictureNote"));
		GUITexture top = Entries().Last();
		float y = top.ScreenRect().y;
		// The 160 px drag should move the list by two rows of 13 posUnit. At 600 px high, posUnit
		// is 6, which gives 156 px.
		Host.Drag(new Vector2(500, 400), new Vector2(500, 560));
		Engine.Run(1);
		Assert.Equal(y + 2 * 13 * COD_GameManager.posUnit, top.ScreenRect().y);
		NoErrors();
	}

	/// <summary>
	/// Shown note buttons sorted by rising screen y, so Last() is the highest one on screen.
	/// </summary>
	static GUITexture[] Entries() {
		return Host.Shown().Where(g => g.GetComponent<COD_NoteButton>() != null).OrderBy(g => g.ScreenRect().y).ToArray();
	}
}
