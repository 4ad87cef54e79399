/*
 * Lays out, shows and hides the audio settings window. Start sizes every texture in units of the
 * shared posUnit and places the two volume sliders from the stored volumes. Update copies one
 * shared alpha to every texture each frame and steps it toward 0 or 0.5 while a fade runs. FadeIn
 * and FadeOut only set flags that Update acts on, and the public fading flag lets other scripts
 * avoid starting overlapping transitions.
 */
using UnityEngine;
using System.Collections;

public class COD_AudioGroup : MonoBehaviour {
	
	public bool hasBackButton;
	private Transform header, sfxLabel, musicLabel, sfxBar, musicBar, musicSlider, sfxSlider, backButton;
	
	/// <summary>
	/// Each ratio is a texture's width divided by its height, so width is ratio times the chosen
	/// height; the header, 8 units tall, is 3.6 × 8 = 28.8 units wide.
	/// </summary>
	private float headerRatio 	= 3.6f,
				  sfxLRatio 	= 1.9523809f,
				  mLRatio 		= 3.3809524f,
				  sliderRatio 	= 0.9885057f,
				  barRatio		= 32.72222f,
				  buttonRatio	= 5.860465f;  //Width/Height
	
	/// <summary>
	/// alpha stays within 0 to 0.5 and is the single opacity applied to every texture in the
	/// window.
	/// </summary>
	private float posUnit, alpha;
	
	public bool fading;
	private bool fadeOut, fadeIn;
	
	//Things for the stretchy volume bars. Acquires Positions on level load. So It's separate from the variables below.
	public float audioMax, audioMin;
	private float initM, initS;
	public float sfxPosition, musicPosition;
	
	/// <summary>
	/// Rerunning Start after a level load rebuilds the layout and slider positions from the current
	/// posUnit and volumes.
	/// </summary>
	void OnLevelWasLoaded() {
		Start ();
	}
	
