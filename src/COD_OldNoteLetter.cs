/*
 * Colours a letter's material: ToDefault restores its texture, FadeOut darkens it from a reddish
 * tint over time, and GreenFlash runs a fade at rate 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_OldNoteLetter : MonoBehaviour 
{
	
	public Texture2D defTex;
	
	private float greenValue;
	
	public void ToDefault () 
	{
		renderer.material.mainTexture = defTex;
	}
	
	public IEnumerator FadeOut (float rate) 
	{
		greenValue = 1;
		
		// Each frame sets red to the value v and green and blue to v/4, so (1, 0.25, 0.25) darkens
		// toward black. At rate 1 this takes about a second, and no value at or below 0 is
		// written.
		while(greenValue > 0)
		{
			float redChange;
			redChange = greenValue * 1.0f;
			Color redColor = renderer.material.color;
			redColor.r = redChange;
			renderer.material.color = redColor;
			
			float greenChange;
			greenChange = greenValue * 0.25f;
			Color greenColor = renderer.material.color;
			greenColor.g = greenChange;
			renderer.material.color = greenColor;
			
			float blueChange;
			blueChange = greenValue * 0.25f;
			Color blueColor = renderer.material.color;
			blueColor.b = blueChange;
			renderer.material.color = blueColor;
			
			yield return null;
			greenValue -= rate * Time.deltaTime;
		}
	}
	
	public IEnumerator GreenFlash () 
	{
		greenValue = 1;
		yield return StartCoroutine_Auto(FadeOut(1.0f));
	}
}
