/*
 * Closes the main-menu options window and brings back the start menu. Start finds the menu
 * camera's start system and, through the hierarchy, the options, controls and audio windows.
 * Actions proceeds only when none of the three windows is fading.
 */
using UnityEngine;

public class COD_CloseOptions : MonoBehaviour {
	
	private Transform optionsWindow;
	private COD_OptionsGroup optionsScr;
	private Transform optionsSub;
	private GameObject menuSys;
	private COD_StartSystem menuScr;
	private Transform controls;
	private COD_ControlsGroup controlsScr;
	private Transform audioG;
	private COD_AudioGroup audioScr;
	
	// Use this for initialization
	void Start () {
		menuSys = GameObject.Find("Menu_Camera");
		menuScr = (COD_StartSystem) menuSys.GetComponent(typeof(COD_StartSystem));
		
		optionsWindow = transform.parent.transform.parent;
		optionsSub = transform.parent;
		optionsScr = (COD_OptionsGroup) optionsSub.GetComponent(typeof(COD_OptionsGroup));
		
		controls = transform.parent.transform.parent.transform.FindChild("Controls");
		controlsScr = (COD_ControlsGroup) controls.GetComponent(typeof(COD_ControlsGroup));
		
		audioG = transform.parent.transform.parent.transform.FindChild("Audio");
		audioScr = (COD_AudioGroup) audioG.GetComponent(typeof(COD_AudioGroup));
	}
	
	void Actions () {
		// Checking all three sibling windows keeps this close from overlapping a transition still
		// running in any of them.
		if (!optionsScr.fading && !audioScr.fading && !controlsScr.fading) {
			menuScr.StartCoroutine(menuScr.FadeIn());
			optionsScr.FadeOut();
		}
	}
	
	void Main () {
	
	}
}
