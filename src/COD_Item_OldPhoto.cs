using System.Collections;

using UnityEngine;

// Displays the photograph after interacting with it in the inventory.
// Begins fade in after 1 second, then plays the tearing audio clip.
[System.Serializable]
public class COD_Item_OldPhoto : MonoBehaviour {
	
	public GameObject prefab;
	private GameObject photoBack;
	private COD_Item_OldPhotoDisplay pScr; 
	/// <summary>
	/// Prevents stacked displays from repeated double clicks during the one-second delay; it is
	/// never reset, so this works once per instance.
	/// </summary>
	private bool used;
	
	public IEnumerator  SpecAction (int invPos){
		if (!used) {
			used = true;
			yield return new WaitForSeconds(1);
			photoBack = Instantiate(prefab, new Vector3(0.5f,0.5f,11), Quaternion.identity) as GameObject;
			pScr = photoBack.GetComponent(typeof(COD_Item_OldPhotoDisplay)) as COD_Item_OldPhotoDisplay;
			// The display needs the slot so it can remove the photo item when closed.
			pScr.invPos = invPos;
			audio.volume = 0.01f*COD_GameManager.soundVolume;
			audio.Play();
		}
	}

}
