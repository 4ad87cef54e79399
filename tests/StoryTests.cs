using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The phone, the TV and DVD, the doors and the ending hallway (level 4).</summary>
public class StoryTests : RoomTest {
	// Where the phone call turns the view: the dining room door stands that way.
	static readonly Quaternion DoorWay = Quaternion.Euler(10.4f, 120.2f, 0);

	// ---- scene contents, as the level files would hold them ----

	/// <summary>The phone's keypad in front of the start view, 3 keys a row.</summary>
	static void Phone() {
		GameObject phone = new GameObject("Phone");
		COD_PhoneMgr mgr = phone.AddComponent<COD_PhoneMgr>();
		mgr.correct = "4321"; mgr.ee1 = "99"; mgr.ee2 = "88"; mgr.ee3 = "777"; mgr.ee4 = "0000";
		mgr.intro = "Hello?"; mgr.riddle = "The riddle."; mgr.ending = "Goodbye."; mgr.error = "Not in service.";
		mgr.prefab = Engine.Prefab("PhoneNote");
		mgr.prefab.AddComponent<COD_RawNote>().ID = "phone";
		SoundChild(phone, "CorrectSound", 20);
		SoundChild(phone, "ErrorSound", 5);
		for (int i = 1; i <= 4; i++) SoundChild(phone, "EE" + i, 2);
		string keys = "123456789*0#";
		for (int i = 0; i < keys.Length; i++) {
			GameObject key = Sound(Solid(null, "Key" + keys[i], "envInteract", new Vector3(0.5f + 1.5f * (i % 3 - 1), 2.75f - 1.5f * (i / 3), 10), Vector3.one, typeof(COD_PhoneButton)), 0.2f);
			key.transform.parent = phone.transform;
			key.GetComponent<COD_PhoneButton>().btn = keys[i].ToString();
		}
	}

	/// <summary>The TV view (to the right) and the DVD player in front of the start view.</summary>
	static void TVRoom() {
		GameObject tv = Scenes.View("TVView", Quaternion.Euler(0, 90, 0));
		COD_TVMgr mgr = tv.AddComponent<COD_TVMgr>();
		mgr.idleMat = new Material { name = "idle" };
		mgr.videoMat = new Material { name = "video" };
		Sound(Scenes.Child(tv.transform, "TV_Screen", 5, typeof(Renderer)), 26);
		COD_TVStatic noise = Sound(Scenes.Child(tv.transform, "TV_Static", 5, typeof(Renderer), typeof(COD_TVStatic)), 1).GetComponent<COD_TVStatic>();
		noise.t1 = Scenes.Blank(8, 8); noise.t2 = Scenes.Blank(8, 8); noise.t3 = Scenes.Blank(8, 8);
		COD_DVDTransition dvd = Spec(Interact(null, "DVDPlayer", new Vector3(0.5f, 0.5f, 10), "DVDPlayer"), typeof(COD_DVDTransition)).GetComponent<COD_DVDTransition>();
		dvd.destination = tv;
		dvd.returnDest = Scenes.View("SofaView", Quaternion.Euler(0, -90, 0));
		COD_BlackBox box = Spec(Interact(null, "TVSet", new Vector3(3.5f, 0.5f, 10), "TVSet"), typeof(COD_BlackBox)).GetComponent<COD_BlackBox>();
		box.transform.parent.parent = new GameObject("Lounge").transform;
		box.destination = tv;
	}

	static void DoorTo2() {
		Sound(Solid(null, "DoorTo2", "interact", new Vector3(0.5f, 0.5f, 10), Vector3.one, typeof(COD_DoorTo2)), 2).GetComponent<COD_DoorTo2>().loadingScreen = Scenes.LoadingScreen;
	}

	static void DoorTo3() {
		COD_DoorTo3 door = Sound(Solid(null, "DoorTo3", "interact", new Vector3(0.5f, 0.5f, 10), Vector3.one, typeof(COD_DoorTo3)), 2).GetComponent<COD_DoorTo3>();
		door.loadingScreen = Scenes.LoadingScreen;
		door.error = "It needs a key card.";
		SoundChild(door.gameObject, "ErrorSound", 1);
	}

