using UnityEngine;
using Xunit;

public class ChemistryTests : RoomTest {
	const string Correct = "That should be right.", Incorrect = "That doesn't add up.", Again = "Tap again to close.";

	GameObject puzzle;

	public ChemistryTests() {
		Prefabs(Items);
		Level(3, Kitchen);
	}

	/// <summary>The items, the chemistry sheet note and the molecule puzzle, as the prefabs hold them.</summary>
	void Items() {
		COD_ItemDatabase db = ItemDB();
		db.chemA = Item("ChemicalA").gameObject;
		db.chemicalB = Item("ChemicalB").gameObject;
		db.chemC = Item("ChemicalC").gameObject;
		db.lighter = Item("Full Lighter").gameObject;
		db.spoon = Item("Spoon").gameObject;
		db.towel = Item("Towel").gameObject;
		db.acidTowel = Item("AcidTowel").gameObject;
		GameObject note = Engine.Prefab("ChemFormula");
		COD_RawNote raw = note.AddComponent<COD_RawNote>();
		raw.ID = "ChemFormula";
		raw.title = "Chemistry";
		raw.nonStandard = true;
		raw.nonStandardPrefab = Sheet();
		NoteDB().chemSheet = note;
		puzzle = Molecule();
	}

	/// <summary>The chemistry sheet note: three answer boxes and a close button.</summary>
	static GameObject Sheet() {
		GameObject sheet = Engine.Prefab("ChemistrySheet");
		sheet.AddComponent<GUITexture>().texture = Scenes.Blank(1024, 600);
		COD_ChemSheet script = sheet.AddComponent<COD_ChemSheet>();
		script.tbStyle = new GUIStyle { fontSize = 14 };
		script.img = Scenes.Blank(1024, 600);
		script.msg = Again;
		script.correct = Correct;
		script.incorrect = Incorrect;
		for (int i = 1; i <= 3; i++) Scenes.Gui(sheet.transform, "S" + i, 1, "UITrigger", typeof(COD_ChemInput)).GetComponent<COD_ChemInput>().num = i;
		Scenes.Gui(sheet.transform, "Close", 1, "UITrigger", typeof(COD_ChemClose)).guiTexture.pixelInset = new Rect(-450, 200, 100, 60);
		return sheet;
	}

	/// <summary>Level 3's kitchen in the start view: the pan (the chemistry manager) ahead, the hob
	/// to its right, and the pan's, mixture's and flames' faders.</summary>
	void Kitchen() {
		COD_ChemPuzzleMgr pan = Solid(null, "Pan", "interact", new Vector3(0.5f, 0.5f, 10), Thin).AddComponent<COD_ChemPuzzleMgr>();
		foreach (string s in new[] { "ChemASound", "ChemBSound", "ChemCSound" }) SoundChild(pan.gameObject, s, 0.5f);
		pan.chem1 = "ChemicalA";
		pan.chem2 = "ChemicalB";
		pan.chem3 = "ChemicalC";
		pan.spoon = "Spoon";
		pan.towel = "Towel";
		pan.chemPuzzlePrefab = puzzle;
		pan.origin = GameObject.Find("StartView");
		pan.acidCloth = ItemDB().acidTowel;
		pan.empty = Fader("EmptyPan", 1);
		pan.unfinished = Fader("Mixture", 1);
		COD_Hob hob = Sound(Solid(null, "Hob", "interact", new Vector3(3.5f, 0.5f, 10), Thin)).AddComponent<COD_Hob>();
		hob.itemNeeded = "Full Lighter";
		hob.flames = Fader("Flames", 0);
	}

	static GameObject Fader(string name, float alpha) {
		GameObject go = new GameObject(name);
		go.AddComponent<Renderer>();
		go.AddComponent<COD_Flames>().alpha = alpha;
		return go;
	}

