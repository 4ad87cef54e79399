using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The drawer puzzles, the 3x3 puzzle, the phase dial and the old note cipher,
/// each in level 1's frame with its room built by the helpers at the end of this file.</summary>
public class PuzzleTests : RoomTest {
	// The chest opens the sliding puzzle; the key block at the exit leads on to the rotating puzzle, whose
	// pieces turned upright open the drawers; then the chest opens them at once.
	[Fact]
	public void DrawerPuzzlesRunInOrderAndOpenTheDrawers() {
		Level(1, DrawerRoom);
		StartMenu();
		NewGame();
		Transform cam = Camera.main.transform;
		TapOn("ToChest");
		Engine.Run(1.1f);
		DoubleTap(OnScreen("Chest"));
		Engine.Run(1.1f);
		Assert.Equal("Sliding_Puzzle", cam.parent.name);
		Tap("BackButton");
		Engine.Run(1.6f);
		Assert.Equal("ChestView", cam.parent.name);
		DoubleTap(OnScreen("Chest"));
		Engine.Run(1.1f);
		Assert.Equal("Sliding_Puzzle", cam.parent.name);
		// A drag mostly to the right keeps block A, the key, on its row; released short of a cell it snaps on.
		Transform a = GameObject.Find("A").transform;
		Host.Drag(OnScreen(a.position), OnScreen(a.position) + new Vector2(0.8f, 0.3f) * Cell);
		Engine.Run(1);
		Near(new Vector3(-3.88f, -0.73f, 1), a.localPosition);
		Assert.Equal(0, PlayerPrefs.GetInt("SlidingComplete"));
		// A long drag stops at the last cell its rays find free, next to block B: the exit.
		Host.Drag(OnScreen(a.position), OnScreen(a.position) + new Vector2(3, 0) * Cell);
		Engine.Run(0.5f);
		Near(new Vector3(-5.1f, -0.73f, 1), a.localPosition);
		Engine.Run(2);
		Assert.Equal(1, PlayerPrefs.GetInt("SlidingComplete"));
		Assert.Null(GameObject.Find("Sliding_Puzzle"));
		Assert.Equal("Rotating_Puzzle", cam.parent.name);
		Assert.Equal(10, Camera.main.orthographicSize);
		Assert.True(Camera.main.orthographic);
		Assert.Equal("ChestView", Find<COD_BackButton>("BackButton").dest.name);

		// Each tap turns a piece a quarter turn; R1 to R3 stand 1, 2 and 3 turns short of upright.
		foreach (string piece in new[] { "R1", "R2", "R2", "R3", "R3" }) TapOn(piece);
		Assert.Equal(0, PlayerPrefs.GetInt("RotatingComplete"));
		TapOn("R3");
		Engine.Run(1.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("RotatingComplete"));
		Assert.Equal("ChestView", cam.parent.name);
		Assert.False(Camera.main.orthographic);
		GameObject drawer = GameObject.Find("Drawers_Bottom");
		Assert.Equal(0, drawer.renderer.material.color.a);
		Assert.False(drawer.collider.enabled);
		AudioSource sound = Find<AudioSource>("SpecAction");
		Engine.Run(1);
		Assert.False(sound.isPlaying);
		DoubleTap(OnScreen("Chest"));
		Assert.True(sound.isPlaying);
		Assert.Equal("ChestView", cam.parent.name);
		Assert.False(Find<COD_FadeCamera>("TransitionManager").fading);
		NoErrors();
	}

