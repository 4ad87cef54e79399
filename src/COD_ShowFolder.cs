/*
 * Controls a hidden folder child that fades in and later fades out to hand over a note.
 * SpecialActions reveals the folder and raises timer to 1. Actions adds the note, shows a line,
 * plays a sound and saves BSR as 1. Update then lowers timer; at 0 it disables the parent's
 * collider, sets countdown and activated on the parent's COD_FullInteract, and destroys this
 * object.
 */
using UnityEngine;

[System.Serializable]
public class COD_ShowFolder : MonoBehaviour
{
    /// <summary>
    /// Also serves as the material's alpha and is kept between 0 and 1. At 2 per second each fade
    /// takes half a second.
    /// </summary>
    private float timer;
    private bool fadeIn;
    private bool activated;
    private COD_FullInteract pScr;
    public GameObject note;
    private GameObject nMgr;
    private GameObject gMgr;

    public virtual void Start()
    {
        transform.collider.enabled = false;
        transform.renderer.enabled = false;
        activated = false;
        timer = 0;
        fadeIn = false;
        pScr = ((COD_FullInteract)(transform.parent.GetComponent(typeof(COD_FullInteract))));
        nMgr = GameObject.Find("NoteManager");
        gMgr = GameObject.Find("GameManager");
    }

    public virtual void Update()
    {
        var materialColor = renderer.material.color;
        materialColor.a = timer;
        renderer.material.color = materialColor;
        if (activated)
        {
            ReduceTimer();
        }
        if (fadeIn)
        {
            IncreaseTimer();
        }
    }

    public virtual void Actions()
    {
        // Ignored while fading in or fading out, so a call during either fade adds no note.
        if (!activated && !fadeIn)
        {
            nMgr.SendMessage("AddNote", note);
            gMgr.SendMessage("ChangeText", "Strange, I better take this with me...");
            audio.volume = (0.01f * COD_GameManager.soundVolume);
            audio.Play();
            PlayerPrefs.SetInt("BSR", 1);
            PlayerPrefs.Save();
            activated = true;
        }
    }

    public virtual void ReduceTimer()
    {
        timer -= (2f * Time.deltaTime);
        timer = Mathf.Clamp(timer, 0f, 1f);
        if (timer == 0)
        {
            activated = false;
            transform.parent.collider.enabled = false;
            pScr.countdown = true;
            pScr.activated = true;
            Object.Destroy(gameObject);
        }
    }

    public virtual void IncreaseTimer()
    {
        timer += (2f * Time.deltaTime);
        timer = Mathf.Clamp(timer, 0f, 1f);
        if (timer == 1)
        {
            fadeIn = false;
        }
    }

    /// <summary>
    /// Sets timer to 1 while the folder is hidden, so a later fade-out starts from full alpha.
    /// </summary>
    public virtual void HideTemporary()
    {
        transform.collider.enabled = false;
        transform.renderer.enabled = false;
        timer = 1;
    }

    public virtual void SpecialActions()
    {
        timer = 0;
        transform.collider.enabled = true;
        transform.renderer.enabled = true;
        fadeIn = true;
    }

    public virtual void Main()
    {
    }
}
