/*
 * Acts as the reset button: when Setup is broadcast it finds the COD_OldNoteMgr two levels up and
 * puts its Letter child directly above itself, and Actions forwards to ResetAll.
 */
using UnityEngine;
using System;

[Serializable]
public class COD_OldNoteReset : MonoBehaviour
{
	private Transform letter;

	private Transform mgr;
	private COD_OldNoteMgr mgrScr;

	public virtual void Setup()
	{
		mgr = transform.parent.parent;
		mgrScr = (COD_OldNoteMgr)mgr.GetComponent(typeof(COD_OldNoteMgr));

		letter = this.transform.FindChild("Letter");

		letter.guiTexture.pixelInset = guiTexture.pixelInset;

		// A button inset at y 0 that is 72 high puts the letter at y 72.
		float posY = letter.guiTexture.pixelInset.y + guiTexture.pixelInset.height;
		Rect newInset = letter.guiTexture.pixelInset;
		newInset.y = posY;
		letter.guiTexture.pixelInset = newInset;
	}

	public virtual void Actions()
	{
		mgrScr.ResetAll();
	}

	public virtual void Main()
	{
	}
}
