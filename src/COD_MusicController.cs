/*
 * The AudioSource volume is modifier times COD_GameManager.musicVolume. ChangeModifier sets a
 * target, and Update moves modifier toward it at 0.005 per second, clamped so it stops at the
 * target. The volume is also reapplied on start and after each level load.
 */
using UnityEngine;

public class COD_MusicController : MonoBehaviour {
	public float modifier = 0.01f;
	float oldModifier;
	float newModifier;
	bool fadeIn;
	bool fadeOut;
	void OnLevelWasLoaded() {
		Start();
	}
	
	void Start () {
		audio.volume = modifier * COD_GameManager.musicVolume;
	}
	
	// Update is called once per frame
	void Update () {
		if (fadeIn) {
			audio.volume = modifier * COD_GameManager.musicVolume;
			modifier += 0.005f * Time.deltaTime;
			modifier = Mathf.Clamp(modifier, oldModifier, newModifier);
			if (modifier == newModifier) {
				fadeIn = false;
				audio.volume = modifier * COD_GameManager.musicVolume;
			}
		}
		
		if (fadeOut) {
			audio.volume = modifier * COD_GameManager.musicVolume;
			modifier -= 0.005f * Time.deltaTime;
			modifier = Mathf.Clamp(modifier, newModifier, oldModifier);
			if (modifier == newModifier) {
				fadeOut = false;
				audio.volume = modifier * COD_GameManager.musicVolume;
			}
		}
	}
	
	public void ChangeModifier(object newValue) {
		oldModifier = modifier;
		newModifier = System.Convert.ToSingle(newValue);
		// Moving from 0.01 to 0 sets fadeOut, which takes two seconds. Equal values leave the
		// current flags unchanged.
		if (!(oldModifier >= newModifier)) {
			fadeIn = true;
			fadeOut = false;
		}
		if (!(oldModifier <= newModifier)) {
			fadeOut = true;
			fadeIn = false;
		}
	}
}