	// Use this for initialization
	void Start () {
		header 		= transform.FindChild("Header");
		musicBar 	= transform.FindChild("MusicBar");
		musicLabel 	= transform.FindChild("MusicLabel");
		musicSlider = transform.FindChild("MusicSlider");
		sfxBar 		= transform.FindChild("SFXBar");
		sfxLabel 	= transform.FindChild("SFXLabel");
		sfxSlider 	= transform.FindChild("SFXSlider");
		
		if (hasBackButton) {
			backButton = transform.FindChild("BackButton");
		}
		
		alpha = 0;
		
		//Find the units in terms of pixel ratio based off the stretchy system. Adjust to adjust gui Size
		posUnit	= 	COD_GameManager.posUnit;
		
		//Adjust the bounds of the audiobars when appropriate
		audioMax	=	1.3f * barRatio * posUnit + 6 * posUnit;
		// With posUnit 1, audioMax is 1.3 × 32.72222 + 6 ≈ 48.54 and audioMin ≈ -34.54, so the
		// slider's x travels about 83.08 units.
		audioMin	=	-1.3f * barRatio * posUnit + 8 * posUnit;
		// Volume 0 to 100 maps linearly onto the slider range; with posUnit 1 a volume of 50 gives
		// -34.54 + 0.8308 × 50 ≈ 7.0.
		initM		=	(audioMin + (audioMax - audioMin)/100 * COD_GameManager.musicVolume);
		initS		=	(audioMin + (audioMax - audioMin)/100 * COD_GameManager.soundVolume);
		
		//Set all positions to screen size related
		header.guiTexture.pixelInset 		= new Rect(-4 * headerRatio * posUnit, 									Screen.height/2 - 24*posUnit, 	headerRatio * 8 * posUnit, 	8 * posUnit);
		// Offsets and sizes are all multiples of posUnit, so the whole window scales with it.
		musicLabel.guiTexture.pixelInset	= new Rect(-3 * mLRatio * posUnit - 47 * posUnit, 						-4 * posUnit, 						mLRatio * 6 * posUnit, 		6 * posUnit);
		sfxLabel.guiTexture.pixelInset		= new Rect(-3 * sfxLRatio * posUnit - 47 * posUnit +3.549f * posUnit, 	-18 * posUnit, 						sfxLRatio * 6 * posUnit, 	6 * posUnit);
		musicBar.guiTexture.pixelInset 		= new Rect(-1.3f * barRatio * posUnit + 12 * posUnit, 					-2 * posUnit, 						barRatio * 2.6f * posUnit, 	2.6f * posUnit);
		sfxBar.guiTexture.pixelInset 		= new Rect(-1.3f * barRatio * posUnit + 12 * posUnit, 					-16 * posUnit, 						barRatio * 2.6f * posUnit, 	2.6f * posUnit);
		musicSlider.guiTexture.pixelInset 	= new Rect(initM, 														-5.7f * posUnit, 					sliderRatio * 10 * posUnit,	10 * posUnit);
		sfxSlider.guiTexture.pixelInset 	= new Rect(initS, 														-19.7f * posUnit,					sliderRatio * 10 * posUnit,	10 * posUnit);
		// backButton is found only when hasBackButton is set, so every use of it must stay behind
		// this check.
		if (hasBackButton) {
		backButton.guiTexture.pixelInset	= new Rect(-6*buttonRatio * posUnit , 									-48 * posUnit,						buttonRatio * 12 * posUnit, 12 * posUnit);
		}
		
		//Set all colors to alpha 0
		if (hasBackButton) {
			Color tempC = 				backButton.guiTexture.color;
			tempC.a = 					alpha;
				 backButton.guiTexture.color = tempC;
		}
		
		// Every texture starts fully transparent until a fade-in raises alpha.
		Color tempB = 					header.guiTexture.color;
		tempB.a = 						alpha;
			 header.guiTexture.color = tempB;
		
		Color tempM = 					musicLabel.guiTexture.color;
		tempM.a = 						alpha;
			 musicLabel.guiTexture.color = tempM;
		
		Color tempS = 					sfxLabel.guiTexture.color;
		tempS.a = 						alpha;
			 sfxLabel.guiTexture.color = tempS;
		
		Color temp2M = 					musicBar.guiTexture.color;
		temp2M.a = 						alpha;
			 musicBar.guiTexture.color = temp2M;
		
		Color temp2S = 					sfxBar.guiTexture.color;
		temp2S.a = 						alpha;
			 sfxBar.guiTexture.color = temp2S;
		
		Color temp3M = 					musicSlider.guiTexture.color;
		temp3M.a = 						alpha;
			 musicSlider.guiTexture.color = temp3M;
		
		Color temp3S = 					sfxSlider.guiTexture.color;
		temp3S.a = 						alpha;
			 sfxSlider.guiTexture.color = temp3S;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//Set Alphas
		Color tempB = 					header.guiTexture.color;
		tempB.a = 						alpha;
			 header.guiTexture.color = tempB;
		
		Color tempM = 					musicLabel.guiTexture.color;
		tempM.a = 						alpha;
			 musicLabel.guiTexture.color = tempM;
		
		Color tempS = 					sfxLabel.guiTexture.color;
		tempS.a = 						alpha;
			 sfxLabel.guiTexture.color = tempS;
		
		Color temp2M = 					musicBar.guiTexture.color;
		temp2M.a = 						alpha;
			 musicBar.guiTexture.color = temp2M;
		
		Color temp2S = 					sfxBar.guiTexture.color;
		temp2S.a = 						alpha;
			 sfxBar.guiTexture.color = temp2S;
		
		Color temp3M = 					musicSlider.guiTexture.color;
		temp3M.a = 						alpha;
			 musicSlider.guiTexture.color = temp3M;
		
		Color temp3S = 					sfxSlider.guiTexture.color;
		temp3S.a = 						alpha;
			 sfxSlider.guiTexture.color = temp3S;
		
		if (hasBackButton) {
			Color tempC = 				backButton.guiTexture.color;
			tempC.a = 					alpha;
				 backButton.guiTexture.color = tempC;
		}
		
		// Alpha moves by deltaTime each frame, so a full 0 to 0.5 fade takes about half a second.
		// Clamping yields exactly 0 or 0.5 at the ends, which is what lets the equality tests
		// below detect completion.
		if (fading) {
			if (fadeOut) {
				alpha -= 1 * Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0, 0.5f);
				if (alpha == 0) {
					fadeOut = false;
					fading = false;
					// The flags are cleared before the object is deactivated, so fading reads
					// false once the window is hidden.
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
	/// Waits half a second, about the length of the fade-out of the window being left, before the
	/// fade-in begins from alpha 0. Callers in these files activate the object before starting this
	/// coroutine.
	/// </summary>
	public IEnumerator FadeIn () {
		yield return new WaitForSeconds(0.5f);
		alpha = 0;
		fadeOut = false;
		fadeIn = true;
		fading = true;
	}
	
	/// <summary>
	/// Jumps straight to the 0.5 maximum so the fade-out always runs its full half second.
	/// </summary>
	public void FadeOut () {
		alpha = 0.5f;
		fadeOut = true;
		fadeIn = false;
		fading = true;
	}
	
	
	void Main () {
		
	}
}
