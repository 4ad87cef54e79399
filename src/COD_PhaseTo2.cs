/*
 * Handles a trigger toward level 2 in one of two ways, chosen by the saved PComp value. With 0 it
 * saves the camera position, stops rotation and cross-fades the camera to the destination
 * transform. With 1 it runs a white-out, sound and zoom sequence, saves level 2 state and loads
 * scene 2. Any other value does nothing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class COD_PhaseTo2 : MonoBehaviour
{
    public GameObject destination;

    private GameObject mainCam;

    private COD_SphericalCamera mainCamScr;

    private GameObject transitionMgr;

    private COD_FadeCamera transitionScr;

    private int level;

    private bool phasing;

    public GameObject whiteOut;

    private float alpha;

    private GameObject music;

    private COD_MusicController musicScr;

    public virtual void OnLevelWasLoaded(int lvl)
    {
        // Stores the loaded scene index for SaveCameraPosition; it stays 0 if no level load has
        // reached this object.
        level = lvl;
    }

    public virtual void Start()
    {
        // Hides this object's own mesh from view.
        renderer.enabled = false;
        mainCam = GameObject.FindWithTag("MainCamera");
        mainCamScr = (COD_SphericalCamera)mainCam.GetComponent(typeof(COD_SphericalCamera));
        transitionMgr = GameObject.Find("TransitionManager");
        transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
        whiteOut.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
        Vector3 whiteOutPos = whiteOut.transform.position;
        whiteOutPos.z = 200;
        whiteOut.transform.position = whiteOutPos;
    }

    public virtual void Trigger()
    {
        if (PlayerPrefs.GetInt("PComp") == 0)
        {
            // A cross-fade already in progress blocks a new one.
            if (!transitionScr.fading)
            {
                mainCam.SendMessage("SaveCameraPosition", level);
                mainCam.SendMessage("DisableRotation");
                transitionScr.CrossFade(mainCam.camera, destination.transform);
            }
        }
        else if (PlayerPrefs.GetInt("PComp") == 1 && !phasing)
        {
            // The phasing check in the condition above stops a second trigger from restarting the
            // white-out.
            mainCamScr.rotOverride = true;
            mainCamScr.rotationY = 6.6f;
            mainCamScr.rotationX = -175.6f;
            alpha = 0f;
            Color color = whiteOut.guiTexture.color;
            color.a = alpha;
            whiteOut.guiTexture.color = color;
            whiteOut.guiTexture.enabled = true;
            phasing = true;
            StartCoroutine_Auto(Phase());
        }
    }

    public virtual IEnumerator Phase()
    {
        // Stores a starting camera X of 180 for level 2, where the level 1 phase stores 0.
        PlayerPrefs.SetFloat("L2CX", 180);
        PlayerPrefs.SetFloat("L2CY", 0f);
        PlayerPrefs.SetInt("Level2Phase", 1);
        PlayerPrefs.Save();
        music = GameObject.Find("MusicMgr");
        if (music != null)
        {
            musicScr = (COD_MusicController)music.GetComponent(typeof(COD_MusicController));
            musicScr.ChangeModifier(0);
        }
        audio.volume = 0.01f * COD_GameManager.soundVolume;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);
        // Runs only after the sound's full clip length has elapsed.
        Application.LoadLevel(2);
    }

    public virtual void Update()
    {
        if (phasing)
        {
            Color color = whiteOut.guiTexture.color;
            color.a = alpha / 2f;
            whiteOut.guiTexture.color = color;
            alpha += 0.35f * Time.deltaTime;
            alpha = Mathf.Clamp(alpha, 0f, 1f);
            // Each frame the field of view moves a fraction of 5 times alpha times deltaTime
            // toward 0, so the zoom speeds up as the overlay brightens; at alpha 1 it snaps back
            // to 45.
            mainCam.camera.fov = Mathf.Lerp(mainCam.camera.fov, 0f, 5f * alpha * Time.deltaTime);
            if (alpha == 1f)
            {
                phasing = false;
                mainCam.camera.fov = 45f;
            }
        }
    }

    public virtual void Main()
    {
    }
}
