using UnityEngine;
using System.Collections;

public class COD_LoadLevel : MonoBehaviour {
	
	private int level;
	public GameObject loadingScreen;
	
	private Transform menuSys;
	private COD_StartSystem menuScr;
	
	// Use this for initialization
	void Start () {
		// Continue starts at level 1 when no level was saved.
		if (PlayerPrefs.HasKey("lastLevel")) {
			level = PlayerPrefs.GetInt("lastLevel");
		}else {
			level = 1;
		}
		
		menuSys = transform.parent;
		menuScr = (COD_StartSystem) menuSys.GetComponent(typeof(COD_StartSystem));
	}
	
	IEnumerator Actions () {
		
		if (!menuScr.fading) {
			//We need to not run any new game code.
			COD_GameManager.newGame = false;
			//Instantiate the loading screen
			GameObject newLS = (GameObject) Instantiate(loadingScreen, new Vector3(0.5f, 0.5f, 100), Quaternion.identity);
			//wait a bit
			COD_LoadScreen lScr = (COD_LoadScreen) newLS.GetComponent(typeof(COD_LoadScreen));
			// The loading screen is started before the scene load, so it is already visible when
			// LoadLevel runs a second later.
			lScr.time = 2;
			lScr.started = true;
			
			yield return new WaitForSeconds(1);
			//load scene
			Application.LoadLevel(level);
		}
	}
	
	void Main () {
	
	}
}
