/*
 * Starts the grid puzzle at this object's position when the required item is dropped on it, then
 * removes that item from the inventory.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;

[System.Serializable]
public class COD_StartPuzzle : MonoBehaviour
{

	public string reqItem;
	private GameObject puzzleManager;
	private GameObject invMgr;
	private COD_InventoryManager invMgrScr;
	
	public void Start()
	{
	invMgr = GameObject.Find("InventoryManager");
	invMgrScr = invMgr.GetComponent<COD_InventoryManager>();
	}
	
	public void Receive(COD_DragItem caller)
	{
	
		if(caller.itemName == reqItem)
		{
		
		Actions();
		invMgrScr.RemoveItem(caller.itemIndex);
		}
	
	}
	
	public void Actions()
	{
	// The GridPuzzle object is looked up on every call and receives this object's position with
	// the message.
	puzzleManager = GameObject.Find("GridPuzzle");
	puzzleManager.SendMessage("StartPuzzle", this.transform.position);
	}
}
