/*
 * Runs a lock of three dials whose digits cycle from 0 to 9 and persist in PlayerPrefs under PN2,
 * PN3 and PN4, while the first digit stays fixed at 1. IncreaseN and DecreaseN change one digit
 * and then call UpdateNumbers. UpdateNumbers copies each digit onto a dial child and onto the
 * matching child of mainPhase, tests for the combination 1-8-7-8 and saves the digits. Reaching
 * that combination starts Phase, which records completion, fades the camera to destination and
 * fires phaseTrigger.
 */
using UnityEngine;
using System.Collections;

public class COD_PhasePuzzle : MonoBehaviour
{
	/// <summary>
	/// Digit faces: texN is shown for a digit equal to N.
	/// </summary>
	public Texture2D tex0, tex1, tex2, tex3, tex4, tex5, tex6, tex7, tex8, tex9;
	Transform n1Obj;
	/// <summary>
	/// Start sets this to 1 and nothing changes it afterwards, so the first term of the combination
	/// test always holds.
	/// </summary>
	int n1;
	Transform n2Obj;
	int n2;
	Transform n3Obj;
	int n3;
	Transform n4Obj;
	int n4;

	public GameObject mainPhase;
	Transform nP1;
	Transform nP2;
	Transform nP3;
	Transform pHit;
	public GameObject destination;
	GameObject mainCam;

	GameObject transitionMgr;
	COD_FadeCamera transitionScr;

	public GameObject phaseTrigger;
	
	/// <summary>
	/// Seeds the keys only when PN2 is absent, so saved digits and completion survive later level
	/// loads; PN3, PN4 and PComp are written only together with PN2.
	/// </summary>
	public virtual void OnLevelWasLoaded()
	{
		if(!PlayerPrefs.HasKey("PN2"))
		{
			PlayerPrefs.SetInt("PN2", 0);
			PlayerPrefs.SetInt("PN3", 0);
			PlayerPrefs.SetInt("PN4", 0);
			PlayerPrefs.SetInt("PComp", 0);
			PlayerPrefs.Save();
		}	
	}

	// Use this for initialization
	public virtual void Start () 
	{
		n1 = 1;
		n2 = PlayerPrefs.GetInt("PN2");
		n3 = PlayerPrefs.GetInt("PN3");
		n4 = PlayerPrefs.GetInt("PN4");
		// Every child looked up here is needed, since UpdateNumbers writes to the renderers of N2
		// to N4 and PhaseN2 to PhaseN4 without null checks.
		n1Obj = transform.FindChild("N1");
		n2Obj = transform.FindChild("N2");
		n3Obj = transform.FindChild("N3");
		n4Obj = transform.FindChild("N4");
		nP1 = mainPhase.transform.FindChild("PhaseN2");
		nP2 = mainPhase.transform.FindChild("PhaseN3");
		nP3 = mainPhase.transform.FindChild("PhaseN4");
		pHit = mainPhase.transform.FindChild("Phase_Dates");
		mainCam = GameObject.FindWithTag("MainCamera");
		transitionMgr = GameObject.Find("TransitionManager");
		transitionScr = (COD_FadeCamera)transitionMgr.GetComponent(typeof(COD_FadeCamera));
		// Shows the restored digits at once; this also re-saves them and can start Phase if they
		// already match while PComp is 0.
		UpdateNumbers();
	}
	
