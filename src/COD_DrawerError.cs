/*
 * Answers items dropped on a drawer by calling the GameManager's ChangeText with a fixed line for
 * DVD, Needle or Nail File; any other item name gets no reply.
 */
using UnityEngine;

public class COD_DrawerError : MonoBehaviour {

	private GameObject gM;

	public virtual void Start () {
		gM = GameObject.Find("GameManager");
	}

	public virtual void Receive (COD_DragItem caller) {
		if(caller.itemName == "DVD") gM.SendMessage("ChangeText","That might damage it, best not.");
		if(caller.itemName == "Needle") gM.SendMessage("ChangeText","It's far too weak to break anything.");
		if(caller.itemName == "Nail File") gM.SendMessage("ChangeText","It's too thick to fit.");
	}
}
