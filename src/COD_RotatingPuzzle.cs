using UnityEngine;
using System.Collections;

/// <summary>
/// Manager on the root of the rotating puzzle: shows its renderers when opened and tells its
/// parent, if it has one, once, when every piece stands at its correct angle, 0.
/// </summary>
public class COD_RotatingPuzzle : MonoBehaviour {

	private bool finished;

	public virtual void ForceRenderers () {
		Component[] ren = GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer rend in ren) rend.enabled = true;
	}

	public virtual void Update () {
		if (!finished) {
			bool solved = true;
			foreach (COD_RotatingPiece piece in GetComponentsInChildren(typeof(COD_RotatingPiece))) {
				// Rounded, so a quarter turn's float error still counts as 0 (or 360).
				if (Mathf.Round(piece.transform.localEulerAngles.z) % 360 != 0) solved = false;
			}
			if (solved) {
				finished = true;
				if (transform.parent != null) transform.parent.SendMessage("RotatingComplete");
			}
		}
	}
}
