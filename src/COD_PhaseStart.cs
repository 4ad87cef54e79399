/*
 * Destroys the parent object at start once PlayerPrefs holds PComp = 1.
 */
using UnityEngine;

public class COD_PhaseStart : MonoBehaviour {

	public virtual void Start () {
		if(PlayerPrefs.HasKey("PComp") && PlayerPrefs.GetInt("PComp") == 1) {
			Destroy(transform.parent.gameObject);
		}
	}
}
