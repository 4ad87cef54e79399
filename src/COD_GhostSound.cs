/*
 * Plays soundSource once when ShowPlanes arrives; the GhostSoundPlayed flag, which reads as 0
 * while unset, stops any repeat.
 */
using UnityEngine;

[System.Serializable]
public class COD_GhostSound : MonoBehaviour
{
	public GameObject soundSource;

	public virtual void ShowPlanes ()
	{
		if (((soundSource != null)) && (PlayerPrefs.GetInt("GhostSoundPlayed") == 0))
		{
			soundSource.audio.volume = (0.01F * COD_GameManager.soundVolume);
			soundSource.audio.Play();
			
			PlayerPrefs.SetInt("GhostSoundPlayed", 1);
		}
	}

	public virtual void Main ()
	{
	}

}
