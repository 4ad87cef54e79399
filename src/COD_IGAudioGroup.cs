/*
 * Lays out and fades the in-game audio pane: a header, music and SFX labels, bars and sliders, and
 * a back button, all GUI textures sized in multiples of posUnit. Start finds the children,
 * computes their rects and places each slider from the stored volume. Update pushes the shared
 * alpha onto every texture each frame and advances any fade. FadeOut and the FadeIn coroutine only
 * set the flags that Update acts on. Other scripts read the public fading flag to ignore input
 * while a fade runs.
 */
using System;
using System.Collections;
using System.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class COD_IGAudioGroup : MonoBehaviour
{
    private Transform header;
    private Transform sfxLabel;
    private Transform musicLabel;
    private Transform sfxBar;
    private Transform musicBar;
    private Transform musicSlider;
    private Transform sfxSlider;
    private Transform backButton;
    /// <summary>
    /// These are width-to-height ratios: each texture's width is its ratio times its height. For
    /// example, the header is 9 posUnit high and 3.6 * 9 = 32.4 posUnit wide.
    /// </summary>
    private float headerRatio;
    private float sfxLRatio;
    private float mLRatio;
    private float sliderRatio;
    private float barRatio;
    private float buttonRatio;
    private float posUnit;
    /// <summary>
    /// Shared alpha for every child texture, kept between 0 and 0.5 by Update.
    /// </summary>
    public float alpha;
    public bool fading;
    private bool fadeOut;
    private bool fadeIn;
    /// <summary>
    /// Slider x offsets at volume 100 and volume 0.
    /// </summary>
    public float audioMax;
    public float audioMin;
    private float initM;
    private float initS;
    public float sfxPosition;
    public float musicPosition;

    public COD_IGAudioGroup()
    {}

    public virtual void OnLevelWasLoaded()
    {
        Start();
    }

    public virtual void Start()
    {
        header = transform.FindChild("Header");
        musicBar = transform.FindChild("MusicBar");
        musicLabel = transform.FindChild("MusicLabel");
        musicSlider = transform.FindChild("MusicSlider");
        sfxBar = transform.FindChild("SFXBar");
        sfxLabel = transform.FindChild("SFXLabel");
        sfxSlider = transform.FindChild("SFXSlider");
        backButton = transform.FindChild("BackButton");

        alpha = 0;
        posUnit = COD_GameManager.posUnit;
        headerRatio = 3.6f;
        sfxLRatio = 1.9523809f;
        mLRatio = 3.3809524f;
        sliderRatio = 0.9885057f;
        barRatio = 32.72222f;
        buttonRatio = 5.860465f;
        // With barRatio 32.72222, audioMax is about 48.54 posUnit and audioMin about -34.54
        // posUnit, a span of about 83.08 posUnit.
        audioMax = 1.3f * barRatio * posUnit + 6 * posUnit;
        audioMin = -1.3f * barRatio * posUnit + 8 * posUnit;
        // Volumes are read on a 0 to 100 scale. At 50 the slider x is -34.54 + 83.08 / 2 ≈ 7.0
        // posUnit, and at 100 it is audioMax.
        initM = audioMin + (audioMax - audioMin) / 100 * COD_GameManager.musicVolume;
        initS = audioMin + (audioMax - audioMin) / 100 * COD_GameManager.soundVolume;

        // An x offset of minus half the width centres the texture horizontally on the object's
        // position.
        header.guiTexture.pixelInset = new Rect(-4.5f*headerRatio*posUnit, Screen.height/2 - 24*posUnit, headerRatio*9 * posUnit, 9*posUnit);
        musicLabel.guiTexture.pixelInset = new Rect(-3*mLRatio*posUnit-47*posUnit, 3*posUnit, mLRatio*6*posUnit, 6*posUnit);
        sfxLabel.guiTexture.pixelInset = new Rect(-3*sfxLRatio*posUnit-47*posUnit+3.549f*posUnit, -11*posUnit, sfxLRatio*6*posUnit, 6*posUnit);
        musicBar.guiTexture.pixelInset = new Rect(-1.3f*barRatio*posUnit+12*posUnit, 5*posUnit, barRatio * 2.6f*posUnit, 2.6f*posUnit);
        sfxBar.guiTexture.pixelInset = new Rect(-1.3f*barRatio*posUnit+12*posUnit, -9*posUnit, barRatio * 2.6f*posUnit, 2.6f*posUnit);
        musicSlider.guiTexture.pixelInset = new Rect(initM, 1.7f*posUnit, sliderRatio*10*posUnit, 10*posUnit);
        sfxSlider.guiTexture.pixelInset = new Rect(initS, -12.7f*posUnit, sliderRatio*10*posUnit, 10*posUnit);
        backButton.guiTexture.pixelInset = new Rect(-6*buttonRatio*posUnit, -37*posUnit, buttonRatio*12*posUnit, 12*posUnit);

        SetAlpha(header, alpha);
        SetAlpha(backButton, alpha);
        SetAlpha(musicLabel, alpha);
        SetAlpha(sfxLabel, alpha);
        SetAlpha(musicBar, alpha);
        SetAlpha(sfxBar, alpha);
        SetAlpha(musicSlider, alpha);
        SetAlpha(sfxSlider, alpha);
    }

    /// <summary>
    /// Alpha is applied before it is stepped, so each change shows on the next frame.
    /// </summary>
    public virtual void Update()
    {
        SetAlpha(header, alpha);
        SetAlpha(musicLabel, alpha);
        SetAlpha(sfxLabel, alpha);
        SetAlpha(musicBar, alpha);
        SetAlpha(sfxBar, alpha);
        SetAlpha(musicSlider, alpha);
        SetAlpha(sfxSlider, alpha);
        SetAlpha(backButton, alpha);

        if (fading)
        {
            if (fadeOut)
            {
                alpha -= 1 * Time.deltaTime;
                alpha = Mathf.Clamp(alpha, 0, 0.5f);
                // The exact comparison works because Clamp returns the bound itself, and a full
                // fade from 0.5 lasts 0.5 s. Deactivating the object stops Update until something
                // activates it again.
                if (alpha == 0)
                {
                    fadeOut = false;
                    fading = false;
                    gameObject.SetActiveRecursively(false);
                }
            }

            if (fadeIn)
            {
                alpha += 1 * Time.deltaTime;
                alpha = Mathf.Clamp(alpha, 0, 0.5f);
                if (alpha == 0.5f)
                {
                    fadeIn = false;
                    fading = false;
                }
            }
        }
    }

    /// <summary>
    /// This must be run through StartCoroutine. The flags change only after the delay, so any fade
    /// already running carries on until then.
    /// </summary>
    public virtual IEnumerator FadeIn(float delay)
    {
        yield return new WaitForSeconds(delay);
        alpha = 0;
        fadeOut = false;
        fadeIn = true;
        fading = true;
    }

    public virtual void FadeOut()
    {
        // Alpha jumps straight to the 0.5 maximum before it starts falling.
        alpha = 0.5f;
        fadeOut = true;
        fadeIn = false;
        fading = true;
    }

    /// <summary>
    /// Color is a struct, so it is copied, changed and written back.
    /// </summary>
    private static void SetAlpha(Transform target, float value)
    {
        Color color = target.guiTexture.color;
        color.a = value;
        target.guiTexture.color = color;
    }
}