	// COD_SlidingStart cross-fades to its puzzle with the back button on its origin (the desk), where
	// COD_RotatingStart puts the camera straight on its puzzle, orthographic.
	[Fact]
	public void SlidingStartAndRotatingStartOpenTheirPuzzles() {
		Level(1, StartersRoom);
		StartMenu();
		NewGame();
		Transform cam = Camera.main.transform;
		TapOn("SlidingStart");
		Engine.Run(1.1f);
		Assert.Equal("SlidingStart", cam.parent.parent.name);
		Near(cam.parent.Find("CamPos").position, cam.position);
		Tap("BackButton");
		Engine.Run(1.1f);
		Assert.Equal("Desk", cam.parent.name);
		Assert.Equal("StartView", Find<COD_BackButton>("BackButton").dest.name);
		TapOn("RotatingStart");
		Near(new Vector3(0.5f, 0.5f, 40), cam.position);
		Assert.True(Camera.main.orthographic);
		Assert.Equal(2.56f, Camera.main.orthographicSize);
		// Solved here, with no parent to tell, the puzzle ends quietly.
		foreach (string piece in new[] { "R1", "R2", "R2", "R3", "R3", "R3" }) TapOn(piece);
		Engine.Frame();
		Assert.Equal(0, GameObject.Find("R3").transform.localEulerAngles.z, 1);
		NoErrors();
	}

	// With COD_GridPuzzle: the piece unlocks the box and starts the grid, a piece follows the drag at
	// 30 px a unit (600 / 20), slides one slot and snaps, and the solved grid finishes once.
	[Fact]
	public void GridPuzzleNeedsThePieceAndFinishesOnce() {
		Level(1, GridRoom);
		Saved("SoundVolume", 40f);
		StartMenu();
		NewGame();
		TapOn("Puzzle Piece");
		TapOn("ToPuzzle");
		Engine.Run(1.1f);
		Vector2 box = OnScreen("Box3x3");
		DoubleTap(box);
		Assert.Contains("Something is missing.", Engine.Drawn);
		Assert.Null(GameObject.Find("GridPuzzle"));
		Host.Drag(Host.Centre("Arrow"), Host.Centre("Arrow") + new Vector2(150, 0));
		Vector2 slot = Host.Centre("0");
		Host.Drag(slot, box);
		Assert.Equal(1, PlayerPrefs.GetInt("3x3Unlocked"));
		Engine.Run(1.1f);
		Transform cam = Camera.main.transform;
		Assert.Equal("GridPuzzle", cam.parent.name);
		Assert.Equal(10, Camera.main.orthographicSize);

		Transform piece = GameObject.Find("P").transform;
		Vector2 p = OnScreen(piece.position);
		Host.Drag(p, p - new Vector2(200, 0));
		Assert.Equal(6.25f, piece.position.x, 2);
		Host.Drag(slot, OnScreen("PieceSlot"));
		Press(p);
		Move(p, p - new Vector2(90, 0));
		Assert.Equal(3.25f, piece.position.x, 2);
		// Held on its destination the piece is still selected, so the grid waits for the release.
		Move(p - new Vector2(90, 0), p - new Vector2(200, 0));
		Assert.Equal(0, piece.position.x, 2);
		Assert.Equal(0, PlayerPrefs.GetInt("3x3Comp"));
		Lift(p - new Vector2(200, 0));
		Engine.Run(0.1f);
		AudioSource unlock = Find<AudioSource>("SpecAction");
		Assert.True(unlock.isPlaying);
		Assert.Equal(0.4f, unlock.volume, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("3x3Comp"));
		Engine.Run(1.1f);
		Assert.Equal("StartView", cam.parent.name);
		Assert.False(Camera.main.orthographic);
		Engine.Run(1);
		Assert.Equal("StartView", cam.parent.name);
		Restart();
		Continue();
		Assert.NotNull(GameObject.Find("ToPuzzle"));
		Assert.Null(GameObject.Find("Box3x3"));
		NoErrors();
	}

