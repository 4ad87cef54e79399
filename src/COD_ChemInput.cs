/*
 * Relays an Actions message to the COD_ChemSheet on its parent and opens the answer editor for
 * slot 1, 2 or 3, as num selects; any other num does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class COD_ChemInput : MonoBehaviour
{
	private Transform mgrObj;

	private COD_ChemSheet mgr;

	public int num;

	public virtual void Start()
	{
		mgrObj = transform.parent;
		mgr = (COD_ChemSheet)mgrObj.GetComponent(typeof(COD_ChemSheet));
	}

	public virtual void Actions()
	{
		if (num == 1)
		{
			mgr.EditA1();
		}
		if (num == 2)
		{
			mgr.EditA2();
		}
		if (num == 3)
		{
			mgr.EditA3();
		}
	}

	public virtual void Main()
	{
	}
}
