using UnityEngine;
using System.Collections;

/// <summary>
/// Start-menu options panel (header, Audio, Controls and Back): lays out its parts from the screen
/// unit and fades them between alpha 0 and 0.5.
/// </summary>
public class COD_OptionsGroup : MonoBehaviour {
	
	private Transform header, audioB, controls, backButton;
	
	private float headerRatio	= 4.86f,
				  buttonRatio	= 5.860465f;  //Width/Height
	
	private float posUnit, alpha;
	
	public bool fading;
	private bool fadeOut, fadeIn;
	
	void Start () {
		header 		= transform.FindChild("Header");
		audioB 		= transform.FindChild("Audio");
		controls 	= transform.FindChild("Controls");
		backButton 	= transform.FindChild("BackButton");
		
		alpha = 0;
		posUnit = COD_GameManager.posUnit;
		
		// Placed as in the in-game options; the menu has no Exit, so its slot at -23 stays empty.
		header.guiTexture.pixelInset 		= new Rect(-4.5f * headerRatio * posUnit, 	Screen.height/2 - 24*posUnit, 	headerRatio * 9 * posUnit, 	9 * posUnit);
		audioB.guiTexture.pixelInset 		= new Rect(-6 * buttonRatio * posUnit, 		5 * posUnit, 					buttonRatio * 12 * posUnit, 12 * posUnit);
		controls.guiTexture.pixelInset 		= new Rect(-6 * buttonRatio * posUnit, 		-9 * posUnit, 					buttonRatio * 12 * posUnit, 12 * posUnit);
		backButton.guiTexture.pixelInset 	= new Rect(-6 * buttonRatio * posUnit, 		-37 * posUnit, 					buttonRatio * 12 * posUnit, 12 * posUnit);
		
		SetAlphas();
	}
	
	void Update () {
		SetAlphas();
		
		if (fading) {
			if (fadeOut) {
				alpha -= 1 * Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0, 0.5f);
				if (alpha == 0) {
					fadeOut = false;
					fading = false;
					// Hidden once transparent; opening the panel activates it again before FadeIn.
					gameObject.SetActiveRecursively(false);
				}
			}
			if (fadeIn) {
				alpha += 1 * Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0, 0.5f);
				if (alpha == 0.5f) {
					fadeIn = false;
					fading = false;
				}
			}
		}
	}
	
	public IEnumerator FadeIn () {
		// The half-second wait lets the panel being left finish its fade-out first.
		yield return new WaitForSeconds(0.5f);
		alpha = 0;
		fadeOut = false;
		fadeIn = true;
		fading = true;
	}
	
	public void FadeOut () {
		alpha = 0.5f;
		fadeOut = true;
		fadeIn = false;
		fading = true;
	}
	
	void SetAlphas () {
		SetAlpha(header);
		SetAlpha(audioB);
		SetAlpha(controls);
		SetAlpha(backButton);
	}
	
	void SetAlpha (Transform target) {
		Color col = target.guiTexture.color;
		col.a = alpha;
		target.guiTexture.color = col;
	}
}
