/*
 * Sets up the start menu. It finds or creates the GameManager and options pane, sizes the title
 * and four buttons in units of one percent of screen height, and hides Load Game without a game in
 * progress. Update applies one shared alpha to all five textures each frame, and FadeOut and the
 * FadeIn coroutine set the flags that animate it between 0 and 0.5.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_StartSystem : MonoBehaviour
{
    public GameObject gMPrefab;
    private GameObject gM;
    public GameObject optionsPrefab;
    private Transform title;
    private Transform loadGame;
    private Transform newGame;
    private Transform options;
    private Transform credits;
    private float buttonRatio;
    private float titleRatio;
    private float posUnit;
    private float alpha;
    public bool fading;
    private bool fadeOut;
    private bool fadeIn;

    public COD_StartSystem()
    {
    }

    /// <summary>
    /// A scene load reruns the whole setup, including the find-or-create.
    /// </summary>
    public void OnLevelWasLoaded()
    {
        Start();
    }

    public void Start()
    {
        gM = GameObject.Find("GameManager");
        title = transform.FindChild("Title");
        newGame = transform.FindChild("NewGame");
        loadGame = transform.FindChild("LoadGame");
        options = transform.FindChild("Options");
        credits = transform.FindChild("Credits");
        alpha = 0.5f;
        fading = false;
        fadeOut = false;
        fadeIn = false;
        // A new GameManager's Awake runs during Instantiate, so COD_GameManager.posUnit is set
        // before it is read below.
        if (gM == null)
        {
            gM = ((GameObject)Instantiate(gMPrefab, new Vector3(0, 0, 0), Quaternion.identity));
            gM.name = "GameManager";
        }
        if (GameObject.Find("OptionsPane") == null)
        {
            ((GameObject)Instantiate(optionsPrefab, new Vector3(0, 0, 0), Quaternion.identity)).name = "OptionsPane";
        }
        posUnit = COD_GameManager.posUnit;
        // These are the artwork's aspect ratios. With posUnit 7.68, a button is 12 units (92.16
        // px) tall and about 542.9 px wide.
        buttonRatio = 430f / 73;
        titleRatio = 500f / 128;
        title.guiTexture.pixelInset = new Rect(-12.5f * titleRatio * posUnit, Screen.height / 2 - 34 * posUnit, titleRatio * 25 * posUnit, 25 * posUnit);
        // Each x starts at minus half the width to centre the texture; buttons sit 14 units apart
        // (−6, −20, −34, −48), leaving 2 units between 12-unit buttons.
        loadGame.guiTexture.pixelInset = new Rect(-6 * buttonRatio * posUnit, -6 * posUnit, buttonRatio * 12 * posUnit, 12 * posUnit);
        newGame.guiTexture.pixelInset = new Rect(-6 * buttonRatio * posUnit, -20 * posUnit, buttonRatio * 12 * posUnit, 12 * posUnit);
        options.guiTexture.pixelInset = new Rect(-6 * buttonRatio * posUnit, -34 * posUnit, buttonRatio * 12 * posUnit, 12 * posUnit);
        credits.guiTexture.pixelInset = new Rect(-6 * buttonRatio * posUnit, -48 * posUnit, buttonRatio * 12 * posUnit, 12 * posUnit);
        // GetInt yields 0 for a missing key, so a fresh install hides Load Game.
        if (PlayerPrefs.GetInt("GameInProgress") == 0)
        {
            loadGame.guiTexture.enabled = false;
        }
    }

    public void Update()
    {
        // FAKE ALPHA
        Color titleColor = title.guiTexture.color;
        // Applied every frame, fading or not, so the 0.5 set in Start shows at once.
        titleColor.a = alpha;
        title.guiTexture.color = titleColor;
        Color loadColor = loadGame.guiTexture.color;
        loadColor.a = alpha;
        loadGame.guiTexture.color = loadColor;
        Color newColor = newGame.guiTexture.color;
        newColor.a = alpha;
        newGame.guiTexture.color = newColor;
        Color optionsColor = options.guiTexture.color;
        optionsColor.a = alpha;
        options.guiTexture.color = optionsColor;
        Color creditsColor = credits.guiTexture.color;
        creditsColor.a = alpha;
        credits.guiTexture.color = creditsColor;
        if (fading)
        {
            if (fadeOut)
            {
                // At 1 per second the fade from 0.5 takes about half a second; the clamp makes the
                // exact test for 0 reachable.
                alpha -= 1 * Time.deltaTime;
                alpha = Mathf.Clamp(alpha, 0, 0.5f);
                if (alpha == 0)
                {
                    fadeOut = false;
                    fading = false;
                    // Only the buttons are disabled; the title stays enabled at alpha 0.
                    loadGame.guiTexture.enabled = false;
                    newGame.guiTexture.enabled = false;
                    options.guiTexture.enabled = false;
                    credits.guiTexture.enabled = false;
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

    public void FadeOut()
    {
        alpha = 0.5f;
        fadeOut = true;
        fading = true;
    }

    /// <summary>
    /// The half-second wait equals a full fade-out before the buttons come back and fade in from 0.
    /// </summary>
    public IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(0.5f);
        alpha = 0;
        fadeIn = true;
        fading = true;
        if (PlayerPrefs.GetInt("GameInProgress") > 0)
        {
            loadGame.guiTexture.enabled = true;
        }
        newGame.guiTexture.enabled = true;
        options.guiTexture.enabled = true;
        credits.guiTexture.enabled = true;
    }

    public void OnGUI()
    {
    }
}
