using UnityEngine;

// Controls a specific in-game item and its interactions.
// Also allows for easy combination of items.


[System.Serializable]
public class COD_Item : MonoBehaviour {
	
	// Associated cursor texture
	public Texture2D cuTex;
	// Name of item.
	public string itemName;
	// Item description to be shown, may change at certain points in the game.
	public string itemDesc;
	// If item can be combined, number of uses before destruction, else ignore.
	public int uses;
	// true if item has a special action when double clicked
	public bool specAction;
	// allows container to receive actions
	private Transform sCont; 
	
	
	
	/// <summary>
	/// Counts clicks since the last deselect; a value of 2 or more when deselecting counts as a
	/// double click.
	/// </summary>
	private int clickIndex; // Allows tracking of clicks
	private GameObject iManager; // finds the inventory manager
	private COD_InventoryManager iScript; // get access to inventory manager code
	private Transform itemDB;
	private GameObject gManager; // finds the game manager
	private COD_GameManager gScript; // get access to game manager code
	private COD_TextManager tScript; // get access to text manager code
	private GameObject icon; // icon in inventory slot.
	private int arrayPosition; // Position in inventory that algorithm has given it.
	
	// Check if an item has been selected.
	public bool selected;
	// Strings of items that can be combined.
	public string combineTarget;
	public GameObject combinationProduct;
	public string combineTarget2;
	public GameObject combinationProduct2;
	// Item that gets created if the combinationTarget requirement is fulfilled when the item is combined.
	private GameObject product;
	
	/// <summary>
	/// Looks up managers by scene object name, so "GameManager" and "InventoryManager" must exist
	/// before this runs.
	/// </summary>
	public virtual void Start () {
		gManager = GameObject.Find("GameManager");
		gScript = gManager.GetComponent(typeof(COD_GameManager)) as COD_GameManager;
		tScript = gManager.GetComponent(typeof(COD_TextManager)) as COD_TextManager;
		
		// Find the container
		if (specAction) {
			// Only items with specAction look up the "SpecAction" child; Deselect sends to it only
			// under the same flag.
			sCont = transform.FindChild("SpecAction");
		}
		
		
		// Assign variables to speed up code execution.
		iManager = GameObject.Find("InventoryManager");
		iScript = iManager.GetComponent(typeof(COD_InventoryManager)) as COD_InventoryManager;
		itemDB = iManager.transform.FindChild("ItemDB");
		
		clickIndex = 0; // At start, clickIndex is 0.
		selected = false;
	}
	
	// Function triggered when player clicks item in-scene.
	public virtual void Pickup () {
		// Looked up again here because Pickup can run on a freshly instantiated item before its
		// own Start has run.
		iManager = GameObject.Find("InventoryManager");
		iScript = iManager.GetComponent(typeof(COD_InventoryManager)) as COD_InventoryManager;
		// Searches the array by position, if it finds that the closest empty slot to current position, it assigns the inventory item script with this one's info.
		for (var i=0; i < iScript.invArray.length; i++) {
			var target = iScript.invArray[i];
			var slot = target as GameObject;
			var tarScript = slot.GetComponent(typeof(COD_InvItem)) as COD_InvItem;
			if (tarScript.filled == false) {
				tarScript.linkedItem = gameObject;
				tarScript.texture = cuTex;
  				tarScript.filled = true;
  				tarScript.ChangeTexture();
				arrayPosition = i;
				iScript.UpdateLimits();
				// Moves the scene object far below the level instead of destroying it, and under
				// the ItemDB, which outlives a level load, so the inventory slot keeps a live
				// linkedItem.
				transform.parent = iManager.transform.FindChild("ItemDB");
				transform.position = new Vector3(0,-200,0);
				iScript.SaveInventory();
				break;
			}
		}
	}
	// Function used when item in inventory is clicked. 
	public virtual void Click (int cTarget) {
		// The slot index passed by the click replaces the one recorded at pickup, so a later
		// SpecAction gets the current slot.
		arrayPosition = cTarget;
		clickIndex += 1;
  		icon = iScript.invArray[cTarget] as GameObject; // Assigns targeted array slot to variable.
		// Clicks alternate between select and deselect; the second click deselects with clickIndex
		// 2, which triggers the double-click path.
		if (selected == false) { // If this object is not already selected, select it.
			Select();
		} else if (selected == true) { // Otherwise, deselect it.
			Deselect();
		}
	}
	// Displays item desctiption and puts a frame around icon.
	public virtual void Select () {
		icon.BroadcastMessage("Select", SendMessageOptions.DontRequireReceiver);
		selected = true;
	}
	// Removes details of object when deselected
	public virtual void Deselect () {
		// icon is set only by Click, so it can still be null for an item that has never been
		// clicked.
		if (icon != null) {
			icon.BroadcastMessage("Deselect", SendMessageOptions.DontRequireReceiver);
		}
		// A single click followed by a deselect shows nothing; only the second click shows the
		// description and runs the special action.
		if (clickIndex >= 2) {
			tScript.ChangeText(itemDesc);
			if (specAction) {
				sCont.SendMessage("SpecAction", arrayPosition);
			}
			
		}
		clickIndex = 0;
		selected = false;
	}
	
	public virtual void Combine (GameObject item) {
		var itemScript = item.GetComponent(typeof(COD_Item)) as COD_Item; //Assign passed script to new variable
		// The other item's name must match one of the two targets exactly, including case.
		if (itemScript.itemName == combineTarget || itemScript.itemName == combineTarget2) {
			// Both items lose one use per combination. For example, uses 2 and 1 leave 1 and 0,
			// and only the second slot is reset.
			uses = uses - 1; //Uses count down allows for finite usage
			itemScript.uses = itemScript.uses - 1;
			Deselect();
			itemScript.SendMessage("Deselect");
			// Only an exact 0 frees the slot, so an item that starts at 0 goes negative and is
			// never reset.
			if (uses == 0) {
				icon.SendMessage("Reset");
			} if (itemScript.uses == 0) {
				itemScript.icon.SendMessage("Reset");
			}
			// If both targets hold the same name, both products are created and only the second
			// one is picked up.
			if(itemScript.itemName == combineTarget){
				product = Instantiate(combinationProduct, transform.position, transform.rotation) as GameObject; //Creates product
				product.transform.parent = itemDB;
			}
			if(itemScript.itemName == combineTarget2){
				product = Instantiate(combinationProduct2, transform.position, transform.rotation) as GameObject; //Creates product
				product.transform.parent = itemDB;
			}
			// Pickup places the product in the first empty slot, which may be a slot freed by the
			// Reset just above.
			product.SendMessage("Pickup");
			product.SendMessage("PlaySound");
			
		}
		else {
			gManager.SendMessage("ChangeText", "I can't combine these."); //Tells player they can't combine.
			Deselect(); //Deselect both items.
			itemScript.Deselect();
		}
	}
	
	public virtual void PlaySound() {
		// audio alone is not enough; the explicit AudioSource check skips items that have no
		// sound.
		if (((audio) && (transform.GetComponent(typeof(AudioSource))))) {
			// soundVolume is treated as a percentage. For example, 80 gives 0.8.
			audio.volume = 0.01f*COD_GameManager.soundVolume;
			audio.Play();
		}
	}
}
