/*
 * Moves a sliding tile one 6.25-unit step along an open axis. Select casts forward rays from four
 * child sensors to choose the open directions and records the start position. While the tile is
 * selected and input is held, Update drags it by the parent grid puzzle's normDelta, clamped to
 * one step. Deselect snaps the tile to an end, or, if it is released midway, sets clamp so that
 * Update glides it to an end and then calls Deselect again. Update also flags whether the tile
 * rests at its destination.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;

[System.Serializable]
public class COD_PuzzlePiece : MonoBehaviour
{
	/// <summary>
	/// Only x and y of this target are compared, within 0.1, to set correct.
	/// </summary>
	public Vector3 destination;
	public bool selected;
	
	private Transform sensorL;
	private RaycastHit sensorLHit;
	private Transform sensorR;
	private RaycastHit sensorRHit;
	private Transform sensorT;
	private RaycastHit sensorTHit;
	private Transform sensorB;
	private RaycastHit sensorBHit;
	private GameObject inputMgr;
	private COD_GameManager inputMgrScr;
	private Transform puzzleMgr;
	private COD_GridPuzzle pMScr;
	
	
	public Vector3 startPosition;
	public bool moveLeft;
	public bool moveRight;
	public bool moveUp;
	public bool moveDown;
	/// <summary>
	/// Set by Deselect when the tile is released strictly between the ends of its step; Update then
	/// moves it to an end.
	/// </summary>
	public bool clamp;
	
	public object correct;
	
	public bool moveable;
	
	
	/// <summary>
	/// Needs a GameManager object with COD_GameManager and a parent with COD_GridPuzzle; Update
	/// reads both while the tile is selected.
	/// </summary>
	public void Start()
	{
	sensorL = this.transform.FindChild("LeftSensor");
	sensorR = this.transform.FindChild("RightSensor");
	sensorT = this.transform.FindChild("TopSensor");
	sensorB = this.transform.FindChild("BotSensor");
		
	inputMgr = GameObject.Find("GameManager");
	inputMgrScr = inputMgr.GetComponent<COD_GameManager>();
	puzzleMgr = this.transform.parent;
	pMScr = puzzleMgr.GetComponent<COD_GridPuzzle>();
	
	}
	
	/// <summary>
	/// Transform.position returns a copy, so one axis is changed on a local value that is then
	/// written back.
	/// </summary>
	private void SetX(float value)
	{
	Vector3 pos = transform.position;
	pos.x = value;
	transform.position = pos;
	}
	
	private void SetY(float value)
	{
	Vector3 pos = transform.position;
	pos.y = value;
	transform.position = pos;
	}
	
	public void Select()
	{
	
		if(!selected)
		{
		// Volume scales with the global setting, e.g. a soundVolume of 50 gives 0.5.
		audio.volume = (.01f) * COD_GameManager.soundVolume;
		startPosition = transform.position;
		// Rounded to two decimals, e.g. 3.14159 becomes 3.14, and both step ends are measured from
		// this value.
		startPosition.x = Mathf.Round(startPosition.x * 100) / 100;
		startPosition.y = Mathf.Round(startPosition.y * 100) / 100;
		
		
			if(moveable)
			{
			
				// A direction opens only if its sensor lies within ±10 and its ray hits a collider
				// not tagged 3x3Piece; a neighbouring tile closes it, and a miss leaves the flag
				// unchanged.
				if(sensorL.transform.position.x > -10 && Physics.Raycast(sensorL.transform.position, Vector3.forward, out sensorLHit, 10f))
				{
					if(sensorLHit.collider.tag == "3x3Piece")
					{
					moveLeft = false;
					}
					else
					{
					moveLeft = true;
					selected = true;
					}
				}
				if(sensorR.transform.position.x < 10 && Physics.Raycast(sensorR.transform.position, Vector3.forward, out sensorRHit, 10f))
				{
					if(sensorRHit.collider.tag == "3x3Piece")
					{
					moveRight = false;
					}
					else
					{
					moveRight = true;
					selected = true;
					}
				}
				if(sensorT.transform.position.y < 10 && Physics.Raycast(sensorT.transform.position, Vector3.forward, out sensorTHit, 10f))
				{
					if(sensorTHit.collider.tag == "3x3Piece")
					{
					moveUp = false;
					}
					else
					{
					moveUp = true;
					selected = true;
					}
				}
				if(sensorB.transform.position.y > -10 && Physics.Raycast(sensorB.transform.position, Vector3.forward, out sensorBHit, 10f))
				{
					if(sensorBHit.collider.tag == "3x3Piece")
					{
					moveDown = false;
					}
					else
					{
					moveDown = true;
					selected = true;
					}
				}
			}
		
		}
	}
	
	public void Deselect()
	{
	
		if(selected)
		{
		// Reset first, then set again below only while some direction is still midway.
		clamp = false;
		
			if(moveUp)
			{
			
				// Strictly between start and the full step, the flag stays set for Update to
				// finish; otherwise the tile snaps to the nearer end, plays the sound and drops
				// the direction, and the other three directions do the same.
				if(transform.position.y < startPosition.y + 6.25f && transform.position.y > startPosition.y)
				{
					if(!clamp)
					clamp = true;
				}
				else
				{
					if(transform.position.y >= startPosition.y + 6.25f)
					{
						SetY(startPosition.y + 6.25f);
					}
					if(transform.position.y <= startPosition.y)
					{
						SetY(startPosition.y);
					}
				audio.Play();
				moveUp = false;
				}
			}
			
			if(moveDown)
			{
				if(transform.position.y > startPosition.y - 6.25f && transform.position.y < startPosition.y)
				{
					if(!clamp)
					clamp = true;
				}
				else
				{
					if(transform.position.y <= startPosition.y - 6.25f)
					{
						SetY(startPosition.y - 6.25f);
					}
					if(transform.position.y >= startPosition.y)
					{
						SetY(startPosition.y);
					}
				audio.Play();
				moveDown = false;
				}
			}
			
			if(moveLeft)
			{
				if(transform.position.x > startPosition.x - 6.25f && transform.position.x < startPosition.x)
				{
					if(!clamp)
					clamp = true;
				}
				else
				{
					if(transform.position.x <= startPosition.x - 6.25f)
					{
						SetX(startPosition.x - 6.25f);
					}
					if(transform.position.x >= startPosition.x)
					{
						SetX(startPosition.x);
					}
				audio.Play();
				moveLeft = false;
				}
			}
			
			if(moveRight)
			{
				if(transform.position.x < startPosition.x + 6.25f && transform.position.x > startPosition.x)
				{
					if(!clamp)
					clamp = true;
				}
				else
				{
					if(transform.position.x >= startPosition.x + 6.25f)
					{
						SetX(startPosition.x + 6.25f);
					}
					if(transform.position.x <= startPosition.x)
					{
						SetX(startPosition.x);
					}
				audio.Play();
				moveRight = false;
				}
			}
			
			// A pending glide keeps its direction set, so the tile stays selected until Update
			// completes it.
			if(!moveLeft && !moveRight && !moveUp && !moveDown)
			selected = false;
		}
	}
	
	public void Update()
	{
	
	
		// Each frame subtracts normDelta and clamps to one step, e.g. start x 0 moving right keeps
		// x between 0 and 6.25.
		if(selected && inputMgrScr.inputDown)
		{
		
			if(moveRight)
			{
				SetX(transform.position.x - pMScr.normDelta.x);
				SetX(Mathf.Clamp(transform.position.x, startPosition.x, startPosition.x + 6.25f));
			}
			if(moveLeft)
			{
				SetX(transform.position.x - pMScr.normDelta.x);
				SetX(Mathf.Clamp(transform.position.x, startPosition.x - 6.25f, startPosition.x));
			}
			if(moveUp)
			{
				SetY(transform.position.y - pMScr.normDelta.y);
				SetY(Mathf.Clamp(transform.position.y, startPosition.y, startPosition.y + 6.25f));
			}
			if(moveDown)
			{
				SetY(transform.position.y - pMScr.normDelta.y);
				SetY(Mathf.Clamp(transform.position.y, startPosition.y - 6.25f, startPosition.y));
			}
		}
		
		// Each branch moves 20 units per second toward one end; on arrival it snaps, plays the
		// sound, clears its flag and calls Deselect to settle selection.
		if(clamp)
		{
		
			if(moveUp)
			{
			
				if(transform.position.y >= startPosition.y + 6.24f)
				{
					SetY(startPosition.y + 6.25f);
					SetY(Mathf.Clamp(transform.position.y, startPosition.y, startPosition.y + 6.25f));
					audio.Play();
					moveUp = false;
					Deselect();
				}
				else if(transform.position.y <= startPosition.y + 6.25f)
				{
					// The step completes when at most 4.125 remains: with start y 0, a release at
					// 3 leaves 3.25 and slides up to 6.25, while a release at 1 leaves 5.25 and
					// slides back to 0.
					if(startPosition.y + 6.25f - transform.position.y <= 4.125f)
					{
					SetY(transform.position.y + 20 * Time.deltaTime);
					SetY(Mathf.Clamp(transform.position.y, startPosition.y, startPosition.y + 6.25f));
					}
					else
					{
					SetY(transform.position.y - 20 * Time.deltaTime);
					SetY(Mathf.Clamp(transform.position.y, startPosition.y, startPosition.y + 6.25f));
						if(transform.position.y <= startPosition.y)
						{
						SetY(startPosition.y);
						audio.Play();
						moveUp = false;
						Deselect();
						}
					}
				}
			}
			
			if(moveDown)
			{
				if(transform.position.y <= startPosition.y - 6.24f)
				{
					SetY(startPosition.y - 6.25f);
					SetY(Mathf.Clamp(transform.position.y, startPosition.y - 6.25f, startPosition.y));
					audio.Play();
					moveDown = false;
					Deselect();
				}
				else if(transform.position.y >= startPosition.y - 6.25f)
				{
					// Mirrors the upward rule: with start y 0, a release at −3 gives −3.25 ≥
					// −4.125 and continues down to −6.25.
					if(startPosition.y - 6.25f - transform.position.y >= -4.125f)
					{
					SetY(transform.position.y - 20 * Time.deltaTime);
					SetY(Mathf.Clamp(transform.position.y, startPosition.y - 6.25f, startPosition.y));
					}
					else
					{
					SetY(transform.position.y + 20 * Time.deltaTime);
					SetY(Mathf.Clamp(transform.position.y, startPosition.y - 6.25f, startPosition.y));
						
						if(transform.position.y >= startPosition.y)
						{
						SetY(startPosition.y);
						audio.Play();
						moveDown = false;
						Deselect();
						}
					}
				}
			}
			
			if(moveLeft)
			{
				if(transform.position.x <= startPosition.x - 6.24f)
				{
					SetX(startPosition.x - 6.25f);
					SetX(Mathf.Clamp(transform.position.x, startPosition.x - 6.25f, startPosition.x));
					audio.Play();
					moveLeft = false;
					Deselect();
				}
				else if(transform.position.x >= startPosition.x - 6.25f)
				{
					if(startPosition.x - 6.25f - transform.position.x >= -4.125f)
					{
					SetX(transform.position.x - 20 * Time.deltaTime);
					SetX(Mathf.Clamp(transform.position.x, startPosition.x - 6.25f, startPosition.x));
					}
					else
					{
					SetX(transform.position.x + 20 * Time.deltaTime);
					SetX(Mathf.Clamp(transform.position.x, startPosition.x - 6.25f, startPosition.x));
						
						if(transform.position.x >= startPosition.x)
						{
						SetX(startPosition.x);
						audio.Play();
						moveLeft = false;
						Deselect();
						}
					}
				}
			}
			
			if(moveRight)
			{
				if(transform.position.x >= startPosition.x + 6.24f)
				{
					SetX(startPosition.x + 6.25f);
					
					audio.Play();
					moveRight = false;
					Deselect();
				}
				else if(transform.position.x <= startPosition.x + 6.25f)
				{
					// Same 4.125 rule as upward, measured on x toward start x plus 6.25.
					if(startPosition.x + 6.25f - transform.position.x <= 4.125f)
					{
					SetX(transform.position.x + 20 * Time.deltaTime);
					SetX(Mathf.Clamp(transform.position.x, startPosition.x, startPosition.x + 6.25f));
					}
					else
					{
					SetX(transform.position.x - 20 * Time.deltaTime);
					SetX(Mathf.Clamp(transform.position.x, startPosition.x, startPosition.x + 6.25f));
					
						if(transform.position.x <= startPosition.x)
						{
						SetX(startPosition.x);
						audio.Play();
						moveRight = false;
						Deselect();
						}
					}
				}
			}
		}
		
	// Both x and y must lie within 0.1 of destination and z is ignored, e.g. destination x 6.25
	// accepts x from 6.15 to 6.35.
	if(transform.position.x <= destination.x + .1f && transform.position.x >= destination.x - .1f && transform.position.y <= destination.y + .1f && transform.position.y >= destination.y - .1f)
	correct = true;
	else
	correct = false;
	}
}
