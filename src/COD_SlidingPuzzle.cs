/*
 * Holds shared state for the sliding-block puzzle: the grid points blocks snap to, a
 * pixels-per-unit scale, and the pointer delta converted to that scale. Each frame, Update divides
 * COD_GameManager.dM by ppu into normDelta, which COD_SlidingBlock adds to a block's position
 * while it is dragged. EndPuzzle is sent by the key block; it waits 0.75 s, sends SlidingComplete
 * to the parent, and destroys this puzzle 0.6 s later.
 */
using UnityEngine;
using System.Collections;

public class COD_SlidingPuzzle : MonoBehaviour {

	public UnityScript.Lang.Array pointArray;
	public Vector2 normDelta;
	public float ppu;

	private GameObject gM;
	private COD_GameManager gMScript;
	private GameObject mainCam;

	public virtual void Start () {
		gM = GameObject.Find("GameManager");
		gMScript = (COD_GameManager)gM.GetComponent(typeof(COD_GameManager));

		mainCam = GameObject.FindGameObjectWithTag("MainCamera");

		// For example, a 768-pixel-high screen gives ppu = 150.
		ppu = Screen.height/5.12f;

		// A 4 by 4 grid of local positions spaced 1.22 apart. COD_SlidingBlock.Deselect snaps a
		// block to the first of these within 0.61.
		pointArray = new UnityScript.Lang.Array();
		pointArray.Push(new Vector2(-2.66f,-0.73f));
		pointArray.Push(new Vector2(-2.66f,-1.95f));
		pointArray.Push(new Vector2(-2.66f,-3.17f));
		pointArray.Push(new Vector2(-2.66f,-4.39f));
		pointArray.Push(new Vector2(-3.88f,-0.73f));
		pointArray.Push(new Vector2(-3.88f,-1.95f));
		pointArray.Push(new Vector2(-3.88f,-3.17f));
		pointArray.Push(new Vector2(-3.88f,-4.39f));
		pointArray.Push(new Vector2(-5.1f,-0.73f));
		pointArray.Push(new Vector2(-5.1f,-1.95f));
		pointArray.Push(new Vector2(-5.1f,-3.17f));
		pointArray.Push(new Vector2(-5.1f,-4.39f));
		pointArray.Push(new Vector2(-6.32f,-0.73f));
		pointArray.Push(new Vector2(-6.32f,-1.95f));
		pointArray.Push(new Vector2(-6.32f,-3.17f));
		pointArray.Push(new Vector2(-6.32f,-4.39f));
	}

	public virtual IEnumerator EndPuzzle () {
		yield return new WaitForSeconds(0.75f);
		transform.parent.SendMessage("SlidingComplete");
		yield return new WaitForSeconds(0.6f);
		Destroy(transform.gameObject);
	}

	public virtual void ForceRenderers () {
		Component[] ren = GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer rend in ren) rend.enabled = true;
	}

	public virtual void Update () {
		normDelta.x = gMScript.dM.x/ppu;
		normDelta.y = gMScript.dM.y/ppu;
	}
}
