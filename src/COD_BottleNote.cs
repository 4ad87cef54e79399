/*
 * Hands its note object to the NoteManager object on the first SpecialActions call; later calls do
 * nothing because the used flag stays set.
 */
using UnityEngine;

[System.Serializable]
public class COD_BottleNote : MonoBehaviour
{
    public GameObject note;
    private bool used;
    private GameObject noteMgr;
	
    public virtual void Start()
    {
        used = false;
        noteMgr = GameObject.Find("NoteManager");
    }
	
    public virtual void SpecialActions()
    {
        if (!used)
        {
            used = true;
            noteMgr.SendMessage("AddNote", note);
        }
    }
	
    public virtual void Main()
    {
    }
}
