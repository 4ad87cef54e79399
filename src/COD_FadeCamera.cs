using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the camera between views behind a full-screen fade: its own GUITexture covers the screen
/// as alpha rises to 0.5, the camera is placed at the destination, and the overlay clears again.
/// </summary>
public class COD_FadeCamera : MonoBehaviour {
	
	public float alpha;
	public bool fading;
	private bool fadeIn;
	
	private Camera fadeCam;
	private Transform fadeDest;
	private Transform startView;
	
	// Set by ResizeCam and BackButtonOverride, and used by the next switch only.
	private bool resize;
	private float camSize;
	private Transform bbTarget;
	
	void Start () {
		guiTexture.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		// Hidden while idle, because even a clear full-screen texture would catch every touch.
		guiTexture.enabled = false;
		alpha = 0;
		SetAlpha();
		// Returning to the view the level started in gives the camera its rotation back.
		startView = GameObject.FindGameObjectWithTag("MainCamera").transform.parent;
	}
	
	void Update () {
		if (fading) {
			if (fadeIn) {
				alpha += 1 * Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0, 0.5f);
				// 0.5 is full cover, so the move is never seen.
				if (alpha == 0.5f) {
					fadeIn = false;
					SwitchView();
				}
			}else {
				// Ends a frame after alpha reaches 0, so the back button still follows it to 0.5.
				if (alpha == 0) {
					fading = false;
					guiTexture.enabled = false;
				}
				alpha -= 1 * Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0, 0.5f);
			}
			SetAlpha();
		}
	}
	
	/// <summary>
	/// Ignored while a fade is running, so transitions never overlap.
	/// </summary>
	public void CrossFade (Camera cam, Transform dest) {
		if (!fading) {
			fadeCam = cam;
			fadeDest = dest;
			alpha = 0;
			fadeIn = true;
			fading = true;
			guiTexture.enabled = true;
		}
	}
	
	public void ResizeCam (float size) {
		camSize = size;
		resize = true;
	}
	
	public void BackButtonOverride (Transform target) {
		bbTarget = target;
	}
	
	void SwitchView () {
		Transform camPos = fadeDest.FindChild("CamPos");
		if (camPos == null) camPos = fadeDest;
		
		fadeCam.transform.parent = fadeDest;
		fadeCam.transform.position = camPos.position;
		fadeCam.transform.rotation = camPos.rotation;
		
		fadeCam.orthographic = resize;
		if (resize) fadeCam.orthographicSize = camSize;
		
		// The back button goes back to the screen's centre, where its pixelInset expects it, and
		// unless overridden it leads to the view the level started in.
		Transform backButton = fadeCam.transform.FindChild("BackButton");
		if (backButton != null) {
			backButton.position = new Vector3(0.5f, 0.5f, backButton.position.z);
			COD_BackButton bbScr = (COD_BackButton) backButton.GetComponent(typeof(COD_BackButton));
			bbScr.dest = bbTarget != null ? bbTarget : startView;
		}
		
		resize = false;
		bbTarget = null;
		
		if (fadeDest == startView) fadeCam.SendMessage("EnableRotation");
	}
	
	void SetAlpha () {
		Color col = guiTexture.color;
		col.a = alpha;
		guiTexture.color = col;
	}
}
