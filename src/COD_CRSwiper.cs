/*
 * Marks a card as swiped on the COD_CRManager two levels up the hierarchy. It saves CardSwiped as
 * 1 so that OnLevelWasLoaded can restore the swipe on a later load.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_CRSwiper : MonoBehaviour
{
	private Transform crMgr;

	private COD_CRManager crScr;

	public virtual void Start()
	{
		crMgr = transform.parent.transform.parent;
		crScr = (COD_CRManager)crMgr.GetComponent(typeof(COD_CRManager));
	}

	public virtual void SpecialActions()
	{
		crScr.cardSwiped = true;
		PlayerPrefs.SetInt("CardSwiped", 1);
		PlayerPrefs.Save();
	}

	public virtual void Main()
	{
	}
}
