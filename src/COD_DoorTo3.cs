/*
 * Opens level 3 only when CRComplete is 1 in PlayerPrefs, resetting L3CX and L3CY and loading
 * after the door sound; otherwise it shows the error text and plays the ErrorSound child's audio.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_DoorTo3 : MonoBehaviour {
	
	public GameObject loadingScreen;
	public string error;
	
	private Transform errorSound;
	private GameObject gM;
	
	public virtual void  Start () {
		gM = GameObject.Find("GameManager");
		errorSound = transform.FindChild("ErrorSound");
	}
	
	public IEnumerator Trigger () {
		// GetInt returns 0 for a missing key, so the door stays shut until CRComplete is set to 1.
		if (PlayerPrefs.GetInt("CRComplete") == 1) {
			PlayerPrefs.SetFloat("L3CX", 0); 
			PlayerPrefs.SetFloat("L3CY", 0);
		
			loadingScreen = Instantiate(loadingScreen, new Vector3(0.5f,0.5f,100), Quaternion.identity) as GameObject;
			var lScr = loadingScreen.GetComponent(typeof(COD_LoadScreen)) as COD_LoadScreen;
			lScr.time = 2; lScr.started = true;
		
			audio.volume = 0.01f*COD_GameManager.soundVolume;
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length);
			Application.LoadLevel(3);
		} else {
			gM.SendMessage("ChangeText", error, SendMessageOptions.DontRequireReceiver);
			errorSound.audio.volume = 0.01f*COD_GameManager.soundVolume;
			errorSound.audio.Play();
		}
	}
		
}
