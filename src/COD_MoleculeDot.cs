/*
 * Moves one coloured dot between the slots of concentric rings and keeps the manager's per-colour
 * tally of correctly placed dots. Each dot is the child of a slot transform, and that slot's
 * parent carries COD_InnerRings, so the ring is read from the grandparent. Actions picks a free
 * slot and reparents the dot to it. Update then slides the dot into that slot over several frames,
 * and on arrival CheckPosition re-reads the ring and adjusts COD_MoleculeMgr's counters. The
 * manager reference is set in Start, so Actions and Update depend on Start having run.
 */
using UnityEngine;

[System.Serializable]
public class COD_MoleculeDot : MonoBehaviour
{
	
	public Material yellowMat;
	public Material greenMat;
	public Material blueMat;
	
	/// <summary>
	/// Set only while one CheckPosition call runs, so a nested call made during it does nothing.
	/// </summary>
	private bool checkingPosition;
	
	public GameObject centre;
	public GameObject innerRing; 
	public GameObject middleRing;
	public GameObject outerRing;
	
	public GameObject markerPrefab;
	private GameObject marker;
	private bool markerSnap;
	public GameObject manager;
	private COD_MoleculeMgr mgrScr;
	
	
	private Transform currentRingObj;
	public  COD_InnerRings currentRing;
	
	private Transform upperRing;
	private COD_InnerRings upperRingScr;
	private Transform lowerRing;
	private COD_InnerRings lowerRingScr;
	
	private Transform lowerTarget;
	private bool lTFree;
	private float lowerDist;
	private bool moveToL;
	
	private Transform upperTarget;
	private bool uTFree;
	private float upperDist;
	private bool moveToU;
	private Vector3 currentPosition;
	
	
	private bool move;
	private float speed;
	/// <summary>
	/// Colour code: 1 is green and scores on ring 3, 2 is blue on ring 2, and 3 is yellow on ring
	/// 1, as applied by Start and CheckPosition.
	/// </summary>
	public int type;
	/// <summary>
	/// Whether this dot is currently counted in the manager's tally. CheckPosition changes a
	/// counter only when the dot enters or leaves its matching ring, so repeated checks in the same
	/// place never count twice.
	/// </summary>
	public bool wasCorrect;
	
	public void Start () {
		if(type == 1)
			renderer.material = greenMat;
		if(type == 2)
			renderer.material = blueMat;
		if(type == 3)
			renderer.material = yellowMat;
			
		mgrScr = manager.GetComponent<COD_MoleculeMgr>();
		move = false;
		speed = 0;
		wasCorrect = false;
		checkingPosition = false;
		// First check runs with wasCorrect false, so a dot that starts on its matching ring is
		// counted once at load.
		CheckPosition(0);
	}
	
	public void Actions () {
		
		// Slot then ring is two levels up; this is re-read on every call because earlier moves
		// reparent the dot.
		currentRingObj = transform.parent.transform.parent;
		currentRing = currentRingObj.GetComponent<COD_InnerRings>();
		// Registering here makes Update draw this dot's debug rays.
		mgrScr.currentMolecule = this;
		
		// Rings above 0 look for a neighbouring slot along the slot's forward axis and do nothing
		// while the ring turns; ring 0 scans the inner ring's slots in the else branch.
		if(currentRing.ring > 0)
		{
		if(currentRing.rotating == false)
		{
			RaycastHit lowerHit;
			RaycastHit upperHit;
			
			// The ray starts half a unit from the slot in world z and reaches 10 units. If it hits
			// nothing, the opposite direction is not tried.
			if (Physics.Raycast(new Vector3(transform.parent.position.x, transform.parent.position.y, transform.parent.position.z - 0.5f), transform.parent.forward, out lowerHit, 10)) 
			{
				lowerTarget = lowerHit.collider.transform;
				lowerRing = lowerTarget.transform.parent;
				lowerRingScr = lowerRing.GetComponent<COD_InnerRings>();
				// A slot with no children is free. Reparenting first turns the old offset into a
				// local offset, which Update then reduces to zero.
				if(lowerTarget.childCount == 0)
				{
					transform.parent = lowerTarget;
					currentPosition = transform.localPosition;
					move = true;
					speed = 0;
					audio.volume = 0.01f * COD_GameManager.soundVolume;
					audio.Play();
				}
				else
				{
					// Only when the forward slot is occupied is the backward direction tried, with
					// the same origin and range.
					if(Physics.Raycast(new Vector3(transform.parent.position.x, transform.parent.position.y, transform.parent.position.z - 0.5f), -transform.parent.forward, out upperHit, 10)) 
					{
						upperTarget = upperHit.collider.transform;
						upperRing = upperTarget.transform.parent;
						upperRingScr = upperRing.GetComponent<COD_InnerRings>();
						if(upperTarget.childCount == 0)
						{
							transform.parent = upperTarget;
							currentPosition = transform.localPosition;
							move = true;
							speed = 0;
							audio.volume = 0.01f * COD_GameManager.soundVolume;
							audio.Play();
						}
						else
						{
							// Both neighbours are occupied, so the ring's own Actions is called
							// instead, except on ring 3 or while it turns.
							if(currentRing.ring < 3 && currentRing.rotating == false)
								currentRing.Actions();
						}
					}
				}
			}
		}
		}
		else
		{
			// From ring 0, slots P1 to P8 of the inner ring are tried in order and the first
			// without children is taken. If all eight are filled, upperTarget ends null and the
			// dot stays put.
			upperRing = innerRing.transform;
			upperTarget = null;
			
			upperTarget = upperRing.FindChild("P1");
				if(upperTarget.childCount == 0) { }
				else
				{
					upperTarget = upperRing.FindChild("P2");
					if(upperTarget.childCount == 0) { }
					else
					{
						upperTarget = upperRing.FindChild("P3");
						if(upperTarget.childCount == 0) { }
						else
						{
							upperTarget = upperRing.FindChild("P4");
							if(upperTarget.childCount == 0) { }
							else
							{
								upperTarget = upperRing.FindChild("P5");
								if(upperTarget.childCount == 0) { }
								else
								{
									upperTarget = upperRing.FindChild("P6");
									if(upperTarget.childCount == 0) { }
									else
									{
										upperTarget = upperRing.FindChild("P7");
										if(upperTarget.childCount == 0) { }
										else
										{
											upperTarget = upperRing.FindChild("P8");
											if(upperTarget.childCount == 0) { }
											else
												upperTarget = null;
										}
									}
								}
							}
						}
					}
				}
			
			if(upperTarget != null)
			{
				transform.parent = upperTarget;
				currentPosition = transform.localPosition;
				move = true;
				speed = 0;
				audio.volume = 0.01f * COD_GameManager.soundVolume;
				audio.Play();
			}
		}
	}
		
