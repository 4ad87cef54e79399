using UnityEngine;

/// <summary>
/// Drag handle for a volume bar; id must be "music" or "sound" for a release to be saved.
/// </summary>
public class COD_Slider : MonoBehaviour {
	
	public string id; //ID the slider as the type of audio it will adjust.
	private float vol;
	private GameObject currentPlayer;
	private Transform audioMgr;
	private COD_AudioGroup audioScr;
	private COD_IGAudioGroup igScr;
	
	private GameObject gM;
	private COD_GameManager gMScr;
	
	private bool selected;
	
	// Use this for initialization
	void Start () {
		
		selected = false;
		
		audioMgr = transform.parent;
		
		if (Application.loadedLevel == 0) {
			audioScr = (COD_AudioGroup) audioMgr.GetComponent(typeof(COD_AudioGroup));
		}else {
			igScr = (COD_IGAudioGroup) audioMgr.GetComponent(typeof(COD_IGAudioGroup));
		}
		
		gM = GameObject.Find("GameManager");
		
		gMScr = (COD_GameManager) gM.GetComponent(typeof(COD_GameManager));
	}
	
	void Down () {
		selected = true;
		// Music player is looked up on press; if none is found, the music volume is still set but
		// nothing is restarted.
		currentPlayer = GameObject.Find("MusicMgr");
	}
	
	void Up() {
		selected = false;
		
		//Volume from the position of the bar
		if (Application.loadedLevel == 0) {
			// Maps bar position to 0..100. Example: min -10, max 90, x 40 gives 50.
			vol = (guiTexture.pixelInset.x - audioScr.audioMin)/(audioScr.audioMax - audioScr.audioMin) * 100;
		}else {
			vol = (guiTexture.pixelInset.x - igScr.audioMin)/(igScr.audioMax - igScr.audioMin) * 100;
		}
		
		if (id == "music") {
			PlayerPrefs.SetFloat("MusicVolume", vol);
			COD_GameManager.musicVolume = vol;
			if (currentPlayer != null) {
				// Restarts the music player so it picks up the new volume.
				currentPlayer.SendMessage("Start");
			}
		}
		if (id == "sound") {
			PlayerPrefs.SetFloat("SoundVolume", vol);
			COD_GameManager.soundVolume = vol;
		}
		// Prefs are written only on release; during a drag music changes live and sound not at
		// all.
		PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	void Update () {
		//While the slider is held, move it with the input and adjust the volume
		if (selected) {
			if (gMScr.inputDown) {
				
				//Bind Bar Position
				Rect inset = guiTexture.pixelInset;
				// The slider moves against dM.x, so dM is taken as the opposite of the pointer's
				// travel.
				inset.x = inset.x - gMScr.dM.x;
				
				if (Application.loadedLevel == 0) {
					// Keeps the handle within the bar so the volume stays in 0..100.
					inset.x = Mathf.Clamp(inset.x, audioScr.audioMin, audioScr.audioMax);
				}else {
					inset.x = Mathf.Clamp(inset.x, igScr.audioMin, igScr.audioMax);
				}
				guiTexture.pixelInset = inset;
				
				
				//Volume Adjust
				if (Application.loadedLevel == 0) {
					vol = (guiTexture.pixelInset.x - audioScr.audioMin)/(audioScr.audioMax - audioScr.audioMin) * 100;
				}else {
					vol = (guiTexture.pixelInset.x - igScr.audioMin)/(igScr.audioMax - igScr.audioMin) * 100;
				}
				
				//Live Music Volume
				if (id == "music") {
					COD_GameManager.musicVolume = vol;
					if (currentPlayer != null) {
						currentPlayer.SendMessage("Start");
					}
				}
			}
		}
	}
	
	void Main () {
		
	}
}
