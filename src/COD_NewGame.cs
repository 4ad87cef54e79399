/*
 * Starts a new game from the start menu. Actions runs NewGame at once when no game is recorded as
 * in progress; otherwise it creates a confirmation window under this object and sends it NewGame.
 * NewGame resets saved prefs, flags a new game, shows a loading screen and loads the configured
 * level.
 */
using UnityEngine;
using System.Collections;

public class COD_NewGame : MonoBehaviour {
	
	public int level;
	public GameObject loadingScreen;
	public GameObject confWindow;
	
	private Transform menuSys;
	private COD_StartSystem menuScr;
	
	// Use this for initialization
	void Start () {
		menuSys = transform.parent;
		menuScr = (COD_StartSystem) menuSys.GetComponent(typeof(COD_StartSystem));
	}
	
	void Actions () {
		if (!menuScr.fading) {
			// GetInt returns 0 for a missing key, so a first run with no saved prefs also skips
			// confirmation.
			if (PlayerPrefs.GetInt("GameInProgress") == 0) {
				StartCoroutine(NewGame());
			}else {
				GameObject confCon = (GameObject) Instantiate(confWindow, new Vector3(0.5f, 0.5f, 400), Quaternion.identity);
				confCon.transform.parent = transform;
				confCon.SendMessage("NewGame");
			}
		}
	}
	
	IEnumerator NewGame(){
		//Set all settings to default
		GameObject gM 					= GameObject.Find("GameManager");
		COD_GameManager gMScr 			= (COD_GameManager) gM.GetComponent(typeof(COD_GameManager));
		// Both volumes are read before DeleteAll wipes every pref and are then written back, so a
		// new game keeps the player's audio settings.
		float cSVol = COD_GameManager.soundVolume;
		float cMVol = COD_GameManager.musicVolume;
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetFloat("SoundVolume", cSVol);
		PlayerPrefs.SetFloat("MusicVolume", cMVol);
		PlayerPrefs.SetInt("GameInProgress", 1);
		PlayerPrefs.Save();
		//We need to run new game code. 
		//This tells the status controls to reset.
		COD_GameManager.newGame = true;
		//Instantiate the loading screen
		GameObject newLS = (GameObject) Instantiate(loadingScreen, new Vector3(0.5f, 0.5f, 600), Quaternion.identity);
		//wait a bit
		COD_LoadScreen lScr = (COD_LoadScreen) newLS.GetComponent(typeof(COD_LoadScreen));
		lScr.time = 2;
		lScr.started = true;
		yield return new WaitForSeconds(1);
		//load scene
		Application.LoadLevel(level);
	}
	
	/// <summary>
	/// Runs the same reset and load as an unconfirmed new game.
	/// </summary>
	void Confirm () {
		StartCoroutine(NewGame());
	}
	
	void Main () {
	
	}
}
