/*
 * Plays a one-time intro while the PlayerPrefs key named by reference is nonzero. A full-screen
 * GUI texture fades out while the camera's field of view eases from 165 toward 45. When alpha
 * reaches 0, it stores 0 under that key and destroys itself, so later loads only set the view to
 * 45.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_PhaseIn : MonoBehaviour
{
	public string reference;

	private float alpha;

	private float phase;

	private GameObject mainCam;

	private COD_SphericalCamera mainCamScr;

	private bool fadeOut;

	private GameObject music;

	private COD_MusicController musicScr;

	public COD_PhaseIn()
	{
		alpha = 1f;
	}

	public virtual void OnLevelWasLoaded()
	{
		if (PlayerPrefs.GetInt(reference) == 0)
		{
			mainCam = GameObject.FindWithTag("MainCamera");
			mainCam.camera.fov = 45f;
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			guiTexture.enabled = true;
		}
	}

	public virtual void Start()
	{
		// The inset is centred and covers the whole screen: for example, 1920x1080 gives (-960,
		// -540, 1920, 1080).
		guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
		mainCam = GameObject.FindWithTag("MainCamera");
		mainCamScr = (COD_SphericalCamera)mainCam.GetComponent(typeof(COD_SphericalCamera));
		music = GameObject.Find("MusicMgr");
		if (music != null)
		{
			musicScr = (COD_MusicController)music.GetComponent(typeof(COD_MusicController));
			musicScr.modifier = 0;
			musicScr.ChangeModifier(0.01f);
		}
		mainCamScr.rotOverride = true;
		mainCam.camera.fov = 165f;
		fadeOut = true;
	}

	public virtual void Update()
	{
		if (fadeOut)
		{
			Color color = guiTexture.color;
			// The texture shows half of alpha, so it starts at 0.5 opacity.
			color.a = alpha / 2f;
			guiTexture.color = color;
			// At 0.35 per second, alpha falls from 1 to 0 in about 2.9 s. Phase passes 0.5 after
			// one second, which hands rotation back to the camera script.
			alpha -= 0.35f * Time.deltaTime;
			phase += 0.5f * Time.deltaTime;
			alpha = Mathf.Clamp(alpha, 0f, 1f);
			mainCam.camera.fov = Mathf.Lerp(mainCam.camera.fov, 45f, 5f * phase * Time.deltaTime);
			if (!(phase <= 0.5f))
			{
				mainCamScr.rotOverride = false;
			}
			if (alpha == 0f)
			{
				fadeOut = false;
				mainCam.camera.fov = 45f;
				PlayerPrefs.SetInt(reference, 0);
				PlayerPrefs.Save();
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
