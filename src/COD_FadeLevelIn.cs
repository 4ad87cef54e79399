/*
 * Shows a full-screen overlay when a level loads, optionally gated by a saved flag, then fades it
 * and an optional text overlay out before destroying itself. Awake decides visibility, Start sizes
 * the overlay and eases the music in, and Update runs the fade each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class COD_FadeLevelIn : MonoBehaviour
{
    public bool needsRef;

    public string reference;

    public bool hasText;

    public GameObject text;

    private GameObject music;

    private COD_MusicController musicScr;

    private float alpha = 0.75f;

    private float tAlpha = 0.75f;

    private bool fadeOut;

    public virtual void Awake()
    {
        if (!hasText)
        {
            UnityEngine.Object.Destroy(text);
        }
        // Runs the visibility check from Awake as well, so it happens as soon as the object
        // exists.
        OnLevelWasLoaded();
    }

    public virtual void OnLevelWasLoaded()
    {
        if (needsRef)
        {
            // An unset key reads as 0, so the overlay shows until the flag is saved as any other
            // value.
            if (PlayerPrefs.GetInt(reference) == 0)
            {
                this.guiTexture.enabled = true;
                if (hasText)
                {
                    text.guiTexture.enabled = true;
                }
            }
            else
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
        else
        {
            this.guiTexture.enabled = true;
            if (hasText)
            {
                text.guiTexture.enabled = true;
            }
        }
    }

    public virtual void Start()
    {
        this.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
        music = GameObject.Find("MusicMgr");
        if (music != null)
        {
            musicScr = (COD_MusicController)music.GetComponent(typeof(COD_MusicController));
            // The modifier is reset to 0 before ChangeModifier is called; all of this is skipped
            // when no MusicMgr object exists.
            musicScr.modifier = 0;
            musicScr.ChangeModifier(0.01f);
        }
        fadeOut = true;
    }

    public virtual void Update()
    {
        Color color = this.guiTexture.color;
        color.a = alpha;
        this.guiTexture.color = color;
        if (hasText)
        {
            Color textColor = text.guiTexture.color;
            textColor.a = tAlpha;
            text.guiTexture.color = textColor;
            tAlpha -= 0.5f * Time.deltaTime;
            tAlpha = Mathf.Clamp(tAlpha, 0f, 1f);
        }
        // From 0.75 at 0.2 per second the overlay reaches 0 after about 3.75 seconds, where the
        // clamp makes the equality test hold; the text fades at 0.5 per second, so it is gone in
        // 1.5 seconds.
        alpha -= 0.2f * Time.deltaTime;
        alpha = Mathf.Clamp(alpha, 0f, 1f);
        if (alpha == 0f)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
