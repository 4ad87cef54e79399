using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class COD_CheckBoxOpen : UnityEngine.MonoBehaviour
{
	public COD_CheckBoxOpen()
	{
	}

	/// <summary>
	/// Coroutine: if the clip is playing, waits one full clip length (not the remaining time)
	/// before disabling the AudioSource.
	/// </summary>
	public virtual System.Collections.IEnumerator DisableSound()
	{
		if (((UnityEngine.Component)transform).GetComponent(typeof(UnityEngine.AudioSource)))
		{
			UnityEngine.AudioSource snd = (UnityEngine.AudioSource)((UnityEngine.Component)transform).GetComponent(typeof(UnityEngine.AudioSource));
			if (((UnityEngine.Component)this).audio.isPlaying)
			{
				yield return new UnityEngine.WaitForSeconds(((UnityEngine.Component)this).audio.clip.length);
				((UnityEngine.Behaviour)snd).enabled = false;
			}
			else
			{
				((UnityEngine.Behaviour)snd).enabled = false;
			}
		}
	}

	public virtual void EnableSound()
	{
		// Does nothing when there is no AudioSource on this object.
		if (((UnityEngine.Component)transform).GetComponent(typeof(UnityEngine.AudioSource)))
		{
			UnityEngine.AudioSource audioSource = (UnityEngine.AudioSource)((UnityEngine.Component)transform).GetComponent(typeof(UnityEngine.AudioSource));
			((UnityEngine.Behaviour)audioSource).enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
