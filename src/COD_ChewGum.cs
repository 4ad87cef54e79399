/*
 * Turns the gum into chewed gum. After the chewing sound ends, an item made from the prefab goes
 * under ItemDB and takes the gum's place in the inventory.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_ChewGum : MonoBehaviour {
	
	public GameObject prefab;
	private GameObject iMgr;
	private Transform iDB;
	private COD_Item_OldPhotoDisplay pScr;
	private bool used;
	
	public IEnumerator  SpecAction (int invPos){
		if (!used) {
			// used stops a second double click from starting another swap while the sound plays.
			used = true;
			iMgr = GameObject.Find("InventoryManager");
			iDB = iMgr.transform.FindChild("ItemDB");
			audio.volume = 0.01f*COD_GameManager.soundVolume;
			audio.Play();
		
			yield return new WaitForSeconds(audio.clip.length);
			GameObject chewedGum = Instantiate(prefab, new Vector3(0.5f,0.5f,11), Quaternion.identity) as GameObject;
			chewedGum.transform.parent = iDB;
			// The slot is freed before Pickup, which fills the first empty slot, so the new item
			// can land in it.
			iMgr.SendMessage("RemoveItem", invPos);
			chewedGum.SendMessage("Pickup");
			used = false;
		}
	}
}
