using UnityEngine;
using System.Collections;

/// <summary>
/// On the root of the phone: once the camera has left the phone view and the fade is over, points
/// the back button at the target it had before the phone was opened.
/// </summary>
public class COD_RootOverride : MonoBehaviour {
	
	// Both are set by COD_Item_Phone before it cross-fades to the phone. The back button in the
	// phone view already leads to previousCamPos, since COD_FadeCamera points it at the view left.
	public Transform previousBBTarget;
	public Transform previousCamPos;
	
	private GameObject mainCam;
	private COD_FadeCamera transitionScr;
	private bool onPhone;
	
	void Start () {
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		transitionScr = (COD_FadeCamera) GameObject.Find("TransitionManager").GetComponent(typeof(COD_FadeCamera));
	}
	
	void Update () {
		if (mainCam.transform.parent == transform) {
			onPhone = true;
		}else if (onPhone && !transitionScr.fading) {
			onPhone = false;
			Transform bButton = mainCam.transform.FindChild("BackButton");
			if (bButton != null) {
				COD_BackButton bButtonScr = (COD_BackButton) bButton.GetComponent(typeof(COD_BackButton));
				bButtonScr.dest = previousBBTarget;
			}
		}
	}
}
