/*
 * Loading overlay: once started is set, it fades itself and its Text child in to full opacity, and
 * faded marks the end of the fade. Each frame it also lowers the MusicMgr object's volume by 1 per
 * second.
 */
using UnityEngine;

public class COD_LoadScreen : MonoBehaviour {
	Transform text;
	float alpha;
	public bool faded = false;
	public float time;
	public bool started = false;
	GameObject music;
	// Use this for initialization
	void Start () {
		text = transform.FindChild("Text");
		Vector3 textPos = text.transform.localPosition;
		// The text is placed one unit further along z than this object, so it draws in front of
		// the backdrop.
		textPos.z = transform.position.z + 1;
		text.transform.localPosition = textPos;
		guiTexture.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		music = GameObject.Find("MusicMgr");
		alpha = 0;
		faded = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (music != null) {
			music.audio.volume = music.audio.volume-1*Time.deltaTime;
		}
		
		Color textCol = text.guiTexture.color;
		textCol.a = alpha;
		text.guiTexture.color = textCol;
		Color col = transform.guiTexture.color;
		col.a = alpha;
		transform.guiTexture.color = col;
		if (!faded && started) {
			FadeIn();
		}
	}
	
	void FadeIn () {
		// The rate is time/2 per second, so time 2 gives a one-second fade.
		alpha += time/2*Time.deltaTime;
		alpha = Mathf.Clamp(alpha, 0, 1);
		if (alpha == 1) {
			faded = true;
		}
	}
}
