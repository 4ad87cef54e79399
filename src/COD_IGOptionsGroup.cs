/*
 * Lays out and fades the in-game options list: a header plus the Audio, Controls, Exit and Back
 * textures. Start positions them and makes them transparent. Update applies the shared alpha and
 * steps any fade between 0 and 0.5 at 1 per second, while FadeIn and FadeOut only set the flags.
 * Other scripts read fading to block input mid-fade, and a finished fade-out deactivates the whole
 * group.
 */
using System;
using System.Collections;
using System.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class COD_IGOptionsGroup : MonoBehaviour
{
    public float scaleMod;

    private Transform header;
    private Transform audioB;
    private Transform controls;
    private Transform backButton;
    private Transform exit;
    private float headerRatio;
    private float buttonRatio;
    private float posUnit;
    private float alpha;
    public bool fading;
    public bool fadeOut;
    private bool fadeIn;

    public COD_IGOptionsGroup()
    {}

    public virtual void Start()
    {
        header = transform.FindChild("Header");
        audioB = transform.FindChild("Audio");
        controls = transform.FindChild("Controls");
        backButton = transform.FindChild("BackButton");
        exit = transform.FindChild("Exit");

        alpha = 0;
        posUnit = COD_GameManager.posUnit;
        buttonRatio = 5.860465f;
        headerRatio = 4.86f;

        header.guiTexture.pixelInset = new Rect(-4.5f*headerRatio*posUnit, Screen.height/2 - 24*posUnit, headerRatio*9*posUnit, 9*posUnit);
        // The buttons stack 14 posUnit apart (y = 5, -9, -23, -37), each 12 high, which leaves 2
        // posUnit gaps. With buttonRatio 5.860465 each is about 70.3 posUnit wide.
        audioB.guiTexture.pixelInset = new Rect(-6*buttonRatio*posUnit, 5*posUnit, buttonRatio*12*posUnit, 12*posUnit);
        controls.guiTexture.pixelInset = new Rect(-6*buttonRatio*posUnit, -9*posUnit, buttonRatio*12*posUnit, 12*posUnit);
        exit.guiTexture.pixelInset = new Rect(-6*buttonRatio*posUnit, -23*posUnit, buttonRatio*12*posUnit, 12*posUnit);
        backButton.guiTexture.pixelInset = new Rect(-6*buttonRatio*posUnit, -37*posUnit, buttonRatio * 12*posUnit, 12*posUnit);

        SetAlpha(header, alpha);
        SetAlpha(audioB, alpha);
        SetAlpha(controls, alpha);
        SetAlpha(backButton, alpha);
        SetAlpha(exit, alpha);
    }

    public virtual void Update()
    {
        SetAlpha(header, alpha);
        SetAlpha(audioB, alpha);
        SetAlpha(controls, alpha);
        SetAlpha(backButton, alpha);
        SetAlpha(exit, alpha);

        if (fading)
        {
            if (fadeOut)
            {
                alpha -= 1 * Time.deltaTime;
                alpha = Mathf.Clamp(alpha, 0, 0.5f);
                if (alpha == 0)
                {
                    fadeOut = false;
                    fading = false;
                    // Reaching 0 deactivates the group and its children. FadeIn only changes
                    // alpha, so whoever fades the group in again must reactivate it first, as
                    // COD_OptionsManager.Actions does.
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
    /// Alpha restarts at 0 even if a fade-out was halfway through.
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
        alpha = 0.5f;
        fadeOut = true;
        fadeIn = false;
        fading = true;
    }

    /// <summary>
    /// Color is a struct, so it is copied, edited and written back.
    /// </summary>
    private static void SetAlpha(Transform target, float value)
    {
        Color color = target.guiTexture.color;
        color.a = value;
        target.guiTexture.color = color;
    }
}
