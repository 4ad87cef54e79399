/*
 * Scrolling credits image. Setup fades it in to half opacity, then Initiate waits a second and
 * starts an upward scroll. When the image nears its stop, EndCredits holds for ten seconds and
 * then starts the fade-out. Actions skips straight to the fade-out. With fadeTex set, an overlay
 * darkens to 0.75 and level 0 loads. With levelZero set, the image fades away, its layout resets
 * and the menu's COD_StartSystem fades back in. In both cases the music object receives
 * ChangeModifier 0 one second later.
 */
using UnityEngine;
using System.Collections;

public class COD_EndCredits : MonoBehaviour {
	float widthUnit;
	float posUnit;
	bool scrolling = false;
	float ratio;
	public GameObject music;
	bool fadeOut = false;
	bool ending = false;
	float alpha;
	bool fadeIn = false;
	float cAlpha;
	public GameObject fadeTex;
	public bool levelZero = false;
	GameObject menuSys;
	COD_StartSystem menuScr;
	
	// Use this for initialization
	void Start () {
		float bW = guiTexture.texture.width;
		float bH = guiTexture.texture.height;
		// Height over width lets the image scale to full screen width and keep its aspect.
		ratio = bH/bW;
		widthUnit = Screen.width/100f;
		posUnit = Screen.height/100f;
		if (fadeTex != null) {
			fadeTex.guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width, Screen.height);
			Color fadeCol = fadeTex.guiTexture.color;
			fadeCol.a = alpha;
			fadeTex.guiTexture.color = fadeCol;
		}
		if (Screen.width > bW) {
			// The y value puts the image's top edge at the screen's top, so raising y scrolls the
			// rest of the image into view.
			guiTexture.pixelInset = new Rect(-50*widthUnit, 50*posUnit-100*widthUnit*ratio, 100*widthUnit, 100*widthUnit*ratio);
		}
		else { // If screen is smaller than original file, original size will be used.
			guiTexture.pixelInset = new Rect(-bW/2, 50*posUnit-bH, bW, bH);
		}
	}
	
	public void Setup() {
		Color col = guiTexture.color;
		col.a = 0;
		guiTexture.color = col;
		alpha = 0;
		cAlpha = 0;
		ending = false;
		guiTexture.enabled = true;
		if (levelZero) {
			menuSys = GameObject.Find("Menu_Camera");
			menuScr = (COD_StartSystem) menuSys.GetComponent(typeof(COD_StartSystem));
		}
		fadeIn = true;
	}
	
	IEnumerator Initiate () {
		yield return new WaitForSeconds(1);
		scrolling = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (scrolling) {
			Rect inset = guiTexture.pixelInset;
			inset.y += 30*Time.deltaTime;
			guiTexture.pixelInset = inset;
			inset = guiTexture.pixelInset;
			// The scroll runs at 30 pixels a second and stops when the image's bottom reaches the
			// screen's bottom at -50 posUnit.
			inset.y = Mathf.Clamp (inset.y, -20000, -50*posUnit);
			guiTexture.pixelInset = inset;
			// Fires once the credits are within 2% of screen height of the end; ending keeps it to
			// one end sequence a showing.
			if (guiTexture.pixelInset.y >= -52*posUnit && !ending) {
				ending = true;
				StartCoroutine("EndCredits");
			}
		}
		
		if (fadeIn) {
			Color col = guiTexture.color;
			col.a = cAlpha;
			guiTexture.color = col;
			cAlpha += 0.5f*Time.deltaTime;
			cAlpha = Mathf.Clamp(cAlpha, 0, 0.5f);
			// cAlpha rises 0.5 per second, so the fade-in lasts about one second before Initiate's
			// one-second wait.
			if (cAlpha == 0.5f) {
				cAlpha = 0.5f;
				fadeIn = false;
				StartCoroutine(Initiate());
			}
		}
		
		if (fadeOut) {
			if (fadeTex != null) {
				Color fadeCol = fadeTex.guiTexture.color;
				fadeCol.a = alpha;
				fadeTex.guiTexture.color = fadeCol;
				alpha += 0.15f*Time.deltaTime;
				// At 0.15 per second the overlay takes about five seconds to reach 0.75.
				alpha = Mathf.Clamp(alpha, 0, 0.75f);
				if (alpha == 0.75f) {
					fadeOut = false;
					Application.LoadLevel(0);
				}
			}
			if (levelZero) {
				Color col = guiTexture.color;
				col.a = alpha;
				guiTexture.color = col;
				// Alpha counts down from 0.5, set by EndCredits, or from 1, set by Actions. The
				// clamp to 0.5 limits this fade to at most about one second.
				alpha-= 0.5f*Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0, 0.5f);
				if (alpha == 0) {
					alpha = 0;
					guiTexture.enabled = false;
					// Start runs the layout again, which returns the image to its starting
					// position for the next Setup.
					Start();
					if (menuScr != null) {
						menuScr.StartCoroutine(menuScr.FadeIn());
					}
					scrolling = false;
					fadeOut = false;
				}
			}
		}
	}
	
	IEnumerator EndCredits () {
		if (!fadeOut) {
			yield return new WaitForSeconds(10);
			scrolling = false;
			if (levelZero) {
				alpha = 0.5f;
			}
			fadeOut = true;
			yield return new WaitForSeconds(1);
			if (music != null) {
				music.SendMessage("ChangeModifier", 0);
			}
		}
	}
	
	IEnumerator Actions () {
		// This is ignored while the image is fading in or is already fading out.
		if (!fadeOut && !fadeIn) {
			if (levelZero) {
				alpha = 1;
			}
			// A skip during the end hold stops that showing's end sequence.
			StopCoroutine("EndCredits");
			fadeOut = true;
			yield return new WaitForSeconds(1);
			if (music != null) {
				music.SendMessage("ChangeModifier", 0);
			}
		}
	}
}
