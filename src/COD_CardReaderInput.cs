/*
 * Opens the card reader close-up. It tells destination to show its planes, cross-fades the main
 * camera to destination's transform, and syncs the manager on origin with the saved CardSwiped
 * flag. With no destination, Start caches no camera data and SpecialActions does nothing.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_CardReaderInput : MonoBehaviour
{
	public GameObject destination;

	public GameObject origin;

	private GameObject mainCam;

	private Transform camPos;

	private GameObject transitionMgr;

	private COD_FadeCamera transitionScr;

	private COD_CRManager mgrScr;

	public virtual void Start()
	{
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
		mgrScr = (COD_CRManager)origin.GetComponent(typeof(COD_CRManager));
		if (!(destination == null))
		{
			mainCam = GameObject.FindGameObjectWithTag("MainCamera");
			camPos = destination.transform.Find("CamPos");
		}
	}

	public virtual void SpecialActions()
	{
		if (!(destination == null))
		{
			destination.SendMessage("ShowPlanes", SendMessageOptions.DontRequireReceiver);
			transitionScr.CrossFade(mainCam.camera, destination.transform);
			// This only ever raises cardSwiped from the saved flag; it never lowers it.
			if (!mgrScr.cardSwiped && PlayerPrefs.GetInt("CardSwiped") == 1)
			{
				mgrScr.cardSwiped = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
