/*
 * Sends the player to level 2. It resets the saved L2CX and L2CY values, shows a loading screen
 * for 2 seconds, and loads the level once the door sound ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_DoorTo2 : MonoBehaviour {
	
	public GameObject loadingScreen;
	
	public IEnumerator Trigger () {
		PlayerPrefs.SetFloat("L2CX", 0); 
		PlayerPrefs.SetFloat("L2CY", 0);
		
		loadingScreen = Instantiate(loadingScreen, new Vector3(0.5f,0.5f,100), Quaternion.identity) as GameObject;
		var lScr = loadingScreen.GetComponent(typeof(COD_LoadScreen)) as COD_LoadScreen;
		lScr.time = 2; lScr.started = true;
		
		audio.volume = 0.01f*COD_GameManager.soundVolume;
		audio.Play();
		yield return new WaitForSeconds(audio.clip.length);
		Application.LoadLevel(2);
	}
		
}
