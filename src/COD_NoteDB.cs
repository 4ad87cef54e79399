/*
 * Maps a note name to one of the assigned note prefabs and sends that prefab to the parent object
 * as AddNote. Names are compared exactly and are case-sensitive.
 */
using System;
using UnityEngine;

[Serializable]
public class COD_NoteDB : MonoBehaviour
{
    public GameObject note1;

    public GameObject note2;

    public GameObject note3;

    public GameObject note4;

    public GameObject note5;

    public GameObject note6;

    public GameObject note7;

    public GameObject prNote;

    public GameObject oldLookingNote;

    public GameObject chemSheet;

    public GameObject encKey;

    public GameObject encNote1;

    public GameObject encNote2;

    private GameObject newNote;

    private Transform noteMgr;

    public virtual void Start()
    {
        // The parent is the object that receives AddNote.
        noteMgr = transform.parent;
    }

    public virtual void LoadNote(string name)
    {
        // Read again here so LoadNote works even if it is called before Start.
        noteMgr = transform.parent;
        // A name that matches none of the cases leaves newNote unchanged, so the previously loaded
        // prefab, or null on the first call, is sent.
        if (name == "Note1")
        {
            newNote = note1;
        }
        if (name == "Note2")
        {
            newNote = note2;
        }
        if (name == "Note3")
        {
            newNote = note3;
        }
        if (name == "Note4")
        {
            newNote = note4;
        }
        if (name == "Note5")
        {
            newNote = note5;
        }
        if (name == "Note6")
        {
            newNote = note6;
        }
        if (name == "Note7")
        {
            newNote = note7;
        }
        if (name == "PRNote")
        {
            newNote = prNote;
        }
        if (name == "OldLookingNote")
        {
            newNote = oldLookingNote;
        }
        if (name == "ChemFormula")
        {
            newNote = chemSheet;
        }
        if (name == "EncKey")
        {
            newNote = encKey;
        }
        if (name == "EncNote1")
        {
            newNote = encNote1;
        }
        if (name == "EncNote2")
        {
            newNote = encNote2;
        }
        // SendMessage requires the parent to have an AddNote receiver; without one Unity logs an
        // error.
        noteMgr.SendMessage("AddNote", newNote);
    }

    public virtual void Main()
    {
    }
}
