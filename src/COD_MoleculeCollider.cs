/*
 * Relays an Actions message to the assigned target ring, doing nothing when none is set.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;

[System.Serializable]
public class COD_MoleculeCollider : MonoBehaviour
{

public GameObject targetRing;


   public void Actions()
   {
   
   if(targetRing!=null)
   targetRing.SendMessage("Actions");
   }
   

}
