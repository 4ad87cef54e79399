/*
 * Frame made of nine child GUITextures, NF_TL through NF_BR, plus this object's own texture. Start
 * finds the children by name and enables all ten together, so each child must exist under this
 * object.
 */
using UnityEngine;

public class COD_NoteFrame : MonoBehaviour {
	Transform tL;
	Transform t;
	Transform tR;
	Transform l;
	Transform m;
	Transform r;
	Transform bL;
	Transform b;
	Transform bR;
	
	// Use this for initialization
	void Start () {
		tL = transform.FindChild("NF_TL");
		t = transform.FindChild("NF_T");
		tR = transform.FindChild("NF_TR");
		l = transform.FindChild("NF_L");
		m = transform.FindChild("NF_M");
		r = transform.FindChild("NF_R");
		bL = transform.FindChild("NF_BL");
		b = transform.FindChild("NF_B");
		bR = transform.FindChild("NF_BR");
		
		tL.guiTexture.enabled = true;
		t.guiTexture.enabled = true;
		tR.guiTexture.enabled = true;
		l.guiTexture.enabled = true;
		m.guiTexture.enabled = true;
		r.guiTexture.enabled = true;
		bL.guiTexture.enabled = true;
		b.guiTexture.enabled = true;
		bR.guiTexture.enabled = true;
        guiTexture.enabled = true;
	}
}
