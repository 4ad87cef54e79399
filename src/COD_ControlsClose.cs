/*
 * Closes the controls window and returns to the options window. Start uses the menu options
 * component in scene index 0 and the in-game one elsewhere; the controls component has the same
 * type in both. Actions proceeds only when neither window is fading, then fades controls out and
 * reactivates and fades in the options.
 */
using UnityEngine;

public class COD_ControlsClose : MonoBehaviour {
	
	private Transform controlsWindow;
	private COD_ControlsGroup controlsScr;
	
	private Transform menuSys;
	private COD_OptionsGroup menuScr;
	
	private COD_ControlsGroup igCScr;
	private COD_IGOptionsGroup igOScr;
	
	// Use this for initialization
	void Start () {
		controlsWindow = transform.parent;
		menuSys = controlsWindow.transform.parent.transform.FindChild("Options");
		
		if (Application.loadedLevel == 0) {
			controlsScr = (COD_ControlsGroup) controlsWindow.GetComponent(typeof(COD_ControlsGroup));
			menuScr = (COD_OptionsGroup) menuSys.GetComponent(typeof(COD_OptionsGroup));
		}else {
			igCScr = (COD_ControlsGroup) controlsWindow.GetComponent(typeof(COD_ControlsGroup));
			igOScr = (COD_IGOptionsGroup) menuSys.GetComponent(typeof(COD_IGOptionsGroup));
		}
	}
	
	void Actions () {
		
		if (Application.loadedLevel == 0) {
			if (!controlsScr.fading && !menuScr.fading) {
				controlsScr.FadeOut();
				menuSys.gameObject.SetActiveRecursively(true);
				// Marking the options window as fading before its coroutine starts makes the guard
				// above reject a second press at once.
				menuScr.fading = true;
				menuScr.StartCoroutine(menuScr.FadeIn());
			}
		}else {
			if (!igCScr.fading && !igOScr.fading) {
				igCScr.FadeOut();
				menuSys.gameObject.SetActiveRecursively(true);
				igOScr.fading = true;
				igOScr.StartCoroutine(igOScr.FadeIn(0.5f));
			}
		}
	}
	
	void Main () {
	
	}
}
