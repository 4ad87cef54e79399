/*
 * Moves one block of a sliding-block puzzle on a grid whose cells are 1.22 units apart. Select
 * casts rays from the block to count the free cells in each direction and stores clamp limits from
 * them. Update waits until the pointer has moved a fifth of the parent's ppu, locks movement to
 * the larger axis, and slides the block by the parent's normDelta within those limits. Deselect
 * picks a grid point from the parent's pointArray, and Update eases the block onto it. A key block
 * that comes to rest on exitPoint sends EndPuzzle to the parent.
 */
using UnityEngine;

public class COD_SlidingBlock : MonoBehaviour {

	private Transform pM;
	private COD_SlidingPuzzle pMScript;
	private Vector3 target;
	private bool dropped;

	/// <summary>
	/// Block size in cells. It offsets the left and top limits, and a value of 1 triggers the extra
	/// raycasts in Select.
	/// </summary>
	public int h;
	public int w;

	// The key block ends the puzzle when it comes to rest on the exit grid point.
	public bool keyBlock;
	public Vector2 exitPoint;

	private GameObject gM;
	private COD_GameManager gMScript;

	public bool selected;
	private Vector3 newVel;
	private Vector3 clampedVel;
	
	private Vector2 closestPos;

	private RaycastHit leftHit;
	private RaycastHit rightHit;
	private RaycastHit topHit;
	private RaycastHit botHit;

	/// <summary>
	/// Local-space drag limits, written by Select and read by setVelocity.
	/// </summary>
	public float maxRight;
	public float maxLeft;
	public float maxTop;
	public float maxBot;

	private RaycastHit leftHit2;
	private RaycastHit rightHit2;
	private RaycastHit topHit2;
	private RaycastHit botHit2;

	private float maxRight2;
	private float maxLeft2;
	private float maxTop2;
	private float maxBot2;

	private bool activated;
	private Vector2 exitPos;
	private int direction;

	public virtual void Start () {
		pM = transform.parent;
		pMScript = (COD_SlidingPuzzle)pM.GetComponent(typeof(COD_SlidingPuzzle));

		gM = GameObject.Find("GameManager");
		gMScript = (COD_GameManager)gM.GetComponent(typeof(COD_GameManager));

		selected = false;
		activated = false;
		dropped = false;
	}

	public virtual void Select () {
		selected = true;

		// The hit distance is bucketed into whole cells of 1.22, capped at three. For example, a
		// hit 2.8 away counts as two cells, so maxRight becomes x + 2.44, and a hit closer than
		// 1.22 allows no movement. If nothing is hit within 10, the limit keeps its previous
		// value.
		if(Physics.Raycast(transform.position, Vector3.right, out rightHit, 10)) {
			if(rightHit.distance >= 3.66f) maxRight = transform.localPosition.x+(1.22f*3);
			else if(rightHit.distance >= 2.44f) maxRight = transform.localPosition.x+(1.22f*2);
			else if(rightHit.distance >= 1.22f) maxRight = transform.localPosition.x+(1.22f*1);
			else maxRight = transform.localPosition.x;
		}
		if(Physics.Raycast(transform.position, Vector3.left, out leftHit, 10)) {
			// Left and top limits also add or subtract a block-size term. For example, with three
			// free cells and w = 2, maxLeft is x − 3.66 + 2.44 = x − 1.22.
			if(leftHit.distance >= 3.66f) maxLeft = transform.localPosition.x-(1.22f*3)+(1.22f*w);
			else if(leftHit.distance >= 2.44f) maxLeft = transform.localPosition.x-(1.22f*2)+(1.22f*w);
			else if(leftHit.distance >= 1.22f) maxLeft = transform.localPosition.x-(1.22f*1)+(1.22f*w);
			else maxLeft = transform.localPosition.x;
		}
		if(Physics.Raycast(transform.position, Vector3.up, out topHit, 10)) {
			if(topHit.distance >= 3.66f) maxTop = transform.localPosition.y+(1.22f*3)-(1.22f*h);
			else if(topHit.distance >= 2.44f) maxTop = transform.localPosition.y+(1.22f*2)-(1.22f*h);
			else if(topHit.distance >= 1.22f) maxTop = transform.localPosition.y+(1.22f*1)-(1.22f*h);
			else maxTop = transform.localPosition.y;
		}
		if(Physics.Raycast(transform.position, Vector3.down, out botHit, 10)) {
			if(botHit.distance >= 3.66f) maxBot = transform.localPosition.y-(1.22f*3);
			else if(botHit.distance >= 2.44f) maxBot = transform.localPosition.y-(1.22f*2);
			else if(botHit.distance >= 1.22f) maxBot = transform.localPosition.y-(1.22f*1);
			else maxBot = transform.localPosition.y;
			dropped = false;
		}

		if(w == 1) {
			// For a block one cell wide, a second pair of rays is cast from one cell to the left.
			// Whichever hit is nearer sets the vertical limit.
			if(Physics.Raycast(new Vector3(transform.position.x-1.22f,transform.position.y,transform.position.z), Vector3.up, out topHit2, 10)) {
				if(topHit2.distance >= 3.66f) maxTop2 = transform.localPosition.y+(1.22f*3);
				else if(topHit2.distance >= 2.44f) maxTop2 = transform.localPosition.y+(1.22f*2);
				else if(topHit2.distance >= 1.22f) maxTop2 = transform.localPosition.y+(1.22f*1);
				else maxTop2 = transform.localPosition.y;
				if(topHit2.distance < topHit.distance) maxTop = maxTop2;
			}
			if(Physics.Raycast(new Vector3(transform.position.x-1.22f,transform.position.y,transform.position.z), Vector3.down, out botHit2, 10)) {
				if(botHit2.distance >= 3.66f) maxBot2 = transform.localPosition.y-(1.22f*3);
				else if(botHit2.distance >= 2.44f) maxBot2 = transform.localPosition.y-(1.22f*2);
				else if(botHit2.distance >= 1.22f) maxBot2 = transform.localPosition.y-(1.22f*1);
				else maxBot2 = transform.localPosition.y;
				if(botHit2.distance < botHit.distance) maxBot = maxBot2;
			}
		}

		if(h == 1) {
			// In the same way, for a block one cell high, rays cast from one cell up can replace
			// the horizontal limits when their hit is nearer.
			if(Physics.Raycast(new Vector3(transform.position.x,transform.position.y+1.22f,transform.position.z), Vector3.right, out rightHit2, 10)) {
				if(rightHit2.distance >= 3.66f) maxRight2 = transform.localPosition.x+(1.22f*3);
				else if(rightHit2.distance >= 2.44f) maxRight2 = transform.localPosition.x+(1.22f*2);
				else if(rightHit2.distance >= 1.22f) maxRight2 = transform.localPosition.x+(1.22f*1);
				else maxRight2 = transform.localPosition.x;
				if(rightHit2.distance < rightHit.distance) maxRight = maxRight2;
			}
			if(Physics.Raycast(new Vector3(transform.position.x,transform.position.y+1.22f,transform.position.z), Vector3.left, out leftHit2, 10)) {
				if(leftHit2.distance >= 3.66f) maxLeft2 = transform.localPosition.x-(1.22f*3);
				else if(leftHit2.distance >= 2.44f) maxLeft2 = transform.localPosition.x-(1.22f*2);
				else if(leftHit2.distance >= 1.22f) maxLeft2 = transform.localPosition.x-(1.22f*1);
				else maxLeft2 = transform.localPosition.x;
				if(leftHit2.distance < leftHit.distance) maxLeft = maxLeft2;
			}
		}
	}