	/// <summary>The molecule puzzle: a centre and three rings of eight slots, each slot facing the
	/// centre with its box half a unit behind it, where the dots' rays run; the camera looks at it
	/// from 10 units in front. Yellows (3) belong on ring 1, blues (2) on ring 2, greens (1) on 3.
	/// At the start Y8 and B8 wait in the centre and slot 8 of rings 1 and 2 is free.</summary>
	static GameObject Molecule() {
		GameObject root = Engine.Prefab("MoleculePuzzle");
		root.AddComponent<COD_MoleculeMgr>();
		Scenes.Child(root.transform, "CamPos", 10).transform.localRotation = Quaternion.Euler(0, 180, 0);
		string[] names = { "Molecule_Centre", "Molecule_InnerRing", "Molecule_MidRing", "Molecule_OuterRing" };
		GameObject[] rings = new GameObject[4];
		for (int r = 0; r < 4; r++) {
			rings[r] = Sound(Scenes.Child(root.transform, names[r], 0));
			rings[r].AddComponent<COD_InnerRings>().ring = r;
			for (int k = 1; k <= (r == 0 ? 1 : 8); k++) {
				GameObject slot = Scenes.Child(rings[r].transform, r == 0 ? "C" : "P" + k, 0);
				Quaternion facing = Quaternion.Euler(0, 0, (k - 1) * 45) * Quaternion.Euler(0, -90, 0);
				slot.transform.localRotation = facing;
				slot.transform.localPosition = facing * -Vector3.forward * r * 1.5f;
				BoxCollider box = slot.AddComponent<BoxCollider>();
				box.center = Quaternion.Inverse(facing) * new Vector3(0, 0, -0.5f);
				box.size = new Vector3(0.6f, 0.8f, 0.8f);
			}
		}
		for (int k = 1; k <= 8; k++) {
			if (k < 8) Dot(root, rings, rings[1].transform.Find("P" + k), 3, "Y" + k, 0);
			if (k < 8) Dot(root, rings, rings[2].transform.Find("P" + k), 2, "B" + k, 0);
			Dot(root, rings, rings[3].transform.Find("P" + k), 1, "G" + k, 0);
		}
		Dot(root, rings, rings[0].transform.Find("C"), 3, "Y8", 0.6f);
		Dot(root, rings, rings[0].transform.Find("C"), 2, "B8", -0.6f);
		Solid(root.transform, "InnerHandle", "envInteract", new Vector3(7, -4.5f, 0), Thin, typeof(COD_MoleculeCollider)).GetComponent<COD_MoleculeCollider>().targetRing = rings[1];
		Solid(root.transform, "MidHandle", "envInteract", new Vector3(-7, -3, 0), Thin, typeof(COD_MoleculeCollider)).GetComponent<COD_MoleculeCollider>().targetRing = rings[2];
		return root;
	}

	static void Dot(GameObject root, GameObject[] rings, Transform slot, int type, string name, float side) {
		GameObject dot = Sound(Solid(slot, name, "envInteract", new Vector3(0, side, 0), new Vector3(0.2f, 0.8f, 0.8f), typeof(Renderer)));
		COD_MoleculeDot script = dot.AddComponent<COD_MoleculeDot>();
		script.type = type;
		script.manager = root;
		script.innerRing = rings[1];
		script.yellowMat = script.greenMat = script.blueMat = new Material();
	}

	/// <summary>Taps a puzzle object and lets its move play out.</summary>
	static void TapPuzzle(string name) {
		TapOn(name);
		Engine.Run(1.5f);
	}

	static float Turn(string ring) { return Mathf.Round(GameObject.Find("Molecule_" + ring + "Ring").transform.localEulerAngles.z); }
	static string RingOf(string dot) { return GameObject.Find(dot).transform.parent.parent.name; }

	static void OpenSheet() {
		Tap("NoteManager");
		Engine.Run(0.6f);
		Tap("NoteButton(Clone)");
		Engine.Run(0.6f);
	}

	static void Answer(int box, string text) {
		Tap("S" + box);
		TouchScreenKeyboard.last.text = text;
		TouchScreenKeyboard.last.done = true;
		Engine.Run(0.3f);
	}

	static void CloseSheet() {
		Tap("Close");
		Tap("Close");
		Engine.Run(0.6f);
	}

