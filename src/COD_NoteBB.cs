/*
 * Places a close button near the screen's right edge, sized from the shared position unit, and
 * asks its parent to Close when Actions is called.
 */
using System;
using UnityEngine;

[Serializable]
public class COD_NoteBB : MonoBehaviour
{
    private float bRat;

    private float posUnit;

    public virtual void Start()
    {
        bRat = 1.7066667f;
        posUnit = COD_GameManager.posUnit;
        guiTexture.pixelInset = new Rect(Screen.width / 2 - 18 * posUnit * bRat + posUnit, -Screen.height / 2 + 8, 16 * posUnit * bRat, 16 * posUnit);
    }

    public virtual void Actions()
    {
        transform.parent.SendMessage("Close");
    }

    public virtual void Main()
    {
    }
}
