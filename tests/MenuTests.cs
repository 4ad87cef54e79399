using UnityEngine;
using Xunit;

/// <summary>The start menu's jobs, driven by taps on level 0 as the player drives them.</summary>
public class MenuTests : GameTest {
	const float U = 6; // posUnit at 1024 x 600: 1% of the screen height
	static readonly float Button = 430f / 73;

	/// <summary>The GUITexture at a path under an active object, e.g. "OptionsPane/Options/Header".</summary>
	static GUITexture G(string path) {
		string[] p = path.Split(new[] { '/' }, 2);
		Transform t = GameObject.Find(p[0]).transform;
		return (p.Length > 1 ? t.Find(p[1]) : t).guiTexture;
	}

	static Transform Pane(string name) { return GameObject.Find("OptionsPane").transform.Find(name); }

	static void AssertRect(Rect r, float x, float y, float w, float h) {
		Assert.Equal(x, r.x, 2); Assert.Equal(y, r.y, 2); Assert.Equal(w, r.width, 2); Assert.Equal(h, r.height, 2);
	}

	// Title and buttons from posUnit, one GameManager and OptionsPane, Load only with a game in progress, music volume.
	[Fact]
	public void StartMenuLaysOutAndShowsLoadOnlyForAGameInProgress() {
		Saved("MusicVolume", 70f);
		StartMenu();
		float title = 500f / 128;
		AssertRect(G("Title").ScreenRect(), 512 - 12.5f * title * U, 600 - 34 * U, 25 * title * U, 25 * U);
		string[] buttons = { "LoadGame", "NewGame", "Options", "Credits" };
		for (int i = 0; i < 4; i++)
			AssertRect(G(buttons[i]).ScreenRect(), 512 - 6 * Button * U, 300 - (6 + 14 * i) * U, 12 * Button * U, 12 * U);
		Assert.Single(Engine.SceneObjects(), o => o.name == "GameManager");
		Assert.Single(Engine.SceneObjects(), o => o.name == "OptionsPane");
		Assert.False(G("LoadGame").enabled);
		Assert.True(G("NewGame").enabled);
		Assert.Equal(0.5f, G("NewGame").color.a);
		Assert.Equal(0.01f * 70, Find<AudioSource>("MusicMgr").volume, 4);
		NoErrors();

		Saved("GameInProgress", 1);
		Restart();
		Assert.True(G("LoadGame").enabled);
		NoErrors();
	}

