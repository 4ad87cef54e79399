/*
 * Holds the card reader's state: whether a card was swiped, the digits typed so far, and whether
 * the code was accepted. The key scripts call AddNumber, ClearCode and CheckCode. Progress
 * persists in the PlayerPrefs keys CardSwiped and CRComplete, which OnLevelWasLoaded reads back to
 * restore the swipe, the accepted code and the removed lock. On success the cardLock object is
 * destroyed and the view cross-fades to this object's transform.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_CRManager : MonoBehaviour
{
	public bool cardSwiped;

	private Transform eSound;

	private Transform sSound;

	public string code;

	public bool codeEntered;

	private GameObject mainCam;

	private GameObject transitionMgr;

	private COD_FadeCamera transitionScr;

	public GameObject cardLock;

	public virtual void OnLevelWasLoaded()
	{
		if (!PlayerPrefs.HasKey("CRComplete"))
		{
			PlayerPrefs.SetInt("CRComplete", 0);
			PlayerPrefs.Save();
			cardSwiped = false;
		}
		else if (PlayerPrefs.HasKey("CRComplete"))
		{
			if (PlayerPrefs.GetInt("CardSwiped") == 1)
			{
				cardSwiped = true;
			}
			if (PlayerPrefs.GetInt("CRComplete") == 0)
			{
				code = string.Empty;
				codeEntered = false;
			}
			else if (PlayerPrefs.GetInt("CRComplete") == 1)
			{
				code = "31";
				codeEntered = true;
				RemoveLock();
			}
		}
	}

	public virtual void Start()
	{
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
		eSound = transform.FindChild("ErrorSound");
		sSound = transform.FindChild("SuccessSound");
	}

	public virtual void AddNumber(int no)
	{
		if (!codeEntered)
		{
			// Digits join as text, so pressing 3 then 1 gives "31", with no length limit.
			code += no;
		}
	}

	public virtual void ClearCode()
	{
		code = string.Empty;
	}

	public virtual IEnumerator CheckCode()
	{
		if (!codeEntered)
		{
			if (code == "31")
			{
				// Set before the waits so that key presses during the success sequence play the
				// error sound instead of changing the code.
				codeEntered = true;
				yield return new WaitForSeconds(0.2f);
				sSound.audio.volume = 0.01f * COD_GameManager.soundVolume;
				sSound.audio.Play();
				PlayerPrefs.SetInt("CRComplete", 1);
				PlayerPrefs.Save();
				yield return new WaitForSeconds(0.3f);
				RemoveLock();
				transitionScr.CrossFade(mainCam.camera, transform);
			}
			else
			{
				// Setting codeEntered for the 0.2 s wait makes the keys play the error sound and
				// blocks AddNumber until the wrong code is cleared.
				codeEntered = true;
				yield return new WaitForSeconds(0.2f);
				codeEntered = false;
				eSound.audio.volume = 0.01f * COD_GameManager.soundVolume;
				eSound.audio.Play();
				code = string.Empty;
			}
		}
	}

	public virtual void RemoveLock()
	{
		UnityEngine.Object.Destroy(cardLock);
	}

	public virtual void Main()
	{
	}
}
