/*
 * Controls a door whose unlocking is kept in PlayerPrefs. On level load it reads the DVDWatched
 * and DRDoorUnlocked keys. If DVDWatched is 1 while the door is still locked, it plays a scripted
 * phone call that ends by saving DRDoorUnlocked and clearing the lock. Trigger shows errorText
 * while locked; once unlocked, it spawns a loading screen, saves the camera position and loads
 * scene index 4 after the open sound ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_DoorMgr : MonoBehaviour
{
    public string errorText;
    /// <summary>
    /// Starts true, so Trigger refuses entry until a saved flag or BeginSequence clears it.
    /// </summary>
    private bool locked = true;
    public GameObject loadingScreen;
    private Transform unlock;
    private Transform phone;
    private Transform open;
    private GameObject mM;
    private GameObject gM;
    private COD_TextManager gText;
    private GameObject iMO;
    private COD_InventoryManager iM;
    private Transform blocker;
    private GameObject mC;
    private COD_SphericalCamera mCS;
	
    /// <summary>
    /// On the first load neither key exists, so both are created as 0 and the door stays locked. On
    /// later loads, DRDoorUnlocked at 1 unlocks the door directly. With DVDWatched at 1 and the
    /// door still at 0, the unlock sequence starts instead.
    /// </summary>
    public virtual void OnLevelWasLoaded()
    {
        if (!PlayerPrefs.HasKey("DVDWatched"))
        {
            PlayerPrefs.SetInt("DVDWatched", 0);
            PlayerPrefs.SetInt("DRDoorUnlocked", 0);
            PlayerPrefs.Save();
        }
        else
        {
            if (PlayerPrefs.GetInt("DVDWatched") == 1 && PlayerPrefs.GetInt("DRDoorUnlocked") == 0)
            {
                StartCoroutine_Auto(BeginSequence());
            }
            if (PlayerPrefs.GetInt("DRDoorUnlocked") == 1)
            {
                locked = false;
            }
        }
    }
	
    public virtual void Start()
    {
        // The Blocker texture is stretched over the whole screen. At 1920x1080 the inset is (-960,
        // -540, 1920, 1080), centred on the texture's position.
        renderer.enabled = false;
        blocker = transform.FindChild("Blocker");
        var blockerTexture = blocker.guiTexture;
        blockerTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
        gM = GameObject.Find("GameManager");
        unlock = transform.FindChild("Unlock");
        phone = transform.FindChild("Phone");
        open = transform.FindChild("Open");
    }
	
    public virtual IEnumerator BeginSequence()
    {
        gM = GameObject.Find("GameManager");
        mM = GameObject.Find("MusicMgr");
        gText = ((COD_TextManager)(gM.GetComponent(typeof(COD_TextManager))));
        iMO = GameObject.Find("InventoryManager");
        iM = ((COD_InventoryManager)(iMO.GetComponent(typeof(COD_InventoryManager))));
        iM.offset = 0;
        blocker = transform.FindChild("Blocker");
        blocker.guiTexture.enabled = true;
        mC = GameObject.FindGameObjectWithTag("MainCamera");
        mCS = ((COD_SphericalCamera)(mC.GetComponent(typeof(COD_SphericalCamera))));
        yield return new WaitForSeconds(3);
        // Volume is 0.01 times soundVolume, so 100 plays at 1.0 and 50 at 0.5.
        phone.audio.volume = (0.01f * COD_GameManager.soundVolume);
        phone.audio.Play();
        // The music modifier drops to 0.0025 for the call and is set back to 0.01 once the door
        // unlocks.
        mM.SendMessage("ChangeModifier", 0.0025f);
        yield return new WaitForSeconds(6.4f);
        gM.SendMessage("ChangeText", "Hello there my test subject, well done, I\'m very proud.");
        gText.textTimer = 10;
        yield return new WaitForSeconds(4.7f);
        gM.SendMessage("ChangeText", "So proud, I want you to leave here and never come back.");
        gText.textTimer = 10;
        yield return new WaitForSeconds(4.9f);
        gM.SendMessage("ChangeText", "There is no job for you. Take a step through the door and leave.");
        gText.textTimer = 10;
        yield return new WaitForSeconds(5.55f);
        gM.SendMessage("ChangeText", "All I ask, is that you stay on the phone.");
        gText.textTimer = 3.75f;
        yield return new WaitForSeconds(3.75f);
        // For the one-second unlock sound, controls are disabled and rotOverride holds the camera
        // at rotationY -10.4 and rotationX 120.2. Both are released afterwards.
        gM.SendMessage("DisableControls");
        mCS.rotOverride = true;
        mCS.rotationY = -10.4f;
        mCS.rotationX = 120.2f;
        unlock.audio.volume = (0.01f * COD_GameManager.soundVolume);
        unlock.audio.Play();
        yield return new WaitForSeconds(1);
        gM.SendMessage("EnableControls");
        mCS.rotOverride = false;
        blocker.guiTexture.enabled = false;
        mM.SendMessage("ChangeModifier", 0.01f);
        // The saved flag makes later loads skip this sequence and unlock the door in
        // OnLevelWasLoaded instead.
        PlayerPrefs.SetInt("DRDoorUnlocked", 1);
        PlayerPrefs.Save();
        locked = false;
    }
	
    public virtual IEnumerator Trigger()
    {
        if (locked)
        {
            gM.SendMessage("ChangeText", errorText, SendMessageOptions.DontRequireReceiver);
            if (transform.GetComponent(typeof(AudioSource)))
            {
                audio.volume = (0.01f * COD_GameManager.soundVolume);
                audio.Play();
            }
        }
        else
        {
            loadingScreen = ((GameObject)(Object.Instantiate(loadingScreen, new Vector3(0.5f, 0.5f, 100), Quaternion.identity)));
            COD_LoadScreen lScr = ((COD_LoadScreen)(loadingScreen.GetComponent(typeof(COD_LoadScreen))));
            lScr.time = 2;
            lScr.started = true;
            mC = GameObject.FindGameObjectWithTag("MainCamera");
            mC.SendMessage("SaveCameraPosition", 1);
            open.audio.volume = (0.01f * COD_GameManager.soundVolume);
            open.audio.Play();
            // Waiting the clip's full length lets the open sound finish before scene 4 replaces
            // this one.
            yield return new WaitForSeconds(open.audio.clip.length);
            Application.LoadLevel(4);
        }
    }
	
    public virtual void Main()
    {
    }
}
