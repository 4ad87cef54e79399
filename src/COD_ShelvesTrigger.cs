/*
 * Blocks a transition to a destination view until a given inventory item is used on it. A matching
 * item dropped through Receive sets triggered, saves DRShelvesUnlocked as 1, removes the dragged
 * item and calls Trigger. On later loads, OnLevelWasLoaded restores triggered from that key.
 * Trigger shows the hint text while locked; once unlocked, it cross-fades the main camera to
 * destination.
 */
using UnityEngine;

[System.Serializable]
public class COD_ShelvesTrigger : MonoBehaviour
{
    public string itemNeeded;
    public string text;
    public GameObject destination;
    private GameObject invMgr;
    private COD_InventoryManager invMgrScr;
    private GameObject gM;
    private bool triggered;
    private GameObject mainCam;
    private GameObject transitionMgr;
    private COD_FadeCamera transitionScr;
	
    /// <summary>
    /// A missing key is created as 0; otherwise only a saved 1 counts as unlocked.
    /// </summary>
    public virtual void OnLevelWasLoaded()
    {
        if (!PlayerPrefs.HasKey("DRShelvesUnlocked"))
        {
            PlayerPrefs.SetInt("DRShelvesUnlocked", 0);
            PlayerPrefs.Save();
            triggered = false;
        }
        else if (PlayerPrefs.HasKey("DRShelvesUnlocked") && PlayerPrefs.HasKey("DRShelvesUnlocked"))
        {
            if (PlayerPrefs.GetInt("DRShelvesUnlocked") == 1)
            {
                triggered = true;
            }
            else
            {
                triggered = false;
            }
        }
    }
	
    public virtual void Start()
    {
        renderer.enabled = false;
        mainCam = GameObject.FindWithTag("MainCamera");
        gM = GameObject.Find("GameManager");
        invMgr = GameObject.Find("InventoryManager");
        invMgrScr = ((COD_InventoryManager)(invMgr.GetComponent(typeof(COD_InventoryManager))));
        transitionMgr = GameObject.Find("TransitionManager");
        transitionScr = ((COD_FadeCamera)(transitionMgr.GetComponent(typeof(COD_FadeCamera))));
    }
	
    public virtual void Receive(COD_DragItem caller)
    {
        if (caller.itemName == itemNeeded)
        {
            // Checking triggered keeps a second matching item from being consumed after the
            // unlock.
            if (!triggered)
            {
                triggered = true;
                PlayerPrefs.SetInt("DRShelvesUnlocked", 1);
                PlayerPrefs.Save();
                invMgrScr.RemoveDragged(caller.itemIndex);
                Trigger();
            }
        }
    }
	
    public virtual void Trigger()
    {
        if (!triggered)
        {
            gM.SendMessage("ChangeText", text, SendMessageOptions.DontRequireReceiver);
        }
        if (triggered)
        {
            // Skipping while a fade is running keeps a second cross-fade from starting over it.
            if (!transitionScr.fading)
            {
                // The camera position is saved and rotation disabled before the fade begins.
                // ShowPlanes is sent without needing a receiver.
                mainCam.SendMessage("SaveCameraPosition", 1);
                mainCam.SendMessage("DisableRotation");
                destination.SendMessage("ShowPlanes", SendMessageOptions.DontRequireReceiver);
                transitionScr.CrossFade(mainCam.camera, destination.transform);
            }
        }
    }
	
    public virtual void Main()
    {
    }
}
