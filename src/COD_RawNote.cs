/*
 * Holds one note's title, body and ID, plus an optional special-display prefab, for AddNote to
 * read.
 */
using System;
using UnityEngine;

[Serializable]
public class COD_RawNote : MonoBehaviour
{
	public bool nonStandard;

	public string title;

	public string body;

	public string ID;

	public GameObject nonStandardPrefab;

	public virtual void Main()
	{
	}
}
