/*
 * Collects keypad input in number and, when the entry reaches a configured length, plays a
 * response. The correct code shows intro, riddle and ending text with a sound and awards a note
 * once. ee1 to ee4 play their own clips, and a wrong full-length entry shows the error text. While
 * a response coroutine runs it holds dialling true, which makes AddNumber and the buttons ignore
 * input; at the end it clears number and dialling.
 */
using UnityEngine;
using System.Collections;

public class COD_PhoneMgr : MonoBehaviour 
{
	public string correct;
	public string intro;
	public string riddle;
	public string ending;
	public string error;
	public GameObject prefab;

	public bool dialling;

	public string ee1;
	public string ee2;
	public string ee3;
	public string ee4;
	Transform ee1O;
	Transform ee2O;
	Transform ee3O;
	Transform ee4O;

	Transform correctSound;
	Transform errorSound;

	public string number;

	GameObject mM;

	GameObject gM;
	COD_TextManager textM;
	GameObject noteMgr;
		
	public virtual void Start()
	{
		dialling = false;
		correctSound = transform.FindChild("CorrectSound");
		errorSound = transform.FindChild("ErrorSound");

		ee1O = transform.FindChild("EE1");
		ee2O = transform.FindChild("EE2");
		ee3O = transform.FindChild("EE3");
		ee4O = transform.FindChild("EE4");

		noteMgr = GameObject.Find("NoteManager");
		gM = GameObject.Find("GameManager");
		mM = GameObject.Find("MusicMgr");
		noteMgr = GameObject.Find("NoteManager");
		textM = (COD_TextManager)gM.GetComponent(typeof(COD_TextManager));
	}
	
	public virtual void AddNumber(string num)
	{
		if(!dialling)
		{
			number += num;
			textM.ChangeText(number);
			// The else-if chain below belongs to this length test, not to the inner comparison:
			// only a full-length entry can be correct, ee4 or wrong, and other lengths are tested
			// against ee1's length (EE1 also checks ee2) and against ee3.
			if(number.Length == correct.Length)
				if(number == correct)
				{	
					StartCoroutine(Correct());
					dialling = true;
				}
				else if(number == ee4)
				{
					StartCoroutine(EE4());
					dialling = true;
				}
				else
				{
					StartCoroutine(Incorrect());
					dialling = true;
				}
			else if(number.Length == ee1.Length)
				StartCoroutine(EE1());
			else if(number.Length == ee3.Length && number == ee3)
				StartCoroutine(EE3());
		}
	}

	public virtual IEnumerator Correct()
	{
		yield return new WaitForSeconds(0.5f);
		correctSound.audio.volume = 0.01f * COD_GameManager.soundVolume;
		correctSound.audio.Play();
		if(mM != null)
			mM.SendMessage("ChangeModifier", 0.0025f);
		textM.ChangeText(intro);
		textM.textTimer = 4;
		yield return new WaitForSeconds(4);
		textM.ChangeText(riddle);
		textM.textTimer = correctSound.audio.clip.length - 7;
		// When PRSolved is already set, the ending and note are skipped and input and music return
		// as soon as the riddle appears.
		if(PlayerPrefs.GetInt("PRSolved") == 0)
		{
			// With clip length L, the riddle appears 4.5 seconds in and the ending at L - 1; for L
			// = 20 it shows at 19 seconds, 1.5 seconds before the clip that began at 0.5 ends.
			yield return new WaitForSeconds(correctSound.audio.clip.length - 5.5f);
				textM.ChangeText(ending);
				noteMgr.SendMessage("AddNote", prefab);
				PlayerPrefs.SetInt("PRSolved", 1);
				PlayerPrefs.Save();
		}
		dialling = false;
		number = string.Empty;
		if(mM != null)
			mM.SendMessage("ChangeModifier", 0.01f);
	}

	public virtual IEnumerator Incorrect()
	{
		yield return new WaitForSeconds(1);
		textM.ChangeText(error);
		errorSound.audio.volume = 0.01f * COD_GameManager.soundVolume;
		errorSound.audio.Play();
		yield return new WaitForSeconds(3);
		errorSound.audio.Stop();
		number = string.Empty;
		dialling = false;
	}
	
	public virtual IEnumerator EE1()
	{
		// Started whenever the length equals ee1's; if neither ee1 nor ee2 matches, nothing is
		// reset and further digits keep accumulating.
		if(number == ee1)
		{
			dialling = true;
			ee1O.audio.Play();
			yield return new WaitForSeconds(ee1O.audio.clip.length);
			number = string.Empty;
			dialling = false;
		}
		if(number == ee2)
		{
			dialling = true;
			ee2O.audio.Play();
			yield return new WaitForSeconds(ee2O.audio.clip.length);
			number = string.Empty;
			dialling = false;
		}
	}

	public virtual IEnumerator EE3()
	{
		dialling = true;
		ee3O.audio.Play();
		yield return new WaitForSeconds(ee3O.audio.clip.length);
		number = string.Empty;
		dialling = false;
	}

	public virtual IEnumerator EE4()
	{
		dialling = true;
		ee4O.audio.Play();
		yield return new WaitForSeconds(ee4O.audio.clip.length);
		number = string.Empty;
		dialling = false;
	}

	/// <summary>
	/// Clears the entry even while dialling, though the buttons only reach it when not dialling.
	/// </summary>
	public virtual void Cancel()
	{
		number = string.Empty;
		textM.ChangeText("Number Cleared.");
	}

	public virtual void Main () 
	{
	}
}
