/*
 * Plays the TV's recorded message once the first DVD is found, since ShowPlanes either starts
 * PlayVideo or shows the idle screen. PlayVideo fades out the back button, switches on the static
 * and the video material, lowers the music and shows five captions on fixed delays. It then
 * restores everything and fades the button back. FadeBackButton animates the button alpha through
 * bbA, a field it shares with PlayVideo.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_TVMgr : MonoBehaviour
{
	Transform tScreen;
	Transform tStatic;
	public Material idleMat;
	public Material videoMat;
	
	COD_TVStatic tSScr;
	
	float bbA;
	Transform backButton;
	GameObject mainCam;
	
	GameObject gM;
	GameObject mM;
	COD_TextManager gText;

	public virtual void Start ()
	{
		tScreen = transform.FindChild("TV_Screen");
		tStatic = transform.FindChild("TV_Static");
		
		tSScr = (COD_TVStatic)tStatic.GetComponent(typeof(COD_TVStatic));
		tSScr.enabled = false;
	}
	
	public virtual IEnumerator ShowPlanes ()
	{
		if (PlayerPrefs.GetInt("DVD1") == 1)
		{
			// Waits one frame before the video starts.
			yield return null;
			StartCoroutine_Auto(PlayVideo());
		}
		else
			tScreen.renderer.material = idleMat;
		
		// Runs in both branches. In the DVD branch it hides the static after the one-frame wait,
		// and PlayVideo turns it on again after 0.75 s.
		tStatic.renderer.enabled = false;
	}
	
	public virtual IEnumerator PlayVideo ()
	{
		PlayerPrefs.SetInt("DVDWatched", 1);
		PlayerPrefs.Save();
		
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		backButton = mainCam.transform.FindChild("BackButton");
		
		mM = GameObject.Find("MusicMgr");
		
		gM = GameObject.Find("GameManager");
		gText = (COD_TextManager)gM.GetComponent(typeof(COD_TextManager));

		if (backButton != null)
		{
			backButton.SendMessage("NoClick");
			bbA = 1.0F;
			StartCoroutine_Auto(FadeBackButton(1));
		}
	
		// The waits add up to 25.75 s before everything is restored: 0.75, 3, 5.8, 5.07, 3.36 and
		// 7.77.
		yield return new WaitForSeconds(0.75F);
		
		tStatic.renderer.enabled = true;
		tSScr.BeginSequence();
		tScreen.renderer.material = videoMat;
		mM.SendMessage("ChangeModifier", 0.0025F);
		// Volume is soundVolume scaled by 0.01, so a setting of 80 gives 0.8.
		tScreen.audio.volume = (0.01F * COD_GameManager.soundVolume);
		tScreen.audio.Play();
		
		gM.SendMessage ("ChangeText", "Well done, you have finished my test.");
		yield return new WaitForSeconds(3);
		
		gM.SendMessage ("ChangeText", "As I said before we are Futura Vitae, and we are proud of you on this day.");
		// Each caption after the first gets a 10 s timer, longer than its wait, so it stays until
		// the next one replaces it; the last caption gets 7.77 s to match its wait.
		gText.textTimer = 10;
		yield return new WaitForSeconds(5.8f);
		
		gM.SendMessage ("ChangeText", "This is of course a prerecording, for any participant who gets to the end.");
		gText.textTimer = 10;
		yield return new WaitForSeconds(5.07F);
		
		gM.SendMessage ("ChangeText", "I want to congratulate you personally.");
		gText.textTimer = 10;
		yield return new WaitForSeconds(3.36F);
		
		gM.SendMessage("ChangeText", "Go to the dining room and wait by the door. I shall call you there to give you my personal congratulations.");
		gText.textTimer = 7.77F;
		yield return new WaitForSeconds(7.77F);
		
		if (backButton != null)
		{
			bbA = 0;
			StartCoroutine_Auto(FadeBackButton(-1));
		}
		
		tStatic.SendMessage("EndSequence");
		mM.SendMessage("ChangeModifier", 0.01F);
		tStatic.renderer.enabled = false;
		tScreen.renderer.material = idleMat;
		
		PlayerPrefs.SetInt("DVDWatched", 1);
		PlayerPrefs.Save();
	}

	public virtual IEnumerator FadeBackButton (float rate)
	{
		// A positive rate fades the button out. bbA falls from 1 to 0 at rate per second and the
		// alpha written is bbA/2, so with rate 1 the button goes from 0.5 to 0 in about a second.
		if (rate > 0)
		{
			bbA = 1;
			while (bbA > 0)
			{
				Color buttonColor = backButton.guiTexture.color;
				buttonColor.a = (bbA/2);
				backButton.guiTexture.color = buttonColor;
				yield return null;
				bbA -= (rate * Time.deltaTime);
			}
		}
		else
		{
			bbA = 0;
			while (bbA < 1)
			{
				Color buttonColor = backButton.guiTexture.color;
				buttonColor.a = (bbA/2);
				backButton.guiTexture.color = buttonColor;
				
				// With rate -1, bbA rises. Once it passes 0.95 it is forced to 1 and Click is
				// sent, which ends the loop, so the last alpha written is just under 0.5.
				if (bbA > 0.95F)
				{
					bbA = 1;
					backButton.SendMessage("Click");
				}
				
				yield return null;
				bbA -= (rate * Time.deltaTime);
			}
		}
	}

	public virtual void Main ()
	{
	}

}
