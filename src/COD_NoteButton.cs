/*
 * A list entry for one note. Start picks a title font by screen width and sizes the button. Update
 * keeps the title aligned and its opacity tied to the button's. Down and Up together act as a tap,
 * which passes the note's title and body to the NoteManager for display, or a prefab for special
 * notes.
 */
using System;
using UnityEngine;

[Serializable]
public class COD_NoteButton : MonoBehaviour
{
    private float posUnit;

    private Transform title;

    public string titleText;

    public string bodyText;

    public string ID;

    private Vector2 impact;

    private Vector2 exit;

    public Font nFont;

    public Font lFont;

    public Font xlFont;

    private GameObject noteMgr;

    private COD_NoteManager noteMgrScr;

    public bool nonStandard;

    public GameObject prefabOverride;

    public virtual void Start()
    {
        title = transform.FindChild("NoteTitle");
        // Widths up to 875 use nFont, 876 to 1399 use lFont, and 1400 or more use xlFont, so every
        // width gets a font.
        if (Screen.width > 875 && Screen.width < 1400)
        {
            title.guiText.font = lFont;
        }
        if (Screen.width >= 1400)
        {
            title.guiText.font = xlFont;
        }
        if (Screen.width <= 875)
        {
            title.guiText.font = nFont;
        }
        posUnit = COD_GameManager.posUnit;
        guiTexture.enabled = true;
        Rect inset = guiTexture.pixelInset;
        inset.height = 13 * posUnit;
        guiTexture.pixelInset = inset;
        inset = guiTexture.pixelInset;
        // Spans the screen less 22 units and 2 pixels: a width of 1000 with posUnit 20 gives 558.
        inset.width = Screen.width - 22 * posUnit - 2;
        guiTexture.pixelInset = inset;
        Vector3 titlePos = title.transform.localPosition;
        titlePos.z = 5;
        title.transform.localPosition = titlePos;
        Color color = title.guiText.font.material.color;
        color.a = 0;
        title.guiText.font.material.color = color;
        noteMgr = GameObject.Find("NoteManager");
        noteMgrScr = (COD_NoteManager)noteMgr.GetComponent(typeof(COD_NoteManager));
    }

    public virtual void Update()
    {
        Vector2 titleOffset = title.guiText.pixelOffset;
        titleOffset.x = 0;
        title.guiText.pixelOffset = titleOffset;
        titleOffset = title.guiText.pixelOffset;
        titleOffset.y = guiTexture.pixelInset.y + 10 * posUnit;
        title.guiText.pixelOffset = titleOffset;
        Color color = title.guiText.font.material.color;
        // Title opacity is twice the button's, so a button at alpha 0.25 shows its title at 0.5.
        color.a = 2 * guiTexture.color.a;
        title.guiText.font.material.color = color;
    }

    public virtual void FixedUpdate()
    {
        title.guiText.text = titleText;
    }

    public virtual void Down(Vector2 imp)
    {
        impact = imp;
    }

    public virtual void Up(Vector2 ex)
    {
        exit = ex;
        // Counts as a tap only when the release position matches the press position recorded by
        // Down.
        if (exit == impact)
        {
            if (!nonStandard)
            {
                noteMgrScr.dispTitle = titleText;
                noteMgrScr.dispBody = bodyText;
                noteMgrScr.DisplayNote();
            }
            else if (nonStandard)
            {
                noteMgrScr.DisplaySpecial(prefabOverride);
            }
        }
    }

    public virtual void Main()
    {
    }
}
