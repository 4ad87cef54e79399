/*
 * Runs a first-launch intro over a full-screen GUI texture. On level load the object stays only if
 * the IntroPlayed key is absent; otherwise it destroys itself. Start pauses the music, disables
 * controls and shows a sound notice. It then plays the intro audio with Subtitles running
 * alongside and fades two logo objects in and out on a fixed schedule. Finally it restores music
 * and controls, saves IntroPlayed and sets fadeOut, after which Update lowers the texture's alpha
 * until the object destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_IntroSequence : MonoBehaviour
{
    public GameObject companyLogo;
    public GameObject quabetraLogo;
    /// <summary>
    /// Starts at 1, so the texture is fully opaque until fadeOut begins.
    /// </summary>
    private float alpha = 1f;
    private GameObject gM;
    private GameObject mM;
    private bool fadeOut;
	
    public virtual void OnLevelWasLoaded()
    {
        // The key is written only at the end of Start, so leaving before then replays the intro on
        // the next load.
        if (!PlayerPrefs.HasKey("IntroPlayed"))
        {
            guiTexture.enabled = true;
        }
        else
        {
            guiTexture.enabled = false;
            Object.Destroy(gameObject);
        }
    }
	
    /// <summary>
    /// Start is a coroutine. Its waits add up to 55 seconds before music and controls come back.
    /// </summary>
    public virtual IEnumerator Start()
    {
        guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
        var guiColor = guiTexture.color;
        guiColor.a = alpha;
        guiTexture.color = guiColor;
        gM = GameObject.Find("GameManager");
        gM.SendMessage("DisableControls");
        mM = GameObject.Find("MusicMgr");
        mM.audio.Pause();
        gM.SendMessage("ChangeText", "Please ensure your device has sound enabled.");
        yield return new WaitForSeconds(3);
        // Volume is 0.01 times soundVolume; for example, 80 gives 0.8.
        audio.volume = 0.01f * COD_GameManager.soundVolume;
        audio.Play();
        // Subtitles runs alongside the waits below and is timed from the moment the audio starts.
        StartCoroutine_Auto(Subtitles());
        yield return new WaitForSeconds(15);
        companyLogo.SendMessage("FadeIn");
        yield return new WaitForSeconds(6);
        companyLogo.SendMessage("FadeOut");
        // Each logo gets 6 seconds between FadeIn and FadeOut, and the two logos are separated by
        // a 25-second gap.
        yield return new WaitForSeconds(25);
        quabetraLogo.SendMessage("FadeIn");
        yield return new WaitForSeconds(6);
        quabetraLogo.SendMessage("FadeOut");
        mM.audio.Play();
        gM.SendMessage("EnableControls");
        fadeOut = true;
        PlayerPrefs.SetInt("IntroPlayed", 1);
        PlayerPrefs.Save();
    }
	
    public virtual void Update()
    {
        var guiColor = guiTexture.color;
        guiColor.a = alpha;
        guiTexture.color = guiColor;
        if (fadeOut)
        {
            // At 0.25 per second the texture goes from opaque to clear in 4 seconds. Clamp lands
            // alpha exactly on 0, so the destroy test fires.
            alpha -= 0.25f * Time.deltaTime;
            alpha = Mathf.Clamp(alpha, 0f, 1f);
            if (alpha == 0)
            {
                Object.Destroy(gameObject);
            }
        }
    }
	
    /// <summary>
    /// Each wait delays every later line. The waits sum to 48 seconds, so the last line appears 51
    /// seconds after Start began, before the second logo fades out at 55.
    /// </summary>
    public virtual IEnumerator Subtitles()
    {
        gM.SendMessage("ChangeText", "*Footsteps*");
        yield return new WaitForSeconds(2.1f);
        gM.SendMessage("ChangeText", "Man: Sir, you\'re coming with us.");
        yield return new WaitForSeconds(2.1f);
        gM.SendMessage("ChangeText", "*Thump to the head*");
        yield return new WaitForSeconds(3.2f);
        gM.SendMessage("ChangeText", "*Body is dragged*");
        yield return new WaitForSeconds(1.7f);
        gM.SendMessage("ChangeText", "Man: He\'s as light as a feather...");
        yield return new WaitForSeconds(4.4f);
        gM.SendMessage("ChangeText", "*Car door opens and closes*");
        yield return new WaitForSeconds(1.1f);
        gM.SendMessage("ChangeText", "*Engine starts and car drives*");
        yield return new WaitForSeconds(3.8f);
        gM.SendMessage("ChangeText", "Woman: You know where to go.");
        yield return new WaitForSeconds(5.2f);
        gM.SendMessage("ChangeText", "Woman: I wonder if this one will be different.");
        yield return new WaitForSeconds(4.55f);
        gM.SendMessage("ChangeText", "*Car door opens*");
        yield return new WaitForSeconds(1);
        gM.SendMessage("ChangeText", "*Footsteps and body being dragged*");
        yield return new WaitForSeconds(3.85f);
        gM.SendMessage("ChangeText", "*Metal door opens and closes*");
        yield return new WaitForSeconds(3.5f);
        gM.SendMessage("ChangeText", "*Interior footsteps*");
        yield return new WaitForSeconds(4.5f);
        gM.SendMessage("ChangeText", "*Door is unlocked and opened*");
        yield return new WaitForSeconds(3);
        gM.SendMessage("ChangeText", "*Body thrown in to room*");
        yield return new WaitForSeconds(1);
        gM.SendMessage("ChangeText", "*Door is locked*");
        yield return new WaitForSeconds(1);
        gM.SendMessage("ChangeText", "Woman: Guard the door.");
        yield return new WaitForSeconds(2);
        gM.SendMessage("ChangeText", "Man: Yes ma\'am, understood.");
    }
	
    public virtual void Main()
    {
    }
}
