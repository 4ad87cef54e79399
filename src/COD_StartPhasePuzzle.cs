/*
 * When SpecialActions is called, checks the DN, BSR and ONPU progress flags. If all three are
 * nonzero, it shows the planes of destination and crossfades the main camera there; otherwise it
 * shows a hint through GameManager.
 */
using UnityEngine;

public class COD_StartPhasePuzzle : MonoBehaviour 
{
	public GameObject destination;
	GameObject mainCam;
	public GameObject origin;
	Transform camPos;

	GameObject gM;

	GameObject transitionMgr;
	COD_FadeCamera transitionScr;
	
	public virtual void Start()
	{
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
		// mainCam is looked up only when destination is set, which matches the null check in
		// SpecialActions.
		if(destination != null)
		{
			mainCam = GameObject.FindGameObjectWithTag("MainCamera");
			camPos = destination.transform.Find("CamPos");
		}
	}
	
	public virtual void SpecialActions()
	{
		gM = GameObject.Find("GameManager");

		// Each key defaults to 1, so a key that was never saved counts as met; only a stored 0
		// blocks entry.
		if(PlayerPrefs.GetInt("DN", 1) != 0 && PlayerPrefs.GetInt("BSR", 1) != 0 && PlayerPrefs.GetInt("ONPU", 1) != 0)
		{	
			if(destination != null)
			{
				destination.SendMessage("ShowPlanes", SendMessageOptions.DontRequireReceiver);
				transitionScr.CrossFade(mainCam.camera, destination.transform);
			}
		}
		else
			gM.SendMessage("ChangeText", "Guessing it would be pointless. There must be clues somewhere...");
	}

	public virtual void Main(){}
		
}
