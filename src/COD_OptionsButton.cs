/*
 * Opens the options window from the start menu. When the menu is not fading, Actions fades it out,
 * activates the Options child of OptionsPane and starts that child's fade-in.
 */
using UnityEngine;

public class COD_OptionsButton : MonoBehaviour {
	
	private GameObject optionsWindow;
	private COD_OptionsGroup optionsScr;
	private Transform optionsSub;
	
	private Transform menuSys;
	private COD_StartSystem menuScr;
	
	// Use this for initialization
	void Start () {
		menuSys = transform.parent;
		menuScr = (COD_StartSystem) menuSys.GetComponent(typeof(COD_StartSystem));
	}
	
	void Actions () {
		
		// Looked up on each press; GameObject.Find returns only active objects, so OptionsPane
		// must be active at that moment.
		optionsWindow = GameObject.Find("OptionsPane");
		optionsSub = optionsWindow.transform.FindChild("Options");
		optionsScr = (COD_OptionsGroup) optionsSub.GetComponent(typeof(COD_OptionsGroup));
		
		if (!menuScr.fading) {
			menuScr.FadeOut();
			optionsSub.gameObject.SetActiveRecursively(true);
			optionsScr.StartCoroutine(optionsScr.FadeIn());
		}
	}
	
	void Main () {
	
	}
}
