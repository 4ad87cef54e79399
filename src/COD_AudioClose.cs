/*
 * Closes the audio window and returns to the options window. Start uses the menu components when
 * scene index 0 is loaded and the in-game variants otherwise. Actions acts only when neither
 * window is fading: it fades the audio window out, reactivates the options window and starts its
 * fade-in.
 */
using UnityEngine;

public class COD_AudioClose : MonoBehaviour {
	
	private Transform audioWindow;
	private COD_AudioGroup audioScr;
	private Transform menuSys;
	private COD_OptionsGroup menuScr;
	
	private COD_IGAudioGroup igAScr;
	private COD_IGOptionsGroup igOScr;
	
	
	
	
	
	// Use this for initialization
	void Start () {
		audioWindow = transform.parent;
		menuSys = audioWindow.transform.parent.transform.FindChild("Options");
		
		if (Application.loadedLevel == 0) {
			audioScr = (COD_AudioGroup) audioWindow.GetComponent(typeof(COD_AudioGroup));
			menuScr = (COD_OptionsGroup) menuSys.GetComponent(typeof(COD_OptionsGroup));
		}else {
			igAScr = (COD_IGAudioGroup) audioWindow.GetComponent(typeof(COD_IGAudioGroup));
			igOScr = (COD_IGOptionsGroup) menuSys.GetComponent(typeof(COD_IGOptionsGroup));
		}
	}
	
	void Actions () {
		
		if (Application.loadedLevel == 0) {
			if (!audioScr.fading && !menuScr.fading) {
				audioScr.FadeOut();
				menuSys.gameObject.SetActiveRecursively(true);
				// Marking the options window as fading before its coroutine starts makes the guard
				// above reject repeated presses at once.
				menuScr.fading = true;
				menuScr.StartCoroutine(menuScr.FadeIn());
			}
		}else{
			if (!igAScr.fading && !igOScr.fading) {
				igAScr.FadeOut();
				menuSys.gameObject.SetActiveRecursively(true);
				igOScr.fading = true;
				igOScr.StartCoroutine(igOScr.FadeIn(0.5f));
			}
		}
	}
	
	void Main () {
	
	}
}
