using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : RoomTest {
	static readonly Vector2 Middle = new Vector2(512, 300);
	// What each test puts in a level besides the frame, as the level's scene file would hold it.
	Action<int> room = level => { };
	// The level each level's door (in front of the start view) leads to.
	readonly int[] door = { 0, 2, 1, 0 };

	public LevelTests() {
		for (int l = 1; l <= 3; l++) {
			int n = l;
			Level(n, () => room(n));
		}
	}

	void Door(int level) {
		Solid(null, "Door", "interact", new Vector3(0.5f, 0.5f, 10), Vector3.one * 4, typeof(Renderer), typeof(COD_SwitchLevel)).GetComponent<COD_SwitchLevel>().level = door[level];
	}

	static int Count(string name) { return Engine.SceneObjects().Count(o => o.name == name); }
	static float Alpha(GameObject go) { return go.guiTexture.color.a; }

	/// <summary>The main camera looks the way these world angles point.</summary>
	static void Facing(Vector3 euler) {
		Assert.InRange(Vector3.Distance(Camera.main.transform.forward, Quaternion.Euler(euler) * Vector3.forward), 0, 0.01f);
	}

	// Managers made once and kept over levels 1-3, dropped in level 0; progress saved; the
	// level's fade-in with the music ramp, the phase-in, and the intro played once.
	[Fact]
	public void LevelStartKeepsManagersFadesInAndPlaysTheIntroOnce() {
		Saved("SoundVolume", 40f);
		StartMenu();
		room = level => {
			Door(level);
			if (level == 1) {
				Hidden("FadeIn", 200, "Untagged", typeof(COD_FadeLevelIn));
				GameObject intro = Hidden("Intro", 300, "Untagged", typeof(COD_IntroSequence));
				intro.AddComponent<AudioSource>().clip = Scenes.Clip(55);
				COD_IntroSequence seq = intro.GetComponent<COD_IntroSequence>();
				seq.companyLogo = Hidden("CompanyLogo", 301, "Untagged", typeof(COD_IntroGraphic));
				seq.quabetraLogo = Hidden("QuabetraLogo", 301, "Untagged", typeof(COD_IntroGraphic));
			}
			if (level == 2) Hidden("PhaseIn", 200, "Untagged", typeof(COD_PhaseIn)).GetComponent<COD_PhaseIn>().reference = "Level2Phase";
		};
		NewGame(1);
		Assert.Equal(1, Application.loadedLevel);
		GameObject[] managers = { GameObject.Find("InventoryManager"), GameObject.Find("NoteManager"), GameObject.Find("OptionsManager") };
		foreach (GameObject m in managers) Assert.Equal(1, Count(m.name));
		Assert.Equal(1, PlayerPrefs.GetInt("lastLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameInProgress"));
		GameObject fade = GameObject.Find("FadeIn"), intro = GameObject.Find("Intro");
		AudioSource music = GameObject.Find("MusicMgr").audio;
		Engine.Run(0.1f);
		Assert.True(fade.guiTexture.enabled);
		Assert.InRange(Alpha(fade), 0.7f, 0.75f);
		Assert.InRange(music.volume, 0, 0.05f);
		Assert.Contains("Please ensure your device has sound enabled.", Engine.Drawn);
		Engine.Key(KeyCode.Escape); // the intro has the controls off: no exit window
		Engine.Run(3.4f);
		Assert.Null(GameObject.Find("ConfirmationScreen(Clone)"));
		Assert.True(intro.audio.isPlaying);
		Assert.Equal(0.4f, intro.audio.volume, 3); // 0.01 x SoundVolume 40
		Assert.Equal(0.5f, music.volume, 3);
		Engine.Run(0.5f);
		Assert.False(fade);
		GameObject company = GameObject.Find("CompanyLogo");
		Engine.Run(15.5f);
		Assert.Equal(0.5f, Alpha(company));
		Engine.Run(31);
		Assert.False(PlayerPrefs.HasKey("IntroPlayed"));
		Engine.Run(6);
		Assert.Equal(1, PlayerPrefs.GetInt("IntroPlayed"));
		Engine.Run(4);
		Assert.False(intro);

		// The controls are back: the door leads to level 2, where the phase-in plays.
		PlayerPrefs.SetInt("Level2Phase", 1);
		Host.Tap(Middle);
		Assert.Equal(2, Application.loadedLevel);
		for (int i = 0; i < 3; i++) Assert.Same(managers[i], GameObject.Find(managers[i].name));
		foreach (GameObject m in managers) Assert.Equal(1, Count(m.name));
		Assert.Equal(2, PlayerPrefs.GetInt("lastLevel"));
		GameObject phase = GameObject.Find("PhaseIn");
		music = GameObject.Find("MusicMgr").audio;
		Engine.Run(0.1f);
		Assert.InRange(Alpha(phase), 0.48f, 0.5f);
		Assert.True(Camera.main.fov > 90);
		Assert.InRange(music.volume, 0, 0.05f);
		Engine.Run(3);
		Assert.False(phase);
		Assert.Equal(45, Camera.main.fov);
		Assert.Equal(0, PlayerPrefs.GetInt("Level2Phase"));
		Assert.Equal(0.5f, music.volume, 3);

		// Back in level 1 the intro is gone at once; from there the door leads to level 0.
		door[1] = 0;
		Host.Tap(Middle);
		Assert.Equal(1, Application.loadedLevel);
		Engine.Run(4);
		Assert.Null(GameObject.Find("Intro"));
		Host.Tap(Middle);
		Assert.Equal(0, Application.loadedLevel);
		foreach (GameObject m in managers) Assert.Equal(0, Count(m.name));
		NoErrors();
	}

	// Drags on the background turn the camera, the pitch kept within minY..maxY; the angle
	// saved on leaving (Escape, Yes) comes back when the level is loaded again.
	[Fact]
	public void DragTurnsCameraAndSavedAngleComesBack() {
		StartMenu();
		NewGame();
		COD_SphericalCamera look = Camera.main.GetComponent<COD_SphericalCamera>();
		Host.Drag(new Vector2(700, 10), new Vector2(300, 590));
		Assert.Equal(80, look.rotationX, 3);
		Assert.Equal(look.minY, look.rotationY);
		Host.Drag(new Vector2(500, 590), new Vector2(500, 10));
		Assert.Equal(56, look.rotationY, 3);
		Host.Drag(new Vector2(500, 590), new Vector2(500, 10));
		Assert.Equal(look.maxY, look.rotationY);
		Engine.Run(1);
		Facing(new Vector3(-60, 80, 0));

		Engine.Key(KeyCode.Escape);
		Engine.Frame();
		Engine.Run(1);
		Tap("Yes");
		Engine.Frame();
		Assert.True(Engine.QuitRequested);
		Restart();
		Continue(1);
		Assert.Equal(1, Application.loadedLevel);
		look = Camera.main.GetComponent<COD_SphericalCamera>();
		Assert.Equal(80, look.rotationX, 3);
		Assert.Equal(60, look.rotationY);
		Engine.Run(1);
		Facing(new Vector3(-60, 80, 0));
		NoErrors();
	}

	/// <summary>An area of views whose planes COD_HidePlanes hides until a jump leads in.</summary>
	static GameObject Area(string name, float yaw) {
		GameObject area = Scenes.View(name, Quaternion.Euler(0, yaw, 0));
		area.transform.Find("CamPos").localRotation = Quaternion.identity;
		Scenes.Child(area.transform, "Wall", 0, typeof(Renderer));
		area.AddComponent<COD_HidePlanes>();
		return area;
	}

	/// <summary>A hatch ahead in an area, which a double tap jumps through (COD_FullInteract's SpecAction).</summary>
	static void Hatch(GameObject area, GameObject destination) {
		COD_FullInteract hatch = Interact(Solid(area.transform, "Hatch", "envInteract", new Vector3(0, 0, 10), Vector3.one * 4, typeof(Renderer)), area.name + "Hatch");
		hatch.isDestroyed = hatch.tempDestroyed = true;
		Spec(hatch, typeof(COD_BlackBox)).GetComponent<COD_BlackBox>().destination = destination;
	}

	// A trigger cross-fades to its view with rotation off; black boxes jump between hidden
	// areas without a fade, and a used one-shot comes back in its area inert; the back button cross-fades back to the start view, rotation on.
	[Fact]
	public void TriggersBlackBoxesAndBackButtonMoveBetweenViews() {
		StartMenu();
		room = level => {
			GameObject cupboard = Area("Cupboard", 90), inside = Area("Inside", 180);
			cupboard.AddComponent<AudioSource>().clip = Scenes.Clip(2);
			cupboard.AddComponent<COD_CheckBoxOpen>();
			Solid(null, "Shelf", "interact", new Vector3(0.5f, 0.5f, 10), Vector3.one * 4, typeof(Renderer), typeof(COD_GenericTrigger)).GetComponent<COD_GenericTrigger>().destination = cupboard;
			Hatch(cupboard, inside);
			Hatch(inside, cupboard);
			COD_FullInteract crate = Interact(Solid(cupboard.transform, "Crate", "envInteract", new Vector3(4, 0, 10), Vector3.one), "Crate");
			crate.oneShot = crate.isDestroyed = crate.tempDestroyed = true;
			crate.item = Item("Coin").gameObject;
		};
		NewGame();
		Transform cam = Camera.main.transform, start = cam.parent;
		GameObject fader = GameObject.Find("TransitionManager"), cupboard = GameObject.Find("Cupboard"), inside = GameObject.Find("Inside");
		COD_FadeCamera fade = fader.GetComponent<COD_FadeCamera>();
		Host.Tap(Middle);
		Assert.True(fade.fading && fader.guiTexture.enabled);
		Engine.Run(0.25f);
		Assert.InRange(Alpha(fader), 0.25f, 0.3f);
		Assert.Same(start, cam.parent);
		Engine.Run(0.25f);
		Assert.Same(cupboard.transform, cam.parent);
		Assert.InRange(Alpha(fader), 0.45f, 0.5f);
		Engine.Run(0.5f);
		Assert.False(fade.fading || fader.guiTexture.enabled);
		Assert.Equal(0, Alpha(fader));
		Assert.Equal(cupboard.transform.Find("CamPos").position, cam.position);
		Host.Drag(new Vector2(300, 560), new Vector2(700, 560));
		Engine.Run(0.5f);
		Facing(new Vector3(0, 90, 0));
		Assert.Same(start, cam.Find("BackButton").GetComponent<COD_BackButton>().dest);

		Renderer cupboardWall = cupboard.transform.Find("Wall").renderer, insideWall = inside.transform.Find("Wall").renderer;
		Assert.False(cupboardWall.enabled || insideWall.enabled);
		DoubleTap(OnScreen("Crate"));
		Engine.Frame();
		Assert.Equal("Coin", Slot(0));
		Host.Tap(Middle);
		Host.Tap(Middle);
		Facing(new Vector3(0, 180, 0));
		Assert.False(fade.fading || fader.guiTexture.enabled);
		Assert.True(insideWall.enabled);
		Assert.False(cupboardWall.enabled);
		Transform hatch = cupboard.transform.Find("Hatch");
		Assert.True(hatch.renderer.enabled && hatch.collider.enabled);
		Assert.False(cupboard.audio.enabled);
		Engine.Run(1.5f);
		Host.Tap(Middle);
		Host.Tap(Middle);
		Facing(new Vector3(0, 90, 0));
		Assert.True(cupboardWall.enabled);
		Assert.False(insideWall.enabled);
		Engine.Run(1.5f);
		DoubleTap(OnScreen("Crate")); // back, the used one-shot crate gives nothing more
		Engine.Frame();
		Assert.Equal("blank", Slot(1));

		Tap("BackButton");
		Engine.Run(1);
		Assert.Same(start, cam.parent);
		Assert.False(fade.fading);
		Assert.Equal(0.5f, Alpha(cam.Find("BackButton").gameObject));
		Assert.Same(start, cam.Find("BackButton").GetComponent<COD_BackButton>().dest);
		Facing(Vector3.zero);
		Host.Drag(new Vector2(300, 300), new Vector2(700, 300));
		Engine.Run(1);
		Facing(new Vector3(0, -80, 0));
		NoErrors();
	}

	// The options button fades the pane in over the notes button; Audio and Controls open
	// their panels and come back; the back button closes the pane.
	[Fact]
	public void InGameOptionsOpenPanelsCloseAndExit() {
		StartMenu();
		NewGame();
		GameObject options = GameObject.Find("OptionsManager"), notes = GameObject.Find("NoteManager");
		Transform ui = options.transform.Find("OptionsUI"), group = ui.Find("Options");
		Assert.Equal(0.5f, Alpha(notes));
		Tap("OptionsManager");
		Engine.Run(1);
		Assert.Equal(0.5f, Alpha(ui.gameObject));
		Assert.False(options.guiTexture.enabled);
		Assert.Equal(0, Alpha(notes));
		Assert.Equal(0.5f, Alpha(group.Find("Audio").gameObject));
		foreach (string panel in new[] { "Audio", "Controls" }) {
			Tap(group.Find(panel).guiTexture);
			Engine.Run(1.5f);
			Transform shown = ui.Find(panel);
			Assert.False(group.gameObject.active);
			Assert.Equal(0.5f, Alpha(shown.Find("Header").gameObject));
			Tap(shown.Find("BackButton").guiTexture);
			Engine.Run(1.5f);
			Assert.False(shown.gameObject.active);
			Assert.Equal(0.5f, Alpha(group.Find("Header").gameObject));
		}
		Tap(group.Find("BackButton").guiTexture);
		Engine.Run(1);
		Assert.False(ui.gameObject.active);
		Assert.True(options.guiTexture.enabled);
		Assert.Equal(0.5f, Alpha(options));
		Assert.Equal(0.5f, Alpha(notes));
		NoErrors();
	}
}