	/// <summary>
	/// Each digit is compared with 0 to 9 in turn, so a value outside that range leaves its two
	/// textures unchanged; for example n3 = 7 puts tex7 on both N3 and PhaseN3.
	/// </summary>
	public virtual void UpdateNumbers()
	{
		if(n2 == 0)
		{
			n2Obj.transform.renderer.material.mainTexture = tex0;
			nP1.transform.renderer.material.mainTexture = tex0;
		}
		if(n2 == 1)
		{
			n2Obj.transform.renderer.material.mainTexture = tex1;
			nP1.transform.renderer.material.mainTexture = tex1;
		}
		if(n2 == 2)
		{
			n2Obj.transform.renderer.material.mainTexture = tex2;
			nP1.transform.renderer.material.mainTexture = tex2;
		}
		if(n2 == 3)
		{
			n2Obj.transform.renderer.material.mainTexture = tex3;
			nP1.transform.renderer.material.mainTexture = tex3;
		}
		if(n2 == 4)
		{
			n2Obj.transform.renderer.material.mainTexture = tex4;
			nP1.transform.renderer.material.mainTexture = tex4;
		}
		if(n2 == 5)
		{
			n2Obj.transform.renderer.material.mainTexture = tex5;
			nP1.transform.renderer.material.mainTexture = tex5;
		}
		if(n2 == 6)
		{
			n2Obj.transform.renderer.material.mainTexture = tex6;
			nP1.transform.renderer.material.mainTexture = tex6;
		}
		if(n2 == 7)
		{
			n2Obj.transform.renderer.material.mainTexture = tex7;
			nP1.transform.renderer.material.mainTexture = tex7;
		}
		if(n2 == 8)
		{
			n2Obj.transform.renderer.material.mainTexture = tex8;
			nP1.transform.renderer.material.mainTexture = tex8;
		}
		if(n2 == 9)
		{
			n2Obj.transform.renderer.material.mainTexture = tex9;
			nP1.transform.renderer.material.mainTexture = tex9;
		}
		if(n3 == 0)
		{
			n3Obj.transform.renderer.material.mainTexture = tex0;
			nP2.transform.renderer.material.mainTexture = tex0;
		}
		if(n3 == 1)
		{
			n3Obj.transform.renderer.material.mainTexture = tex1;
			nP2.transform.renderer.material.mainTexture = tex1;
		}
		if(n3 == 2)
		{
			n3Obj.transform.renderer.material.mainTexture = tex2;
			nP2.transform.renderer.material.mainTexture = tex2;
		}
		if(n3 == 3)
		{
			n3Obj.transform.renderer.material.mainTexture = tex3;
			nP2.transform.renderer.material.mainTexture = tex3;
		}
		if(n3 == 4)
		{
			n3Obj.transform.renderer.material.mainTexture = tex4;
			nP2.transform.renderer.material.mainTexture = tex4;
		}
		if(n3 == 5)
		{
			n3Obj.transform.renderer.material.mainTexture = tex5;
			nP2.transform.renderer.material.mainTexture = tex5;
		}
		if(n3 == 6)
		{
			n3Obj.transform.renderer.material.mainTexture = tex6;
			nP2.transform.renderer.material.mainTexture = tex6;
		}
		if(n3 == 7)
		{
			n3Obj.transform.renderer.material.mainTexture = tex7;
			nP2.transform.renderer.material.mainTexture = tex7;
		}
		if(n3 == 8)
		{
			n3Obj.transform.renderer.material.mainTexture = tex8;
			nP2.transform.renderer.material.mainTexture = tex8;
		}
		if(n3 == 9)
		{
			n3Obj.transform.renderer.material.mainTexture = tex9;
			nP2.transform.renderer.material.mainTexture = tex9;
		}
		if(n4 == 0)
		{
			n4Obj.transform.renderer.material.mainTexture = tex0;
			nP3.transform.renderer.material.mainTexture = tex0;
		}
		if(n4 == 1)
		{
			n4Obj.transform.renderer.material.mainTexture = tex1;
			nP3.transform.renderer.material.mainTexture = tex1;
		}
		if(n4 == 2)
		{
			n4Obj.transform.renderer.material.mainTexture = tex2;
			nP3.transform.renderer.material.mainTexture = tex2;
		}
		if(n4 == 3)
		{
			n4Obj.transform.renderer.material.mainTexture = tex3;
			nP3.transform.renderer.material.mainTexture = tex3;
		}
		if(n4 == 4)
		{
			n4Obj.transform.renderer.material.mainTexture = tex4;
			nP3.transform.renderer.material.mainTexture = tex4;
		}
		if(n4 == 5)
		{
			n4Obj.transform.renderer.material.mainTexture = tex5;
			nP3.transform.renderer.material.mainTexture = tex5;
		}
		if(n4 == 6)
		{
			n4Obj.transform.renderer.material.mainTexture = tex6;
			nP3.transform.renderer.material.mainTexture = tex6;
		}
		if(n4 == 7)
		{
			n4Obj.transform.renderer.material.mainTexture = tex7;
			nP3.transform.renderer.material.mainTexture = tex7;
		}
		if(n4 == 8)
		{
			n4Obj.transform.renderer.material.mainTexture = tex8;
			nP3.transform.renderer.material.mainTexture = tex8;
		}
		if(n4 == 9)
		{
			n4Obj.transform.renderer.material.mainTexture = tex9;
			nP3.transform.renderer.material.mainTexture = tex9;
		}
		
		// PComp makes completion fire only once: Phase sets it to 1 before its first yield, and
		// StartCoroutine runs that part immediately, so later calls with the same digits skip this
		// branch.
		if(n1 == 1 && n2 == 8 && n3 == 7 && n4 == 8 && PlayerPrefs.GetInt("PComp") == 0)
			StartCoroutine(Phase());
		// Saving after the test means every change, including the one that completes the puzzle,
		// is restored on reload.
		PlayerPrefs.SetInt("PN2", n2);
		PlayerPrefs.SetInt("PN3", n3);
		PlayerPrefs.SetInt("PN4", n4);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A number other than 2, 3 or 4 changes nothing but still refreshes and saves; for example n2
	/// at 9 becomes 10 and wraps to 0.
	/// </summary>
	public virtual void IncreaseN(int number)
	{
		if(number == 2)
		{
			n2 ++;
			if(n2 == 10)
				n2 = 0;
		}
		if(number == 3)
		{
			n3 ++;
			if(n3 == 10)
				n3 = 0;
		}
		if(number == 4)
		{
			n4 ++;
			if(n4 == 10)
				n4 = 0;
		}
		UpdateNumbers();
	}

	/// <summary>
	/// Wraps downward; for example n4 at 0 becomes -1 and then 9.
	/// </summary>
	public virtual void DecreaseN(int number)
	{
		if(number == 2)
		{
			n2 --;
			if(n2 == -1)
				n2 = 9;
		}
		if(number == 3)
		{
			n3 --;
			if(n3 == -1)
				n3 = 9;
		}
		if(number == 4)
		{
			n4 --;
			if(n4 == -1)
				n4 = 9;
		}
		UpdateNumbers();
	}

	/// <summary>
	/// Completion is saved before the crossfade and the one-second wait; Trigger is sent without
	/// requiring a receiver.
	/// </summary>
	public virtual IEnumerator Phase()
	{
		PlayerPrefs.SetInt("PComp", 1);
		PlayerPrefs.Save();
		transitionScr.CrossFade(mainCam.camera, destination.transform);
		yield return new WaitForSeconds(1);
		phaseTrigger.SendMessage("Trigger", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main () 
	{	
	}
}
