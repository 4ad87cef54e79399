using UnityEngine;
using System.Collections;

/// <summary>
/// On the root of the phone: while the camera is on the phone the back button leads to the view
/// the phone was opened from; once the camera has left and the fade is over, to the target the
/// back button had before the phone was opened.
/// </summary>
public class COD_RootOverride : MonoBehaviour {
	
	// Both are set by COD_Item_Phone before it cross-fades to the phone.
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
			SetBackButton(previousCamPos);
		}else if (onPhone && !transitionScr.fading) {
			onPhone = false;
			SetBackButton(previousBBTarget);
		}
	}
	
	void SetBackButton (Transform target) {
		Transform bButton = mainCam.transform.FindChild("BackButton");
		if (bButton != null) {
			COD_BackButton bButtonScr = (COD_BackButton) bButton.GetComponent(typeof(COD_BackButton));
			bButtonScr.dest = target;
		}
	}
}
