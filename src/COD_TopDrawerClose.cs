/*
 * Closes the top drawer by sending FadeOut two levels up the hierarchy, playing root's sound and
 * sending root DisableSound.
 */
using UnityEngine;

[System.Serializable]
public class COD_TopDrawerClose : MonoBehaviour
{
	public GameObject root;

	public virtual void SpecialActions ()
	{
		transform.parent.transform.parent.SendMessage("FadeOut", (SendMessageOptions.DontRequireReceiver));
		root.audio.volume = (0.01F * COD_GameManager.soundVolume);
		root.audio.Play();
		root.SendMessage("DisableSound");
	}

	public virtual void Main ()
	{
	}

}