	// The dial opens after the clue, 1-8-7-8 phases to level 1, and then COD_PhaseTo2 phases to level 2.
	[Fact]
	public void PhaseDialOpensAfterTheClueAndPhasesBetweenLevels() {
		Level(1, PhaseRoom);
		StartMenu();
		NewGame();
		Transform cam = Camera.main.transform;
		TapOn("PhaseTo2");
		Engine.Run(1.1f);
		Assert.Equal("Beyond", cam.parent.name);
		Tap("BackButton");
		Engine.Run(1.1f);
		DoubleTap(OnScreen("Dial"));
		Assert.Contains("Guessing it would be pointless. There must be clues somewhere...", Engine.Drawn);
		// A double tap's second release starts another count, so the dial takes taps again 1.5 s on.
		Engine.Run(1.6f);
		DoubleTap(OnScreen("Diary"));
		Assert.Equal(1, PlayerPrefs.GetInt("DN"));
		Engine.Run(0.6f);
		DoubleTap(OnScreen("Dial"));
		Engine.Run(1.1f);
		Assert.Equal("DialView", cam.parent.name);
		Turn("Down2", 1);
		Assert.Equal(9, PlayerPrefs.GetInt("PN2"));
		Turn("Up2", 1);
		Assert.Equal(0, PlayerPrefs.GetInt("PN2"));
		Turn("Down2", 2);
		Turn("Down3", 3);
		Turn("Down4", 2);
		Assert.Equal("7", GameObject.Find("N3").renderer.material.mainTexture.name);
		Assert.Equal("8", GameObject.Find("PhaseN4").renderer.material.mainTexture.name);
		Assert.Equal(1, PlayerPrefs.GetInt("PComp"));
		Engine.Run(1.1f);
		Assert.Equal("StartView", cam.parent.name);
		Assert.True(Find<GUITexture>("WhiteOut").enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1Phase"));
		Engine.Run(2);
		Assert.Null(GameObject.Find("Dial"));
		Assert.False(Find<GUITexture>("WhiteOut").enabled);
		TapOn("PhaseTo2");
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Phase"));
		Engine.Run(2.1f);
		Assert.Equal(2, Application.loadedLevel);
		NoErrors();
	}

	// A symbol tap steps its value with wrap and sets, flashes and saves its letter; reset asks first;
	// two taps close the note and free the notes list; opening it again reuses the one set of hitboxes,
	// and the board's back button closes it.
	[Fact]
	public void OldNoteCipherStepsResetsAndCloses() {
		Level(1, () => OldNoteRoom());
		StartMenu();
		NewGame();
		Transform cam = Camera.main.transform;
		TapOn("OldNote");
		Tap("NoteManager");
		Engine.Run(0.6f);
		Vector2 entry = Host.Centre("NoteButton(Clone)");
		Host.Tap(entry);
		Engine.Run(0.1f);
		Transform boxes = GameObject.Find("OldNoteHitboxes").transform;
		Assert.Same(boxes.Find("CamPos"), cam.parent);
		Assert.Equal(2.56f, Camera.main.orthographicSize);
		Assert.True(Camera.main.orthographic);
		Assert.False(Find<GUITexture>("BackButton").enabled);
		GUITexture ten = boxes.Find("SymbolsUpper/10").guiTexture, letter = ten.transform.Find("Letter").guiTexture;
		// 1024 / 11 is capped at 12% of 600: 72 px buttons with 21.09 px gaps, the row along the top.
		Rect r = ten.ScreenRect();
		Assert.Equal(512 - 5.5f * 72 - 5 * 232 / 11f, r.x, 3);
		Assert.Equal(new Vector3(528, 72, 456), new Vector3(r.y, r.width, letter.ScreenRect().y));

		Renderer k = boxes.Find("K").renderer;
		Tap(ten);
		Assert.Equal("b1", letter.texture.name);
		Assert.Equal("L1", k.material.mainTexture.name);
		Assert.True(k.material.color.g > 0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("ONL10"));
		Engine.Run(1.1f);
		Assert.True(k.material.color.g < 0.01f);
		for (int i = 0; i < 26; i++) Tap(ten);
		Assert.Equal("b0", letter.texture.name);
		Assert.Equal("default", k.material.mainTexture.name);
		Assert.Equal(0, PlayerPrefs.GetInt("ONL10"));

		Tap(boxes.Find("SymbolsLower/1").guiTexture);
		Vector2 reset = Centre(boxes.Find("SymbolsLower/21").guiTexture);
		Host.Tap(reset);
		Assert.Contains("Do you want to reset all letters? Tap the reset button again to confirm.", Engine.Drawn);
		Engine.Run(3.1f);
		Host.Tap(reset); // three seconds on it asks again
		Assert.Equal(1, PlayerPrefs.GetInt("ONL1"));
		Host.Tap(reset);
		Assert.Equal(0, PlayerPrefs.GetInt("ONL1"));

		Vector2 note = Centre(boxes.Find("CloseHit").guiTexture);
		Host.Tap(note);
		Assert.Same(boxes.Find("CamPos"), cam.parent);
		Host.Tap(note);
		Assert.Equal("StartView", cam.parent.name);
		Assert.Equal(Vector3.zero, cam.localPosition);
		Assert.False(Camera.main.orthographic);
		Assert.True(Find<GUITexture>("BackButton").enabled);
		Assert.False(ten.enabled);
		Assert.False(Find<COD_NoteManager>("NoteManager").noteDisplayed);
		Host.Tap(entry);
		Engine.Run(0.1f);
		Assert.Same(boxes.Find("CamPos"), cam.parent);
		Assert.Single(Engine.SceneObjects(), o => o.name == "OldNoteHitboxes");
		Tap(boxes.Find("NoteBB").guiTexture);
		Assert.Equal("StartView", cam.parent.name);
		Assert.True(Find<GUITexture>("BackButton").enabled);
		NoErrors();
	}

	// Driving ---------------------------------------------------------------------------------------

	static void Press(Vector2 at) {
		Engine.Touch(at, TouchPhase.Began, Vector2.zero);
		Engine.Frame();
	}

	/// <summary>The held touch moves in ten frames and then stays still for five.</summary>
	static void Move(Vector2 from, Vector2 to) {
		for (int i = 1; i <= 15; i++) {
			Engine.Touch(from + (to - from) * (Math.Min(i, 10) / 10f), i <= 10 ? TouchPhase.Moved : TouchPhase.Stationary, i <= 10 ? (to - from) / 10 : Vector2.zero);
			Engine.Frame();
		}
	}

	static void Lift(Vector2 at) {
		Engine.Touch(at, TouchPhase.Ended, Vector2.zero);
		Engine.Frame();
	}

	static void Turn(string button, int taps) {
		for (int i = 0; i < taps; i++) TapOn(button);
	}

	/// <summary>Screen pixels of one sliding-puzzle cell: 1.22 units at 600 / 5.12 px a unit.</summary>
	const float Cell = 1.22f * 600 / 5.12f;

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
	}