	// New Game wipes the save but keeps the volumes and loads level 1; with a game in progress it asks first.
	[Fact]
	public void NewGameStartsAfreshOrAsksWhenAGameIsInProgress() {
		Saved("SoundVolume", 40f, "MusicVolume", 70f, "L1CX", 30f);
		StartMenu();
		Tap("NewGame");
		Engine.Run(0.5f);
		Assert.InRange(G("LoadingScreen(Clone)").color.a, 0.4f, 1);
		Assert.False(PlayerPrefs.HasKey("L1CX"));
		Assert.Equal(40f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Equal(70f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(0.5f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(COD_GameManager.newGame);
		Assert.Equal(1, PlayerPrefs.GetInt("lastLevel"));
		NoErrors();

		Saved("GameInProgress", 1, "lastLevel", 2, "SoundVolume", 40f, "MusicVolume", 70f);
		Restart();
		Tap("NewGame");
		Engine.Run(0.6f);
		Assert.Equal("newGame", G("ConfirmationScreen(Clone)/Text").texture.name);
		Assert.InRange(G("ConfirmationScreen(Clone)/Yes").color.a, 0.45f, 0.5f);
		Tap("No");
		Engine.Run(0.3f);
		Assert.InRange(G("ConfirmationScreen(Clone)/No").color.a, 0.05f, 0.45f);
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("ConfirmationScreen(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("lastLevel"));
		Assert.Equal(0, Application.loadedLevel);

		Tap("NewGame");
		Engine.Run(0.6f);
		Tap("Yes");
		Engine.Run(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(COD_GameManager.newGame);
		Assert.Equal(1, PlayerPrefs.GetInt("lastLevel"));
		Assert.Equal(70f, PlayerPrefs.GetFloat("MusicVolume"));
		NoErrors();
	}

	// Continue loads the saved level with newGame cleared.
	[Fact]
	public void LoadGameContinuesAtTheSavedLevel() {
		Saved("GameInProgress", 1, "lastLevel", 2);
		StartMenu();
		COD_GameManager.newGame = true;
		Tap("LoadGame");
		Engine.Run(0.5f);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(0.5f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(COD_GameManager.newGame);
		NoErrors();
	}

	// With COD_OptionsGroup: the menu fades out, the group waits 0.5 s then fades 0 -> 0.5 at 1/s;
	// its back button fades it to 0 and deactivates it while the menu comes back.
	[Fact]
	public void OptionsFadeInOverTheMenuAndBackRestoresIt() {
		StartMenu();
		Tap("Options");
		Engine.Run(0.4f);
		Assert.Equal(0, G("OptionsPane/Options/Header").color.a);
		Assert.InRange(G("NewGame").color.a, 0.05f, 0.2f);
		Engine.Run(0.3f);
		Assert.False(G("NewGame").enabled);
		Assert.False(G("Credits").enabled);
		Assert.InRange(G("OptionsPane/Options/Header").color.a, 0.1f, 0.3f);
		Engine.Run(0.4f);
		foreach (string part in new[] { "Header", "Audio", "Controls", "BackButton" })
			Assert.Equal(0.5f, G("OptionsPane/Options/" + part).color.a);

		Tap("BackButton");
		Engine.Run(0.25f);
		Assert.True(Pane("Options").gameObject.active);
		Assert.InRange(G("OptionsPane/Options/Header").color.a, 0.1f, 0.35f);
		Engine.Run(0.3f);
		Assert.False(Pane("Options").gameObject.active);
		Assert.InRange(G("NewGame").color.a, 0, 0.1f);
		Engine.Run(0.5f);
		Assert.True(G("NewGame").enabled);
		Assert.Equal(0.5f, G("NewGame").color.a);
		Assert.Equal(0.5f, G("Title").color.a);
		NoErrors();
	}

	// Sliders from the stored volumes, a live music drag saved on release, the sound slider, back.
	[Fact]
	public void AudioSlidersSetAndSaveTheVolumes() {
		Saved("SoundVolume", 25f);
		StartMenu();
		Tap("Options");
		Engine.Run(1.1f);
		Tap("Audio");
		Engine.Run(1.1f);
		Assert.False(Pane("Options").gameObject.active);
		Assert.Equal(0.5f, G("OptionsPane/Audio/Header").color.a);
		COD_AudioGroup audio = Pane("Audio").GetComponent<COD_AudioGroup>();
		float min = audio.audioMin, range = audio.audioMax - audio.audioMin;
		Assert.Equal(min + range / 2, G("MusicSlider").pixelInset.x, 2);
		Assert.Equal(min + range / 4, G("SFXSlider").pixelInset.x, 2);

		Vector2 from = Host.Centre("MusicSlider");
		Engine.Touch(from, TouchPhase.Began, Vector2.zero);
		Engine.Frame();
		for (int i = 1; i <= 5; i++) {
			Engine.Touch(from + new Vector2(12 * i, 0), TouchPhase.Moved, new Vector2(12, 0));
			Engine.Frame();
		}
		float live = 50 + 60 / range * 100;
		Assert.Equal(live, COD_GameManager.musicVolume, 2);
		Assert.Equal(0.01f * live, Find<AudioSource>("MusicMgr").volume, 4);
		Assert.Equal(50f, PlayerPrefs.GetFloat("MusicVolume"));
		Engine.Touch(from + new Vector2(60, 0), TouchPhase.Ended, Vector2.zero);
		Engine.Frame();
		Assert.Equal(live, PlayerPrefs.GetFloat("MusicVolume"), 2);

		Vector2 sfx = Host.Centre("SFXSlider");
		Host.Drag(sfx, sfx - new Vector2(50, 0));
		Assert.Equal(25 - 50 / range * 100, PlayerPrefs.GetFloat("SoundVolume"), 2);
		Assert.Equal(live, COD_GameManager.musicVolume, 2);

		Tap("BackButton");
		Engine.Run(1.1f);
		Assert.False(Pane("Audio").gameObject.active);
		Assert.Equal(0.5f, G("OptionsPane/Options/Header").color.a);
		NoErrors();
	}

	// With COD_ControlsGroup: waits 0.5 s, fades 0 -> 0.5 at 1/s; back fades it to 0 and deactivates it.
	[Fact]
	public void ControlsPanelOpensAndGoesBackToTheOptions() {
		StartMenu();
		Tap("Options");
		Engine.Run(1.1f);
		Tap("Controls");
		Engine.Run(0.45f);
		Assert.Equal(0, G("OptionsPane/Controls/Image").color.a);
		Engine.Run(0.3f);
		Assert.False(Pane("Options").gameObject.active);
		Assert.InRange(G("OptionsPane/Controls/Image").color.a, 0.1f, 0.35f);
		Engine.Run(0.4f);
		foreach (string part in new[] { "Header", "Image", "BackButton" })
			Assert.Equal(0.5f, G("OptionsPane/Controls/" + part).color.a);

		Tap("BackButton");
		Engine.Run(0.25f);
		Assert.InRange(G("OptionsPane/Controls/Image").color.a, 0.1f, 0.35f);
		Engine.Run(0.3f);
		Assert.False(Pane("Controls").gameObject.active);
		Engine.Run(0.5f);
		Assert.Equal(0.5f, G("OptionsPane/Options/Header").color.a);
		NoErrors();
	}

	// The credits fade in over the faded menu, scroll, and a tap skips them back to the menu; run
	// to their end they hold 10 s and fade back to the menu. The menu music plays on.
	[Fact]
	public void CreditsScrollAndATapSkipsBackToTheMenu() {
		StartMenu();
		Tap("Credits");
		Engine.Run(0.6f);
		Assert.False(G("NewGame").enabled);
		Assert.False(G("EndCredits").enabled);
		Engine.Run(0.5f);
		Assert.True(G("EndCredits").enabled);
		Engine.Run(1);
		Assert.Equal(0.5f, G("EndCredits").color.a, 3);
		float y = G("EndCredits").pixelInset.y;
		Engine.Run(3);
		Assert.InRange(G("EndCredits").pixelInset.y - y, 30, 90);

		Tap(512, 300);
		Engine.Run(0.5f);
		Assert.InRange(G("EndCredits").color.a, 0.1f, 0.4f);
		Engine.Run(0.6f);
		Assert.False(G("EndCredits").enabled);
		Engine.Run(1);
		Assert.True(G("NewGame").enabled);
		Assert.Equal(0.5f, G("NewGame").color.a);
		Assert.Equal(0.5f, Find<AudioSource>("MusicMgr").volume, 3);

		// Run to the end, the credits reach it 119 s on, hold 10 s and fade out in 1 s.
		Tap("Credits");
		Engine.Run(125);
		Assert.True(G("EndCredits").enabled);
		Engine.Run(7);
		Assert.False(G("EndCredits").enabled);
		Assert.Equal(0.5f, G("NewGame").color.a);
		Assert.Equal(0.5f, Find<AudioSource>("MusicMgr").volume, 3);

		// A skip during the 10 s hold ends that showing: the menu stays as it is once it is back.
		Tap("Credits");
		Engine.Run(123);
		Tap(512, 300);
		Engine.Run(2);
		for (int i = 0; i < 10; i++) {
			Engine.Run(1);
			Assert.Equal(0.5f, G("Title").color.a);
		}
		NoErrors();
	}

	// Escape asks; No closes; Yes quits (with the camera angle saved inside a level); the in-game Exit quits at once.
	[Fact]
	public void EscapeAsksBeforeQuittingAndExitQuitsAtOnce() {
		StartMenu();
		Engine.Key(KeyCode.Escape);
		Engine.Run(0.6f);
		Assert.Equal("exitGame", G("ConfirmationScreen(Clone)/Text").texture.name);
		Tap("No");
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("ConfirmationScreen(Clone)"));
		Engine.Key(KeyCode.Escape);
		Engine.Run(0.6f);
		Assert.False(Engine.QuitRequested);
		Tap("Yes");
		Assert.True(Engine.QuitRequested);
		Assert.False(PlayerPrefs.HasKey("L1CX"));
		NoErrors();

		Restart();
		NewGame(1.1f);
		Tap("OptionsManager");
		Engine.Run(1.1f);
		Tap("Exit");
		Assert.True(Engine.QuitRequested);
		NoErrors();
	}
}
