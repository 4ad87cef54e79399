/*
 * No button: on Actions it starts the parent dialog's fade-out unless a fade is running, and that
 * fade-out then destroys the dialog.
 */
using UnityEngine;

public class COD_ConfNo : MonoBehaviour {
	COD_ConfirmationScreen pScr;
	// Use this for initialization
	void Start () {
		pScr = (COD_ConfirmationScreen) transform.parent.GetComponent(typeof(COD_ConfirmationScreen));
	}
	
	void Actions () {
		if (!pScr.fading) {
			pScr.fading = true;
			pScr.fadeOut = true;
		}
	}
}