	// Rooms and prefabs, as the level's scene file would hold them ------------------------------------

	static GameObject Trigger(Transform parent, string name, Vector3 local, GameObject destination) {
		GameObject t = Solid(parent, name, "interact", local, Vector3.one, typeof(Renderer), typeof(COD_GenericTrigger));
		t.GetComponent<COD_GenericTrigger>().destination = destination;
		return t;
	}

	static void DrawerRoom() {
		GameObject chestView = Scenes.View("ChestView", Quaternion.Euler(0, 90, 0));
		Trigger(null, "ToChest", new Vector3(0.5f, 0.5f, 10), chestView);
		COD_FullInteract chest = Interact(chestView.transform, "Chest", new Vector3(0, 0, 6), "Chest");
		COD_DrawerPuzzles puzzles = Sound(Spec(chest, typeof(COD_DrawerPuzzles)), 1).GetComponent<COD_DrawerPuzzles>();
		puzzles.origin = chestView;
		GameObject drawer = Solid(chestView.transform, "Drawers_Bottom", "Untagged", new Vector3(0, -3, 6), Vector3.one, typeof(Renderer), typeof(COD_BotDrawer));
		Solid(drawer.transform, "Drawers_BottomHit", "Untagged", Vector3.zero, Vector3.one);

		// The sliding puzzle: 4 x 4 cells of 1.22 centred on COD_SlidingPuzzle's grid points, seen
		// from behind (as the blocks' drag maths has it) so that 5.12 units fill the screen height.
		GameObject sliding = puzzles.slidingPuzzlePrefab = Engine.Prefab("SlidingPuzzle");
		sliding.AddComponent<COD_SlidingPuzzle>();
		Obj(sliding.transform, "CamPos", "Untagged", new Vector3(-4.49f, -2.56f, 1 + 2.56f / Mathf.Tan(30 * Mathf.Deg2Rad))).transform.localRotation = Quaternion.Euler(0, 180, 0);
		Solid(sliding.transform, "WallR", "Untagged", new Vector3(-1.55f, -2.56f, 1), new Vector3(1, 6, 1));
		Solid(sliding.transform, "WallL", "Untagged", new Vector3(-7.43f, -2.56f, 1), new Vector3(1, 6, 1));
		Solid(sliding.transform, "WallT", "Untagged", new Vector3(-4.49f, 0.38f, 1), new Vector3(6, 1, 1));
		Solid(sliding.transform, "WallB", "Untagged", new Vector3(-4.49f, -5.5f, 1), new Vector3(6, 1, 1));
		COD_SlidingBlock key = Solid(sliding.transform, "A", "slidingPiece", new Vector3(-2.66f, -0.73f, 1), new Vector3(1.2f, 1.2f, 0.5f), typeof(COD_SlidingBlock)).GetComponent<COD_SlidingBlock>();
		key.keyBlock = true;
		key.exitPoint = new Vector2(-5.1f, -0.73f);
		Solid(sliding.transform, "B", "slidingPiece", new Vector3(-6.32f, -0.73f, 1), new Vector3(1.2f, 1.2f, 0.5f), typeof(COD_SlidingBlock));

		puzzles.rotatingPuzzlePrefab = RotatingPrefab();
	}