	/// <summary>The dining room: the exit door (COD_DoorMgr) and a way back to level 1 (COD_SwitchLevel).</summary>
	static void DiningRoom() {
		GameObject door = Solid(null, "ExitDoor", "interact", new Vector3(0.5f, 0.5f, 0) + DoorWay * Vector3.forward * 10, Vector3.one, typeof(Renderer), typeof(COD_DoorMgr));
		door.transform.localScale = Vector3.one * 2;
		COD_DoorMgr mgr = door.GetComponent<COD_DoorMgr>();
		mgr.errorText = "The door is locked.";
		mgr.loadingScreen = Scenes.LoadingScreen;
		GameObject blocker = Scenes.Child(door.transform, "Blocker", 0, typeof(GUITexture));
		blocker.transform.position = new Vector3(0.5f, 0.5f, 200);
		blocker.guiTexture.enabled = false;
		SoundChild(door, "Unlock", 1);
		SoundChild(door, "Phone", 30);
		SoundChild(door, "Open", 2);
		Solid(null, "Corridor", "interact", new Vector3(0.5f, 0.5f, 10), Vector3.one, typeof(COD_SwitchLevel)).GetComponent<COD_SwitchLevel>().level = 1;
	}

	/// <summary>Level 4: camera, music, the hallway with its figure and speech, the credits over a fade.</summary>
	static void Hallway() {
		GameObject music = Sound(new GameObject("MusicMgr"), 120);
		music.AddComponent<COD_MusicController>();
		GameObject cam = Scenes.Child(null, "Main Camera", 0, typeof(Camera), typeof(GUILayer), typeof(COD_SphericalCamera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0.5f, 0.5f, 0);
		COD_EndCredits credits = Hidden("EndCredits", 20, "UITrigger", typeof(COD_EndCredits)).GetComponent<COD_EndCredits>();
		credits.guiTexture.texture = Scenes.Blank(1024, 900);
		credits.music = music;
		credits.fadeTex = Scenes.Gui(null, "Fade", 10, "Untagged");
		credits.fadeTex.transform.position = new Vector3(0.5f, 0.5f, 10);
		GameObject hall = new GameObject("Hallway");
		hall.AddComponent<COD_Hallway>().credits = credits.gameObject;
		Sound(Scenes.Child(hall.transform, "Figure", 5, typeof(Renderer), typeof(COD_Figure)), 3);
		SoundChild(hall, "Audio", 11);
	}

	// Keys dial digits shown as the subtitle; # clears; a wrong number shows the error; the
	// right one plays the call in time with its clip, adds the note once and dips the music; a
	// hidden number plays its clip; taps are refused while a sequence plays.
	[Fact]
	public void PhoneDialsTheCallTheErrorAndTheHiddenNumbers() {
		Level(1, Phone);
		StartMenu();
		NewGame();
		AudioSource music = Find<AudioSource>("MusicMgr");
		Dial("43");
		Assert.Contains("43", Engine.Drawn);
		Dial("#");
		Assert.True(Shows("Number Cleared."));
		Dial("1111");
		Engine.Run(1);
		Assert.True(Shows("Not in service.") && Playing("Phone/ErrorSound"));
		Dial("2");
		Assert.True(Shows("Not in service."));
		Engine.Run(3);
		Dial("4321");
		Engine.Run(0.5f);
		Assert.True(Shows("Hello?") && Playing("Phone/CorrectSound"));
		Engine.Run(4);
		Assert.True(Shows("The riddle."));
		Assert.Equal(0.125f, music.volume, 3);
		Engine.Run(14.6f);
		Assert.True(Shows("Goodbye."));
		Assert.Equal(1, PlayerPrefs.GetInt("PRSolved"));
		Assert.Equal("phone", PlayerPrefs.GetString("note0"));
		Engine.Run(1.6f);
		Assert.Equal(0.5f, music.volume, 3);
		Dial("4321");
		Engine.Run(21);
		Assert.Equal(1, PlayerPrefs.GetInt("noteLength"));
		Dial("99");
		Assert.True(Playing("Phone/EE1"));
		NoErrors();
	}

	// The DVD player saves DVD1 and fades to the TV, which plays the recording: back button
	// locked and faded, static flickering, the five lines in time, music down and back,
	// DVDWatched saved; then the back button leads to the DVD's return view.
	[Fact]
	public void DVDPlaysTheRecordingOnTheTV() {
		Level(1, TVRoom);
		StartMenu();
		NewGame();
		AudioSource music = Find<AudioSource>("MusicMgr");
		Renderer screen = Find<Renderer>("TV_Screen"), noise = Find<Renderer>("TV_Static");
		DoubleTap(OnScreen("DVDPlayer"));
		Assert.Equal(1, PlayerPrefs.GetInt("DVD1"));
		Engine.Run(0.8f);
		Assert.Equal("TVView", Camera.main.transform.parent.name);
		Assert.True(Shows("Well done") && noise.enabled && screen.material.name == "video");
		HashSet<Texture> frames = new HashSet<Texture>();
		for (int i = 0; i < 40; i++) { Engine.Frame(); frames.Add(noise.material.mainTexture); }
		Assert.Equal(3, frames.Count);
		Assert.True(Alpha("BackButton") < 0.01f);
		Tap("BackButton");
		Engine.Run(2.3f);
		Assert.Equal("TVView", Camera.main.transform.parent.name);
		Assert.True(Shows("As I said"));
		Assert.Equal(0.125f, music.volume, 3);
		string[] lines = { "This is of course", "I want to", "Go to the dining" };
		float[] gaps = { 5.8f, 5.07f, 3.36f };
		for (int i = 0; i < 3; i++) {
			Engine.Run(gaps[i]);
			Assert.True(Shows(lines[i]));
		}
		Engine.Run(7.8f);
		Assert.False(noise.enabled);
		Assert.Equal("idle", screen.material.name);
		Assert.Equal(1, PlayerPrefs.GetInt("DVDWatched"));
		Engine.Run(1.6f);
		Assert.True(Alpha("BackButton") > 0.45f);
		Assert.Equal(0.5f, music.volume, 3);
		Tap("BackButton");
		Engine.Run(1.1f);
		Assert.Equal("SofaView", Camera.main.transform.parent.name);
		NoErrors();
	}

	// The TV seen before the DVD went in: its idle screen, no recording.
	[Fact]
	public void TVWithoutTheDVDShowsItsIdleScreen() {
		Level(1, TVRoom);
		StartMenu();
		NewGame();
		DoubleTap(OnScreen("TVSet"));
		Engine.Run(1);
		Assert.Equal("idle", Find<Renderer>("TV_Screen").material.name);
		Assert.False(Find<Renderer>("TV_Static").enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("DVDWatched"));
		NoErrors();
	}

	// Each door shows the loading screen and loads its level after its sound; the door to 3
	// wants CRComplete (else its error and sound), the exit door is locked until the call, and
	// COD_SwitchLevel loads its level.
	[Fact]
	public void DoorsLoadTheirLevelsOrSayWhyNot() {
		Level(1, DoorTo2);
		Level(2, DoorTo3);
		Level(3, DiningRoom);
		StartMenu();
		NewGame();
		TapOn("DoorTo2");
		LoadsThrough(2);
		TapOn("DoorTo3");
		Assert.True(Shows("It needs a key card.") && Playing("DoorTo3/ErrorSound"));
		Engine.Run(3);
		Assert.Equal(2, Application.loadedLevel);
		PlayerPrefs.SetInt("CRComplete", 1);
		TapOn("DoorTo3");
		LoadsThrough(3);
		Host.Drag(new Vector2(600, 250), new Vector2(0, 302));
		Engine.Run(1);
		TapOn("ExitDoor");
		Assert.True(Shows("The door is locked."));
		Engine.Run(3);
		Assert.Equal(3, Application.loadedLevel);
		Host.Drag(new Vector2(100, 302), new Vector2(700, 250));
		Engine.Run(1);
		TapOn("Corridor");
		Assert.Equal(1, Application.loadedLevel);
		NoErrors();
	}

	// The dining room loaded after the DVD: the call plays behind the blocker, the view turns
	// to the door with the controls off, the door unlocks for good and opens onto level 4.
	[Fact]
	public void CallAfterTheDVDUnlocksTheExitDoor() {
		Level(3, DiningRoom);
		Engine.RegisterLevel(4, Hallway);
		Saved("GameInProgress", 1, "lastLevel", 3, "DVDWatched", 1, "DRDoorUnlocked", 0);
		StartMenu();
		Continue(1.1f);
		AudioSource music = Find<AudioSource>("MusicMgr");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(Find<GUITexture>("Blocker").enabled);
		Engine.Run(9.5f);
		Assert.True(Shows("Hello there") && Playing("ExitDoor/Phone"));
		Assert.Equal(0.125f, music.volume, 3);
		Engine.Run(18.9f);
		Assert.True(Playing("ExitDoor/Unlock"));
		Engine.Key(KeyCode.Escape);
		Engine.Frame();
		Assert.Null(GameObject.Find("ConfirmationScreen(Clone)"));
		Engine.Run(1);
		Assert.Equal(120.2f, Camera.main.transform.eulerAngles.y, 0);
		Assert.False(Find<GUITexture>("Blocker").enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("DRDoorUnlocked"));
		Engine.Run(1.6f);
		Assert.Equal(0.5f, music.volume, 3);
		Tap(512, 300);
		LoadsThrough(4);
		NoErrors();
	}

	// Through the unlocked door into level 4: 15 s later the controls lock, the figure fades
	// in and speaks, the light goes to black, 5 s later the credits run and their end loads level 0.
	[Fact]
	public void HallwayEndsInTheCreditsAndTheMenu() {
		Level(3, DiningRoom);
		Engine.RegisterLevel(4, Hallway);
		Saved("GameInProgress", 1, "lastLevel", 3, "DVDWatched", 1, "DRDoorUnlocked", 1, "L3CX", 120.2f, "L3CY", -10.4f);
		StartMenu();
		Continue(1.1f);
		Engine.Run(1);
		Tap(512, 300);
		Engine.Run(2.1f);
		Assert.Equal(4, Application.loadedLevel);
		Renderer figure = Find<Renderer>("Figure");
		Engine.Run(14.8f);
		Assert.Equal(0, figure.material.color.a);
		Engine.Run(0.8f);
		Assert.True(Shows("Did you really think") && Playing("Hallway/Audio"));
		Assert.Equal(1, figure.material.color.a);
		Engine.Key(KeyCode.Escape);
		Engine.Frame();
		Assert.Null(GameObject.Find("ConfirmationScreen(Clone)"));
		Engine.Run(5.5f);
		Assert.True(Shows("I've enjoyed"));
		Engine.Run(5.5f);
		Assert.True(Playing("Hallway/Figure"));
		Assert.Equal(Color.black, RenderSettings.ambientLight);
		Assert.False(Find<GUITexture>("EndCredits").enabled);
		Engine.Run(6);
		Assert.Equal(0.5f, Alpha("EndCredits"), 3);
		Engine.Run(23);
		Assert.Equal(4, Application.loadedLevel);
		Engine.Run(3);
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Menu_Camera"));
		NoErrors();
	}

	// ---- the player's part ----

	static void Dial(string keys) { foreach (char c in keys) TapOn("Key" + c); }

	static bool Shows(string text) { return Engine.Drawn.Exists(d => d.StartsWith(text)); }

	static bool Playing(string path) { return GameObject.Find(path.Split('/')[0]).transform.Find(path.Substring(path.IndexOf('/') + 1)).audio.isPlaying; }

	static float Alpha(string name) { return GameObject.Find(name).guiTexture.color.a; }

	/// <summary>The loading screen comes up, the door sound plays out and the level is loaded.</summary>
	static void LoadsThrough(int level) {
		Engine.Run(1);
		Assert.True(Alpha("LoadingScreen(Clone)") > 0.9f);
		Assert.NotEqual(level, Application.loadedLevel);
		Engine.Run(1.1f);
		Assert.Equal(level, Application.loadedLevel);
	}
}
