/*
 * Back button of the in-game options list. Start reaches the COD_OptionsManager three levels up
 * and the group the button sits in, and Actions fades that group out and closes the manager.
 */
using System;
using System.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class COD_OptionsClose : MonoBehaviour
{
    private Transform optionsMgr;
    private Transform optionsGroup;
    private COD_IGOptionsGroup optionsScr;

    private Transform menuSys;
    private COD_OptionsManager menuScr;

    private Transform controls;
    private COD_ControlsGroup controlsScr;

    private Transform audioG;
    private COD_IGAudioGroup audioScr;

    public COD_OptionsClose()
    {}

    public virtual void Start()
    {
        menuSys = transform.parent.parent.transform.parent;
        menuScr = (COD_OptionsManager) menuSys.GetComponent(typeof(COD_OptionsManager));

        // These are copied from fields the manager fills in its own Start, so they hold whatever
        // the manager had set when this ran.
        controls = menuScr.controls;
        controlsScr = menuScr.controlsScr;

        audioG = menuScr.audioP;
        audioScr = menuScr.audioScr;

        optionsGroup = transform.parent;
        optionsScr = (COD_IGOptionsGroup) optionsGroup.GetComponent(typeof(COD_IGOptionsGroup));

        guiTexture.enabled = true;
    }

    public virtual void Actions()
    {
        // Ignored while either the manager or the list is mid-fade.
        if (!menuScr.fading && !optionsScr.fading)
        {
            optionsGroup.SendMessage("FadeOut");
            menuSys.SendMessage("Close");
        }
    }
}