	/// <summary>Made at (0, 0, 45), the camera in front of it; pieces R1 to R3 stand 1, 2 and 3 quarter turns short of upright.</summary>
	static GameObject RotatingPrefab() {
		GameObject rotating = Engine.Prefab("RotatingPuzzle");
		rotating.AddComponent<COD_RotatingPuzzle>();
		Obj(rotating.transform, "CamPos", "Untagged", new Vector3(0.5f, 0.5f, -5));
		for (int i = 1; i <= 3; i++)
			Solid(rotating.transform, "R" + i, "rotatingPiece", new Vector3(3 * i - 5.5f, 0.5f, 0), new Vector3(2, 2, 1), typeof(Renderer), typeof(COD_RotatingPiece)).transform.localRotation = Quaternion.Euler(0, 0, -90 * i);
		return rotating;
	}

	static void StartersRoom() {
		GameObject desk = Scenes.View("Desk", Quaternion.Euler(0, 90, 0));
		COD_SlidingStart sliding = Solid(null, "SlidingStart", "envInteract", new Vector3(0.5f, 0.5f, 10), Vector3.one, typeof(COD_SlidingStart)).GetComponent<COD_SlidingStart>();
		sliding.origin = desk;
		// Made at (0, 4000, 0), far from the room.
		sliding.puzzlePrefab = Engine.Prefab("Puzzle");
		Obj(sliding.puzzlePrefab.transform, "CamPos", "Untagged", new Vector3(0, 0, -5));
		Solid(desk.transform, "RotatingStart", "envInteract", new Vector3(0, 0, 10), Vector3.one, typeof(COD_RotatingStart)).GetComponent<COD_RotatingStart>().puzzlePrefab = RotatingPrefab();
	}

