/*
 * Fakes TV static by swapping the material's texture every 0.15 s between BeginSequence and
 * EndSequence, with the static sound playing alongside.
 */
using UnityEngine;

[System.Serializable]
public class COD_TVStatic : MonoBehaviour
{
	// Image texture to cycle through
	public Texture2D t1;
	public Texture2D t2;
	public Texture2D t3;
	
	int cyclePos = 0;
	
	public virtual void BeginSequence ()
	{
		// Turn static TV on
		InvokeRepeating("Flicker", 0, 0.15F);
		audio.volume = (0.01F * COD_GameManager.soundVolume);
		audio.Play();
	}
	
	public virtual void EndSequence ()
	{
		// Turn static TV off
		CancelInvoke("Flicker");
		audio.Stop();
	}
	
	public virtual void Flicker ()
	{
		// cyclePos runs 1, 2, 3, 0, so the textures shown are t2, t3, t2, t1, repeating every 0.6
		// s.
		cyclePos ++;
		
		if (cyclePos > 3) cyclePos = 0;
		if (cyclePos == 0) renderer.material.mainTexture = t1;
		if (cyclePos == 1) renderer.material.mainTexture = t2;
		if (cyclePos == 2) renderer.material.mainTexture = t3;
		if (cyclePos == 3) renderer.material.mainTexture = t2;
	}

	public virtual void Main ()
	{
	}

}
