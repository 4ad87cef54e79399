/*
 * Modal yes/no dialog with a full-screen backdrop, a message texture and two buttons that fade in
 * and out together. Exit or NewGame picks the message texture and calls Setup, which lays out the
 * children and starts a fade-in. The button scripts close the dialog by setting fadeOut. While a
 * fade runs, Update sets COD_GameManager.guiAlphaOverride to 1 minus the dialog alpha, so other
 * GUI dims as the dialog appears.
 */
using UnityEngine;

public class COD_ConfirmationScreen : MonoBehaviour {
	float alpha;
	public bool fading = false;
	public bool fadeIn = false;
	public bool fadeOut = false;
	Transform yes;
	Transform no;
	Transform text;
	/// <summary>
	/// Exit or NewGame assigns this before Setup, which reads its width and height.
	/// </summary>
	Texture2D textFile;
	public Texture2D exitGame;
	public Texture2D newGame;
	float buttonRatio;
	float textRatio;
	float posUnit;
	float widthUnit;
	// Use this for initialization
	
	void Setup () {
		posUnit = COD_GameManager.posUnit;
		// This is integer division, so the remainder is dropped: a width of 1366 gives 13, not
		// 13.66.
		widthUnit = Screen.width/100;
		yes = transform.FindChild("Yes");
		no = transform.FindChild("No");
		text = transform.FindChild("Text");
		text.guiTexture.texture = textFile;
		float yesW = yes.guiTexture.texture.width;
		float yesH = yes.guiTexture.texture.height;
		buttonRatio = yesW/yesH;
		float textW = textFile.width;
		float textH = textFile.height;
		// Height over width sizes the message at 80 widthUnits wide. For example, a 512x128
		// texture gives 0.25, so the message is 20 widthUnits tall.
		textRatio = textH/textW;
		Color col = guiTexture.color;
		col.a = 0;
		guiTexture.color = col;
		Color yesCol = yes.guiTexture.color;
		yesCol.a = 0;
		yes.guiTexture.color = yesCol;
		Color noCol = no.guiTexture.color;
		noCol.a = 0;
		no.guiTexture.color = noCol;
		Color textCol = text.guiTexture.color;
		textCol.a = 0;
		text.guiTexture.color = textCol;
		guiTexture.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		text.guiTexture.pixelInset = new Rect(-40*widthUnit, 0, 80*widthUnit, 80*widthUnit*textRatio);
		// Each button is 10 posUnit tall with the Yes texture's aspect, centred 20 widthUnits left
		// of centre for Yes and right for No, and 25 posUnit below centre.
		yes.guiTexture.pixelInset = new Rect(-5*posUnit*buttonRatio-20*widthUnit, -25*posUnit, 10*posUnit*buttonRatio, 10*posUnit);
		no.guiTexture.pixelInset = new Rect(-5*posUnit*buttonRatio+20*widthUnit, -25*posUnit, 10*posUnit*buttonRatio, 10*posUnit);
		guiTexture.enabled = true;
		yes.guiTexture.enabled = true;
		no.guiTexture.enabled = true;
		text.guiTexture.enabled = true;
		fadeIn = true;
		fading = true;
	}
	
	void Exit () {
		textFile = exitGame;
		Setup ();
	}
	
	void NewGame() {
		textFile = newGame;
		Setup ();
	}

	// Update is called once per frame
	void Update () {
		if (fading) {
			COD_GameManager.guiAlphaOverride = 1-alpha;
			Color col = guiTexture.color;
			// Each element shows at half the dialog alpha, so no element goes above 0.5 opacity.
			col.a = alpha/2;
			guiTexture.color = col;
			Color yesCol = yes.guiTexture.color;
			yesCol.a = alpha/2;
			yes.guiTexture.color = yesCol;
			Color noCol = no.guiTexture.color;
			noCol.a = alpha/2;
			no.guiTexture.color = noCol;
			Color textCol = text.guiTexture.color;
			textCol.a = alpha/2;
			text.guiTexture.color = textCol;
			if (fadeIn) {
				alpha += 2*Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0, 1);
				// At 2 per second the fade-in takes about half a second. Setting the override to 0
				// then hides the other GUI.
				if (alpha == 1) {
					alpha = 1;
					COD_GameManager.guiAlphaOverride = 0;
					fadeIn = false;
					fading = false;
				}
			}
			
			if (fadeOut) {
				alpha -= 2*Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0, 1);
				if (alpha == 0) {
					alpha = 0;
					// The fade-out restores the other GUI to full opacity before the dialog object
					// is destroyed.
					COD_GameManager.guiAlphaOverride = 1;
					fadeOut = false;
					fading = false;
					Destroy(gameObject);
				}
			}
		}
	}
}
