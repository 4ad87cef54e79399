/*
 * Loads the scene whose build index is level when an Actions message arrives.
 */
using UnityEngine;

public class COD_SwitchLevel : MonoBehaviour {
	public int level;
	
	void Trigger () {
        Application.LoadLevel(level);
    }
	
	void Actions () {
		Trigger();
	}
}
