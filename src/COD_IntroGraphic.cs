/*
 * Fades a square GUI texture in or out over one second. FadeIn and FadeOut set a starting alpha
 * and a flag; Update then steps alpha by deltaTime, clamps it to 0–1 and clears the flag at the
 * end. The texture is always drawn at half that alpha, so a full fade-in shows 0.5.
 */
using UnityEngine;

public class COD_IntroGraphic : MonoBehaviour {

	private bool fadeIn;
	private bool fadeOut;
	private float alpha;

	public virtual void Start () {
		// Each side equals the screen height, and the inset is offset by half a side so the square
		// is centred on the object's position.
		float h = Screen.height;
		guiTexture.pixelInset = new Rect(-h/2,-h/2,h,h);

		alpha = 0;
		Color color = guiTexture.color;
		color.a = alpha/2;
		guiTexture.color = color;
	}

	public virtual void Update () {
		Color color = guiTexture.color;
		color.a = alpha/2;
		guiTexture.color = color;

		if(fadeIn) {
			alpha += (1*Time.deltaTime);
			alpha = Mathf.Clamp(alpha,0,1);
			if(alpha == 1) fadeIn = false;
		}
		if(fadeOut) {
			alpha -= (1*Time.deltaTime);
			alpha = Mathf.Clamp(alpha,0,1);
			if(alpha == 0) fadeOut = false;
		}
	}

	public virtual void FadeIn () {
		alpha = 0;
		fadeIn = true;
	}

	public virtual void FadeOut () {
		alpha = 1;
		fadeOut = true;
	}
}
