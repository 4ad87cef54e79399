using UnityEngine;
using System.Collections;

/// <summary>
/// Controls panel, in the start menu and in game: shows the picture of the controls between a
/// header and a back button, fading them between alpha 0 and 0.5.
/// </summary>
public class COD_ControlsGroup : MonoBehaviour {
	
	private Transform header, image, backButton;
	
	// The header and image ratios come from their textures; the back button is the shared art.
	private float headerRatio, imageRatio,
				  buttonRatio	= 5.860465f;  //Width/Height
	
	private float posUnit, alpha;
	
	public bool fading;
	private bool fadeOut, fadeIn;
	
	void Start () {
		header 		= transform.FindChild("Header");
		image 		= transform.FindChild("Image");
		backButton 	= transform.FindChild("BackButton");
		
		headerRatio = (float)header.guiTexture.texture.width / header.guiTexture.texture.height;
		imageRatio 	= (float)image.guiTexture.texture.width / image.guiTexture.texture.height;
		
		alpha = 0;
		posUnit = COD_GameManager.posUnit;
		
		// Header (26 to 35) and back button (-37 to -25) as in the in-game audio panel; the image
		// fills the space between them, leaving 2-unit gaps.
		header.guiTexture.pixelInset 		= new Rect(-4.5f * headerRatio * posUnit, 	Screen.height/2 - 24*posUnit, 	headerRatio * 9 * posUnit, 	9 * posUnit);
		image.guiTexture.pixelInset 		= new Rect(-23.5f * imageRatio * posUnit, 	-23 * posUnit, 					imageRatio * 47 * posUnit, 	47 * posUnit);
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
					// Hidden once transparent; opening the panel activates it again before a fade-in.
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
	
	/// <summary>
	/// Start menu: waits half a second for the options panel to fade out first.
	/// </summary>
	public IEnumerator FadeIn () {
		return FadeInAlt(0.5f);
	}
	
	/// <summary>
	/// In game: waits the given delay before fading in.
	/// </summary>
	public IEnumerator FadeInAlt (float delay) {
		yield return new WaitForSeconds(delay);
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
		SetAlpha(image);
		SetAlpha(backButton);
	}
	
	void SetAlpha (Transform target) {
		Color col = target.guiTexture.color;
		col.a = alpha;
		target.guiTexture.color = col;
	}
}
