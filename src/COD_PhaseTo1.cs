/*
 * Plays a transition into level 1. Trigger fixes the camera's view, shows a white overlay and
 * starts Phase. Phase saves level 1 state, sets the music modifier to 0, plays this object's sound
 * and loads scene 1 when the sound ends. Meanwhile Update fades the overlay in and zooms the
 * camera's field of view toward zero.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class COD_PhaseTo1 : MonoBehaviour
{
    private GameObject mainCam;

    private COD_SphericalCamera mainCamScr;

    private bool phasing;

    public GameObject whiteOut;

    private float alpha;

    private GameObject music;

    private COD_MusicController musicScr;

    public virtual void Start()
    {
        mainCam = GameObject.FindWithTag("MainCamera");
        mainCamScr = (COD_SphericalCamera)mainCam.GetComponent(typeof(COD_SphericalCamera));
        whiteOut.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
        Vector3 whiteOutPos = whiteOut.transform.position;
        // A z of 200 keeps the overlay above GUI elements with a lower z.
        whiteOutPos.z = 200;
        whiteOut.transform.position = whiteOutPos;
    }

    public virtual void Trigger()
    {
        // The phasing flag makes repeated triggers during a transition do nothing.
        if (!phasing)
        {
            mainCamScr.rotOverride = true;
            mainCamScr.rotationY = 12.8f;
            mainCamScr.rotationX = 358.6f;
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
        PlayerPrefs.SetFloat("L1CX", 0f);
        PlayerPrefs.SetFloat("L1CY", 0f);
        PlayerPrefs.SetInt("Level1Phase", 1);
        PlayerPrefs.Save();
        music = GameObject.Find("MusicMgr");
        if (music != null)
        {
            musicScr = (COD_MusicController)music.GetComponent(typeof(COD_MusicController));
            musicScr.ChangeModifier(0);
        }
        // soundVolume is treated as a percentage: a value of 80 gives a volume of 0.8.
        audio.volume = 0.01f * COD_GameManager.soundVolume;
        audio.Play();
        yield return new WaitForSeconds(audio.clip.length);
        Application.LoadLevel(1);
    }

    public virtual void Update()
    {
        if (phasing)
        {
            Color color = whiteOut.guiTexture.color;
            // The overlay peaks at half opacity. Alpha rises 0.35 per second, so it reaches 1 in
            // about 2.9 seconds, after which the field of view resets to 45.
            color.a = alpha / 2f;
            whiteOut.guiTexture.color = color;
            alpha += 0.35f * Time.deltaTime;
            alpha = Mathf.Clamp(alpha, 0f, 1f);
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
