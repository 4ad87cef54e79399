/*
 * Runs a persistent slide-out GUI inventory panel with twelve slot tiles: an arrow tab drags it
 * open, a vertical drag scrolls the tiles with coasting momentum, and an emptied slot is closed up
 * by an animated shift. It also lets an item be dragged out via a crosshair object, pairs two
 * clicked items for a Combine message, and stores item names in PlayerPrefs. Update places the
 * panel, arrow and tiles each frame from offset (horizontal) and gridOffsetY (vertical).
 * LateUpdate refreshes currentMax and currentLimit and runs the gap compaction, which sets the
 * deltaX and deltaY that Update reads. Start must run first, since it builds invArray and loads
 * saved items.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class COD_InventoryManager : MonoBehaviour
{
	/// <summary>
	/// Horizontal slide of the panel in pixels: 0 is fully closed and offsetMax is fully open.
	/// inventoryOpen rounds it up to a whole number so that both ends can be matched exactly.
	/// </summary>
	public float offset;

	private float offsetMax;

	private bool opening;

	private bool open;

	private bool closed;

	private float posUnit;

	private float angle;

	private GameObject gameManager;

	private COD_GameManager gMScript;

	/// <summary>
	/// Holds the twelve tile GameObjects in slot order. Each tile's name is its index as a string,
	/// which CheckClick parses, and ShuffleInv renames tiles to keep this true.
	/// </summary>
	public Array invArray;

	private bool cleaning;

	/// <summary>
	/// Index of the empty slot found by CleanGaps; ShuffleInv moves the tile at this index to the
	/// end.
	/// </summary>
	private int lowerIndex;

	private float initOffset;

	private float deltaY;

	private float deltaX;

	private int currentMax;

	private float currentLimit;

	public GameObject invTile;

	public Texture2D blankTex;

	private float gridOffsetY;

	private bool scrollable;

	private bool scrolling;

	public GameObject rS;

	public GameObject lS;

	/// <summary>
	/// 0 means no item is picked yet; 1 means lS holds the first pick and the next click pairs with
	/// it.
	/// </summary>
	public int sIndex;

	public COD_Item dragTarget;

	/// <summary>
	/// -1 means no drag is in progress.
	/// </summary>
	public int dragIndex;

	public bool draggingItem;

	public GameObject crosshair;

	private GameObject crosshairObj;

	private bool outOfBounds;

	private bool velSet;

	public bool slow;

	public float velocity;

	public bool down;

	private Transform arrow;

	private Transform itemDB;

	private COD_ItemDatabase itemDBScr;

	private bool loaded;

	public bool saved;

	public COD_InventoryManager()
	{
	}

	public virtual void Awake()
	{
		// The panel survives scene loads, and OnLevelWasLoaded then decides whether to keep it.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void OnLevelWasLoaded(int level)
	{
		// Levels 1 to 3 keep and reactivate the panel; level 0 or any level from 4 up destroys it.
		if (level > 0 && level < 4)
		{
			gameObject.SetActiveRecursively(true);
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Start()
	{
		arrow = transform.FindChild("Arrow");
		guiTexture.enabled = true;
		arrow.guiTexture.enabled = true;

		Rect panelInset = guiTexture.pixelInset;
		panelInset.height = Screen.height;
		// The panel fills the screen height at a fixed aspect, e.g. height 768 gives width 180.
		panelInset.width = panelInset.height / 4.266667f;
		guiTexture.pixelInset = panelInset;

		Rect arrowInset = arrow.guiTexture.pixelInset;
		// With a 768 by 180 panel, the arrow is 180 by about 81.6 pixels.
		arrowInset.height = 0.234375f * panelInset.height;
		arrowInset.width = 0.45333335f * panelInset.width;
		arrow.guiTexture.pixelInset = arrowInset;

		// One unit is 1% of the panel height, so 7.68 px at 768; tile sizes and spacing use this
		// unit.
		posUnit = panelInset.height / 100;
		offsetMax = UnityEngine.Mathf.CeilToInt(panelInset.width);

		// The panel starts offsetMax pixels beyond the left edge, hidden; Update adds offset to
		// slide it in.
		panelInset.x = -(Screen.width / 2) - offsetMax;
		panelInset.y = -(panelInset.height / 2);
		guiTexture.pixelInset = panelInset;

		arrowInset.x = -(Screen.width / 2) - offsetMax + panelInset.width;
		arrowInset.y = -(arrowInset.height / 2);
		arrow.guiTexture.pixelInset = arrowInset;

		offset = 0;
		opening = false;
		open = false;
		closed = true;
		sIndex = 0;
		dragIndex = -1;
		deltaY = 0;
		gameManager = GameObject.Find("GameManager");
		gMScript = (COD_GameManager)gameManager.GetComponent(typeof(COD_GameManager));
		itemDB = transform.FindChild("ItemDB");
		itemDBScr = (COD_ItemDatabase)itemDB.GetComponent(typeof(COD_ItemDatabase));
		invArray = new Array();
		// Each tile is 20 units square and the tiles are spaced 24 units apart. With a panel 100
		// units high, slot 0 sits at -46 units, slot 1 at -22 and slot 4 at +50, past the top
		// edge, so the higher slots need scrolling.
		for (int slotIndex = 0; slotIndex < 12; slotIndex++)
		{
			invArray[slotIndex] = null;
			GameObject tile = (GameObject)UnityEngine.Object.Instantiate(invTile, transform.position, transform.rotation);
			tile.name = slotIndex.ToString();
			tile.tag = "invSlot";
			tile.guiTexture.enabled = true;

			Rect tileInset = tile.guiTexture.pixelInset;
			tileInset.height = posUnit * 20;
			tileInset.width = tileInset.height;
			tile.guiTexture.pixelInset = tileInset;

			Vector3 tilePos = tile.transform.position;
			tilePos.z = 1;
			tile.transform.position = tilePos;
			tile.transform.parent = transform;

			tileInset.x = -(Screen.width / 2) - offsetMax + posUnit;
			tileInset.y = -(guiTexture.pixelInset.height / 2 + 10 * posUnit) + (slotIndex * 24 + 14) * posUnit;
			tile.guiTexture.pixelInset = tileInset;
			invArray[slotIndex] = tile;
		}
		cleaning = false;
		// A continued game loads the saved slots. A new game skips loading and sets loaded at
		// once, which enables saving and the LateUpdate work.
		if (!COD_GameManager.newGame)
		{
			loaded = false;
			LoadInventory();
		}
		else
		{
			loaded = true;
		}
	}

	public virtual void Update()
	{
		float xDist;
		float yDist;
		Vector2 offsetPos;
		GameObject tile;
		COD_InvItem invItem;

		Rect panelInset = guiTexture.pixelInset;
		panelInset.x = -(Screen.width / 2) - offsetMax + offset;
		guiTexture.pixelInset = panelInset;

		Rect arrowInset = arrow.guiTexture.pixelInset;
		arrowInset.x = -(Screen.width / 2) - offsetMax + offset + guiTexture.pixelInset.width;
		arrow.guiTexture.pixelInset = arrowInset;

		// Opening is driven only while the arrow is the GUI target and cM.y is within 11 units of
		// mid-screen, about half the arrow's 23.4-unit height.
		if (gMScript.cM.y < (Screen.height / 2 + 11 * posUnit) && gMScript.cM.y > (Screen.height / 2 - 11 * posUnit) && gMScript.gTarget.name == "Arrow")
		{
			opening = true;
		}
		else
		{
			opening = false;
		}
		if (opening)
		{
			if (!(offset < 0) && !(offset > offsetMax))
			{
				// inventoryOpen subtracts this doubled amount from offset and clamps the result to
				// 0..offsetMax.
				inventoryOpen(2 * gMScript.dM.x);
			}
		}
		if (offset == 0)
		{
			closed = true;
		}
		else
		{
			closed = false;
		}
		if (offset == offsetMax)
		{
			open = true;
		}
		else
		{
			open = false;
		}
		// The angle between guiImpact and cM chooses the gesture: above 60 degrees, or 0 when
		// either distance is zero, it scrolls. For example, dx 10 and dy 20 give about 63.4
		// degrees. Any other angle clears down and returns, which skips the rest of this frame's
		// Update.
		if (open && down)
		{
			xDist = Vector2.Distance(new Vector2(gMScript.guiImpact.x, 0f), new Vector2(gMScript.cM.x, 0f));
			yDist = Vector2.Distance(new Vector2(0f, gMScript.guiImpact.y), new Vector2(0f, gMScript.cM.y));
			if (xDist > 0 && yDist > 0)
			{
				angle = Mathf.Rad2Deg * Mathf.Atan(yDist / xDist);
			}
			else
			{
				angle = 0f;
			}
			if (angle > 60 || angle == 0)
			{
				scrolling = true;
			}
			else
			{
				down = false;
				scrolling = false;
				return;
			}
			if (scrolling)
			{
				inventoryScroll(-gMScript.dM.y);
				velocity = 0f;
				slow = true;
				velSet = false;
			}
		}
		// After release, dragVel.y is taken as velocity once, and SlowDown then decays it frame by
		// frame.
		if (!down && slow)
		{
			if (!velSet && scrolling)
			{
				velocity = COD_GameManager.dragVel.y;
				scrolling = false;
				velSet = true;
			}
			SlowDown();
		}
		// When left partway, the panel snaps at 500 px/s toward the nearer end. At the exact
		// midpoint it stays put.
		if (!opening && !closed && !open)
		{
			if (offset > offsetMax / 2)
			{
				inventoryOpen(-500 * Time.deltaTime);
			}
			else if (offset < offsetMax / 2)
			{
				inventoryOpen(500 * Time.deltaTime);
			}
		}
		for (int i = 0; i < invArray.length; i++)
		{
			offsetPos = default(Vector2);
			offsetPos.x = -(Screen.width / 2) - offsetMax + posUnit + offset;
			offsetPos.y = -(guiTexture.pixelInset.height / 2 + 10 * posUnit) + (i * 24 + 14) * posUnit - gridOffsetY;
			tile = (GameObject)invArray[i];
			invItem = (COD_InvItem)tile.GetComponent(typeof(COD_InvItem));

			Rect tileInset = tile.guiTexture.pixelInset;
			// removing and cleaning act as 0/1 flags set by CleanGaps: the emptied tile slides
			// left by deltaX and the tiles after it move by deltaY.
			tileInset.x = offsetPos.x + invItem.removing * deltaX;
			tile.guiTexture.pixelInset = tileInset;

			tileInset = tile.guiTexture.pixelInset;
			tileInset.y = offsetPos.y + invItem.cleaning * deltaY;
			tile.guiTexture.pixelInset = tileInset;
		}
		// Four slots fit without scrolling; e.g. currentMax 5 gives a limit of 2*24 = 48 units.
		if (currentMax > 3)
		{
			currentLimit = (currentMax - 3) * (24 * posUnit);
		}
		else if (currentMax <= 3)
		{
			currentLimit = 0f;
		}
		if (draggingItem)
		{
			if (crosshairObj != null)
			{
				Rect crosshairInset = crosshairObj.guiTexture.pixelInset;
				crosshairInset.y = gMScript.cM.y - crosshairObj.guiTexture.pixelInset.height / 2;
				crosshairObj.guiTexture.pixelInset = crosshairInset;

				crosshairInset = crosshairObj.guiTexture.pixelInset;
				crosshairInset.x = gMScript.cM.x - crosshairObj.guiTexture.pixelInset.width / 2;
				crosshairObj.guiTexture.pixelInset = crosshairInset;
			}
			// Both release calls here clear outOfBounds first, so ReleaseItem takes its abort
			// branch. Leaving the panel sets outOfBounds, shows the crosshair and drops any
			// half-made combination pick.
			if (gMScript.cM.x < offset && !(angle <= 1))
			{
				if (angle > 80 || gMScript.cM.x < gMScript.guiImpact.x)
				{
					outOfBounds = false;
					ReleaseItem();
				}
			}
			if (gMScript.cM.x > offset && !outOfBounds)
			{
				outOfBounds = true;
				crosshairObj.guiTexture.enabled = true;
				if (lS != null)
				{
					lS.SendMessage("Deselect");
				}
				if (rS != null)
				{
					rS.SendMessage("Deselect");
				}
				rS = null;
				lS = null;
				sIndex = 0;
			}
			if (outOfBounds)
			{
				if (gMScript.cM.x < offset - 5)
				{
					outOfBounds = false;
					ReleaseItem();
				}
			}
		}
	}

	public virtual void inventoryScroll(float amount)
	{
		// A positive amount scrolls toward 0, and the result is clamped to 0..currentLimit.
		gridOffsetY = UnityEngine.Mathf.Clamp(gridOffsetY - amount, 0f, currentLimit);
	}

	public virtual void SlowDown()
	{
		// Each frame keeps about (1 - 5*dt) of velocity, e.g. 90% at dt 0.02. Coasting ends once
		// |velocity| drops below 0.01.
		velocity = UnityEngine.Mathf.Lerp(velocity, 0f, 5 * UnityEngine.Time.deltaTime);
		gridOffsetY = UnityEngine.Mathf.Clamp(gridOffsetY + velocity, 0f, currentLimit);
		if (!(velocity >= 0.01f) && !(velocity <= -0.01f))
		{
			velSet = false;
			slow = false;
		}
	}

	public virtual void inventoryOpen(float amount)
	{
		// Rounding up: offset 100 with amount 2.5 gives 97.5, then 98.
		float newOffset = UnityEngine.Mathf.Clamp(offset - amount, 0f, offsetMax);
		offset = UnityEngine.Mathf.CeilToInt(newOffset);
	}

	public virtual void inventoryAutoScroll(float amount)
	{
		// Called only while gridOffsetY is above currentLimit, so the overshoot is positive and
		// each step stops exactly at the limit. For example, 60 with limit 48 and amount 10 gives
		// 50, then 48.
		float overshoot = gridOffsetY - currentLimit;
		gridOffsetY -= UnityEngine.Mathf.Clamp(amount, 0f, overshoot);
	}

	public virtual void UpdateLimits()
	{
		// Ends as the highest filled index, or 0 when no slot is filled.
		currentMax = 0;
		for (int i = 0; i < invArray.length; i++)
		{
			GameObject slot = (GameObject)invArray[i];
			COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
			if (slotItem.filled)
			{
				currentMax = i;
			}
		}
	}

	public virtual void CleanGaps()
	{
		// Scans from slot 1 for a linked item sitting after an empty slot. That empty slot is
		// marked removing, every later slot is marked cleaning, and the combination selection is
		// cleared.
		if (!cleaning)
		{
			for (int i = 1; i < invArray.length; i++)
			{
				GameObject slot = (GameObject)invArray[i];
				COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
				if (slotItem.filled && slotItem.linkedItem != null)
				{
					GameObject previousSlot = (GameObject)invArray[i - 1];
					COD_InvItem previousItem = (COD_InvItem)previousSlot.GetComponent(typeof(COD_InvItem));
					if (!previousItem.filled)
					{
						lowerIndex = i - 1;
						deltaY = 0f;
						deltaX = 0f;
						previousItem.removing = 1;
						for (int j = lowerIndex + 1; j < invArray.length; j++)
						{
							GameObject movingSlot = (GameObject)invArray[j];
							COD_InvItem movingItem = (COD_InvItem)movingSlot.GetComponent(typeof(COD_InvItem));
							movingItem.cleaning = 1;
							if (lS != null)
							{
								lS.SendMessage("Deselect");
							}
							if (rS != null)
							{
								rS.SendMessage("Deselect");
							}
							rS = null;
							lS = null;
							sIndex = 0;
						}
						cleaning = true;
					}
				}
				else if (slotItem.filled && slotItem.linkedItem == null)
				{
					// A slot flagged filled but with no linked item is reset to empty.
					slotItem.filled = false;
				}
			}
		}
		if (cleaning)
		{
			// deltaY falls at 72 units/s to -24 units, about a third of a second, while deltaX
			// falls at 150 units/s to -48 units. Clamp returns the bound exactly, so the equality
			// test fires.
			deltaY = deltaY - 72 * posUnit * UnityEngine.Time.deltaTime;
			deltaY = UnityEngine.Mathf.Clamp(deltaY, -24 * posUnit, 0f);
			float cleaningLimit = -24 * posUnit;
			deltaX = deltaX - 150 * posUnit * UnityEngine.Time.deltaTime;
			deltaX = UnityEngine.Mathf.Clamp(deltaX, -48 * posUnit, 0f);
			if (deltaY == cleaningLimit)
			{
				ShuffleInv();
				cleaning = false;
			}
		}
	}

	public virtual void ShuffleInv()
	{
		// For lowerIndex 2, tile "2" is renamed "11" and tiles 3..11 become "2".."10", so names
		// match positions after the move.
		GameObject emptySlot = (GameObject)invArray[lowerIndex];
		emptySlot.name = (invArray.length - 1).ToString();
		for (int i = lowerIndex + 1; i < invArray.length; i++)
		{
			GameObject movedSlot = (GameObject)invArray[i];
			movedSlot.name = (i - 1).ToString();
		}
		// Push runs before RemoveAt so the tile is read while it is still at lowerIndex.
		invArray.Push(invArray[lowerIndex]);
		invArray.RemoveAt(lowerIndex);
		for (int j = 0; j < invArray.length; j++)
		{
			GameObject slot = (GameObject)invArray[j];
			COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
			slotItem.removing = 0;
			slotItem.cleaning = 0;
			if (slotItem.linkedItem != null)
			{
				slotItem.linkedItem.SendMessage("Deselect", SendMessageOptions.DontRequireReceiver);
			}
		}
		deltaY = 0f;
		deltaX = 0f;
	}

	public virtual void CheckClick()
	{
		// The tile name is its slot index. A press counts as a click only if cM stays within 30 px
		// of guiImpact on both axes.
		if (gMScript.lastGTarget.tag == "invSlot")
		{
			int index = int.Parse(gMScript.lastGTarget.name);
			GameObject slot = (GameObject)invArray[index];
			COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
			if (slotItem.filled && gMScript.cM.y < gMScript.guiImpact.y + 30 && gMScript.cM.y > gMScript.guiImpact.y - 30 && gMScript.guiImpact.x < gMScript.cM.x + 30 && gMScript.guiImpact.x > gMScript.cM.x - 30 && slotItem.linkedItem != null)
			{
				slotItem.linkedItem.SendMessage("Click", index);
				CombinationChecker(slotItem.linkedItem);
			}
		}
	}

	public virtual void CombinationChecker(GameObject c)
	{
		// The first pick is stored in lS. The second goes to rS and, if it is a different item, lS
		// is sent Combine with rS; both are then deselected and cleared, so clicking the same item
		// twice just deselects it.
		if (sIndex == 0)
		{
			lS = c;
			sIndex = 1;
		}
		else if (sIndex == 1)
		{
			rS = c;
			if (rS != lS && lS != null)
			{
				lS.SendMessage("Combine", rS, SendMessageOptions.DontRequireReceiver);
			}
			sIndex = 0;
			if (lS != null)
			{
				lS.SendMessage("Deselect");
			}
			if (rS != null)
			{
				rS.SendMessage("Deselect");
			}
			lS = null;
			rS = null;
		}
	}

	public virtual void DragItem(int targ)
	{
		dragIndex = targ;
		GameObject slot = (GameObject)invArray[dragIndex];
		COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
		// Only a filled slot starts a drag. The crosshair spawns hidden and is shown once the
		// pointer leaves the panel.
		if (slotItem.filled)
		{
			GameObject linkedItem = slotItem.linkedItem;
			COD_Item item = (COD_Item)linkedItem.GetComponent(typeof(COD_Item));
			draggingItem = true;
			outOfBounds = false;
			crosshairObj = (GameObject)UnityEngine.Object.Instantiate(crosshair, new Vector3(0f, 0f, -1f), transform.rotation);
			crosshairObj.guiTexture.enabled = false;
			COD_DragItem dragItem = (COD_DragItem)crosshairObj.GetComponent(typeof(COD_DragItem));
			dragItem.itemName = item.itemName;
			dragItem.itemIndex = dragIndex;
		}
	}

	public virtual void ReleaseItem()
	{
		// Outside the panel, the item is deselected and the crosshair gets Release with cM.
		// Otherwise an active drag sends Abort.
		if (outOfBounds)
		{
			if (dragIndex > -1)
			{
				GameObject slot = (GameObject)invArray[dragIndex];
				COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
				GameObject linkedItem = slotItem.linkedItem;
				COD_Item item = (COD_Item)linkedItem.GetComponent(typeof(COD_Item));
				item.Deselect();
			}
			dragIndex = -1;
			draggingItem = false;
			if (crosshairObj != null)
			{
				crosshairObj.SendMessage("Release", gMScript.cM, SendMessageOptions.DontRequireReceiver);
			}
			outOfBounds = false;
		}
		else if (dragIndex > -1)
		{
			dragIndex = -1;
			draggingItem = false;
			if (crosshairObj != null)
			{
				crosshairObj.SendMessage("Abort");
			}
		}
	}

	public virtual void RemoveItem(int index)
	{
		GameObject slot = (GameObject)invArray[index];
		COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
		GameObject linkedItem = slotItem.linkedItem;
		linkedItem.SendMessage("Deselect", SendMessageOptions.DontRequireReceiver);
		// The slot is reset before saving, so its key is deleted from PlayerPrefs.
		slot.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		SaveInventory();
	}

	public virtual void RemoveDragged(int index)
	{
		GameObject slot = (GameObject)invArray[index];
		COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
		GameObject linkedItem = slotItem.linkedItem;
		COD_Item item = (COD_Item)linkedItem.GetComponent(typeof(COD_Item));
		// The item is removed only when uses reaches exactly 0; e.g. 2 becomes 1 and the item
		// stays.
		item.uses = item.uses - 1;
		if (item.uses == 0)
		{
			RemoveItem(index);
		}
	}

	public virtual void LateUpdate()
	{
		// Limits and gap cleaning wait until loading has finished.
		if (loaded)
		{
			UpdateLimits();
			CleanGaps();
		}
		if (!(gridOffsetY <= currentLimit))
		{
			inventoryAutoScroll(600 * UnityEngine.Time.deltaTime);
		}
	}

	public virtual void LoadInventory()
	{
		// SaveInventory does nothing while loaded is false, so the keys are not rewritten partway
		// through the load.
		loaded = false;
		if (!COD_GameManager.newGame)
		{
			for (int i = 0; i < invArray.length; i++)
			{
				// Keys run from "item0" to "item11". Each key found loads its item by name and
				// marks that slot filled.
				string key = "item" + i.ToString();
				if (UnityEngine.PlayerPrefs.HasKey(key))
				{
					string itemName = UnityEngine.PlayerPrefs.GetString(key);
					itemDBScr.LoadItem(itemName);
					GameObject slot = (GameObject)invArray[i];
					COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
					slotItem.filled = true;
				}
			}
		}
		loaded = true;
		SaveInventory();
	}

	public virtual void SaveInventory()
	{
		if (loaded)
		{
			saved = false;
			for (int i = 0; i < invArray.length; i++)
			{
				string key = "item" + i.ToString();
				GameObject slot = (GameObject)invArray[i];
				COD_InvItem slotItem = (COD_InvItem)slot.GetComponent(typeof(COD_InvItem));
				// Empty slots delete their key so names from earlier saves don't come back.
				if (slotItem.linkedItem != null)
				{
					GameObject linkedItem = slotItem.linkedItem;
					COD_Item item = (COD_Item)linkedItem.GetComponent(typeof(COD_Item));
					UnityEngine.PlayerPrefs.SetString(key, item.itemName);
				}
				else if (UnityEngine.PlayerPrefs.HasKey(key))
				{
					UnityEngine.PlayerPrefs.DeleteKey(key);
				}
			}
			UnityEngine.PlayerPrefs.Save();
			saved = true;
		}
	}

	public virtual void Down()
	{
		// Pressing stops any coasting scroll and clears the stored fling velocity.
		down = true;
		slow = false;
		velocity = 0f;
		velSet = false;
	}

	public virtual void Up()
	{
		down = false;
	}

	public virtual void Main()
	{
	}
}
