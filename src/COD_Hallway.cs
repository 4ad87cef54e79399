/*
 * Plays a scripted ending when its level loads. Fifteen seconds in, BeginSequence locks the
 * controls and camera, fades in the Figure child, plays speech with two subtitles and then sets
 * fadeOut. Update drives the scene's ambient light from lLevel. When that light reaches zero,
 * Update starts Credits, which waits five more seconds, sets up the end credits and returns camera
 * and controls to the player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_Hallway : MonoBehaviour
{
    private GameObject gM;
    private GameObject mC;
    private COD_SphericalCamera mCS;
    private COD_TextManager gText;
    private bool fadeOut;
    private bool fadeIn;
    private float lLevel = 1f;
    public GameObject credits;
    private COD_EndCredits creditsScr;
    private Transform figure;
    private Transform speech;
	
    public virtual void OnLevelWasLoaded()
    {
        StartCoroutine_Auto(BeginSequence());
    }
	
    /// <summary>
    /// All three ambient channels follow lLevel, giving grey light from white at 1 to black at 0.
    /// At 4 per second, the fade from 1 takes a quarter second.
    /// </summary>
    public virtual void Update()
    {
        var ambientRed = RenderSettings.ambientLight;
        ambientRed.r = lLevel;
        RenderSettings.ambientLight = ambientRed;
        var ambientBlue = RenderSettings.ambientLight;
        ambientBlue.b = lLevel;
        RenderSettings.ambientLight = ambientBlue;
        var ambientGreen = RenderSettings.ambientLight;
        ambientGreen.g = lLevel;
        RenderSettings.ambientLight = ambientGreen;
        if (fadeOut)
        {
            lLevel -= (4f * Time.deltaTime);
            lLevel = Mathf.Clamp(lLevel, 0f, 1f);
            // Clamp pins lLevel to exactly 0, so this test does match. Clearing fadeOut keeps
            // Credits from being started again.
            if (lLevel == 0)
            {
                fadeOut = false;
                StartCoroutine_Auto(Credits());
            }
        }
    }
	
    public virtual IEnumerator BeginSequence()
    {
        yield return new WaitForSeconds(15);
        gM = GameObject.Find("GameManager");
        gM.SendMessage("DisableControls");
        gText = ((COD_TextManager)(gM.GetComponent(typeof(COD_TextManager))));
        creditsScr = ((COD_EndCredits)(credits.GetComponent(typeof(COD_EndCredits))));
        mC = GameObject.FindGameObjectWithTag("MainCamera");
        mCS = ((COD_SphericalCamera)(mC.GetComponent(typeof(COD_SphericalCamera))));
        mCS.rotOverride = true;
        figure = transform.FindChild("Figure");
        speech = transform.FindChild("Audio");
        figure.SendMessage("FadeIn");
        speech.audio.volume = (0.01f * COD_GameManager.soundVolume);
        speech.audio.Play();
        // While rotOverride is set, these angles hold the camera; rotationY changes to 60 when the
        // lights start going out.
        mCS.rotationY = 0;
        mCS.rotationX = 90;
        gM.SendMessage("ChangeText", "Did you really think I would just let you leave?");
        gText.textTimer = 5.5f;
        yield return new WaitForSeconds(5.5f);
        gM.SendMessage("ChangeText", "I\'ve enjoyed watching you far too much!");
        gText.textTimer = 4.4f;
        yield return new WaitForSeconds(5);
        figure.audio.volume = (0.01f * COD_GameManager.soundVolume);
        figure.audio.Play();
        mCS.rotationY = 60;
        fadeOut = true;
    }
	
    public virtual IEnumerator Credits()
    {
        yield return new WaitForSeconds(5);
        creditsScr.Setup();
        mCS.rotOverride = false;
        gM.SendMessage("EnableControls");
    }
	
    public virtual void Main()
    {
    }
}
