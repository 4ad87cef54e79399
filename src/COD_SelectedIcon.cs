/*
 * Highlight that stays hidden until Select and hides again on Deselect. Every frame it copies its
 * parent's pixelInset so it matches the parent's layout.
 */
using UnityEngine;

public class COD_SelectedIcon : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		guiTexture.enabled = false;
	}
	
	void Select () {
		guiTexture.enabled = true;
	}
	
	void Deselect () {
		guiTexture.enabled = false;
	}
	
	void Update () {
		guiTexture.pixelInset = transform.parent.guiTexture.pixelInset;
	}
}
