/*
 * Runs the chemistry station as a sequence of steps stored in PlayerPrefs. The three chemicals are
 * accepted only once CMMComp is 1, and each one saves its ChemNAdded flag, plays its sound, leaves
 * the inventory and fades out the empty visual. With all three added and the hob lit (KHobLit, set
 * by COD_Hob), the spoon enables and opens the puzzle. MoleculeComplete finishes the puzzle, after
 * which the towel yields an acid cloth. Trigger reopens an enabled puzzle, and OnLevelWasLoaded
 * restores the faded visuals.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_ChemPuzzleMgr : MonoBehaviour
{
	public string chem1;

	public string chem2;

	public string chem3;

	public string spoon;

	public string towel;

	public GameObject chemPuzzlePrefab;

	public GameObject origin;

	public GameObject acidCloth;

	public GameObject empty;

	public GameObject unfinished;

	private Transform chemASound;

	private Transform chemBSound;

	private Transform chemCSound;

	private Transform itemDB;

	private GameObject puzzle;

	private GameObject gM;

	private GameObject invMgr;

	private COD_InventoryManager invMgrScr;

	private bool triggered;

	private GameObject mainCam;

	private GameObject transitionMgr;

	private COD_FadeCamera transitionScr;

	public virtual void OnLevelWasLoaded()
	{
		// On the first visit, with no Chem1Added key, all five puzzle keys are seeded with 0 in a
		// single save. CMMComp and KHobLit are not seeded here.
		if (!PlayerPrefs.HasKey("Chem1Added"))
		{
			PlayerPrefs.SetInt("Chem1Added", 0);
			PlayerPrefs.SetInt("Chem2Added", 0);
			PlayerPrefs.SetInt("Chem3Added", 0);
			PlayerPrefs.SetInt("CPuzzleEnabled", 0);
			PlayerPrefs.SetInt("CPuzzleComplete", 0);
			PlayerPrefs.Save();
			triggered = false;
		}
		else if (PlayerPrefs.HasKey("Chem1Added"))
		{
			// Any one chemical added is enough to fade the empty visual, which matches the FadeOut
			// sent after each successful add.
			if (PlayerPrefs.GetInt("Chem1Added") == 1 || PlayerPrefs.GetInt("Chem2Added") == 1 || PlayerPrefs.GetInt("Chem3Added") == 1)
			{
				empty.SendMessage("FadeOut");
			}
			if (PlayerPrefs.GetInt("CPuzzleComplete") == 1)
			{
				unfinished.SendMessage("FadeOut");
			}
		}
	}

	public virtual void Start()
	{
		mainCam = GameObject.FindWithTag("MainCamera");
		gM = GameObject.Find("GameManager");
		invMgr = GameObject.Find("InventoryManager");
		invMgrScr = (COD_InventoryManager)invMgr.GetComponent(typeof(COD_InventoryManager));
		itemDB = invMgr.transform.FindChild("ItemDB");
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
		chemASound = this.transform.FindChild("ChemASound");
		chemBSound = this.transform.FindChild("ChemBSound");
		chemCSound = this.transform.FindChild("ChemCSound");
	}

	public virtual void Receive(COD_DragItem caller)
	{
		// This reads as itemName == chem1. The three chemical branches differ only in their key
		// and their sound.
		if (!(caller.itemName != chem1))
		{
			// Until CMMComp is 1, the chemical stays in the inventory and only a hint is shown.
			if (PlayerPrefs.GetInt("CMMComp") != 1)
			{
				gM.SendMessage("ChangeText", "I need to know how much to use first.", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				PlayerPrefs.SetInt("Chem1Added", 1);
				PlayerPrefs.Save();
				chemASound.audio.volume = 0.01f * COD_GameManager.soundVolume;
				chemASound.audio.Play();
				invMgrScr.RemoveDragged(caller.itemIndex);
				if (PlayerPrefs.GetInt("Chem1Added") == 1 && PlayerPrefs.GetInt("Chem2Added") == 1 && PlayerPrefs.GetInt("Chem3Added") == 1 && PlayerPrefs.GetInt("KHobLit") == 0)
				{
					gM.SendMessage("ChangeText", "I need a light.", SendMessageOptions.DontRequireReceiver);
				}
				empty.SendMessage("FadeOut");
			}
		}
		if (!(caller.itemName != chem2))
		{
			if (PlayerPrefs.GetInt("CMMComp") != 1)
			{
				gM.SendMessage("ChangeText", "I need to know how much to use first.", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				PlayerPrefs.SetInt("Chem2Added", 1);
				PlayerPrefs.Save();
				chemBSound.audio.volume = 0.01f * COD_GameManager.soundVolume;
				chemBSound.audio.Play();
				invMgrScr.RemoveDragged(caller.itemIndex);
				if (PlayerPrefs.GetInt("Chem1Added") == 1 && PlayerPrefs.GetInt("Chem2Added") == 1 && PlayerPrefs.GetInt("Chem3Added") == 1 && PlayerPrefs.GetInt("KHobLit") == 0)
				{
					gM.SendMessage("ChangeText", "I need a light.", SendMessageOptions.DontRequireReceiver);
				}
				empty.SendMessage("FadeOut");
			}
		}
		if (!(caller.itemName != chem3))
		{
			if (PlayerPrefs.GetInt("CMMComp") != 1)
			{
				gM.SendMessage("ChangeText", "I need to know how much to use first.", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				PlayerPrefs.SetInt("Chem3Added", 1);
				PlayerPrefs.Save();
				chemCSound.audio.volume = 0.01f * COD_GameManager.soundVolume;
				chemCSound.audio.Play();
				invMgrScr.RemoveDragged(caller.itemIndex);
				if (PlayerPrefs.GetInt("Chem1Added") == 1 && PlayerPrefs.GetInt("Chem2Added") == 1 && PlayerPrefs.GetInt("Chem3Added") == 1 && PlayerPrefs.GetInt("KHobLit") == 0)
				{
					gM.SendMessage("ChangeText", "I need a light.", SendMessageOptions.DontRequireReceiver);
				}
				empty.SendMessage("FadeOut");
			}
		}
		// The spoon is taken only with all three chemicals added and KHobLit at 1. Otherwise it is
		// ignored and stays in the inventory.
		if (!(caller.itemName != spoon) && PlayerPrefs.GetInt("Chem1Added") == 1 && PlayerPrefs.GetInt("Chem2Added") == 1 && PlayerPrefs.GetInt("Chem3Added") == 1 && PlayerPrefs.GetInt("KHobLit") == 1)
		{
			PlayerPrefs.SetInt("CPuzzleEnabled", 1);
			PlayerPrefs.Save();
			invMgrScr.RemoveDragged(caller.itemIndex);
			StartPuzzle();
		}
		// The towel works only after the puzzle is complete. The cloth is spawned at z -200,
		// parented under ItemDB, and sent Pickup with 20.
		if (!(caller.itemName != towel) && PlayerPrefs.GetInt("CPuzzleComplete") == 1)
		{
			invMgrScr.RemoveDragged(caller.itemIndex);
			GameObject cloth = (GameObject)UnityEngine.Object.Instantiate(acidCloth, new Vector3(0f, 0f, -200f), Quaternion.identity);
			cloth.transform.parent = itemDB;
			cloth.SendMessage("Pickup", 20);
		}
	}

	public virtual void Trigger()
	{
		// Until the spoon has enabled the puzzle, interacting only shows a hint.
		if (PlayerPrefs.GetInt("CPuzzleEnabled") == 1)
		{
			StartPuzzle();
		}
		else
		{
			gM.SendMessage("ChangeText", "I could use this to mix things.", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void StartPuzzle()
	{
		if (PlayerPrefs.GetInt("CPuzzleComplete") == 0)
		{
			if (PlayerPrefs.GetInt("CPuzzleEnabled") == 1)
			{
				// The prefab is instantiated once at y 4000, named Chemical_Puzzle and parented
				// here. Later calls reuse it while it exists.
				if (puzzle == null)
				{
					puzzle = (GameObject)UnityEngine.Object.Instantiate(chemPuzzlePrefab, new Vector3(0f, 4000f, 0f), Quaternion.identity);
					puzzle.name = "Chemical_Puzzle";
					puzzle.transform.parent = this.transform;
				}
				mainCam.SendMessage("SaveCameraPosition", 3);
				mainCam.SendMessage("DisableRotation");
				transitionScr.CrossFade(mainCam.camera, puzzle.transform);
			}
		}
		else if (PlayerPrefs.GetInt("CPuzzleComplete") == 1)
		{
			// Once the puzzle is complete it never reopens, and only this hint is shown.
			gM.SendMessage("ChangeText", "It's far too hot to touch.", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void MoleculeComplete()
	{
		// Saving CPuzzleComplete unlocks the towel branch in Receive and leaves the hob's flames
		// out on the next load.
		unfinished.SendMessage("FadeOut");
		transitionScr.CrossFade(mainCam.camera, origin.transform);
		PlayerPrefs.SetInt("CPuzzleComplete", 1);
		PlayerPrefs.Save();
	}

	public virtual void Main()
	{
	}
}