	static void GridRoom() {
		COD_Item piece = Solid(null, "Puzzle Piece", "item", new Vector3(-2, 0.5f, 10), Vector3.one, typeof(COD_Item)).GetComponent<COD_Item>();
		piece.itemName = "Puzzle Piece";
		piece.cuTex = Tex("piece");
		piece.uses = 1;
		GameObject view = Scenes.View("PuzzleView", Quaternion.Euler(0, 180, 0));
		Trigger(null, "ToPuzzle", new Vector3(3, 0.5f, 10), view);
		COD_FullInteract box = Interact(null, "Box3x3", new Vector3(0.5f, 0.5f, -10), "Box3x3");
		box.itemNeeded = box.saveTrigger = true;
		box.reqItem = "Puzzle Piece";
		box.fText = "Something is missing.";
		COD_3x3Start start = Sound(Spec(box, typeof(COD_3x3Start)), 1).GetComponent<COD_3x3Start>();
		start.origin = view;

		// The grid as COD_3x3Start turns it, (-90, 90, 0) at (0, 0, 100): slots 6.25 apart in world x and y,
		// the board behind the pieces, each piece's sensors in front of its neighbours, the camera in front.
		GameObject grid = start.puzzlePrefab = Engine.Prefab("GridPuzzle");
		grid.transform.position = new Vector3(0, 0, 100);
		grid.transform.rotation = Quaternion.Euler(-90, 90, 0);
		grid.AddComponent<COD_GridPuzzle>();
		Func<string, string, Vector3, GameObject> place = (name, tag, world) => {
			GameObject go = Obj(grid.transform, name, tag, grid.transform.InverseTransformPoint(world));
			go.transform.rotation = Quaternion.identity;
			return go;
		};
		place("CamPos", "Untagged", new Vector3(0.5f, 0.5f, 80));
		place("Board", "Untagged", new Vector3(0, 0, 102)).AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
		GameObject pieceSlot = place("PieceSlot", "interact", new Vector3(12, 0, 100));
		pieceSlot.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		pieceSlot.AddComponent<COD_StartPuzzle>().reqItem = "Puzzle Piece";
		for (int i = 0; i < 9; i++) {
			Vector3 slot = new Vector3(6.25f * (i % 3 - 1), 6.25f * (i / 3 - 1), 100);
			if (i == 1) continue;
			// P sits right of the free slot, where it belongs.
			GameObject p = place(i == 2 ? "P" : "Piece" + i, "3x3Piece", slot);
			p.AddComponent<BoxCollider>().size = new Vector3(6, 6, 1);
			p.AddComponent<COD_PuzzlePiece>().destination = i == 2 ? slot - new Vector3(6.25f, 0, 0) : slot;
			Sound(p, 0.2f);
			Obj(p.transform, "LeftSensor", "Untagged", new Vector3(-6.25f, 0, -5));
			Obj(p.transform, "RightSensor", "Untagged", new Vector3(6.25f, 0, -5));
			Obj(p.transform, "TopSensor", "Untagged", new Vector3(0, 6.25f, -5));
			Obj(p.transform, "BotSensor", "Untagged", new Vector3(0, -6.25f, -5));
		}
	}

