/*
 * Keeps one persistent object that measures the screen, survives scene loads and, in scenes 1 to
 * 3, finds or spawns the inventory, note and options managers and saves progress to PlayerPrefs.
 * Each frame it reads the first touch. A touch begin goes to a GUI element under the finger if
 * there is one; otherwise it goes to the collider hit by a camera ray, and it is dispatched by tag
 * through SendMessage. The lift closes that gesture: it registers GUI clicks, releases or triggers
 * the touched object and resets drag state. Static fields share screen scale, drag velocity and
 * volumes with other scripts.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_GameManager : MonoBehaviour
{
    /// <summary>
    /// Width over height, so 1024 by 768 gives about 1.33; w and h are floats, which avoids integer
    /// division.
    /// </summary>
    [System.NonSerialized]
    public static float aRat;
    /// <summary>
    /// One percent of screen height in pixels, used as a layout unit; a 768-pixel-tall screen gives
    /// 7.68.
    /// </summary>
    [System.NonSerialized]
    public static float posUnit;
    [System.NonSerialized]
    public static float dblClickSpeed;
    /// <summary>
    /// Negated delta of the moving first touch; unlike dM it survives a resting finger and the
    /// lift, and is zeroed only when a new touch begins.
    /// </summary>
    [System.NonSerialized]
    public static Vector2 dragVel;
    [System.NonSerialized]
    public static bool newGame;
    /// <summary>
    /// Both volumes are reread from PlayerPrefs on every OnLevelWasLoaded; the defaults are 100 for
    /// sound and 50 for music.
    /// </summary>
    [System.NonSerialized]
    public static float soundVolume;
    [System.NonSerialized]
    public static float musicVolume;
    private float w;
    private float h;
    /// <summary>
    /// Per-frame drag delta, negated so a finger moving right gives negative x; zero while the
    /// finger rests, at touch begin and at lift.
    /// </summary>
    public Vector2 dM;
    public Vector2 cM;
    public Vector2 nDM;
    /// <summary>
    /// Touch begin and end positions; a tap on an interact object triggers only when their
    /// distance, totalDelta, is exactly 0.
    /// </summary>
    public Vector2 impact;
    public Vector2 exit;
    public float totalDelta;
    public Vector2 sP;
    /// <summary>
    /// Collider transform hit at touch begin when no GUI element was under the finger; it receives
    /// the lift messages and is then cleared.
    /// </summary>
    public Transform tTarget;
    public Ray ray;
    public RaycastHit hit;
    public GUIElement hitObject;
    /// <summary>
    /// GUI transform hit at touch begin; any touch frame that leaves it null, such as the lift
    /// frame, resets it to this manager's own transform.
    /// </summary>
    public Transform gTarget;
    private GUILayer guiHit;
    public Vector2 guiImpact;
    public Vector3 objectImpact;
    public int clickIndex;
    public float clickDelay;
    public int lastClick;
    /// <summary>
    /// GUI element from the latest touch begin, or null when that touch went to the scene; it
    /// outlives gTarget so the lift handling can still use it.
    /// </summary>
    public Transform lastGTarget;
    public bool targetBG;
    private GameObject iManager;
    private COD_InventoryManager iMgrScr;
    private GameObject noteManager;
    private GameObject optionsManager;
    public GameObject iMgrPrefab;
    public GameObject nMgrPrefab;
    public GameObject oMgrPrefab;
    public bool inputDown;
    public bool clicked;
    private bool recordVelocity;
    [System.NonSerialized]
    public static float guiAlphaOverride = 1;
    /// <summary>
    /// Index of the last loaded scene; Confirm saves the camera position only when it is above 0.
    /// </summary>
    [System.NonSerialized]
    public static int currentLevel;
    /// <summary>
    /// Gates everything in Update; while it is false, a touch that ends gets none of the lift
    /// handling.
    /// </summary>
    private bool canControl;
    private GameObject confScreen;
    public GameObject cSPrefab;

    public COD_GameManager()
    {
        canControl = true;
    }

    public void Awake()
    {
        posUnit = Screen.height / 100f;
        w = Screen.width;
        h = Screen.height;
        aRat = w / h;
        dblClickSpeed = 1;
        // Persisting across scene loads is what lets this object receive OnLevelWasLoaded for
        // every later scene.
        DontDestroyOnLoad(gameObject);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void Start()
    {
        guiHit = (GUILayer)Camera.main.GetComponent(typeof(GUILayer));
        // Passing 0 skips the gameplay-scene setup but still loads the volumes for the first
        // scene.
        OnLevelWasLoaded(0);
        // The first scene's music started before the volumes were loaded, so it takes them again.
        GameObject music = GameObject.Find("MusicMgr");
        if (music != null) music.SendMessage("Start");
    }

    public void OnLevelWasLoaded(int level)
    {
        currentLevel = level;
        if (level > 0)
        {
            if (level < 4)
            {
                iManager = GameObject.Find("InventoryManager");
                // Find-or-create keeps one instance per name, whether a manager survived from an
                // earlier scene or the scene already holds one; naming the clone lets the next
                // Find match it.
                if (iManager == null)
                {
                    iManager = ((GameObject)Instantiate(iMgrPrefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity));
                    iManager.name = "InventoryManager";
                }
                // Cached for the direct Down and Up calls; other inventory requests go through
                // SendMessage.
                iMgrScr = (COD_InventoryManager)iManager.GetComponent(typeof(COD_InventoryManager));
                noteManager = GameObject.Find("NoteManager");
                if (noteManager == null)
                {
                    noteManager = ((GameObject)Instantiate(nMgrPrefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity));
                    noteManager.name = "NoteManager";
                }
                optionsManager = GameObject.Find("OptionsManager");
                if (optionsManager == null)
                {
                    optionsManager = ((GameObject)Instantiate(oMgrPrefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity));
                    optionsManager.name = "OptionsManager";
                }
                // GameInProgress is the flag the start menu checks before showing its load button.
                PlayerPrefs.SetInt("lastLevel", level);
                PlayerPrefs.SetInt("GameInProgress", 1);
            }
        }
        // Each default is stored only when its key is absent, and both values are then read back,
        // so a saved volume always wins.
        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            musicVolume = 50;
            PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        }
        if (!PlayerPrefs.HasKey("SoundVolume"))
        {
            soundVolume = 100;
            PlayerPrefs.SetFloat("SoundVolume", soundVolume);
        }
        PlayerPrefs.Save();
        musicVolume = PlayerPrefs.GetFloat("MusicVolume");
        soundVolume = PlayerPrefs.GetFloat("SoundVolume");
        // Fetched again because Camera.main may be a different camera after a scene load.
        guiHit = (GUILayer)Camera.main.GetComponent(typeof(GUILayer));
    }

    public void Update()
    {
        if (canControl)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ExitGame();
            }
            // Only the first touch is read; with no touch at all, nothing in this block runs.
            if (Input.touchCount > 0)
            {
                cM = Input.GetTouch(0).position;
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if (inputDown)
                    {
                        dM = -Input.GetTouch(0).deltaPosition;
                        dragVel = -Input.GetTouch(0).deltaPosition;
                    }
                }
                if (Input.GetTouch(0).phase == TouchPhase.Stationary)
                {
                    dM = new Vector2(0, 0);
                }
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    dragVel = new Vector2(0, 0);
                    inputDown = true;
                    impact = Input.GetTouch(0).position;
                    dM = new Vector2(0, 0);
                    // The physics raycast below runs only when nothing in the GUI layer is under
                    // the finger.
                    hitObject = guiHit.HitTest(Input.GetTouch(0).position);
                    if (hitObject != null)
                    {
                        guiImpact = Input.mousePosition;
                        gTarget = hitObject.transform;
                        // A highlight graphic hands over to its parent so the tag checks below see
                        // the slot or button beneath it.
                        if (gTarget.tag == "SelectedGraphic")
                        {
                            gTarget = gTarget.parent;
                        }
                        if (gTarget.tag == "invSlot")
                        {
                            // Slots are named by their index, so a slot named 3 sends DragItem
                            // with 3; a name that is not an integer makes int.Parse throw.
                            int index = int.Parse(gTarget.name);
                            iManager.SendMessage("DragItem", index);
                            iMgrScr.Down();
                        }
                        if (gTarget.tag == "UITrigger")
                        {
                            gTarget.SendMessage("Actions", SendMessageOptions.DontRequireReceiver);
                        }
                        if (gTarget.tag == "NoteButton")
                        {
                            gTarget.SendMessage("Down", impact);
                        }
                        if (gTarget.tag == "sphere")
                        {
                            targetBG = true;
                        }
                        lastGTarget = gTarget;
                    }
                    if (hitObject == null)
                    {
                        lastGTarget = null;
                        //CLICK FOR OBJECT IMPACT
                        ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                        if (Physics.Raycast(ray, out hit))
                        {
                            objectImpact = hit.point;
                            tTarget = hit.collider.transform;
                            if (tTarget.collider.transform.tag == "item")
                            {
                                // These messages omit DontRequireReceiver, so a tagged object with
                                // no matching method makes Unity log an error.
                                tTarget.SendMessage("Pickup");
                            }
                            if (tTarget.collider.transform.tag == "sphere")
                            {
                                targetBG = true;
                            }
                            if (tTarget.collider.transform.tag == "interact")
                            {
                                targetBG = true;
                            }
                            if (tTarget.collider.transform.tag == "3x3Piece")
                            {
                                tTarget.SendMessage("Select");
                            }
                            if (tTarget.collider.transform.tag == "rotatingPiece")
                            {
                                tTarget.SendMessage("Select");
                            }
                            if (tTarget.collider.transform.tag == "slidingPiece")
                            {
                                tTarget.SendMessage("Select");
                            }
                            if (tTarget.collider.transform.tag == "envInteract")
                            {
                                tTarget.SendMessage("Actions");
                            }
                        }
                    }
                }
                // A cancelled touch is closed exactly like a lift, so selected pieces and held
                // items are still released.
                if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                {
                    gTarget = null;
                    exit = Input.GetTouch(0).position;
                    // A touch that began at (100, 200) and ended at (103, 204) gives 5, which
                    // already blocks the interact trigger below.
                    totalDelta = Vector2.Distance(impact, exit);
                    // Runs while lastGTarget still describes this gesture.
                    RegisterClick();
                    if (tTarget != null)
                    {
                        if (tTarget.collider.transform.tag == "3x3Piece")
                        {
                            tTarget.SendMessage("Deselect");
                        }
                        if (tTarget.collider.transform.tag == "slidingPiece")
                        {
                            tTarget.SendMessage("Deselect");
                        }
                        if (tTarget.collider.transform.tag == "envInteract")
                        {
                            tTarget.SendMessage("Release", SendMessageOptions.DontRequireReceiver);
                        }
                        // A fresh raycast confirms the lift is still over the same collider before
                        // Trigger is sent.
                        if (tTarget.collider.transform.tag == "interact" && totalDelta == 0)
                        {
                            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            if (Physics.Raycast(ray, out hit))
                            {
                                if (hit.collider.transform == tTarget)
                                {
                                    tTarget.SendMessage("Trigger", SendMessageOptions.DontRequireReceiver);
                                }
                            }
                        }
                    }
                    if (lastGTarget != null)
                    {
                        if (lastGTarget.tag == "invSlot")
                        {
                            iMgrScr.Up();
                        }
                    }
                    tTarget = null;
                    dM = new Vector2(0, 0);
                    inputDown = false;
                    if (iManager != null)
                    {
                        // ReleaseItem goes to the inventory on every lift, whether or not a drag
                        // was started.
                        iManager.SendMessage("ReleaseItem");
                    }
                    if (targetBG)
                    {
                        targetBG = false;
                    }
                }
                if (gTarget == null)
                {
                    gTarget = transform;
                }
            }
        }
    }

    /// <summary>
    /// Called at lift. A slot touch asks the inventory to check for a click, and a note button gets
    /// the lift position to pair with the Down it received at touch begin.
    /// </summary>
    public void RegisterClick()
    {
        if (lastGTarget != null)
        {
            if (lastGTarget.tag == "invSlot")
            {
                iManager.SendMessage("CheckClick");
            }
            if (lastGTarget.tag == "NoteButton")
            {
                lastGTarget.SendMessage("Up", exit);
            }
        }
    }

    /// <summary>
    /// The null check keeps repeated Escape presses from stacking confirmation screens; parenting
    /// to this persistent object carries the screen across scene loads.
    /// </summary>
    public void ExitGame()
    {
        if (confScreen == null)
        {
            confScreen = ((GameObject)Instantiate(cSPrefab, new Vector3(0.5f, 0.5f, 400), Quaternion.identity));
            confScreen.transform.parent = transform;
            confScreen.SendMessage("Exit");
        }
    }

    /// <summary>
    /// Coroutine that asks the main camera to save its position in gameplay scenes, waits one
    /// frame, then quits.
    /// </summary>
    public System.Collections.IEnumerator Confirm()
    {
        if (currentLevel > 0)
        {
            Camera.main.SendMessage("SaveCameraPosition", currentLevel);
        }
        yield return null;
        Application.Quit();
    }

    public void EnableControls()
    {
        canControl = true;
    }

    public void DisableControls()
    {
        canControl = false;
    }
}
