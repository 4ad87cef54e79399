/*
 * Moves the main camera to the CamPos child of destination and swaps which planes are shown. The
 * destination is told to show its planes, and the grandparent of this object is told to hide its
 * own. When destination is unset, Start caches nothing and SpecialActions does nothing.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_BlackBox : MonoBehaviour
{
	public GameObject destination;

	public GameObject backButton;

	private Transform camPosition;

	private GameObject mainCam;

	public virtual void Start()
	{
		if (!(destination == null))
		{
			camPosition = destination.transform.Find("CamPos");
			mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		}
	}

	public virtual void SpecialActions()
	{
		if (!(destination == null))
		{
			mainCam.transform.position = camPosition.transform.position;
			mainCam.transform.rotation = camPosition.transform.rotation;
			destination.SendMessage("ShowPlanes", SendMessageOptions.DontRequireReceiver);
			transform.parent.transform.parent.SendMessage("HidePlanes", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
