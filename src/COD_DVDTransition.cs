/*
 * Records the first DVD as found in PlayerPrefs. Unless a camera fade is running, it then
 * cross-fades the main camera to destination, sends destination ShowPlanes and points the back
 * button at returnDest.
 */
using UnityEngine;

[System.Serializable]
public class COD_DVDTransition : MonoBehaviour
{
	GameObject mainCam;
	public GameObject destination;
	public GameObject returnDest;
	
	GameObject transitionMgr;
	COD_FadeCamera transitionScr;

	public virtual void Start ()
	{
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
	}

	public virtual void SpecialActions ()
	{
		// The flag is set and saved before ShowPlanes is sent, so a COD_TVMgr on the destination
		// already sees it.
		PlayerPrefs.SetInt("DVD1", 1);
		PlayerPrefs.Save();
		
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		
		if (!transitionScr.fading)
		{
			transitionScr.BackButtonOverride(returnDest.transform);
			destination.SendMessage("ShowPlanes", SendMessageOptions.DontRequireReceiver);
			transitionScr.CrossFade(mainCam.camera, destination.transform);
		}
	}

	public virtual void Main ()
	{
	}

}
