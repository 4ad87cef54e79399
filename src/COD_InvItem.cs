/*
 * Holds one inventory slot's state. The slot shows its item texture when filled; Reset restores
 * the default texture, empties the slot and destroys any linked object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class COD_InvItem : MonoBehaviour
{
    public Texture2D texture;
    public Texture2D defaultTexture;
    public GameObject linkedItem;
    public bool filled;
    public int cleaning;
    public int removing;

    public COD_InvItem()
    {
    }

    public void Start()
    {
        cleaning = 0;
        removing = 0;
    }

    public void ChangeTexture()
    {
        // Unfilled slots keep whatever texture they show.
        if (filled)
        {
            guiTexture.texture = texture;
        }
    }

    public void Reset()
    {
        guiTexture.texture = defaultTexture;
        filled = false;
        if (linkedItem != null)
        {
            Destroy(linkedItem);
        }
        linkedItem = null;
    }
}
