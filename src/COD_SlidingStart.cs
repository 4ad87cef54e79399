/*
 * Opens a puzzle view. Actions spawns the puzzle prefab under this object at y = 4000 the first
 * time and reuses it on later calls. It then asks the main camera to save its position and stop
 * rotating, points the transition manager's back button at origin, and cross-fades the camera to
 * the puzzle. MoleculeComplete cross-fades back to origin.
 */
using UnityEngine;

public class COD_SlidingStart : MonoBehaviour {

	public string reqItem;
	private Transform pCam;
	private GameObject mainCam;

	private GameObject transitionMgr;
	private COD_FadeCamera transitionScr;

	private GameObject invMgr;
	private COD_InventoryManager invMgrScr;

	public GameObject origin;

	private GameObject puzzle;
	public GameObject puzzlePrefab;

	public virtual void Start () {
		invMgr = GameObject.Find("InventoryManager");
		invMgrScr = (COD_InventoryManager)invMgr.GetComponent(typeof(COD_InventoryManager));

		mainCam = GameObject.FindGameObjectWithTag("MainCamera");

		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
	}

	public virtual void Actions () {
		if(puzzle == null) {
			puzzle = (GameObject)Instantiate(puzzlePrefab,new Vector3(0,4000,0), Quaternion.identity);
			puzzle.transform.parent = transform;
		}
		pCam = puzzle.transform.Find("CamPos");			

		mainCam.SendMessage("SaveCameraPosition",1);
		mainCam.SendMessage("DisableRotation");
		transitionScr.BackButtonOverride(origin.transform);
		transitionScr.CrossFade(mainCam.camera, puzzle.transform);
	}

	public virtual void MoleculeComplete () {
		transitionScr.CrossFade(mainCam.camera, origin.transform);
	}
}
