/*
 * Clear key for the card reader. When a card has been swiped and the code is not yet accepted, it
 * empties the manager's code and clicks. Otherwise it plays the error sound.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_CRClear : MonoBehaviour
{
	public GameObject manager;

	private COD_CRManager mgrScr;

	public GameObject errorSound;

	public virtual void Start()
	{
		mgrScr = (COD_CRManager)manager.GetComponent(typeof(COD_CRManager));
	}

	public virtual void Actions()
	{
		if (!mgrScr.codeEntered && mgrScr.cardSwiped)
		{
			mgrScr.ClearCode();
			audio.volume = 0.01f * COD_GameManager.soundVolume;
			audio.Play();
		}
		else
		{
			errorSound.audio.volume = 0.01f * COD_GameManager.soundVolume;
			errorSound.audio.Play();
		}
	}

	public virtual void Main()
	{
	}
}
