/*
 * Forwards a selection to the parent's COD_PhasePuzzle as DecreaseN(n) and plays this object's
 * sound.
 */
using UnityEngine;
using System;

[Serializable]
public class COD_PhaseDecrease : MonoBehaviour
{
	public int n;
	
	private Transform mgr;
	private COD_PhasePuzzle mgrScr;
	
	public virtual void Start()
	{
		mgr = transform.parent;
		mgrScr = (COD_PhasePuzzle)mgr.GetComponent(typeof(COD_PhasePuzzle));
	}

	public virtual void Select()
	{
		mgrScr.DecreaseN(n);
		// The volume is a hundredth of soundVolume, so 50 plays at 0.5.
		audio.volume = (0.01f * COD_GameManager.soundVolume);
		audio.Play();
	}
	
	public virtual void Main()
	{
	}
}
