/*
 * Passes each Actions message it receives on to its parent object, which Start stores as the
 * target.
 */
using System;
using UnityEngine;

[Serializable]
public class COD_ChemClose : MonoBehaviour
{
	private Transform target;

	public virtual void Start()
	{
		target = transform.parent;
	}

	public virtual void Actions()
	{
		target.SendMessage("Actions");
	}

	public virtual void Main()
	{
	}
}
