using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start does, from the same scenes, with a save file of its own.</summary>
public abstract class GameTest : IDisposable {
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "escape-room-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	protected GameTest() {
		Engine.Reset();
		COD_GameManager.newGame = false;
		COD_GameManager.guiAlphaOverride = 1;
		Scenes.Register();
	}

	/// <summary>Level 0 as the player first sees it; saved prefs may be set beforehand.</summary>
	protected void StartMenu() {
		Engine.Start(prefsFile);
		Engine.Frame();
		Engine.Frame();
	}

	protected static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static void NoErrors() {
		Assert.Empty(Engine.Errors);
	}

	public void Dispose() {
		File.Delete(prefsFile);
	}
}
