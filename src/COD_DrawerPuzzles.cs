/*
 * Gates the drawers behind two puzzles whose progress is kept in PlayerPrefs: the sliding puzzle
 * first, then the rotating one, and the drawers open once both are done. Each puzzle is
 * instantiated from its prefab on first use, parented here and cross-faded to, with the back
 * button pointed back at origin. SlidingComplete and RotatingComplete save progress and move on to
 * the next step. OpenDrawers plays a sound and sends FadeOut to the Drawers_Bottom child of
 * origin.
 */
using UnityEngine;

[System.Serializable]
public class COD_DrawerPuzzles : MonoBehaviour
{
	public GameObject slidingPuzzlePrefab;
	public GameObject rotatingPuzzlePrefab;
	
	GameObject slidingPuzzle;
	GameObject rotatingPuzzle;
	
	Transform pCam;
	COD_FullInteract pScr;
	
	GameObject mainCam;
	GameObject transitionMgr;
	COD_FadeCamera transitionScr;
	
	public GameObject origin;
	Transform controller;

	public virtual void OnLevelWasLoaded ()
	{
		// On a first run both flags are created as 0; if the rotating puzzle is already solved,
		// the parent's interaction text is cleared instead.
		if (!PlayerPrefs.HasKey("RotatingComplete"))
		{
			PlayerPrefs.SetInt("RotatingComplete", 0);
			PlayerPrefs.SetInt("SlidingComplete", 0);
			PlayerPrefs.Save();
		}
		else if (PlayerPrefs.GetInt("RotatingComplete", 1) != 0)
		{
			pScr = (COD_FullInteract)transform.parent.GetComponent(typeof(COD_FullInteract));
			pScr.text = string.Empty;
		}
	}

	public virtual void Start ()
	{
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
		
		controller = origin.transform.FindChild("Drawers_Bottom");
	}
	
	/// <summary>
	/// The three checks are separate ifs that read the saved flags. The sliding branch runs while
	/// SlidingComplete is 0, the rotating branch runs only once sliding is 1, and the drawers open
	/// only when both flags are 1.
	/// </summary>
	public virtual void SpecialActions ()
	{
		if (PlayerPrefs.GetInt("SlidingComplete") == 0)
		{
			// Reusing an existing instance keeps a second click from spawning a duplicate puzzle.
			if (slidingPuzzle == null)
			{
				slidingPuzzle = (GameObject)Instantiate(slidingPuzzlePrefab, new Vector3(-25, -32.5F, 0), Quaternion.identity);
				slidingPuzzle.name = "Sliding_Puzzle";
				slidingPuzzle.transform.parent = transform;
			}
		
			transitionScr.BackButtonOverride(origin.transform);
			transitionScr.CrossFade(mainCam.camera, slidingPuzzle.transform);
			slidingPuzzle.SendMessage("ForceRenderers");
		}
		
		if (PlayerPrefs.GetInt("SlidingComplete") == 1 && PlayerPrefs.GetInt("RotatingComplete") == 0)
		{
			if (rotatingPuzzle == null)
			{
				rotatingPuzzle = (GameObject)Instantiate(rotatingPuzzlePrefab, new Vector3(0, 0, 45), Quaternion.identity);
				rotatingPuzzle.name = "Rotating_Puzzle";
				rotatingPuzzle.transform.parent = transform;
			}
			
			// ResizeCam(10) is called only on the way to the rotating puzzle.
			transitionScr.ResizeCam(10);
			transitionScr.BackButtonOverride(origin.transform);
			transitionScr.CrossFade(mainCam.camera, rotatingPuzzle.transform);
			rotatingPuzzle.SendMessage("ForceRenderers");
		}
		
		if (PlayerPrefs.GetInt("SlidingComplete") == 1 && PlayerPrefs.GetInt("RotatingComplete") == 1)
			OpenDrawers();
	}
	
	public virtual void SlidingComplete ()
	{
		PlayerPrefs.SetInt("SlidingComplete", 1);
		PlayerPrefs.Save();
		
		// This is the same lazy creation as in SpecialActions, so solving the sliding puzzle leads
		// straight into the rotating one.
		if (rotatingPuzzle == null)
		{
			rotatingPuzzle = (GameObject)Instantiate(rotatingPuzzlePrefab, new Vector3(0, 0, 45), Quaternion.identity);
			rotatingPuzzle.name = "Rotating_Puzzle";
			rotatingPuzzle.transform.parent = transform;
		}
		
		transitionScr.ResizeCam(10);
		transitionScr.BackButtonOverride(origin.transform);
		transitionScr.CrossFade(mainCam.camera, rotatingPuzzle.transform);
		rotatingPuzzle.SendMessage("ForceRenderers");
	}
	
	public virtual void RotatingComplete ()
	{
		PlayerPrefs.SetInt("RotatingComplete", 1);
		PlayerPrefs.Save();
		
		// Sends the camera back to origin before the drawer opens.
		transitionScr.CrossFade(mainCam.camera, origin.transform);
		OpenDrawers();
	}
	
	public virtual void OpenDrawers ()
	{
		audio.volume = (0.01F * COD_GameManager.soundVolume);
		audio.Play();
		
		controller.SendMessage("FadeOut");
	}

	public virtual void Main ()
	{
	}

}
