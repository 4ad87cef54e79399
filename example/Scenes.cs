// The scene data that Unity's scene and prefab files would hold, built in code (we have neither the
// scenes nor the art): the start menu (level 0) with the prefabs it takes, and a level's frame
// (levels 1 to 3). Textures are blank of a plain size and clips are silent of a plain length. The
// start and the tests both build from here, so a test starts from what a player gets.
using System;
using UnityEngine;

public static class Scenes {

	/// <summary>The prefabs, made once per Register; tests may fill in their scene data.</summary>
	public static GameObject GameManager, OptionsPane, LoadingScreen, Confirmation;
	public static GameObject InventoryManager, NoteManager, OptionsManager;

	public static void Register() {
		MakePrefabs();
		Engine.RegisterLevel(0, Menu);
		for (int level = 1; level <= 3; level++) Engine.RegisterLevel(level, LevelFrame);
	}

	public static Texture2D Blank(int width, int height) {
		return new Texture2D(width, height) { name = "blank" };
	}

	public static AudioClip Clip(float length) {
		return new AudioClip("silence", length);
	}

	/// <summary>A child object at (0, 0, z) under its parent, with these components added.</summary>
	public static GameObject Child(Transform parent, string name, float z, params Type[] components) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(0, 0, z);
		go.transform.localRotation = Quaternion.identity;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A GUITexture element showing a blank texture, tagged as the game routes its taps.</summary>
	public static GameObject Gui(Transform parent, string name, float z, string tag, params Type[] components) {
		GameObject go = Child(parent, name, z);
		go.tag = tag;
		go.AddComponent<GUITexture>().texture = Blank(256, 64);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static GameObject Music() {
		GameObject music = new GameObject("MusicMgr");
		music.AddComponent<AudioSource>().clip = Clip(120);
		music.AddComponent<COD_MusicController>();
		return music;
	}

	static void MakePrefabs() {
		// The loading screen and the confirmation window.
		LoadingScreen = Engine.Prefab("LoadingScreen");
		LoadingScreen.AddComponent<GUITexture>();
		LoadingScreen.AddComponent<COD_LoadScreen>();
		Gui(LoadingScreen.transform, "Text", 1, "Untagged");

		Confirmation = Engine.Prefab("ConfirmationScreen");
		Confirmation.AddComponent<GUITexture>().enabled = false;
		COD_ConfirmationScreen conf = Confirmation.AddComponent<COD_ConfirmationScreen>();
		conf.exitGame = Blank(512, 128);
		conf.exitGame.name = "exitGame";
		conf.newGame = Blank(512, 128);
		conf.newGame.name = "newGame";
		Gui(Confirmation.transform, "Yes", 1, "UITrigger", typeof(COD_ConfYes)).guiTexture.enabled = false;
		Gui(Confirmation.transform, "No", 1, "UITrigger", typeof(COD_ConfNo)).guiTexture.enabled = false;
		Gui(Confirmation.transform, "Text", 1, "Untagged").guiTexture.enabled = false;

		// The managers that the GameManager makes in a level.
		InventoryManager = Engine.Prefab("InventoryManager");
		InventoryManager.AddComponent<GUITexture>().texture = Blank(240, 1024);
		COD_InventoryManager inv = InventoryManager.AddComponent<COD_InventoryManager>();
		inv.blankTex = Blank(128, 128);
		inv.invTile = Engine.Prefab("InvTile");
		inv.invTile.AddComponent<GUITexture>().texture = inv.blankTex;
		inv.invTile.AddComponent<COD_InvItem>().defaultTexture = inv.blankTex;
		Gui(inv.invTile.transform, "Selected", 1, "SelectedGraphic", typeof(COD_SelectedIcon));
		inv.crosshair = Engine.Prefab("Crosshair");
		inv.crosshair.AddComponent<GUITexture>().enabled = false;
		inv.crosshair.AddComponent<COD_DragItem>();
		Gui(InventoryManager.transform, "Arrow", 0, "Untagged");
		Child(InventoryManager.transform, "ItemDB", 0, typeof(COD_ItemDatabase));

		NoteManager = Engine.Prefab("NoteManager");
		NoteManager.tag = "UITrigger";
		NoteManager.AddComponent<GUITexture>().texture = Blank(128, 128);
		COD_NoteManager notes = NoteManager.AddComponent<COD_NoteManager>();
		// The pane's frame is hidden in the editor: COD_NoteFrame shows it.
		Transform noteUI = Gui(NoteManager.transform, "NoteUI", 2, "Untagged", typeof(COD_NoteFrame)).transform;
		noteUI.guiTexture.enabled = false;
		foreach (string piece in new[] { "NF_TL", "NF_T", "NF_TR", "NF_L", "NF_M", "NF_R", "NF_BL", "NF_B", "NF_BR" })
			Gui(noteUI, piece, 1, "Untagged").guiTexture.enabled = false;
		Gui(noteUI, "NF_TBG", 1, "Untagged");
		Gui(noteUI, "NF_BBG", 1, "Untagged");
		Gui(noteUI, "CloseButton", 3, "UITrigger", typeof(COD_CloseNotes));
		Child(NoteManager.transform, "NoteDB", 0, typeof(COD_NoteDB));
		notes.notePrefab = Engine.Prefab("NoteButton");
		notes.notePrefab.tag = "NoteButton";
		notes.notePrefab.AddComponent<GUITexture>();
		COD_NoteButton button = notes.notePrefab.AddComponent<COD_NoteButton>();
		button.nFont = button.lFont = button.xlFont = new Font();
		Child(notes.notePrefab.transform, "NoteTitle", 1, typeof(GUIText));
		notes.noteDisp = Engine.Prefab("NoteDisplay");
		notes.noteDisp.tag = "NoteButton";
		notes.noteDisp.AddComponent<GUITexture>();
		COD_NoteDisplay display = notes.noteDisp.AddComponent<COD_NoteDisplay>();
		display.handFG = Blank(512, 512);
		display.logo = Blank(420, 300);
		display.tStyle = display.titleStyle = display.titleStyleL = display.titleStyleXL = new GUIStyle();
		display.bStyle = display.bodyStyle = display.bodyStyleL = display.bodyStyleXL = new GUIStyle();
		foreach (string part in new[] { "PaperBG", "ScrollIndicator", "Hand_BG" }) Gui(notes.noteDisp.transform, part, -1, "Untagged");

		OptionsManager = Engine.Prefab("OptionsManager");
		OptionsManager.tag = "UITrigger";
		OptionsManager.AddComponent<GUITexture>().texture = Blank(128, 128);
		OptionsManager.AddComponent<COD_OptionsManager>();
		Transform optionsUI = Gui(OptionsManager.transform, "OptionsUI", 2, "Untagged").transform;
		foreach (string piece in new[] { "OF_TL", "OF_T", "OF_TR", "OF_L", "OF_M", "OF_R", "OF_BL", "OF_B", "OF_BR" })
			Gui(optionsUI, piece, 1, "Untagged");
		Transform igOptions = Child(optionsUI, "Options", 2, typeof(COD_IGOptionsGroup)).transform;
		Gui(igOptions, "Header", 0, "Untagged");
		Gui(igOptions, "Audio", 0, "UITrigger", typeof(COD_AudioButton));
		Gui(igOptions, "Controls", 0, "UITrigger", typeof(COD_ControlsButton));
		Gui(igOptions, "Exit", 0, "UITrigger", typeof(COD_ExitGame));
		Gui(igOptions, "BackButton", 0, "UITrigger", typeof(COD_OptionsClose));
		AudioPanel(optionsUI, typeof(COD_IGAudioGroup));
		ControlsPanel(optionsUI);

		GameManager = Engine.Prefab("GameManager");
		COD_GameManager gm = GameManager.AddComponent<COD_GameManager>();
		gm.iMgrPrefab = InventoryManager;
		gm.nMgrPrefab = NoteManager;
		gm.oMgrPrefab = OptionsManager;
		gm.cSPrefab = Confirmation;
		COD_TextManager text = GameManager.AddComponent<COD_TextManager>();
		text.subTop = Blank(1024, 32);
		text.subMid = Blank(1024, 8);
		text.subBot = Blank(1024, 32);
		text.subStyleNormal = new GUIStyle { fontSize = 14 };
		text.subStyleHighRes = new GUIStyle { fontSize = 20 };
		text.subStyleHighest = new GUIStyle { fontSize = 32 };

		// The start menu's options: the options group, the audio and the controls panels.
		OptionsPane = Engine.Prefab("OptionsPane");
		Transform options = Child(OptionsPane.transform, "Options", 0, typeof(COD_OptionsGroup)).transform;
		Gui(options, "Header", 1, "Untagged");
		Gui(options, "Audio", 1, "UITrigger", typeof(COD_AudioButton));
		Gui(options, "Controls", 1, "UITrigger", typeof(COD_ControlsButton));
		Gui(options, "BackButton", 1, "UITrigger", typeof(COD_CloseOptions));
		AudioPanel(OptionsPane.transform, typeof(COD_AudioGroup)).GetComponent<COD_AudioGroup>().hasBackButton = true;
		ControlsPanel(OptionsPane.transform);
		// The pane itself is made at (0, 0, 0), so its groups carry the screen centre.
		foreach (Transform group in OptionsPane.transform) {
			group.localPosition = new Vector3(0.5f, 0.5f, 2);
			group.gameObject.SetActiveRecursively(false);
		}
	}

	static GameObject AudioPanel(Transform parent, Type group) {
		GameObject audio = Child(parent, "Audio", 2, group);
		foreach (string part in new[] { "Header", "MusicLabel", "SFXLabel", "MusicBar", "SFXBar" }) Gui(audio.transform, part, 0, "Untagged");
		Gui(audio.transform, "MusicSlider", 1, "NoteButton", typeof(COD_Slider)).GetComponent<COD_Slider>().id = "music";
		Gui(audio.transform, "SFXSlider", 1, "NoteButton", typeof(COD_Slider)).GetComponent<COD_Slider>().id = "sound";
		Gui(audio.transform, "BackButton", 0, "UITrigger", typeof(COD_AudioClose));
		audio.SetActiveRecursively(false);
		return audio;
	}

	static void ControlsPanel(Transform parent) {
		GameObject controls = Child(parent, "Controls", 2, typeof(COD_ControlsGroup));
		Gui(controls.transform, "Header", 0, "Untagged");
		Gui(controls.transform, "Image", 0, "Untagged").guiTexture.texture = Blank(1024, 512);
		Gui(controls.transform, "BackButton", 0, "UITrigger", typeof(COD_ControlsClose));
		controls.SetActiveRecursively(false);
	}

	/// <summary>Level 0: the menu camera with the title and the four buttons, the music, the credits.</summary>
	public static void Menu() {
		Music();

		GameObject credits = new GameObject("EndCredits");
		credits.tag = "UITrigger";
		credits.transform.position = new Vector3(0.5f, 0.5f, 20);
		credits.AddComponent<GUITexture>().texture = Blank(1024, 4096);
		credits.guiTexture.enabled = false;
		COD_EndCredits end = credits.AddComponent<COD_EndCredits>();
		end.levelZero = true;

		GameObject cam = new GameObject("Menu_Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0.5f, 0.5f, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<GUILayer>();
		COD_StartSystem start = cam.AddComponent<COD_StartSystem>();
		start.gMPrefab = GameManager;
		start.optionsPrefab = OptionsPane;
		Gui(cam.transform, "Title", 1, "Untagged");
		COD_NewGame newGame = Gui(cam.transform, "NewGame", 1, "UITrigger", typeof(COD_NewGame)).GetComponent<COD_NewGame>();
		newGame.level = 1;
		newGame.loadingScreen = LoadingScreen;
		newGame.confWindow = Confirmation;
		Gui(cam.transform, "LoadGame", 1, "UITrigger", typeof(COD_LoadLevel)).GetComponent<COD_LoadLevel>().loadingScreen = LoadingScreen;
		Gui(cam.transform, "Options", 1, "UITrigger", typeof(COD_OptionsButton));
		Gui(cam.transform, "Credits", 1, "UITrigger", typeof(COD_CreditsButton)).GetComponent<COD_CreditsButton>().credits = credits;
	}

	/// <summary>A level's frame: the camera in its start view inside the background, the back
	/// button, the view transitions and the music.</summary>
	public static void LevelFrame() {
		Music();

		GameObject transition = new GameObject("TransitionManager");
		transition.transform.position = new Vector3(0.5f, 0.5f, 50);
		transition.AddComponent<GUITexture>();
		transition.AddComponent<COD_FadeCamera>();

		GameObject startView = View("StartView", Quaternion.identity);
		GameObject cam = Child(startView.transform, "Main Camera", 0, typeof(Camera), typeof(GUILayer));
		cam.tag = "MainCamera";
		COD_SphericalCamera look = cam.AddComponent<COD_SphericalCamera>();
		look.minY = -60;
		look.maxY = 60;
		look.sensitivityX = 0.2f;
		look.sensitivityY = 0.2f;
		// In the start view the back button leads back to the start view itself.
		Gui(cam.transform, "BackButton", 0, "UITrigger", typeof(COD_BackButton)).GetComponent<COD_BackButton>().dest = startView.transform;

		// The background around the start view: six walls, 50 units out.
		for (int i = 0; i < 6; i++) {
			Vector3 axis = i % 3 == 0 ? Vector3.right : i % 3 == 1 ? Vector3.up : Vector3.forward;
			GameObject wall = Child(null, "Background", 0, typeof(BoxCollider));
			wall.tag = "sphere";
			wall.transform.position = new Vector3(0.5f, 0.5f, 0) + axis * (i < 3 ? 50 : -50);
			wall.GetComponent<BoxCollider>().size = Vector3.one * 100 - axis * 99;
		}
	}

	/// <summary>A view the camera can be taken to, with its "CamPos" where the camera stands.</summary>
	public static GameObject View(string name, Quaternion rotation) {
		GameObject view = new GameObject(name);
		view.transform.position = new Vector3(0.5f, 0.5f, 0);
		view.transform.rotation = rotation;
		Child(view.transform, "CamPos", 0);
		return view;
	}
}
