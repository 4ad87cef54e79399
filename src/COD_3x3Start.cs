/*
 * Tracks a grid puzzle's progress in PlayerPrefs under the keys 3x3Comp and 3x3Unlocked, and
 * drives the puzzle's start and finish. OnLevelWasLoaded reads those keys to destroy the parent
 * object once the puzzle is solved, or to set whether the parent's COD_FullInteract still requires
 * a Puzzle Piece. SpecialActions marks the puzzle unlocked, spawns a fresh puzzle prefab under
 * this object and cross-fades the main camera to it. PuzzleFinished cross-fades back to the back
 * button's destination, records completion and sets the parent interaction's activated and
 * countdown flags. Start must run before either call, because it fills in the camera and
 * transition references.
 */
using UnityEngine;

public class COD_3x3Start : MonoBehaviour {

	private Transform pCam;
	private GameObject mainCam;

	private GameObject puzzle;
	public GameObject puzzlePrefab;

	public GameObject puzzlePiece;

	private GameObject transitionMgr;
	private COD_FadeCamera transitionScr;

	public GameObject origin;
	private Transform originCam;

	public GameObject rD;
	private Transform rC;

	private COD_FullInteract pScr;

	//Restore completion status
	public virtual void OnLevelWasLoaded () {
		// On the first load neither key exists, so both are stored as 0 and the parent's
		// interaction settings are left unchanged on this pass.
		if(!PlayerPrefs.HasKey("3x3Comp")) {
			PlayerPrefs.SetInt("3x3Comp",0);
			PlayerPrefs.SetInt("3x3Unlocked",0);
			PlayerPrefs.Save();
		}	
		else {
			if(PlayerPrefs.GetInt("3x3Comp") == 1) Destroy(transform.parent.gameObject);

			pScr = (COD_FullInteract)transform.parent.GetComponent(typeof(COD_FullInteract));

			if(PlayerPrefs.GetInt("3x3Comp") == 0) {
				// Once SpecialActions has stored 3x3Unlocked = 1, the item requirement is cleared,
				// so the parent no longer needs a Puzzle Piece.
				if(PlayerPrefs.GetInt("3x3Unlocked") == 1) {
					pScr.reqItem = null;
					pScr.itemNeeded = false;
				}
				else {
					pScr.reqItem = "Puzzle Piece";
					pScr.itemNeeded = true;
				}
			}
		}
	}

	public virtual void Start () {
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		pScr = (COD_FullInteract)transform.parent.GetComponent(typeof(COD_FullInteract));
		originCam = origin.transform.FindChild("CamPos");
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
		if(rD != null) rC = rD.transform.FindChild("CamPos");
	}

	public virtual void SpecialActions () {
		// Any earlier instance is destroyed first, so repeated calls leave at most one GridPuzzle
		// child.
		if(puzzle != null) Destroy(puzzle);

		PlayerPrefs.SetInt("3x3Unlocked",1);
		PlayerPrefs.Save();

		puzzle = (GameObject)Instantiate(puzzlePrefab,new Vector3(0,0,100), Quaternion.identity);
		puzzle.transform.eulerAngles = new Vector3(-90,90,0);
		puzzle.name = "GridPuzzle";
		puzzle.transform.parent = transform;
		pCam = puzzle.transform.Find("PuzzleCamera");	

		Component[] ren = puzzle.GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer rend in ren) rend.enabled = true;

		transitionScr.ResizeCam(10);
		transitionScr.CrossFade(mainCam.camera, puzzle.transform);
	}

	public virtual void PuzzleFinished () {
		Transform but = mainCam.transform.FindChild("BackButton");
		COD_BackButton butScr = (COD_BackButton)but.GetComponent(typeof(COD_BackButton));
		Transform dest = butScr.dest;
		transitionScr.CrossFade(mainCam.camera, dest);

		//Save puzzle completion status
		PlayerPrefs.SetInt("3x3Comp",1);
		PlayerPrefs.Save();

		pScr.activated = true;
		pScr.countdown = true;
	}

	public virtual void UnlockSound () {
		audio.volume = 0.01f * COD_GameManager.soundVolume;
		audio.Play();
	}
}
