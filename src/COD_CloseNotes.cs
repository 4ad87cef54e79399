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
        float num = guiTexture.texture.width;
        float num2 = guiTexture.texture.height;
        ratio = num / num2;
        posUnit = COD_GameManager.posUnit;
        noteMgr = GameObject.Find("NoteManager");
        guiTexture.enabled = true;
        // Scaled by the texture aspect ratio, centred horizontally and placed 2.5 posUnits above
        // the screen bottom.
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