	public void Release () {
	}

	public void Update () {
		if(mgrScr.currentMolecule == this)
		{
		Debug.DrawRay(new Vector3(transform.parent.position.x, transform.parent.position.y, transform.parent.position.z - 0.5f), transform.parent.forward);
		Debug.DrawRay(new Vector3(transform.parent.position.x, transform.parent.position.y, transform.parent.position.z - 0.5f), -transform.parent.forward);
		}
		
		if(move == true)
		{
			// Speed grows by 10 per second and the lerp factor is speed times deltaTime, so the
			// slide accelerates. At 60 fps the first factor is about 0.167 × 0.0167 ≈ 0.003; after
			// half a second speed is 5 and the factor is about 0.083.
			speed += 10 * Time.deltaTime;
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0, 0, 0), speed * Time.deltaTime);
			float dist;
			dist = Vector3.Distance(transform.localPosition, new Vector3(0, 0, 0));
			
			// Within 0.01 of the slot the dot snaps exactly onto it and stops, and only then is
			// its new ring scored.
			if(dist < 0.01f)
			{
				transform.localPosition = new Vector3(0, 0, 0);
				speed = 0;
				move = false;
				CheckPosition(1);
			}
		}
	}
	
	/// <summary>
	/// Compares the ring number with the dot's type and moves the matching manager counter by one
	/// on each transition, starting CheckScore after every change.
	/// </summary>
	public void CheckPosition (int hasMoved) {
		if(!checkingPosition)
		{
			checkingPosition = true;
			currentRingObj = transform.parent.transform.parent;
			currentRing = currentRingObj.GetComponent<COD_InnerRings>();
			
			if(type == 1)
			{
				if(currentRing.ring == 3)
				{
					if(wasCorrect == false)
					{
						wasCorrect = true;
						mgrScr.greensCorrect++;
						mgrScr.StartCoroutine_Auto(mgrScr.CheckScore());
					}	
				}
				else if(wasCorrect == true)
				{
					wasCorrect = false;
					mgrScr.greensCorrect--;
					mgrScr.StartCoroutine_Auto(mgrScr.CheckScore());
				}
			}
			
			if(type == 2)
			{
				if(currentRing.ring == 2)
				{
					if(wasCorrect == false)
					{
						wasCorrect = true;
						mgrScr.bluesCorrect++;
						mgrScr.StartCoroutine_Auto(mgrScr.CheckScore());
					}	
				}
				else if(wasCorrect == true)
				{
					wasCorrect = false;
					mgrScr.bluesCorrect--;
					mgrScr.StartCoroutine_Auto(mgrScr.CheckScore());
				}
			}
			
			if(type == 3)
			{
				if(currentRing.ring == 1)
				{
					if(wasCorrect == false)
					{
						wasCorrect = true;
						mgrScr.yellowsCorrect++;
						mgrScr.StartCoroutine_Auto(mgrScr.CheckScore());
					}	
				}
				else if(wasCorrect == true)
				{
					wasCorrect = false;
					mgrScr.yellowsCorrect--;
					mgrScr.StartCoroutine_Auto(mgrScr.CheckScore());
				}
			}
		}
		// Cleared outside the if, so the flag never stays set after a call returns.
		checkingPosition = false;
	}
}
