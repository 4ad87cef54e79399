/*
 * Lets the player light the hob by dragging itemNeeded onto it once CMMComp is 1 and all three
 * chemicals are added. Lighting removes the item, plays a sound, fades the flames in and saves
 * KHobLit as 1. On the first visit OnLevelWasLoaded seeds KHobLit with 0. Otherwise it shows
 * flames only while KHobLit is 1 and CPuzzleComplete is 0. Trigger shows a hint for the current
 * step.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_Hob : MonoBehaviour
{
	public string itemNeeded;

	public GameObject flames;

	private GameObject gM;

	private GameObject invMgr;

	private COD_InventoryManager invMgrScr;

	private bool triggered;

	public virtual void OnLevelWasLoaded()
	{
		if (!PlayerPrefs.HasKey("KHobLit"))
		{
			PlayerPrefs.SetInt("KHobLit", 0);
			PlayerPrefs.Save();
			triggered = false;
			flames.SendMessage("FadeOut");
		}
		else if (PlayerPrefs.HasKey("KHobLit"))
		{
			// With the puzzle complete, the flames fade out and triggered is cleared, even though
			// KHobLit stays 1.
			if (PlayerPrefs.GetInt("KHobLit") == 1 && PlayerPrefs.GetInt("CPuzzleComplete") == 0)
			{
				triggered = true;
				flames.SendMessage("FadeIn");
			}
			else
			{
				triggered = false;
				flames.SendMessage("FadeOut");
			}
		}
	}

	public virtual void Start()
	{
		gM = GameObject.Find("GameManager");
		invMgr = GameObject.Find("InventoryManager");
		invMgrScr = (COD_InventoryManager)invMgr.GetComponent(typeof(COD_InventoryManager));
	}

	public virtual void Receive(COD_DragItem caller)
	{
		// The triggered flag prevents a second lighting on the same visit. The item is consumed
		// only when every condition holds; otherwise the drop has no effect.
		if (caller.itemName == itemNeeded && !triggered && PlayerPrefs.GetInt("CMMComp") == 1 && PlayerPrefs.GetInt("Chem1Added") == 1 && PlayerPrefs.GetInt("Chem2Added") == 1 && PlayerPrefs.GetInt("Chem3Added") == 1)
		{
			triggered = true;
			invMgrScr.RemoveDragged(caller.itemIndex);
			audio.volume = 0.01f * COD_GameManager.soundVolume;
			audio.Play();
			flames.SendMessage("FadeIn");
			PlayerPrefs.SetInt("KHobLit", 1);
			PlayerPrefs.Save();
			gM.SendMessage("ChangeText", "I need to mix it.", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Trigger()
	{
		if (PlayerPrefs.GetInt("CMMComp") == 1)
		{
			if (!triggered && PlayerPrefs.GetInt("Chem1Added") == 1 && PlayerPrefs.GetInt("Chem2Added") == 1 && PlayerPrefs.GetInt("Chem3Added") == 1)
			{
				gM.SendMessage("ChangeText", "I need a light.", SendMessageOptions.DontRequireReceiver);
			}
			// Both checks can fire in one call only if the first leaves triggered unchanged, so at
			// most one hint results.
			if (triggered)
			{
				gM.SendMessage("ChangeText", "I need to mix it.", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Main()
	{
	}
}
