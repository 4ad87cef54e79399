/*
 * Keeps a notes collection alive across scenes. A button, which is this object's own GUITexture,
 * opens a full-screen framed pane that lists note buttons. The list scrolls by dragging and keeps
 * moving with inertia after release. AddNote builds list entries from COD_RawNote data, and
 * SaveNotes writes their IDs to PlayerPrefs. On a continued game, LoadNotes passes those IDs back
 * to COD_NoteDB. One alpha from 0 to 0.5 fades the pane in while the button fades out inversely.
 * The options manager is hidden while the pane is shown, and the noteDisplayed flag blocks
 * scrolling while a note display is open until CloseDisplay runs.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

[Serializable]
public class COD_NoteManager : MonoBehaviour
{
	private float posUnit;

	public bool loaded;

	private GameObject gM;

	private COD_GameManager gMScript;

	private Transform noteDB;

	private COD_NoteDB noteDBScr;

	private Transform bG;

	private float angle;

	private Array noteArray;

	public GameObject notePrefab;

	public bool noteDisplayed;

	private float initY;

	private float offset;

	private bool paneDisplayed;

	private bool canScroll;

	private bool scrolling;

	private float maxOffset;

	public string dispTitle;

	public string dispBody;

	public GameObject noteDisp;

	private float velocity;

	private bool velSet;

	private bool slow;

	private Transform tL;

	private Transform t;

	private Transform tR;

	private Transform l;

	private Transform m;

	private Transform r;

	private Transform bL;

	private Transform b;

	private Transform bR;

	private Transform tBG;

	private Transform bBG;

	private Transform closeButton;

	public float alpha;

	public bool fading;

	private bool fadeIn;

	private bool fadeOut;

	private GameObject optionsButton;

	private COD_OptionsManager optionsScr;

	private bool alphaOverride;

	private bool firstLoad = true;

	public virtual void Awake()
	{
		// The object survives scene loads, and OnLevelWasLoaded decides whether it stays.
		Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void OnLevelWasLoaded(int level)
	{
		// Scenes 1 to 3 keep and reinitialise the manager; any other index, such as 0 or 4,
		// destroys it.
		if (level > 0 && level < 4)
		{
			gameObject.SetActiveRecursively(true);
			// Start is called by hand because Unity runs it only once per object; this re-finds
			// the GameManager and OptionsManager objects in the new scene.
			Start();
		}
		else
		{
			Object.Destroy(gameObject);
		}
	}

	public virtual void Start()
	{
		posUnit = COD_GameManager.posUnit;
		paneDisplayed = false;
		// With offset at its minimum of -22 units, the layout in Update puts the newest note 24
		// units below the centre line.
		initY = 11f * posUnit;
		offset = -22f * posUnit;
		noteDisplayed = false;
		alpha = 0f;
		gM = GameObject.Find("GameManager");
		gMScript = (COD_GameManager)gM.GetComponent(typeof(COD_GameManager));
		optionsButton = GameObject.Find("OptionsManager");
		optionsScr = (COD_OptionsManager)optionsButton.GetComponent(typeof(COD_OptionsManager));
		noteDB = transform.FindChild("NoteDB");
		noteDBScr = (COD_NoteDB)noteDB.GetComponent(typeof(COD_NoteDB));
		base.guiTexture.enabled = true;
		// An 18-unit square button with a 1-unit margin from the top-right corner, relative to the
		// object's position.
		base.guiTexture.pixelInset = new Rect(Screen.width / 2 - 19f * posUnit, Screen.height / 2 - 19f * posUnit, 18f * posUnit, 18f * posUnit);
		// The array is created only once, so notes persist when Start reruns on a later scene.
		if (noteArray == null)
		{
			noteArray = new Array();
		}
		bG = transform.FindChild("NoteUI");
		bG.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
		Vector3 localPosition = bG.transform.localPosition;
		// z sets the layer order: the pane at 2, notes at 4 and displays at 11.
		localPosition.z = 2f;
		bG.transform.localPosition = localPosition;
		// The pane stays inactive until Actions turns it on.
		bG.gameObject.SetActiveRecursively(false);
		tL = bG.transform.FindChild("NF_TL");
		t = bG.transform.FindChild("NF_T");
		tR = bG.transform.FindChild("NF_TR");
		l = bG.transform.FindChild("NF_L");
		m = bG.transform.FindChild("NF_M");
		r = bG.transform.FindChild("NF_R");
		bL = bG.transform.FindChild("NF_BL");
		b = bG.transform.FindChild("NF_B");
		bR = bG.transform.FindChild("NF_BR");
		tBG = bG.transform.FindChild("NF_TBG");
		bBG = bG.transform.FindChild("NF_BBG");
		closeButton = bG.transform.FindChild("CloseButton");
		// Nine-slice frame with 11-unit corners and edges that stretch to fill the rest; at 1024
		// pixels wide with posUnit 4, the corners are 44 px and the top edge is 936 px.
		tL.guiTexture.pixelInset = new Rect(-Screen.width / 2, Screen.height / 2 - 11f * posUnit, 11f * posUnit, 11f * posUnit);
		t.guiTexture.pixelInset = new Rect(-Screen.width / 2 + 11f * posUnit, Screen.height / 2 - 11f * posUnit, Screen.width - 22f * posUnit, 11f * posUnit);
		tR.guiTexture.pixelInset = new Rect(Screen.width / 2 - 11f * posUnit, Screen.height / 2 - 11f * posUnit, 11f * posUnit, 11f * posUnit);
		l.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2 + 11f * posUnit, 11f * posUnit, Screen.height - 22f * posUnit);
		m.guiTexture.pixelInset = new Rect(-Screen.width / 2 + 11f * posUnit, -Screen.height / 2 + 11f * posUnit, Screen.width - 22f * posUnit, Screen.height - 22f * posUnit);
		r.guiTexture.pixelInset = new Rect(Screen.width / 2 - 11f * posUnit, -Screen.height / 2 + 11f * posUnit, 11f * posUnit, Screen.height - 22f * posUnit);
		bL.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, 11f * posUnit, 11f * posUnit);
		b.guiTexture.pixelInset = new Rect(-Screen.width / 2 + 11f * posUnit, -Screen.height / 2, Screen.width - 22f * posUnit, 11f * posUnit);
		bR.guiTexture.pixelInset = new Rect(Screen.width / 2 - 11f * posUnit, -Screen.height / 2, 11f * posUnit, 11f * posUnit);
		tBG.guiTexture.pixelInset = new Rect(-Screen.width / 2, Screen.height / 2 - 11f * posUnit, Screen.width, 11f * posUnit);
		bBG.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, 11f * posUnit);
		// Saved notes load only on the first Start of a continued game; in a new game loaded is
		// true at once, so AddNote saves straight away.
		if (!COD_GameManager.newGame && firstLoad)
		{
			firstLoad = false;
			loaded = false;
			LoadNotes();
		}
		else
		{
			loaded = true;
		}
	}

	private static void SetAlpha(Transform target, float value)
	{
		Color color = target.guiTexture.color;
		color.a = value;
		target.guiTexture.color = color;
	}

	public virtual void Update()
	{
		// Pane parts follow alpha and the button uses 0.5 - alpha, so at alpha 0 the button is
		// half visible and the pane is clear, and at 0.5 the reverse.
		if (!alphaOverride)
		{
			SetAlpha(bG, alpha);
			SetAlpha(tL, alpha);
			SetAlpha(t, alpha);
			SetAlpha(tR, alpha);
			SetAlpha(l, alpha);
			SetAlpha(m, alpha);
			SetAlpha(r, alpha);
			SetAlpha(bL, alpha);
			SetAlpha(b, alpha);
			SetAlpha(bR, alpha);
			SetAlpha(tBG, alpha);
			SetAlpha(bBG, alpha);
			SetAlpha(closeButton, alpha);
			SetAlpha(transform, 0.5f - alpha);
		}
		// While hidden, the button follows the options manager's alpha instead.
		if (alphaOverride)
		{
			SetAlpha(transform, 0.5f - optionsScr.alpha);
		}
		// At 1 per second, fading in to 0.5 takes 0.5 s, and then the button texture is switched
		// off.
		if (fadeIn && fading)
		{
			alpha += 1f * Time.deltaTime;
			alpha = Mathf.Clamp(alpha, 0f, 0.5f);
			if (alpha == 0.5f)
			{
				fading = false;
				fadeIn = false;
				base.guiTexture.enabled = false;
			}
		}
		// When the fade-out reaches 0, the pane is deactivated and layout stops.
		if (fadeOut && fading)
		{
			alpha -= 1f * Time.deltaTime;
			alpha = Mathf.Clamp(alpha, 0f, 0.5f);
			if (alpha == 0f)
			{
				fading = false;
				fadeOut = false;
				paneDisplayed = false;
				bG.gameObject.SetActiveRecursively(false);
			}
		}
		if (!paneDisplayed)
		{
			return;
		}
		int i = 0;
		while (i < noteArray.length)
		{
			GameObject note = (GameObject)noteArray[i];
			Rect pixelInset = note.guiTexture.pixelInset;
			// Newest notes sit highest, each older one 13 units lower; with 3 notes, posUnit 10
			// and offset -220, note 2 is at H/2-240 and note 0 at H/2-500.
			pixelInset.y = Screen.height / 2 - 13f * posUnit * (noteArray.length - i) + initY + offset;
			note.guiTexture.pixelInset = pixelInset;
			SetAlpha(note.transform, alpha);
			i++;
		}
		// Each note beyond six adds 13 units of scroll; with 8 notes and posUnit 10, maxOffset is
		// 260-220=40. Six or fewer pins the offset at -22 units.
		if (noteArray.length > 6)
		{
			maxOffset = (noteArray.length - 6) * 13f * posUnit - 22f * posUnit;
		}
		else
		{
			maxOffset = -22f * posUnit;
		}
		// While a drag is held and no note is open, the offset follows the drag delta; after
		// release, inertia continues from the drag velocity.
		if (gMScript.inputDown && !noteDisplayed)
		{
			ScrollNotes(gMScript.dM.y);
			slow = true;
			velSet = false;
		}
		if (!gMScript.inputDown && slow && !noteDisplayed)
		{
			// The release velocity is captured only once per release.
			if (!velSet)
			{
				velocity = COD_GameManager.dragVel.y;
				velSet = true;
			}
			SlowDown();
		}
	}

	public virtual void ScrollNotes(float amount)
	{
		offset = Mathf.Clamp(offset - amount, -22f * posUnit, maxOffset);
	}

	public virtual void SlowDown()
	{
		// Each frame the velocity moves a 5*dt share toward 0, about 8% at 60 fps, and stops
		// inside ±0.01.
		velocity = Mathf.Lerp(velocity, 0f, 5f * Time.deltaTime);
		offset = Mathf.Clamp(offset - velocity, -22f * posUnit, maxOffset);
		if (velocity < 0.01f && velocity > -0.01f)
		{
			velSet = false;
			slow = false;
		}
	}

	/// <summary>
	/// Copies the raw note's title, body, ID and optional prefab onto a new button under the pane,
	/// with x set 1 pixel inside the left frame edge. The button is added inactive and shows when
	/// Actions activates the pane recursively, and then the list is saved.
	/// </summary>
	public virtual void AddNote(GameObject note)
	{
		COD_RawNote rawNote = (COD_RawNote)note.GetComponent(typeof(COD_RawNote));
		GameObject noteObject = (GameObject)Object.Instantiate(notePrefab, transform.position, Quaternion.identity);
		noteObject.transform.parent = bG;
		Rect pixelInset = noteObject.guiTexture.pixelInset;
		pixelInset.x = -Screen.width / 2 + 11f * posUnit + 1f;
		noteObject.guiTexture.pixelInset = pixelInset;
		Vector3 localPosition = noteObject.transform.localPosition;
		localPosition.z = 4f;
		noteObject.transform.localPosition = localPosition;
		COD_NoteButton noteButton = (COD_NoteButton)noteObject.GetComponent(typeof(COD_NoteButton));
		noteButton.titleText = rawNote.title;
		noteButton.bodyText = rawNote.body;
		noteButton.ID = rawNote.ID;
		if (rawNote.nonStandard)
		{
			noteButton.prefabOverride = rawNote.nonStandardPrefab;
			noteButton.nonStandard = true;
		}
		else
		{
			noteButton.nonStandard = false;
		}
		noteArray.Push(noteObject);
		noteObject.gameObject.SetActiveRecursively(false);
		SaveNotes();
	}

	public virtual void Actions()
	{
		// Ignored during any fade or Hide; otherwise it shows the pane and hides the options
		// manager.
		if (!fading)
		{
			bG.gameObject.SetActiveRecursively(true);
			paneDisplayed = true;
			fadeIn = true;
			fading = true;
			optionsScr.Hide();
		}
	}

	public virtual void Close()
	{
		// Brings the button back, stops inertia and fades the pane out.
		if (!fading)
		{
			base.guiTexture.enabled = true;
			velocity = 0f;
			slow = false;
			fadeOut = true;
			fading = true;
			optionsScr.Unhide();
		}
	}

	/// <summary>
	/// dispTitle and dispBody must be set before this call; noteDisplayed blocks scrolling until
	/// CloseDisplay.
	/// </summary>
	public virtual void DisplayNote()
	{
		GameObject display = (GameObject)Object.Instantiate(noteDisp, transform.position, Quaternion.identity);
		Vector3 position = display.transform.position;
		position.z = 11f;
		display.transform.position = position;
		COD_NoteDisplay noteDisplay = (COD_NoteDisplay)display.GetComponent(typeof(COD_NoteDisplay));
		noteDisplay.titleText = dispTitle;
		noteDisplay.bodyText = dispBody;
		noteDisplayed = true;
		velocity = 0f;
		slow = false;
	}

	public virtual void DisplaySpecial(GameObject prefab)
	{
		// A special display is found by name, and an existing one is restarted rather than
		// duplicated. Renaming the clone, which Instantiate names with a "(Clone)" suffix, lets
		// later lookups find it.
		GameObject existing = GameObject.Find(prefab.name);
		if (existing == null)
		{
			GameObject special = (GameObject)Object.Instantiate(prefab, transform.position, Quaternion.identity);
			special.name = prefab.name;
			Vector3 position = special.transform.position;
			position.z = 11f;
			special.transform.position = position;
			noteDisplayed = true;
			velocity = 0f;
			slow = false;
			return;
		}
		MonoBehaviour.print("Note exists");
		existing.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
		noteDisplayed = true;
		velocity = 0f;
		slow = false;
	}

	/// <summary>
	/// Displays call this when they close; the chem sheet calls it at the end of its fade-out.
	/// </summary>
	public virtual void CloseDisplay()
	{
		noteDisplayed = false;
		velocity = 0f;
		slow = false;
	}

	public virtual void SaveNotes()
	{
		// SaveNotes does nothing while loaded is false, which LoadNotes sets while it rebuilds the
		// list.
		if (!loaded)
		{
			return;
		}
		for (int i = 0; i < noteArray.length; i++)
		{
			// Each entry is stored as noteN = ID, and noteLength records the count.
			string key = "note" + i.ToString();
			GameObject note = (GameObject)noteArray[i];
			COD_NoteButton noteButton = (COD_NoteButton)note.GetComponent(typeof(COD_NoteButton));
			if (noteButton != null)
			{
				PlayerPrefs.SetString(key, noteButton.ID);
			}
			else if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
		}
		PlayerPrefs.SetInt("noteLength", noteArray.length);
		PlayerPrefs.Save();
	}

	public virtual void LoadNotes()
	{
		loaded = false;
		if (!COD_GameManager.newGame)
		{
			// Each stored ID up to noteLength is handed to the note database; then loaded is set
			// and the list is rewritten.
			int noteLength = PlayerPrefs.GetInt("noteLength");
			for (int i = 0; i < noteLength; i++)
			{
				string key = "note" + i.ToString();
				if (PlayerPrefs.HasKey(key))
				{
					string noteId = PlayerPrefs.GetString(key);
					noteDBScr.LoadNote(noteId);
				}
			}
			loaded = true;
			SaveNotes();
		}
	}

	public virtual void Hide()
	{
		// Stops Update from writing pane alpha, and the fading flag blocks Actions and Close until
		// Unhide.
		alphaOverride = true;
		fading = true;
	}

	public virtual void Unhide()
	{
		alphaOverride = false;
		fading = false;
	}

	public virtual void Main()
	{
	}
}