	// Each box opens the keyboard for its answer; 25, 30 and 750 complete the sheet, a wrong
	// one does not; the answers are kept and two taps close the sheet.
	[Fact]
	public void ChemistrySheetChecksTheThreeAnswers() {
		Saved("lastLevel", 3, "GameInProgress", 1, "note0", "ChemFormula", "noteLength", 1);
		StartMenu();
		Continue();
		OpenSheet();
		Tap("S1");
		Assert.Equal("???", TouchScreenKeyboard.last.text);
		TouchScreenKeyboard.last.text = "25";
		TouchScreenKeyboard.last.done = true;
		Engine.Frame();
		Assert.Contains("25", Engine.Drawn);
		Assert.Equal(2, Engine.Drawn.FindAll(t => t == "???").Count);
		Answer(2, "30");
		Answer(3, "75");
		Assert.Contains(Incorrect, Engine.Drawn);
		Assert.Equal(0, PlayerPrefs.GetInt("CMMComp"));
		Answer(3, "750");
		Assert.Contains(Correct, Engine.Drawn);
		Assert.Equal(1, PlayerPrefs.GetInt("CMMComp"));
		Assert.Equal("25 30 750", PlayerPrefs.GetString("MM1") + " " + PlayerPrefs.GetString("MM2") + " " + PlayerPrefs.GetString("MM3"));
		Tap("Close");
		Assert.Contains(Again, Engine.Drawn);
		Assert.NotNull(GameObject.Find("ChemistrySheet"));
		Tap("Close");
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("ChemistrySheet"));
		NoErrors();
	}

	// A chemical before the sheet only gives the hint; after it the three go in, the lighter
	// lights the hob only once all three are in, and the spoon starts the molecule puzzle.
	[Fact]
	public void ChemicalsHobAndSpoonStartTheMoleculePuzzle() {
		Saved("lastLevel", 3, "GameInProgress", 1, "item0", "ChemicalA", "item1", "ChemicalB", "item2", "ChemicalC", "item3", "Full Lighter", "item4", "Spoon", "note0", "ChemFormula", "noteLength", 1);
		StartMenu();
		Continue();
		Vector2 pan = OnScreen("Pan"), hob = OnScreen("Hob");
		Use(0, pan);
		Assert.Contains("I need to know how much to use first.", Engine.Drawn);
		Assert.Equal("ChemicalA", PlayerPrefs.GetString("item0"));
		OpenSheet();
		Answer(1, "25");
		Answer(2, "30");
		Answer(3, "750");
		CloseSheet();
		Tap("CloseButton");
		Engine.Run(0.6f);

		Use(0, pan);
		Assert.False(PlayerPrefs.HasKey("item0"));
		Assert.Equal(1, PlayerPrefs.GetInt("Chem1Added"));
		Assert.True(GameObject.Find("ChemASound").audio.isPlaying);
		Engine.Run(0.5f);
		Assert.InRange(Find<COD_Flames>("EmptyPan").alpha, 0.4f, 0.6f);
		Use(0, pan);
		Assert.True(GameObject.Find("ChemBSound").audio.isPlaying);
		Engine.Run(0.5f);
		Use(1, hob);
		Engine.Run(1);
		Assert.Equal(0, PlayerPrefs.GetInt("KHobLit"));
		Assert.Equal(0, Find<COD_Flames>("Flames").alpha);
		Use(0, pan);
		Assert.Equal(1, PlayerPrefs.GetInt("Chem3Added"));
		Assert.Contains("I need a light.", Engine.Drawn);
		Engine.Run(0.5f);
		Use(0, hob);
		Assert.Equal(1, PlayerPrefs.GetInt("KHobLit"));
		Assert.Contains("I need to mix it.", Engine.Drawn);
		Engine.Run(1.1f);
		Assert.Equal(1, Find<COD_Flames>("Flames").alpha);
		Use(0, pan);
		Assert.Equal(1, PlayerPrefs.GetInt("CPuzzleEnabled"));
		Engine.Run(1);
		Assert.Equal("Chemical_Puzzle", Camera.main.transform.parent.name);
		NoErrors();
	}

	// A centre dot goes to the first free inner slot, a ring dot moves along its ray to a
	// free slot or turns its ring when both are taken, a handle turns its ring and the outer ring
	// turns by itself; all 24 home completes the puzzle. Then the towel becomes the acid
	// towel and the pan is too hot.
	[Fact]
	public void MoleculePuzzleIsSolvedByMovingDotsAndTurningRings() {
		Saved("lastLevel", 3, "GameInProgress", 1, "CMMComp", 1, "Chem1Added", 1, "Chem2Added", 1, "Chem3Added", 1, "KHobLit", 1, "CPuzzleEnabled", 1, "item0", "Towel");
		StartMenu();
		Continue();
		TapOn("Pan");
		Engine.Run(4.5f);
		Assert.Equal("Chemical_Puzzle", Camera.main.transform.parent.name);
		COD_MoleculeMgr mgr = Find<COD_MoleculeMgr>("Chemical_Puzzle");
		Assert.Equal(new[] { 45f, 0, 0 }, new[] { Turn("Outer"), Turn("Inner"), Turn("Mid") });
		Assert.Equal(new[] { 7, 7, 8 }, new[] { mgr.yellowsCorrect, mgr.bluesCorrect, mgr.greensCorrect });

		TapPuzzle("Y1");
		Assert.Equal(45, Turn("Inner"));
		Assert.Equal("P1", GameObject.Find("Y1").transform.parent.name);
		TapPuzzle("Y7");
		Assert.Equal("Molecule_MidRing", RingOf("Y7"));
		Assert.Equal(6, mgr.yellowsCorrect);
		TapPuzzle("Y7");
		Assert.Equal("Molecule_InnerRing", RingOf("Y7"));
		Assert.Equal(7, mgr.yellowsCorrect);
		TapPuzzle("B8");
		Assert.Equal("P8", GameObject.Find("B8").transform.parent.name);
		TapPuzzle("MidHandle");
		Assert.Equal(45, Turn("Mid"));
		TapPuzzle("B8");
		Assert.Equal("Molecule_MidRing", RingOf("B8"));
		Assert.Equal(8, mgr.bluesCorrect);
		TapPuzzle("Y8");
		Assert.Equal(1, PlayerPrefs.GetInt("CPuzzleComplete"));
		Engine.Run(1);
		Assert.Null(GameObject.Find("Chemical_Puzzle"));
		Assert.Equal("StartView", Camera.main.transform.parent.name);
		Tap("BackButton");
		Engine.Run(1.1f);
		Assert.Equal("StartView", Camera.main.transform.parent.name);

		Use(0, OnScreen("Pan"));
		Assert.Equal("AcidTowel", PlayerPrefs.GetString("item0"));
		TapOn("Pan");
		Assert.Contains("It's far too hot to touch.", Engine.Drawn);
		NoErrors();
	}
}
