/*
 * Unless the camera is already under the object named Phone, this waits 0.25 s and saves and
 * freezes the camera position for the current level, but only for a perspective camera. It then
 * creates the phone once, hands it the back button's destination and the camera's old parent, and
 * cross-fades to it.
 */
using UnityEngine;
using System.Collections;

// Shows the phone close up by cross-fading the camera to it,
// remembering the previous camera position and back button target.
[System.Serializable]
public class COD_Item_Phone : MonoBehaviour{
	
	public GameObject prefab;
	public string errorMessage;
	
	private GameObject phone;
	private COD_RootOverride phoneTransition;
	private GameObject mainCam;
	private GameObject gM;
	
	private int level;
	private GameObject transitionMgr;
	private COD_FadeCamera transitionScr;
	
	public IEnumerator SpecAction (int invPos) {
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = transitionMgr.GetComponent(typeof(COD_FadeCamera)) as COD_FadeCamera;
		
		gM = GameObject.Find("GameManager");
		
		if (mainCam.transform.parent.name != "Phone") {
			yield return new WaitForSeconds(.25f);
			if (!mainCam.camera.isOrthoGraphic) {
				var level = COD_GameManager.currentLevel;
				mainCam.SendMessage("SaveCameraPosition",level);
				mainCam.SendMessage("DisableRotation");
			}
			var bButton = mainCam.transform.FindChild("BackButton");
			// The instance is kept in a field, so later uses reuse it while it exists; the name
			// "Phone" is what the parent check at the top compares against.
			if (phone == null) {
				phone = Instantiate(prefab, new Vector3(25,40,0), Quaternion.identity) as GameObject;
				phone.name = "Phone";
			}
			phoneTransition = phone.GetComponent(typeof(COD_RootOverride)) as COD_RootOverride;
			if (bButton != null) {
				var bButtonScr = bButton.GetComponent(typeof(COD_BackButton)) as COD_BackButton;
				phoneTransition.previousBBTarget = bButtonScr.dest;
			}
			phoneTransition.previousCamPos = mainCam.transform.parent;
			transitionScr.CrossFade(mainCam.camera,phone.transform);
	    }
	}
}
