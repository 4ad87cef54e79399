/*
 * Maps an item name to one of the prefab fields, instantiates that prefab at x = -200, parents it
 * here and sends it Pickup. For a COD_Item, Pickup then fills the first empty inventory slot and
 * saves the inventory.
 */
using UnityEngine;

// A replacement for manually creating game objects.


[System.Serializable]
public class COD_ItemDatabase : MonoBehaviour{
    /*Each item can be created manually in the game, however this
	works as an easier and faster way to have multiple identical 
	items in the database*/
	public GameObject bulb;
	/// <summary>
	/// Each prefab field is matched by one exact string in LoadItem, and the string often differs
	/// from the field name: emptyLighter is loaded by "Empty Lighter", gum by "Stick of Gum" and
	/// lighter by "Full Lighter".
	/// </summary>
	public GameObject emptyLighter;
	public GameObject gum;
	public GameObject key;
	public GameObject lighter;
	public GameObject lighterFluid;
	public GameObject litMatch;
	public GameObject magnetThread;
	public GameObject match;
	public GameObject moistGum;
	public GameObject nailFile;
	public GameObject needle;
	public GameObject oldPhoto;
	public GameObject puzzlePiece;
	public GameObject smallMagnet;
	public GameObject stickyThread;
	public GameObject thread;
	//Level 2+
	public GameObject battery;
	/// <summary>
	/// Level 2+ names have no spaces, as in "BrokenWE", "IDCard" and "DeadPhone", and chemA and
	/// chemC are loaded by "ChemicalA" and "ChemicalC".
	/// </summary>
	public GameObject brokenWE;
	public GameObject fixedWE;
	public GameObject cable;
	public GameObject DVD;
	public GameObject idCard;
	public GameObject deadPhone;
	public GameObject phone;
	public GameObject nozzle;
	public GameObject chemicalB;
	public GameObject spoon;
	public GameObject towel;
	public GameObject chemA;
	public GameObject chemC;
	public GameObject knife;
	public GameObject acidTowel;
	public GameObject bbKey;
	public GameObject stool;
	
	
	
	/// <summary>
	/// Kept as a field so that the shared block at the end of LoadItem can parent whichever
	/// instance the matching branch created and send it Pickup.
	/// </summary>
	private GameObject newItem; //A variable that can be returned when the item is instantiated.
	
	/* At start, the item slot takes an item name and assigns the item from the database that matches.
	That item is then taken, and added to the player's inventory.*/
	public virtual void  LoadItem (string name){
		// == is an ordinal, case-sensitive string comparison, so "bulb" or "Bulb " matches
		// nothing. Every if is tested even after a match, but all the names are distinct, so at
		// most one branch instantiates per call.
		if(name == "Bulb"){
			// x = -200 keeps the new item away from the scene; a COD_Item's Pickup later moves it
			// under ItemDB at y = -200 if it finds an empty slot.
			newItem = Instantiate(bulb,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Empty Lighter"){
			newItem = Instantiate(emptyLighter,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Stick of Gum"){
			newItem = Instantiate(gum,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Small Key"){
			newItem = Instantiate(key,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Full Lighter"){
			newItem = Instantiate(lighter,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Lighter Fluid"){
			newItem = Instantiate(lighterFluid,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Lit Match"){
			newItem = Instantiate(litMatch,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Magnet and Thread"){
			newItem = Instantiate(magnetThread,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Match"){
			newItem = Instantiate(match,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Moist Gum"){
			newItem = Instantiate(moistGum,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Nail File"){
			newItem = Instantiate(nailFile,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Needle"){
			newItem = Instantiate(needle,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Old Photograph"){
			newItem = Instantiate(oldPhoto,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Puzzle Piece"){
			newItem = Instantiate(puzzlePiece,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Small Magnet"){
			newItem = Instantiate(smallMagnet,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Sticky Thread"){
			newItem = Instantiate(stickyThread,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Thread"){
			newItem = Instantiate(thread,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		
		//Level2+
		if(name == "Battery"){
			// Adding an item needs a new prefab field plus a branch here whose string matches the
			// name the item slot passes in exactly.
			newItem = Instantiate(battery,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "BrokenWE"){
			newItem = Instantiate(brokenWE,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "FixedWE"){
			newItem = Instantiate(fixedWE,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Cable"){
			newItem = Instantiate(cable,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "DVD"){
			newItem = Instantiate(DVD,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "IDCard"){
			newItem = Instantiate(idCard,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "DeadPhone"){
			newItem = Instantiate(deadPhone,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Phone"){
			newItem = Instantiate(phone,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Nozzle"){
			newItem = Instantiate(nozzle,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "ChemicalB"){
			newItem = Instantiate(chemicalB,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "ChemicalA"){
			newItem = Instantiate(chemA,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "ChemicalC"){
			newItem = Instantiate(chemC,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "AcidTowel"){
			newItem = Instantiate(acidTowel,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Knife"){
			newItem = Instantiate(knife,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Towel"){
			newItem = Instantiate(towel,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "Spoon"){
			newItem = Instantiate(spoon,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if(name == "BBKey"){
			newItem = Instantiate(bbKey,new Vector3(-200,0,0), Quaternion.identity) as GameObject;}
		if (name == "Stool") {
			newItem = Instantiate (stool, new Vector3(-200,0,0), Quaternion.identity) as GameObject;
		}
		// Skipped while newItem is still null, as when the first name passed in matches no branch.
		if (newItem != null) {
			// Parenting here comes first; a COD_Item's Pickup then reparents the item to the
			// InventoryManager's ItemDB child.
			newItem.transform.parent = transform;
			// SendMessage requires a receiver by default, so each prefab needs a component with a
			// Pickup method or Unity logs an error.
			newItem.SendMessage("Pickup");
		}
	}
}
