/*
 * Starts the credits from the start menu: Actions is a coroutine that fades the menu out, waits
 * one second, then calls Setup on the assigned credits object's COD_EndCredits.
 */
using UnityEngine;
using System.Collections;

public class COD_CreditsButton : MonoBehaviour {
	
	public GameObject credits;
	private COD_EndCredits creditsScr;
	private Transform menuSys;
	private COD_StartSystem menuScr;
	
	// Use this for initialization
	void Start () {
		creditsScr = (COD_EndCredits) credits.GetComponent(typeof(COD_EndCredits));
		menuSys = transform.parent;
		menuScr = (COD_StartSystem) menuSys.GetComponent(typeof(COD_StartSystem));
	}
	
	IEnumerator Actions () {
		
		if (!menuScr.fading) {
			menuScr.FadeOut();
			// Setup runs only after this delay, so the menu's fade-out has already begun.
			yield return new WaitForSeconds(1);
			creditsScr.Setup();
		}
	}
	
	void Main () {
	
	}
}
