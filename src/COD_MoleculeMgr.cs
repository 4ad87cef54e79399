/*
 * Turns the molecule's three rings in 45-degree steps and decides when the puzzle is solved. The
 * inner and middle rings turn one step at 70 degrees per second, only when RotateInner or
 * RotateMiddle is called. The outer ring steps by itself at 35 degrees per second, with a
 * three-second pause before each step. Each ring is sent StartRotating and EndRotating around a
 * step, and its angle is rounded to whole degrees at the end. Dots update the three colour
 * counters and start CheckScore.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class COD_MoleculeMgr : MonoBehaviour 
{
	private Transform innerRing;
	private bool rotateInner;
	private float innerDelta;
	private float innerTarget;
	/// <summary>
	/// Step count from 1 to 8. The ring's angle is capped at cycle times 45, so cycle 3 allows at
	/// most 135 degrees.
	/// </summary>
	private int innerCycle;
	
	private Transform middleRing;
	private bool rotateMiddle;
	private float middleDelta;
	private float middleTarget;
	private int middleCycle;
	
	private float outerTarget;
	private Transform outerRing;
	private bool outerPause;
	private float outerDelta;
	private int outerCycle;
	
	public int bluesCorrect;
	public int yellowsCorrect;
	public int greensCorrect;
	
	public COD_MoleculeDot currentMolecule;
	
	public void Start () 
	{
	innerRing = transform.FindChild("Molecule_InnerRing");
	rotateInner = false;
	
	middleRing = transform.FindChild("Molecule_MidRing");
	rotateMiddle = false;
	
	outerRing = transform.FindChild("Molecule_OuterRing");
	
	StartCoroutine_Auto(PauseOuterRing());
	}
	
	public void Update () 
	{
		if(rotateInner == true)
		{
			innerDelta += 70 * Time.deltaTime;
			// Degrees turned in the current step. The clamp makes it reach exactly 45, which the
			// equality test below relies on.
			innerDelta = Mathf.Clamp(innerDelta, 0, 45);
			innerRing.transform.Rotate(Vector3.forward * 70 * Time.deltaTime);
			
			float innerZ;
			// The cap trims the last frame's overshoot: a ring passing 135 degrees on step 3 is
			// set back to 135.
			innerZ = Mathf.Clamp(innerRing.transform.eulerAngles.z, 0, innerCycle * 45);
			Vector3 innerRot;
			innerRot = innerRing.transform.eulerAngles;
			innerRot.z = innerZ;
			innerRing.transform.eulerAngles = innerRot;
			
			if(innerDelta == 45)
			{
				rotateInner = false;
				innerDelta = 0;

				innerRing.SendMessage("EndRotating");
				
				float innerRound;
				Vector3 innerRoundRot;
				// Rounding after each step removes the float drift left by many small per-frame
				// rotations.
				innerRound = Mathf.Round(innerRing.localEulerAngles.z);
				innerRoundRot = innerRing.localEulerAngles;
				innerRoundRot.z = innerRound;
				innerRing.localEulerAngles = innerRoundRot;
			}
		}
		
		if(rotateMiddle == true)
		{
			middleDelta += 70 * Time.deltaTime;
			middleDelta = Mathf.Clamp(middleDelta, 0, 45);
			middleRing.transform.Rotate(Vector3.forward * 70 * Time.deltaTime);
			
			float middleZ;
			middleZ = Mathf.Clamp(middleRing.transform.eulerAngles.z, 0, middleCycle * 45);
			Vector3 middleRot;
			middleRot = middleRing.transform.eulerAngles;
			middleRot.z = middleZ;
			middleRing.transform.eulerAngles = middleRot;
			
			if(middleDelta == 45)
			{
				rotateMiddle = false;
				middleDelta = 0;

				middleRing.SendMessage("EndRotating");
				
				float middleRound;
				Vector3 middleRoundRot;
				middleRound = Mathf.Round(middleRing.localEulerAngles.z);
				middleRoundRot = middleRing.localEulerAngles;
				middleRoundRot.z = middleRound;
				middleRing.localEulerAngles = middleRoundRot;
			}
		}
		
		// The outer ring moves with no call. When its step reaches 45, PauseOuterRing sets
		// outerPause at once, so the coroutine starts only once per step.
		if(outerPause == false)
		{
			outerDelta += 35 * Time.deltaTime;
			outerDelta = Mathf.Clamp(outerDelta, 0, 45);
			outerRing.transform.Rotate(Vector3.forward * 35 * Time.deltaTime);
			
			float outerZ;
			outerZ = Mathf.Clamp(outerRing.transform.eulerAngles.z, 0, outerCycle * 45);
			Vector3 outerRot;
			outerRot = outerRing.transform.eulerAngles;
			outerRot.z = outerZ;
			outerRing.transform.eulerAngles = outerRot;
			
			if(outerDelta == 45)
			{
				StartCoroutine_Auto(PauseOuterRing());
			}
		}
	}
	
	/// <summary>
	/// Ignored while a step runs. Otherwise the cycle advances, wrapping 8 back to 1, so after step
	/// 8 ends at 360 degrees the next cap is 45.
	/// </summary>
	public void RotateInner () 
	{
	if(rotateInner == false)
	{
		innerCycle++;
		if(innerCycle == 9)
			innerCycle = 1;
		
		rotateInner = true;
		innerRing.SendMessage("StartRotating");
	}
	}
	
	public void RotateMiddle () 
	{
	if(rotateMiddle == false)
	{
		middleCycle++;
		if(middleCycle == 9)
			middleCycle = 1;
		
		middleRing.SendMessage("StartRotating");
		rotateMiddle = true;
	}
	}
	
	/// <summary>
	/// Started from Start, so the outer ring waits three seconds before its first step and after
	/// each later one. The cycle is advanced and the delta reset only after the wait, just before
	/// rotation resumes.
	/// </summary>
	public IEnumerator PauseOuterRing () 
	{
	outerPause = true;
	outerRing.SendMessage("EndRotating");
	
	float outerRound;
	Vector3 outerRoundRot;
	outerRound = Mathf.Round(outerRing.localEulerAngles.z);
	outerRoundRot = outerRing.localEulerAngles;
	outerRoundRot.z = outerRound;
	outerRing.localEulerAngles = outerRoundRot;
	
	yield return new WaitForSeconds(3);
	
	outerCycle++;
	if(outerCycle == 9)
		outerCycle = 1;
	
	outerDelta = 0;
	
	outerRing.SendMessage("StartRotating");
	outerPause = false;
	}
	
	/// <summary>
	/// Started after every counter change, but acts only when all three counters are exactly 8. It
	/// then waits 0.25 s, sends MoleculeComplete to the parent, and destroys this object 0.6 s
	/// later.
	/// </summary>
	public IEnumerator CheckScore () 
	{
	if(greensCorrect == 8 && yellowsCorrect == 8 && bluesCorrect == 8)
	{
		yield return new WaitForSeconds(0.25f);
		transform.parent.SendMessage("MoleculeComplete");
		
		yield return new WaitForSeconds(0.6f);
		Destroy(gameObject);
	}
	}
}
