/*
 * Makes a scene object respond to a release-then-press input sequence, or to a dropped inventory
 * item, by showing text, playing a sound, handing out an item and fading out or hiding itself and
 * a target. Release and Actions count input in clickIndex, and Update drives ReduceClickTimer to
 * settle the sequence when the double-click window ends or a second input arrives. RecActions
 * performs the effect, and Receive calls it directly when the required item is dropped. After
 * activation, Update calls ReduceTimer each frame, and the target's and this object's alpha follow
 * timer down to zero. A PlayerPrefs key named by reference records one-shot use, and
 * OnLevelWasLoaded reads it back.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class COD_FullInteract : UnityEngine.MonoBehaviour
{
	public bool itemNeeded;

	public string reqItem;

	public string text;

	public string text2;

	public string fText;

	public UnityEngine.GameObject target;

	public bool isDestroyed;

	public UnityEngine.GameObject item;

	public bool destOverride;

	public string reference;

	public bool oneShot;

	/// <summary>
	/// When set, use disables colliders instead of destroying anything, and ReEnable restores them.
	/// </summary>
	public bool tempDestroyed;

	public bool targetSelf;

	public bool alphaOverride;

	/// <summary>
	/// Hitbox multiplier for the length of a click sequence; zero or less turns enlarging off,
	/// which also keeps ReduceHitboxes from dividing by it.
	/// </summary>
	public float scaleFactor;

	/// <summary>
	/// When set, a matching dropped item stays in the inventory.
	/// </summary>
	public bool saveTrigger;

	public bool specActions;

	private UnityEngine.Transform specContainer;

	public bool activated;

	private float timer;

	public bool countdown;

	private UnityEngine.GameObject puzzleManager;

	private UnityEngine.GameObject invMgr;

	private COD_InventoryManager invMgrScr;

	private UnityEngine.Transform itemDB;

	private UnityEngine.GameObject gameManager;

	/// <summary>
	/// Counts inputs in the current sequence: 1 after the first release, 2 or more once a press
	/// follows within the window.
	/// </summary>
	private int clickIndex;

	private float dblClickSpeed;

	private float clickTimer;

	private bool clickCounter;

	private bool canClick;

	private bool clickOverride;

	private UnityEngine.BoxCollider bCollider;

	public virtual void OnLevelWasLoaded(int level)
	{
		// A stored 1 marks a used one-shot object, but temporarily hidden objects are left in
		// place here.
		if (UnityEngine.PlayerPrefs.HasKey(reference))
		{
			if (UnityEngine.PlayerPrefs.GetInt(reference) == 1 && !tempDestroyed)
			{
				Remove();
			}
		}
		else
		{
			UnityEngine.PlayerPrefs.SetInt(reference, 0);
		}
		UnityEngine.PlayerPrefs.Save();
		// Re-runs Start so click and fade state are fresh after loading.
		Start();
	}

	public virtual void Start()
	{
		invMgr = UnityEngine.GameObject.Find("InventoryManager");
		itemDB = invMgr.transform.FindChild("ItemDB");
		invMgrScr = (COD_InventoryManager)invMgr.GetComponent(typeof(COD_InventoryManager));
		gameManager = UnityEngine.GameObject.Find("GameManager");
		activated = false;
		countdown = false;
		clickOverride = false;
		// The fade lasts at least as long as the sound: a 2.5-second clip gives timer 2.5, and a
		// 0.4-second clip gives 1.
		if (transform.GetComponent(typeof(UnityEngine.AudioSource)))
		{
			if (audio.clip.length > 1)
			{
				timer = audio.clip.length;
			}
			else
			{
				timer = 1;
			}
		}
		else
		{
			timer = 1;
		}
		clickIndex = 0;
		clickTimer = 0;
		dblClickSpeed = COD_GameManager.dblClickSpeed;
		clickCounter = false;
		canClick = true;
		if (specActions)
		{
			specContainer = transform.FindChild("SpecAction");
		}
		if (transform.GetComponent(typeof(UnityEngine.BoxCollider)))
		{
			bCollider = (UnityEngine.BoxCollider)transform.GetComponent(typeof(UnityEngine.BoxCollider));
		}
		else
		{
			bCollider = null;
		}
	}

	public virtual void Receive(COD_DragItem caller)
	{
		// Any item other than the required one is ignored.
		if (itemNeeded && caller.itemName == reqItem)
		{
			// Clearing the requirement lets later click sequences call RecActions without an item,
			// except on objects that get destroyed.
			if (!isDestroyed)
			{
				reqItem = null;
				itemNeeded = false;
			}
			if (!saveTrigger)
			{
				invMgrScr.RemoveDragged(caller.itemIndex);
			}
			RecActions();
		}
	}

	public virtual void Update()
	{
		bool isVisible = true;
		if (activated && countdown)
		{
			ReduceTimer();
		}
		if (clickCounter)
		{
			// Started every frame while a sequence runs; each run takes one frame's deltaTime off
			// clickTimer before its first yield.
			StartCoroutine_Auto(ReduceClickTimer());
		}
		// Without alphaOverride, the target's alpha and this object's alpha track timer each
		// frame, so both fade as ReduceTimer lowers it.
		if (target != null && !alphaOverride)
		{
			UnityEngine.Color targetColor = target.renderer.material.color;
			targetColor.a = timer;
			target.renderer.material.color = targetColor;
		}
		if (gameObject.GetComponent(typeof(UnityEngine.Renderer)) && renderer.enabled == isVisible && !alphaOverride)
		{
			UnityEngine.Color ownColor = renderer.material.color;
			ownColor.a = timer;
			renderer.material.color = ownColor;
		}
	}

	public virtual void Actions()
	{
		// A press counts only after a release has opened a sequence: release makes clickIndex 1, a
		// press makes it 2, and the next ReduceClickTimer run then acts.
		if (clickIndex > 0 && canClick && !clickOverride)
		{
			clickIndex++;
		}
	}

	public virtual void Release()
	{
		if (clickIndex < 2 && canClick && !clickOverride)
		{
			clickIndex++;
			if (clickIndex == 1)
			{
				if (!(scaleFactor <= 0))
				{
					EnlargeHitboxes();
				}
				if (text.Length > 0)
				{
					gameManager.SendMessage("ChangeText", text, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// A blocked release starts no sequence, so nothing is reduced that was not enlarged.
		if (!clickCounter && clickIndex > 0)
		{
			clickTimer = dblClickSpeed;
			clickCounter = true;
		}
	}

	public virtual void RecActions()
	{
		if (text2.Length > 0)
		{
			gameManager.SendMessage("ChangeText", text2, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		if (transform.GetComponent(typeof(UnityEngine.AudioSource)))
		{
			audio.volume = 0.01f * COD_GameManager.soundVolume;
			audio.Play();
		}
		// The activation branch runs only once; later calls only repeat text, sound and special
		// actions.
		if (target != null || isDestroyed)
		{
			if (!activated && !countdown)
			{
				// If this object gives an item and slot 11 already holds one, the inventory counts
				// as full, and the method returns before activating or running special actions.
				UnityEngine.GameObject slotObject = (UnityEngine.GameObject)invMgrScr.invArray[11];
				COD_InvItem slotItem = (COD_InvItem)slotObject.GetComponent(typeof(COD_InvItem));
				if (item != null && slotItem.linkedItem != null)
				{
					gameManager.SendMessage("ChangeText", "I can't carry any more items. I'll have to come back to this later.", UnityEngine.SendMessageOptions.DontRequireReceiver);
					return;
				}
				else
				{
					// clickOverride blocks Release and Actions until Start resets it.
					clickOverride = true;
					activated = true;
					countdown = true;
					if (oneShot)
					{
						UnityEngine.PlayerPrefs.SetInt(reference, 1);
						UnityEngine.PlayerPrefs.Save();
					}
					if (item != null)
					{
						UnityEngine.GameObject newItem = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(item, new UnityEngine.Vector3(0f, 0f, -200f), UnityEngine.Quaternion.identity);
						newItem.transform.parent = itemDB;
						newItem.SendMessage("Pickup", 20);
					}
					if (tempDestroyed)
					{
						if (target != null && target.GetComponent(typeof(UnityEngine.Collider)))
						{
							target.collider.enabled = false;
						}
						collider.enabled = false;
					}
				}
			}
		}
		if (specActions)
		{
			specContainer.SendMessage("SpecialActions");
		}
	}

	public virtual void ReduceTimer()
	{
		// Loses one unit per second and is clamped to 0–5, so a timer of 2.5 reaches zero after
		// 2.5 seconds.
		timer -= 1 * UnityEngine.Time.deltaTime;
		timer = UnityEngine.Mathf.Clamp(timer, 0, 5);
		if (targetSelf)
		{
			// The target's ExternalFade takes this value, so a target that carries this script
			// fades in step.
			target.SendMessage("ExternalFade", timer, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		if (timer == 0)
		{
			countdown = false;
			// Temporarily hidden objects keep both the target and themselves, so ReEnable can
			// bring them back.
			if (!tempDestroyed)
			{
				if (target != null)
				{
					UnityEngine.Object.Destroy(target);
				}
				if (isDestroyed || destOverride)
				{
					UnityEngine.Object.Destroy(gameObject);
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator ReduceClickTimer()
	{
		clickTimer -= 1f * UnityEngine.Time.deltaTime;
		clickTimer = UnityEngine.Mathf.Clamp(clickTimer, 0, dblClickSpeed);
		if (clickTimer == 0 || clickIndex >= 2)
		{
			canClick = false;
			// A lone release only ends the sequence. Two or more inputs act, or show fText while
			// an item is still required.
			if (clickIndex > 1)
			{
				if (!itemNeeded)
				{
					RecActions();
				}
				if (itemNeeded && fText.Length > 0)
				{
					gameManager.SendMessage("ChangeText", fText, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
			clickIndex = 0;
			clickCounter = false;
			if (!(scaleFactor <= 0))
			{
				ReduceHitboxes();
			}
			// canClick stays false for half a second, so the same input cannot open a new sequence
			// at once.
			yield return new UnityEngine.WaitForSeconds(0.5f);
			canClick = true;
		}
	}

	public virtual void ExternalFade(float newTimer)
	{
		timer = newTimer;
	}

	public virtual void Remove()
	{
		// Only one-shot objects are removed on load.
		if (oneShot)
		{
			if (target != null)
			{
				UnityEngine.Object.Destroy(target);
			}
			if (isDestroyed || destOverride)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual void ReEnable()
	{
		// Only temporarily hidden objects come back; Start then resets timer and click state so
		// they can be used again.
		if (tempDestroyed)
		{
			if (target != null && target.GetComponent(typeof(UnityEngine.Collider)))
			{
				target.collider.enabled = true;
			}
			transform.collider.enabled = true;
			// Used one-shot objects come back with no text and neither need nor give an item, so
			// they stay inert.
			if (oneShot && UnityEngine.PlayerPrefs.HasKey(reference) && UnityEngine.PlayerPrefs.GetInt(reference) == 1)
			{
				text = string.Empty;
				text2 = string.Empty;
				itemNeeded = false;
				item = null;
			}
			Start();
		}
	}

	public virtual void EnlargeHitboxes()
	{
		if (bCollider != null)
		{
			// Scales width and height but not depth: with scaleFactor 1.5 a 2-by-2 box becomes
			// 3-by-3, and ReduceHitboxes divides it back to 2-by-2.
			float newX = bCollider.size.x * scaleFactor;
			UnityEngine.Vector3 size = bCollider.size;
			size.x = newX;
			bCollider.size = size;
			float newY = bCollider.size.y * scaleFactor;
			size = bCollider.size;
			size.y = newY;
			bCollider.size = size;
		}
	}

	public virtual void ReduceHitboxes()
	{
		if (bCollider != null)
		{
			float newX = bCollider.size.x / scaleFactor;
			UnityEngine.Vector3 size = bCollider.size;
			size.x = newX;
			bCollider.size = size;
			float newY = bCollider.size.y / scaleFactor;
			size = bCollider.size;
			size.y = newY;
			bCollider.size = size;
		}
	}

	public virtual void Main()
	{
	}
}
