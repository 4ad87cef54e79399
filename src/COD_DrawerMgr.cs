/*
 * Drives a two-stage drawer reveal. When neither drawer is fading, SpecialActions shows the top
 * drawer directly if the bottom one is fully visible. Otherwise it fades the bottom in, waits a
 * second and then fades the top in. HideTemporary puts them back to bottom shown and top hidden.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_DrawerMgr : MonoBehaviour
{
	Transform bottom;
	COD_BotDrawer bottomScr;
	Transform top;
	COD_TopDrawer topScr;
	public GameObject root;
	
	public virtual void Start ()
	{
		bottom = root.transform.FindChild("Drawers_Bottom");
		bottomScr = (COD_BotDrawer)bottom.GetComponent(typeof(COD_BotDrawer));
		
		top = root.transform.FindChild("Drawers_Top");
		topScr = (COD_TopDrawer)top.GetComponent(typeof(COD_TopDrawer));
	}
	
	public virtual IEnumerator SpecialActions ()
	{
		// A request made while either drawer is mid-fade is ignored.
		if (!(topScr.fading || bottomScr.fading))
		{
			if (bottomScr.alpha == 1)
			{
				topScr.FadeIn();
				audio.volume = (0.01F * COD_GameManager.soundVolume);
				audio.Play();
				root.SendMessage("EnableSound");
			}
			else
			{
				// The root's sound plays for the bottom stage, and this object's own sound plays
				// for the top stage.
				root.audio.volume = (0.01F * COD_GameManager.soundVolume);
				root.audio.Play();
				bottomScr.FadeIn();
				yield return new WaitForSeconds(1);
				
				topScr.FadeIn();
				audio.volume = (0.01F * COD_GameManager.soundVolume);
				audio.Play();
				
				root.SendMessage("EnableSound");
			}
		}
	}
	
	public virtual void HideTemporary ()
	{
		if (bottomScr.alpha != 1)
			bottomScr.FadeIn();
		
		if (topScr.alpha != 0)
			topScr.FadeOut();
	}

	public virtual void Main ()
	{
	}

}
