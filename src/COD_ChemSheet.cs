/*
 * Shows a full-screen worksheet image with three numeric answer boxes, fading it in when it
 * appears and fading it out after a second tap. Child relays send Actions to show msg or close the
 * sheet, and COD_ChemInput children call EditA1 to EditA3 to open a number-pad keyboard. Update
 * reads the keyboard into a1f to a3f every frame. When typing is done, it writes the string
 * answer, saves all three answers to PlayerPrefs and schedules feedback. FadeIn and FadeOut share
 * timer and bGA. When the fade-out finishes, the sheet tells the NoteManager object CloseDisplay
 * and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class COD_ChemSheet : MonoBehaviour
{
	private float posUnit;

	private Vector2 impact;

	private Vector2 exit;

	private GameObject noteMgr;

	private GameObject gM;

	private COD_GameManager gMScr;

	private float bGA;

	private bool fading;

	private bool faded;

	private float timer;

	private bool close;

	public string a1;

	public string a2;

	public string a3;

	public int a1f;

	public int a2f;

	public int a3f;

	private bool editingA1;

	private bool editingA2;

	private bool editingA3;

	private Transform s1;

	private Transform s2;

	private Transform s3;

	private Vector2 bW;

	private GameObject gameManager;

	public string msg;

	private int clicks;

	private bool tStart;

	public GUIStyle tbStyle;

	public Texture2D img;

	public string correct;

	public string incorrect;

	private TouchScreenKeyboard keyboard;

	public virtual void Start()
	{
		gameManager = GameObject.Find("GameManager");
		clicks = 0;
		tStart = false;
		noteMgr = GameObject.Find("NoteManager");
		posUnit = COD_GameManager.posUnit;
		// A full-screen inset centred on the object; at 1024x768 this is (-512, -384, 1024, 768).
		transform.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
		editingA1 = false;
		editingA2 = false;
		editingA3 = false;
		bGA = 0f;
		timer = 0f;
		faded = false;
		close = false;
		s1 = transform.FindChild("S1");
		s2 = transform.FindChild("S2");
		s3 = transform.FindChild("S3");
		// The box size comes from a six-digit string, narrowed by 5 pixels, and is shared by the
		// S1 to S3 hit textures and the OnGUI boxes.
		bW = tbStyle.CalcSize(new GUIContent("000000"));
		bW.x -= 5f;
		// The inset y counts upward from the centre while OnGUI counts down from the top, so with
		// the sheet at screen centre each hit area lies over the box drawn at 26.17, 38.87 or
		// 51.56 units from the top.
		s1.guiTexture.pixelInset = new Rect(2.078f * posUnit, Screen.height / 2 - 26.17f * posUnit - 0.5f * bW.y, bW.x, bW.y);
		s2.guiTexture.pixelInset = new Rect(17.7f * posUnit, Screen.height / 2 - 38.87f * posUnit - 0.5f * bW.y, bW.x, bW.y);
		s3.guiTexture.pixelInset = new Rect(27.27f * posUnit, Screen.height / 2 - 51.56f * posUnit - 0.5f * bW.y, bW.x, bW.y);
		// Only MM1 is checked; on first run all three keys are seeded with "???", the marker
		// CheckMessages treats as unanswered.
		if (!PlayerPrefs.HasKey("MM1"))
		{
			PlayerPrefs.SetString("MM1", "???");
			PlayerPrefs.SetString("MM2", "???");
			PlayerPrefs.SetString("MM3", "???");
			PlayerPrefs.Save();
			a1 = "???";
			a2 = "???";
			a3 = "???";
		}
		else
		{
			a1 = PlayerPrefs.GetString("MM1");
			a2 = PlayerPrefs.GetString("MM2");
			a3 = PlayerPrefs.GetString("MM3");
		}
		// Alpha starts at 0, so the sheet is invisible until FadeIn raises it.
		Color color = base.guiTexture.color;
		color.a = bGA;
		base.guiTexture.color = color;
	}

	/// <summary>
	/// CMMComp is 1 only when all three strings match exactly; answers are stored so a reopened
	/// sheet shows them again.
	/// </summary>
	public virtual void CheckAnswers()
	{
		if (a1 == "25" && a2 == "30" && a3 == "750")
		{
			PlayerPrefs.SetInt("CMMComp", 1);
		}
		else
		{
			PlayerPrefs.SetInt("CMMComp", 0);
		}
		PlayerPrefs.SetString("MM1", a1);
		PlayerPrefs.SetString("MM2", a2);
		PlayerPrefs.SetString("MM3", a3);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Waits 0.25 s, then gives feedback only once no slot still holds "???".
	/// </summary>
	public virtual IEnumerator CheckMessages()
	{
		yield return new WaitForSeconds(0.25f);
		if (a1 != "???" && a2 != "???" && a3 != "???")
		{
			if (a1 == "25" && a2 == "30" && a3 == "750")
			{
				gameManager.SendMessage("ChangeText", correct);
			}
			else
			{
				gameManager.SendMessage("ChangeText", incorrect);
			}
		}
	}

	public virtual void Update()
	{
		Color color = base.guiTexture.color;
		color.a = bGA;
		base.guiTexture.color = color;
		// FadeIn runs until faded is set; close, set by the second tap, starts FadeOut on the same
		// timer.
		if (!faded)
		{
			FadeIn();
		}
		if (close)
		{
			FadeOut();
		}
		if (editingA1 && keyboard != null)
		{
			// TryParse yields 0 for empty or non-numeric text, and the clamp caps the value, so
			// "12345" becomes 9999. Because a1 is rebuilt from the int, "025" is saved as "25".
			int.TryParse(keyboard.text, out a1f);
			a1f = Mathf.Clamp(a1f, 0, 9999);
			// The answer string changes and is saved only when the keyboard reports done.
			if (keyboard.done)
			{
				editingA1 = false;
				a1 = a1f.ToString();
				CheckAnswers();
				StartCoroutine(CheckMessages());
			}
		}
		if (editingA2 && keyboard != null)
		{
			int.TryParse(keyboard.text, out a2f);
			a2f = Mathf.Clamp(a2f, 0, 9999);
			if (keyboard.done)
			{
				editingA2 = false;
				a2 = a2f.ToString();
				CheckAnswers();
				StartCoroutine(CheckMessages());
			}
		}
		if (editingA3 && keyboard != null)
		{
			int.TryParse(keyboard.text, out a3f);
			a3f = Mathf.Clamp(a3f, 0, 9999);
			if (keyboard.done)
			{
				editingA3 = false;
				a3 = a3f.ToString();
				CheckAnswers();
				StartCoroutine(CheckMessages());
			}
		}
	}

	/// <summary>
	/// Taps are ignored until the fade-in completes; each tap shows msg, and a second tap within
	/// the timer window ends the text and starts the fade-out.
	/// </summary>
	public virtual void Actions()
	{
		if (faded)
		{
			gameManager.SendMessage("ChangeText", msg);
			clicks++;
			if (clicks == 2 && !close)
			{
				gameManager.SendMessage("EndText");
				clicks = 0;
				close = true;
			}
			StartCoroutine(clickTimer());
		}
	}

	/// <summary>
	/// tStart lets only one timer run, so the count resets 3 s after the first tap; taps at 0 s and
	/// 2 s close the sheet, while taps at 0 s and 3.5 s count as 1 each.
	/// </summary>
	public virtual IEnumerator clickTimer()
	{
		if (!tStart)
		{
			tStart = true;
			yield return new WaitForSeconds(3f);
			clicks = 0;
			tStart = false;
		}
	}

	/// <summary>
	/// timer falls by 2 per second, so a fade from 1 to 0 takes 0.5 s before the sheet is
	/// destroyed.
	/// </summary>
	public virtual void FadeOut()
	{
		timer -= 2f * Time.deltaTime;
		bGA = Mathf.Clamp(timer, 0f, 1f);
		timer = Mathf.Clamp(timer, 0f, 1f);
		if (timer == 0f)
		{
			noteMgr.SendMessage("CloseDisplay");
			Object.Destroy(gameObject);
		}
	}

	public virtual void FadeIn()
	{
		timer += 2f * Time.deltaTime;
		bGA = Mathf.Clamp(timer, 0f, 1f);
		timer = Mathf.Clamp(timer, 0f, 1f);
		if (timer == 1f)
		{
			faded = true;
		}
	}

	/// <summary>
	/// Only this slot is marked as editing, and the number pad opens prefilled with the current
	/// answer, which may be "???".
	/// </summary>
	public virtual void EditA1()
	{
		editingA1 = true;
		editingA2 = false;
		editingA3 = false;
		keyboard = TouchScreenKeyboard.Open(a1, TouchScreenKeyboardType.NumberPad, false, false, false);
	}

	public virtual void EditA2()
	{
		editingA2 = true;
		editingA1 = false;
		editingA3 = false;
		keyboard = TouchScreenKeyboard.Open(a2, TouchScreenKeyboardType.NumberPad, false, false, false);
	}

	public virtual void EditA3()
	{
		editingA3 = true;
		editingA1 = false;
		editingA2 = false;
		keyboard = TouchScreenKeyboard.Open(a3, TouchScreenKeyboardType.NumberPad, false, false, false);
	}

	public virtual void OnGUI()
	{
		Color color = GUI.color;
		// Sheet alpha is scaled by the game manager's global GUI alpha; box x positions are
		// offsets from the screen centre.
		color.a = bGA * COD_GameManager.guiAlphaOverride;
		GUI.color = color;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), img, ScaleMode.ScaleAndCrop, true, 0f);
		GUI.Box(new Rect(Screen.width / 2 + 2.078f * posUnit, 26.17f * posUnit - 0.5f * bW.y, bW.x, bW.y), a1, tbStyle);
		GUI.Box(new Rect(Screen.width / 2 + 17.7f * posUnit, 38.87f * posUnit - 0.5f * bW.y, bW.x, bW.y), a2, tbStyle);
		GUI.Box(new Rect(Screen.width / 2 + 27.27f * posUnit, 51.56f * posUnit - 0.5f * bW.y, bW.x, bW.y), a3, tbStyle);
	}

	public virtual void Main()
	{
	}
}