	static void PhaseRoom() {
		GameObject startView = GameObject.Find("StartView"), whiteOut = Hidden("WhiteOut", 0, "Untagged");
		COD_PhaseTo1 to1 = Sound(Obj(null, "PhaseTo1", "Untagged", new Vector3(0, -20, 0), typeof(COD_PhaseTo1)), 2).GetComponent<COD_PhaseTo1>();
		to1.whiteOut = whiteOut;
		COD_PhaseTo2 to2 = Sound(Solid(null, "PhaseTo2", "interact", new Vector3(4, 0.5f, 10), Vector3.one, typeof(Renderer), typeof(COD_PhaseTo2)), 2).GetComponent<COD_PhaseTo2>();
		to2.whiteOut = whiteOut;
		to2.destination = Scenes.View("Beyond", Quaternion.Euler(0, 180, 0));

		COD_FullInteract diary = Interact(null, "Diary", new Vector3(-3, 0.5f, 10), "DN");
		diary.oneShot = diary.isDestroyed = true;
		COD_FullInteract dial = Interact(null, "Dial", new Vector3(0.5f, 0.5f, 10), "Dial");
		GameObject dialView = Scenes.View("DialView", Quaternion.Euler(0, 90, 0));
		Spec(dial, typeof(COD_StartPhasePuzzle), typeof(COD_PhaseStart)).GetComponent<COD_StartPhasePuzzle>().destination = dialView;

		// The dial in its view: the digits N1 to N4 with a button above and below N2 to N4, and the
		// wall planes that mirror the digits.
		COD_PhasePuzzle puzzle = Obj(dialView.transform, "Dial_Mgr", "Untagged", new Vector3(0, 0, 5), typeof(COD_PhasePuzzle)).GetComponent<COD_PhasePuzzle>();
		for (int i = 0; i < 10; i++) typeof(COD_PhasePuzzle).GetField("tex" + i).SetValue(puzzle, Tex(i.ToString()));
		puzzle.mainPhase = Obj(null, "PhaseWall", "Untagged", new Vector3(0.5f, 0.5f, -30));
		foreach (string part in new[] { "PhaseN2", "PhaseN3", "PhaseN4", "Phase_Dates" }) Obj(puzzle.mainPhase.transform, part, "Untagged", Vector3.zero, typeof(Renderer));
		puzzle.destination = startView;
		puzzle.phaseTrigger = to1.gameObject;
		for (int n = 1; n <= 4; n++) {
			Obj(puzzle.transform, "N" + n, "Untagged", new Vector3(n - 2.5f, 0, 0), typeof(Renderer));
			if (n == 1) continue;
			Sound(Solid(puzzle.transform, "Up" + n, "rotatingPiece", new Vector3(n - 2.5f, 1, 0), Vector3.one * 0.8f, typeof(COD_PhaseIncrease)), 0.2f).GetComponent<COD_PhaseIncrease>().n = n;
			Sound(Solid(puzzle.transform, "Down" + n, "rotatingPiece", new Vector3(n - 2.5f, -1, 0), Vector3.one * 0.8f, typeof(COD_PhaseDecrease)), 0.2f).GetComponent<COD_PhaseDecrease>().n = n;
		}
	}

	const string Letters = "ABCDEFGHIKLMNOPRSTUVWY";

	// A board that the scene already holds waits for the note without an error, and the note
	// opens it.
	[Fact]
	public void OldNoteBoardInTheSceneWaitsForTheNote() {
		Level(1, () => {
			GameObject board = (GameObject) UnityEngine.Object.Instantiate(OldNoteRoom(), new Vector3(0, 0, -4000), Quaternion.identity);
			board.name = "OldNoteHitboxes";
			foreach (GUITexture g in board.GetComponentsInChildren(typeof(GUITexture))) g.enabled = false;
		});
		StartMenu();
		NewGame();
		NoErrors();
		TapOn("OldNote");
		Tap("NoteManager");
		Engine.Run(0.6f);
		Tap("NoteButton(Clone)");
		Engine.Run(0.1f);
		Assert.Same(GameObject.Find("OldNoteHitboxes").transform.Find("CamPos"), Camera.main.transform.parent);
		Assert.Single(Engine.SceneObjects(), o => o.name == "OldNoteHitboxes");
		NoErrors();
	}

