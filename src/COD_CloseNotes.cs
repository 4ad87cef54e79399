/*
 * Sizes a close control from the shared position unit and, when Actions is called, sends Close to
 * the NoteManager object.
 */
using System;
using UnityEngine;

[Serializable]
public class COD_CloseNotes : MonoBehaviour
{
    private float posUnit;

    private GameObject noteMgr;

    private float ratio;

    public virtual void Start()
    {
        float width = guiTexture.texture.width;
        float height = guiTexture.texture.height;
        ratio = width / height;
        posUnit = COD_GameManager.posUnit;
        noteMgr = GameObject.Find("NoteManager");
        guiTexture.enabled = true;
        // Keeps the texture's aspect: posUnit 10 with ratio 2 gives x -80, width 160 and height
        // 80, centred horizontally.
        guiTexture.pixelInset = new Rect(-(4 * posUnit) * ratio, -Screen.height / 2 + 2.5f * posUnit, 8 * posUnit * ratio, 8 * posUnit);
    }

    public virtual void Actions()
    {
        noteMgr.SendMessage("Close");
    }

    public virtual void Main()
    {
    }
}
