using UnityEngine;
using System.Collections;

/// <summary>
/// A piece of the rotating puzzle: each tap turns it a quarter turn about the view axis. Its start
/// angle is set in the scene; COD_RotatingPuzzle counts it as correct at angle 0.
/// </summary>
public class COD_RotatingPiece : MonoBehaviour {

	public virtual void Select () {
		transform.Rotate(new Vector3(0, 0, 90));
	}
}
