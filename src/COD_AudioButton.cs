/*
 * Button that switches from an options list to the audio pane. Start takes its parent as the list
 * and finds that parent's sibling named "Audio". Depending on whether level 0 is loaded, it caches
 * either the menu scripts or the in-game scripts for both. Actions then fades the list out and
 * fades the audio pane in.
 */
using System;
using System.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class COD_AudioButton : MonoBehaviour
{
    private Transform audioWindow;
    private COD_AudioGroup audioScr;
    private bool inGame;

    private Transform menuSys;
    private COD_OptionsGroup menuScr;

    private COD_IGOptionsGroup igScr;
    private COD_IGAudioGroup igAScr;

    public COD_AudioButton()
    {}

    public virtual void Start()
    {
        menuSys = transform.parent;
        audioWindow = menuSys.transform.parent.transform.FindChild("Audio");

        // Level 0 uses the menu scripts and any other level uses the in-game ones, so only one
        // pair of script fields is ever set.
        if (Application.loadedLevel == 0)
        {
            menuScr = (COD_OptionsGroup) menuSys.GetComponent(typeof(COD_OptionsGroup));
            audioScr = (COD_AudioGroup) audioWindow.GetComponent(typeof(COD_AudioGroup));
        }
        else
        {
            igScr = (COD_IGOptionsGroup) menuSys.GetComponent(typeof(COD_IGOptionsGroup));
            igAScr = (COD_IGAudioGroup) audioWindow.GetComponent(typeof(COD_IGAudioGroup));
        }
    }

    public virtual void Actions()
    {
        if (Application.loadedLevel == 0)
        {
            if (!menuScr.fading)
            {
                menuScr.FadeOut();
                audioWindow.gameObject.SetActiveRecursively(true);
                audioScr.StartCoroutine(audioScr.FadeIn());
            }
        }
        else if (!igScr.fading)
        {
            igScr.FadeOut();
            audioWindow.gameObject.SetActiveRecursively(true);
            // The 0.5 s delay matches the in-game options fade-out, which drops alpha from 0.5 to
            // 0 at 1 per second.
            igAScr.StartCoroutine(igAScr.FadeIn(0.5f));
        }
    }
}
