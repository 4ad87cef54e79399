using UnityEngine;

public class COD_EnableGUI : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Turns on the GUI texture at start, so it can be kept hidden in the editor.
		guiTexture.enabled = true;
	}
}
