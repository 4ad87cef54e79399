/*
 * Back button overlay: when an Actions message arrives, it asks the TransitionManager's
 * COD_FadeCamera to cross-fade the parent camera to dest, and it plays an optional sound. Its
 * opacity follows the fader as 0.5 minus the fader's alpha. Start requires the TransitionManager
 * object to exist already.
 */
using UnityEngine;

public class COD_BackButton : MonoBehaviour {
	public Transform dest;
	public bool clickable = true;
	Transform mainCam;
	float bRat;
	float posUnit;
	GameObject transitionMgr;
	COD_FadeCamera transitionScr;
	// Use this for initialization
	void Start () {		
		mainCam = transform.parent;
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera) transitionMgr.GetComponent(typeof(COD_FadeCamera));
		Color col = guiTexture.color;
		col.a = 0.5f - transitionScr.alpha;
		guiTexture.color = col;
		bRat = 1024f/600f;
		posUnit = COD_GameManager.posUnit;
		// The box is 16 posUnit high and 16*bRat wide, which keeps a 1024:600 aspect. It sits 8
		// pixels above the bottom and its right edge lies 2*bRat-1 posUnit short of the right
		// edge.
		guiTexture.pixelInset = new Rect(Screen.width/2 - 18*posUnit*bRat + posUnit, -Screen.height/2 + 8, 16*posUnit*bRat, 16*posUnit);
	}
	
	void Actions () {
		// NoClick and Click toggle clickable, and presses made during a fade are ignored.
		if (!transitionScr.fading && clickable) {
			transitionScr.CrossFade(mainCam.camera, dest.transform);
			// The sound comes from the camera's parent and plays only if that AudioSource exists
			// and is enabled.
			if (mainCam.transform.parent.GetComponent(typeof(AudioSource))) {
				AudioSource sfx = (AudioSource) mainCam.transform.parent.GetComponent(typeof(AudioSource));
				if (sfx.enabled) {
					sfx.volume = 0.01f * COD_GameManager.soundVolume;
					sfx.Play();
				}
			}
		}
	}
	
	void NoClick () {
		clickable = false;
	}
	
	void Click () {
		clickable = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (transitionScr.fading) {
			Color col = guiTexture.color;
			col.a = 0.5f - transitionScr.alpha;
			guiTexture.color = col;
		}
	}
}
