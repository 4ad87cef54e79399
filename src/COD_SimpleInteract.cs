/*
 * Hands out an item once, then fades the target out and destroys both objects. Actions plays the
 * sound, spawns the item and saves the inventory. Update applies timer to the target's alpha and
 * runs ReduceTimer after activation. The used state goes into PlayerPrefs under reference only
 * after the fade, and OnLevelWasLoaded removes used objects.
 */
using System;

[Serializable]
public class COD_SimpleInteract : UnityEngine.MonoBehaviour
{
	public string reference;

	public UnityEngine.GameObject target;

	public UnityEngine.GameObject item;

	private bool activated;

	private float timer;

	private bool countdown;

	private UnityEngine.GameObject iMgr;

	private COD_InventoryManager iMgrScr;

	private UnityEngine.Transform itemDB;

	public virtual void OnLevelWasLoaded(int level)
	{
		// A stored 1 means the item was already taken, so both objects are removed on load.
		if (UnityEngine.PlayerPrefs.HasKey(reference))
		{
			if (UnityEngine.PlayerPrefs.GetInt(reference) == 1)
			{
				Remove();
			}
		}
		else
		{
			UnityEngine.PlayerPrefs.SetInt(reference, 0);
		}
		UnityEngine.PlayerPrefs.Save();
		Start();
	}

	public virtual void Start()
	{
		iMgr = UnityEngine.GameObject.Find("InventoryManager");
		iMgrScr = (COD_InventoryManager)iMgr.GetComponent(typeof(COD_InventoryManager));
		itemDB = iMgr.transform.FindChild("ItemDB");
		activated = false;
		// Starts at 1, so the target is drawn fully opaque until used.
		timer = 1;
	}

	public virtual void Actions()
	{
		if (!activated)
		{
			if (transform.GetComponent(typeof(UnityEngine.AudioSource)))
			{
				audio.volume = 0.01f * COD_GameManager.soundVolume;
				audio.Play();
			}
			if (item != null)
			{
				UnityEngine.GameObject newItem = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(item, new UnityEngine.Vector3(0f, 0f, -200f), UnityEngine.Quaternion.identity);
				newItem.transform.parent = itemDB;
				newItem.SendMessage("Pickup");
				// Saves the inventory as soon as the item is picked up, before the fade ends.
				iMgrScr.SaveInventory();
			}
			activated = true;
			countdown = true;
		}
	}

	public virtual void Update()
	{
		if (target != null)
		{
			UnityEngine.Color targetColor = target.renderer.material.color;
			targetColor.a = timer;
			target.renderer.material.color = targetColor;
			// The fade runs only while a target exists.
			if (activated && countdown)
			{
				targetColor = target.renderer.material.color;
				targetColor.a = timer;
				target.renderer.material.color = targetColor;
				ReduceTimer();
			}
		}
	}

	public virtual void ReduceTimer()
	{
		// Fades twice as fast as the other scripts, in half a second.
		timer -= 2 * UnityEngine.Time.deltaTime;
		timer = UnityEngine.Mathf.Clamp(timer, 0, 1);
		// Waits for the sound, if any, to end before destroying and saving the used state.
		if (timer == 0 && !(audio != null && audio.isPlaying))
		{
			countdown = false;
			// Both objects are destroyed together, and the used state is saved after them.
			UnityEngine.Object.Destroy(target);
			UnityEngine.Object.Destroy(gameObject);
			UnityEngine.PlayerPrefs.SetInt(reference, 1);
			UnityEngine.PlayerPrefs.Save();
		}
	}

	public virtual void Remove()
	{
		UnityEngine.Object.Destroy(target);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
