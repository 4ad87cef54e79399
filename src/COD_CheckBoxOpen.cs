/*
 * Switches the AudioSource on its own object on and off. EnableSound turns it on, and the
 * DisableSound coroutine turns it off, first waiting one clip length if the source is playing so
 * the sound is not cut short.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class COD_CheckBoxOpen : UnityEngine.MonoBehaviour
{
	public COD_CheckBoxOpen()
	{
	}

	public virtual System.Collections.IEnumerator DisableSound()
	{
		if (transform.GetComponent(typeof(UnityEngine.AudioSource)))
		{
			UnityEngine.AudioSource snd = (UnityEngine.AudioSource)transform.GetComponent(typeof(UnityEngine.AudioSource));
			if (audio.isPlaying)
			{
				yield return new UnityEngine.WaitForSeconds(audio.clip.length);
				snd.enabled = false;
			}
			else
			{
				snd.enabled = false;
			}
		}
	}

	public virtual void EnableSound()
	{
		if (transform.GetComponent(typeof(UnityEngine.AudioSource)))
		{
			UnityEngine.AudioSource audioSource = (UnityEngine.AudioSource)transform.GetComponent(typeof(UnityEngine.AudioSource));
			audioSource.enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
