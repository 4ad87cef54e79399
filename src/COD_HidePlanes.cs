using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class COD_HidePlanes : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		StartCoroutine_Auto(HidePlanes());
	}

	public virtual System.Collections.IEnumerator HidePlanes()
	{
		// Includes renderers on this object itself. Renderers tagged "envInteract" stay visible.
		UnityEngine.Component[] renderers = ((UnityEngine.Component)this).GetComponentsInChildren(typeof(UnityEngine.Renderer));
		int index = 0;
		UnityEngine.Component[] list = renderers;
		for (int count = list.Length; index < count; index++)
		{
			if (!list[index].CompareTag("envInteract"))
			{
				((UnityEngine.Renderer)list[index]).enabled = false;
			}
		}
		((UnityEngine.Component)transform).BroadcastMessage("HideTemporary", UnityEngine.SendMessageOptions.DontRequireReceiver);
		((UnityEngine.Component)transform).BroadcastMessage("ReEnable", UnityEngine.SendMessageOptions.DontRequireReceiver);
		if (((UnityEngine.Component)transform).GetComponent(typeof(UnityEngine.AudioSource)))
		{
			if (((UnityEngine.Component)this).audio.isPlaying)
			{
				// Waits one full clip length before asking this object to disable its sound.
				yield return new UnityEngine.WaitForSeconds(((UnityEngine.Component)this).audio.clip.length);
				((UnityEngine.Component)transform).SendMessage("DisableSound", UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				((UnityEngine.Component)transform).SendMessage("DisableSound", UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Restores only the renderers HidePlanes hid; "envInteract" ones are left as they are.
	/// </summary>
	public virtual void ShowPlanes()
	{
		UnityEngine.Component[] renderers = ((UnityEngine.Component)this).GetComponentsInChildren(typeof(UnityEngine.Renderer));
		int index = 0;
		UnityEngine.Component[] list = renderers;
		for (int count = list.Length; index < count; index++)
		{
			if (!list[index].CompareTag("envInteract"))
			{
				((UnityEngine.Renderer)list[index]).enabled = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
