using UnityEngine;
using System;

[Serializable]
public class COD_OldNoteReset : MonoBehaviour
{
	private Transform text;

	private Transform mgr;
	private COD_OldNoteMgr mgrScr;

	public virtual void Setup()
	{
		// Setup expects this object to sit two levels below the COD_OldNoteMgr object, which is
		// how the manager's Setup broadcast reaches it.
		mgr = ((Transform) this.transform.parent).parent;
		mgrScr = (COD_OldNoteMgr) ((Transform) mgr).GetComponent(typeof(COD_OldNoteMgr));

		text = ((Transform) this.transform.FindChild("Letter"));

		((GUITexture) ((Transform) text).guiTexture).pixelInset = ((GUITexture) ((Component) this).guiTexture).pixelInset;

		// The letter's inset is first copied from this button, then shifted up by the button
		// height so the letter sits directly above it.
		float posY = ((GUITexture) ((Transform) text).guiTexture).pixelInset.y + ((GUITexture) ((Component) this).guiTexture).pixelInset.height;
		Rect newInset = ((GUITexture) ((Transform) text).guiTexture).pixelInset;
		newInset.y = posY;
		((GUITexture) ((Transform) text).guiTexture).pixelInset = newInset;
	}

	public virtual void Actions()
	{
		// One tap only asks for confirmation; the manager resets everything on the second tap
		// within three seconds.
		mgrScr.ResetAll();
	}

	public virtual void Main()
	{
	}
}
