/*
 * Hides a group's child renderers when it starts, tells children to hide or re-enable themselves,
 * and switches off the group's sound once it finishes. ShowPlanes makes the same renderers visible
 * again.
 */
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
		UnityEngine.Component[] renderers = GetComponentsInChildren(typeof(UnityEngine.Renderer));
		for (int index = 0; index < renderers.Length; index++)
		{
			// Renderers tagged envInteract stay visible, both here and in ShowPlanes.
			if (!renderers[index].CompareTag("envInteract"))
			{
				((UnityEngine.Renderer)renderers[index]).enabled = false;
			}
		}
		// Both messages reach every receiver on this object and its children; ReEnable restores
		// temporarily hidden interactive objects.
		transform.BroadcastMessage("HideTemporary", UnityEngine.SendMessageOptions.DontRequireReceiver);
		transform.BroadcastMessage("ReEnable", UnityEngine.SendMessageOptions.DontRequireReceiver);
		if (transform.GetComponent(typeof(UnityEngine.AudioSource)))
		{
			if (audio.isPlaying)
			{
				// Waits a full clip length from this point, then lets DisableSound switch off the
				// source.
				yield return new UnityEngine.WaitForSeconds(audio.clip.length);
				transform.SendMessage("DisableSound", UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				transform.SendMessage("DisableSound", UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void ShowPlanes()
	{
		UnityEngine.Component[] renderers = GetComponentsInChildren(typeof(UnityEngine.Renderer));
		for (int index = 0; index < renderers.Length; index++)
		{
			if (!renderers[index].CompareTag("envInteract"))
			{
				((UnityEngine.Renderer)renderers[index]).enabled = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