	public virtual void Deselect () {
		// Scans the grid points in order and takes the first one within 0.61 (half a cell) of the
		// block's local x,y, with z fixed at 1. If no point is that close, target keeps its
		// previous value.
		for(int i = 0; i < pMScript.pointArray.length; i++) {
			closestPos = (Vector2)pMScript.pointArray[i];
			float dist = Vector2.Distance(closestPos,new Vector2(transform.localPosition.x,transform.localPosition.y));
			if(dist < 0.61f) {
				target.x = closestPos.x;
				target.y = closestPos.y;
				target.z = 1;
				break;
			}
		}
		selected = false;
		activated = false;
		dropped = true;
	}

	public virtual void Update () {
		if(selected) {
			if(!activated) {
				// impact and cM are read from COD_GameManager. With a 1024-pixel-high screen, ppu
				// is 200, so the two must be more than 40 apart before the drag starts.
				float mag = Vector2.Distance(gMScript.impact,gMScript.cM);
				if(mag > pMScript.ppu/5) {
					activated = true;
					exitPos = gMScript.cM;

					// The distance between (0,a) and (0,b) is just |a−b|, so these are the
					// horizontal and vertical offsets. A tie selects vertical movement (direction
					// 0).
					float xDiff = Vector2.Distance(new Vector2(0,gMScript.impact.x),new Vector2(0,exitPos.x));
					float yDiff = Vector2.Distance(new Vector2(0,gMScript.impact.y),new Vector2(0,exitPos.y));
					if(xDiff > yDiff) direction = 1;
					else direction = 0;
				}
			}
			// The chosen axis stays locked until Deselect clears activated.
			if(activated) setVelocity(direction);
		}

		// After release the block closes 15 × deltaTime of the remaining gap each frame. The key
		// check runs only once the position matches target, which Unity's Vector3 comparison
		// judges approximately.
		if(!selected && dropped && (transform.localPosition != target)) transform.localPosition = Vector3.Lerp(transform.localPosition,target, 15*Time.deltaTime);
		// Sent once: the block is no longer the key afterwards.
		else if(keyBlock && !selected && dropped && new Vector2(target.x,target.y) == exitPoint) {
			keyBlock = false;
			pM.SendMessage("EndPuzzle");
		}
	}

	/// <summary>
	/// d = 1 adds normDelta.x to x, and d = 0 subtracts normDelta.y from y. Each result is clamped
	/// to the limits set in Select.
	/// </summary>
	public virtual void setVelocity (int d) {
		if(d == 1) {
			Vector3 position = transform.localPosition;
			position.x = position.x+pMScript.normDelta.x;
			position.x = Mathf.Clamp(position.x,maxLeft,maxRight);
			float clampX = position.x;
			transform.localPosition = new Vector3(clampX,transform.localPosition.y,transform.localPosition.z);
		}
		if(d == 0) {
			Vector3 position = transform.localPosition;
			position.y = position.y-pMScript.normDelta.y;
			position.y = Mathf.Clamp(position.y,maxBot,maxTop);
			float clampY = position.y;
			transform.localPosition = new Vector3(transform.localPosition.x,clampY,transform.localPosition.z);
		}
	}
}
