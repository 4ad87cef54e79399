/*
 * Invisible trigger that, unless a fade is running, saves the camera position under the last
 * loaded level index, disables camera rotation and cross-fades to destination.
 */
using UnityEngine;

[System.Serializable]
public class COD_GenericTrigger : MonoBehaviour
{
	public GameObject destination;
	
	GameObject mainCam;
	GameObject transitionMgr;
	COD_FadeCamera transitionScr;
	
	/// <summary>
	/// Stays 0 until a level load is reported after this object exists.
	/// </summary>
	int level;

	public virtual void OnLevelWasLoaded (int lvl)
	{
		level = lvl;
	}

	public virtual void Start ()
	{
		renderer.enabled = false;
		mainCam = GameObject.FindWithTag("MainCamera");
		
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
	}
	
	public virtual void Trigger ()
	{
		if (!transitionScr.fading)
		{
			mainCam.SendMessage("SaveCameraPosition", level);
			mainCam.SendMessage("DisableRotation");
			transitionScr.CrossFade(mainCam.camera, destination.transform);
		}
	}

	public virtual void Main ()
	{
	}

}
