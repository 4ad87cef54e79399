/*
 * Handles one keypad press: unless the parent COD_PhoneMgr is dialling, it plays a click and
 * either appends btn to the number or, for "#", clears it.
 */
using UnityEngine;

public class COD_PhoneButton : MonoBehaviour 
{
	public string btn;
	Transform mgr;
	COD_PhoneMgr mgrScr;
	
	public virtual void Start()
	{
		mgr = transform.parent;
		mgrScr = (COD_PhoneMgr)mgr.GetComponent(typeof(COD_PhoneMgr));
	}

	public virtual void Actions()
	{
		if(!mgrScr.dialling)
		{
			audio.volume = 0.01f * COD_GameManager.soundVolume;
			audio.Play();
			if(btn != "#")
				mgrScr.AddNumber(btn);
			else
				mgrScr.Cancel();
		}
	}

	public virtual void Main () 
	{
	}
}
