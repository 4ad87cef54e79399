/*
 * Forwards an activation to the parent as RotateInner when ring is 1 or RotateMiddle when ring is
 * 2, and keeps a rotating flag, playing a sound when rotation starts.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;

[System.Serializable]
public class COD_InnerRings : MonoBehaviour
{
//inner ring is one, middle is two
public int ring;
public bool rotating;



	public void Actions()
	{
		if(ring == 1)
		this.transform.parent.SendMessage("RotateInner");
		if(ring == 2)
		this.transform.parent.SendMessage("RotateMiddle");

	}
	
	public void StartRotating()
	{
	audio.volume = (.01f) * COD_GameManager.soundVolume;
	audio.Play();
	rotating = true;
	}
	public void EndRotating()
	{
	rotating = false;
	}


}
