/*
 * Invisible trigger that, when fired, passes its text to the GameManager's ChangeText and plays a
 * sound if one is attached.
 */
using UnityEngine;

[System.Serializable]
public class COD_GenericText : MonoBehaviour
{
	public string text;
	GameObject gM;

	public virtual void Start ()
	{
		renderer.enabled = false;
		gM = GameObject.Find("GameManager");
	}
	
	public virtual void Trigger ()
	{
		gM.SendMessage ("ChangeText", text, (SendMessageOptions.DontRequireReceiver));
		if (transform.GetComponent(typeof(AudioSource)))
		{
			audio.volume = (0.01F * COD_GameManager.soundVolume);
			audio.Play();
		}
	}

	public virtual void Main ()
	{
	}

}
