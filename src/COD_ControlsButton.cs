/*
 * Opens the controls window from an options window: Actions fades the options out, activates the
 * sibling Controls object and starts its fade-in. Scene index 0 uses the menu options component
 * and FadeIn; any other scene uses the in-game options component and FadeInAlt with 0.5.
 */
using UnityEngine;

public class COD_ControlsButton : MonoBehaviour {
	
	private Transform controlsWindow;
	private COD_ControlsGroup controlsScr;
	private COD_IGOptionsGroup igScr;
	private COD_ControlsGroup igCScr;
	private bool inGame;
	private Transform menuSys;
	private COD_OptionsGroup menuScr;
	// Use this for initialization
	void Start () {		
		menuSys = transform.parent;
		controlsWindow = menuSys.transform.parent.transform.FindChild("Controls");
		
		if (Application.loadedLevel == 0) {
			menuScr = (COD_OptionsGroup) menuSys.GetComponent(typeof(COD_OptionsGroup));
			controlsScr = (COD_ControlsGroup) controlsWindow.GetComponent(typeof(COD_ControlsGroup));
		}else {
			igScr = (COD_IGOptionsGroup) menuSys.GetComponent(typeof(COD_IGOptionsGroup));
			igCScr = (COD_ControlsGroup) controlsWindow.GetComponent(typeof(COD_ControlsGroup));
		}
		
	}
	
	void Actions () {
		
		if (Application.loadedLevel == 0) {
			if (!menuScr.fading) {
				menuScr.FadeOut();
				// Controls is activated before StartCoroutine so the coroutine runs on an active
				// object.
				controlsWindow.gameObject.SetActiveRecursively(true);
				controlsScr.StartCoroutine(controlsScr.FadeIn());
			}
		}else {
			if (!igScr.fading) {
				igScr.FadeOut();
				controlsWindow.gameObject.SetActiveRecursively(true);
				igCScr.StartCoroutine(igCScr.FadeInAlt(0.5f));
			}
		}
	}
	
	void Main () {
	
	}
}
