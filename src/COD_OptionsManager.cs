/*
 * Persistent options overlay for levels 1 to 3. The object's own GUI texture is the open button,
 * and a child OptionsUI holds a full-screen backdrop, a nine-piece frame and the Options, Audio
 * and Controls panes. Actions activates the overlay, shows only the options list and fades the
 * frame in, while Close fades it out. Hide and Unhide make the button's alpha follow the note
 * manager's instead of the frame's. Other scripts read the public pane references once Start fills
 * them.
 */
using System;
using System.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class COD_OptionsManager : MonoBehaviour
{
    private float posUnit;

    private Transform optionsUI;
    private Transform tL;
    private Transform t;
    private Transform tR;
    private Transform l;
    private Transform m;
    private Transform r;
    private Transform bL;
    private Transform b;
    private Transform bR;

    private GameObject noteUI;
    private COD_NoteManager noteScr;

    public float alpha;
    public bool fading;
    private bool fadeOut;
    private bool fadeIn;

    public Transform audioP;
    public COD_IGAudioGroup audioScr;
    public Transform options;
    public COD_IGOptionsGroup optionsScr;
    public Transform controls;
    public COD_ControlsGroup controlsScr;

    private bool alphaOverride = false;
    private bool paneDisplayed = false;

    public COD_OptionsManager()
    {}

    public virtual void Awake()
    {
        // Keeps the object across level loads; OnLevelWasLoaded then decides whether it survives.
        DontDestroyOnLoad(gameObject);
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        // Levels 1 to 3 reactivate the object and rerun Start to rebuild the layout and references
        // for the new scene. Any other level, including 0, destroys it.
        if ((level > 0) && (level < 4))
        {
            gameObject.SetActiveRecursively(true);
            Start();
        }
        else Destroy(gameObject);
    }

    public virtual void Start()
    {
        posUnit = COD_GameManager.posUnit;

        optionsUI = transform.FindChild("OptionsUI");

        // Needs an object named NoteManager that carries COD_NoteManager in the scene.
        noteUI = GameObject.Find("NoteManager");
        noteScr = (COD_NoteManager) noteUI.GetComponent(typeof(COD_NoteManager));

        guiTexture.enabled = true;
        guiTexture.pixelInset = new Rect(Screen.width / 2 - 44 * posUnit, Screen.height/2 - 19 * posUnit, 18*posUnit, 18*posUnit);

        optionsUI.guiTexture.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
        Vector3 uiPosition = optionsUI.transform.position;
        uiPosition.z = 2;
        optionsUI.transform.position = uiPosition;
        // The overlay starts hidden; Actions activates it.
        optionsUI.gameObject.SetActiveRecursively(false);

        tL = optionsUI.transform.FindChild("OF_TL");
        t = optionsUI.transform.FindChild("OF_T");
        tR = optionsUI.transform.FindChild("OF_TR");
        l = optionsUI.transform.FindChild("OF_L");
        m = optionsUI.transform.FindChild("OF_M");
        r = optionsUI.transform.FindChild("OF_R");
        bL = optionsUI.transform.FindChild("OF_BL");
        b = optionsUI.transform.FindChild("OF_B");
        bR = optionsUI.transform.FindChild("OF_BR");

        options = optionsUI.transform.FindChild("Options");
        optionsScr = (COD_IGOptionsGroup) options.GetComponent(typeof(COD_IGOptionsGroup));

        audioP = optionsUI.transform.FindChild("Audio");
        audioScr = (COD_IGAudioGroup) audioP.GetComponent(typeof(COD_IGAudioGroup));

        controls = optionsUI.transform.FindChild("Controls");
        controlsScr = (COD_ControlsGroup) controls.GetComponent(typeof(COD_ControlsGroup));

        // Nine-slice frame: the corners are 11 x 11 posUnit, and the edges and middle stretch to
        // the screen size minus 22 posUnit so the pieces cover the full screen. For example, with
        // width 800 and posUnit 10, the top-left corner sits at x -400, the top edge starts at
        // -290 and spans 580, and the top-right corner sits at 290.
        tL.guiTexture.pixelInset = new Rect(-Screen.width/2,Screen.height/2-11*posUnit,11*posUnit,11*posUnit);
        t.guiTexture.pixelInset = new Rect(-Screen.width/2+11*posUnit,Screen.height/2-11*posUnit,Screen.width-22*posUnit,11*posUnit);
        tR.guiTexture.pixelInset = new Rect(Screen.width/2-11*posUnit, Screen.height/2-11*posUnit,11*posUnit,11*posUnit);
        l.guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2+11*posUnit,11*posUnit,Screen.height-22*posUnit);
        m.guiTexture.pixelInset = new Rect(-Screen.width/2+11*posUnit,-Screen.height/2+11*posUnit,Screen.width-22*posUnit,Screen.height-22*posUnit);
        r.guiTexture.pixelInset = new Rect(Screen.width/2-11*posUnit,-Screen.height/2+11*posUnit,11*posUnit,Screen.height-22*posUnit);
        bL.guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,11*posUnit,11*posUnit);
        b.guiTexture.pixelInset = new Rect(-Screen.width/2+11*posUnit,-Screen.height/2,Screen.width-22*posUnit,11*posUnit);
        bR.guiTexture.pixelInset = new Rect(Screen.width/2-11*posUnit,-Screen.height/2,11*posUnit,11*posUnit);
    }

    public virtual void Update()
    {

        if (!alphaOverride)
        {
            SetAlpha(optionsUI, alpha);
            SetAlpha(tL, alpha);
            SetAlpha(t, alpha);
            SetAlpha(tR, alpha);
            SetAlpha(l, alpha);
            SetAlpha(m, alpha);
            SetAlpha(r, alpha);
            SetAlpha(bL, alpha);
            SetAlpha(b, alpha);
            SetAlpha(bR, alpha);
            // The open button fades opposite to the frame: its alpha is 0.5 while the overlay is
            // closed and 0 while it is open.
            SetAlpha(transform, 0.5f - alpha);
        }
        // While hidden, the button mirrors the note manager's alpha instead.
        if (alphaOverride) SetAlpha(transform, 0.5f - noteScr.alpha);

        if (fadeIn && fading)
        {
            alpha += 1 * Time.deltaTime;
            alpha = Mathf.Clamp(alpha, 0, 0.5f);
            if (alpha == 0.5f)
            {
                fading = false;
                fadeIn = false;
                // Once the overlay is fully shown, the button texture is switched off; Close turns
                // it back on.
                guiTexture.enabled = false;
            }
        }

        if (fadeOut && fading)
        {

            // The fade-out runs at 0.9 per second, so going from 0.5 to 0 takes about 0.56 s.
            alpha -= 0.9f * Time.deltaTime;
            alpha = Mathf.Clamp(alpha, 0, 0.5f);
            if (alpha == 0)
            {
                fading = false;
                fadeOut = false;
                paneDisplayed = false;
                optionsUI.gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Does nothing during a fade or after Hide, since both set fading.
    /// </summary>
    public virtual void Actions()
    {
        if (!fading)
        {
            optionsUI.gameObject.SetActiveRecursively(true);
            // The Audio and Controls panes are deactivated so that reopening always starts on the
            // options list.
            audioP.gameObject.SetActiveRecursively(false);
            controls.gameObject.SetActiveRecursively(false);
            options.gameObject.SetActiveRecursively(true);
            options.SendMessage("FadeIn", 0);
            paneDisplayed = true;
            fadeIn = true;

            fading = true;
            noteScr.Hide();
        }
    }

    public virtual void Close()
    {
        if (!fading)
        {
            guiTexture.enabled = true;
            fadeOut = true;
            fading = true;
            noteScr.Unhide();
        }
    }

    public virtual void Hide()
    {
        alphaOverride = true;
        fading = true;
    }

    public virtual void Unhide()
    {
        // Clearing fading also halts any fade that Update was stepping.
        alphaOverride = false;
        fading = false;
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
