using UnityEngine;
using System.Collections;

/// <summary>
/// Manager on the root of the 3x3 puzzle: converts mouse movement into board units for its pieces,
/// makes them moveable when the puzzle starts and tells its parent, once, when it is solved.
/// </summary>
public class COD_GridPuzzle : MonoBehaviour {

	public Vector2 normDelta;

	private float ppu;
	private COD_GameManager gMScript;
	private bool finished;

	public virtual void Start () {
		gMScript = (COD_GameManager)GameObject.Find("GameManager").GetComponent(typeof(COD_GameManager));

		// Pixels per unit for a board 20 units high seen by orthographic size 10. Example: at
		// 600 px high, ppu is 30.
		ppu = Screen.height/20f;
	}

	/// <summary>
	/// Sent by COD_StartPuzzle with its position, which is not needed here.
	/// </summary>
	public virtual void StartPuzzle (Vector3 position) {
		foreach (COD_PuzzlePiece piece in GetComponentsInChildren(typeof(COD_PuzzlePiece))) piece.moveable = true;
	}

	public virtual void Update () {
		// Recomputed every frame, so pieces read this frame's mouse delta in board units.
		normDelta.x = gMScript.dM.x/ppu;
		normDelta.y = gMScript.dM.y/ppu;

		if (!finished) {
			bool solved = true;
			foreach (COD_PuzzlePiece piece in GetComponentsInChildren(typeof(COD_PuzzlePiece))) {
				// correct stays null until the piece's first Update, which counts as not correct.
				if (!object.Equals(piece.correct, true) || piece.selected) solved = false;
			}
			if (solved) {
				finished = true;
				transform.parent.SendMessage("UnlockSound");
				transform.parent.SendMessage("PuzzleFinished");
			}
		}
	}
}
