/*
 * Yes button: on Actions it restores full GUI opacity and sends Confirm to the dialog's own
 * parent, unless the dialog is fading.
 */
using UnityEngine;

public class COD_ConfYes : MonoBehaviour {
	COD_ConfirmationScreen pScr;
	// Use this for initialization
	void Start () {
		pScr = (COD_ConfirmationScreen) transform.parent.GetComponent(typeof(COD_ConfirmationScreen));
	}
	
	void Actions () {
		if (!pScr.fading) {
			COD_GameManager.guiAlphaOverride = 1;
			transform.parent.parent.SendMessage("Confirm");
		}
	}
}