	static GameObject OldNoteRoom() {
		// The note's close-up: the letters on the note, the camera spot, and the GUI rows laid out
		// from the bottom centre of the screen, in front of the notes pane. CloseHit hands its taps
		// to the root, as the selection overlay does to its slot.
		GameObject boxes = Engine.Prefab("OldNoteHitboxes");
		boxes.tag = "UITrigger";
		COD_OldNoteMgr mgr = boxes.AddComponent<COD_OldNoteMgr>();
		mgr.msg = "An old note.";
		for (int i = 1; i <= 26; i++) typeof(COD_OldNoteMgr).GetField("t" + i).SetValue(mgr, Tex("L" + i));
		Obj(boxes.transform, "CamPos", "Untagged", new Vector3(0, 0, -5));
		for (int i = 0; i < Letters.Length; i++)
			Obj(boxes.transform, Letters[i].ToString(), "Untagged", new Vector3(i % 11 * 0.4f - 2, i / 11 * 0.5f, 0), typeof(Renderer), typeof(COD_OldNoteLetter)).GetComponent<COD_OldNoteLetter>().defTex = Tex("default");
		Func<Transform, string, float, string, GameObject> gui = (parent, name, z, tag) => {
			GameObject g = Scenes.Gui(parent, name, z, tag);
			if (parent == boxes.transform) g.transform.localPosition = new Vector3(0.5f, 0, z);
			return g;
		};
		foreach (string part in new[] { "CloseHit", "GradientUpper", "GradientLower" }) gui(boxes.transform, part, 4020, part == "CloseHit" ? "SelectedGraphic" : "Untagged");
		Texture2D[] b = Enumerable.Range(0, 27).Select(i => Tex("b" + i)).ToArray();
		foreach (string row in new[] { "Upper", "Lower" }) {
			Transform dividers = gui(boxes.transform, "Dividers" + row, 4020, "Untagged").transform;
			for (int i = 1; i <= 10; i++) gui(dividers, i.ToString(), 0, "Untagged");
			Transform symbols = gui(boxes.transform, "Symbols" + row, 4030, "Untagged").transform;
			foreach (int n in row == "Upper" ? new[] { 2, 5, 6, 8, 9, 10, 12, 15, 17, 19, 21 } : new[] { 1, 3, 4, 7, 11, 13, 14, 16, 18, 20, 21 }) {
				bool isReset = row == "Lower" && n == 21;
				GameObject symbol = Scenes.Gui(symbols, n.ToString(), 0, "UITrigger", isReset ? typeof(COD_OldNoteReset) : typeof(COD_OldNoteButton));
				// The two that the board's back button would cover stand higher.
				if (row == "Lower" && (n == 14 || isReset)) symbol.transform.localPosition = new Vector3(0, 0.2f, 0);
				Scenes.Gui(symbol.transform, "Letter", 1, "Untagged");
				if (isReset) continue;
				COD_OldNoteButton button = symbol.GetComponent<COD_OldNoteButton>();
				button.number = n;
				button.linkedLetter = boxes.transform.Find(Letters[n - 1].ToString()).gameObject;
				for (int i = 0; i <= 26; i++) typeof(COD_OldNoteButton).GetField("t" + i).SetValue(button, b[i]);
			}
		}

		// The board's back button, where the camera's (hidden while the board shows) stands.
		Scenes.Gui(boxes.transform, "NoteBB", 0, "UITrigger", typeof(COD_NoteBB)).transform.localPosition = new Vector3(0.5f, 0.5f, 4040);

		GameObject display = Engine.Prefab("OldLookingNote");
		display.AddComponent<COD_OldNoteDisplay>().noteHitBoxes = boxes;
		GameObject raw = Engine.Prefab("OldLookingNoteData");
		COD_RawNote data = raw.AddComponent<COD_RawNote>();
		data.nonStandard = true;
		data.nonStandardPrefab = display;
		data.ID = "OldLookingNote";
		data.title = "An old note";
		data.body = "";
		COD_NoteInteract note = Solid(null, "OldNote", "envInteract", new Vector3(0.5f, 0.5f, 10), Vector3.one, typeof(COD_NoteInteract)).GetComponent<COD_NoteInteract>();
		note.note = raw;
		note.reference = "OldNote";
		note.text = "";
		return boxes;
	}
}
