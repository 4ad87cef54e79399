/*
 * When activated, it tells botMgr to fade in and plays root's audio at soundVolume percent. It
 * then sends DisableSound to root without DontRequireReceiver, so root is expected to handle it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_BotDrawerClose : MonoBehaviour
{
	public GameObject root;

	public GameObject botMgr;

	public virtual void SpecialActions()
	{
		botMgr.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		root.audio.volume = 0.01f * COD_GameManager.soundVolume;
		root.audio.Play();
		root.SendMessage("DisableSound");
	}

	public virtual void Main()
	{
	}
}
