/*
 * Look camera that adds the game manager's mouse delta dM to yaw and pitch each frame and clamps
 * pitch to minY..maxY. It eases its local rotation toward those angles. Input is taken only while
 * targetBG is set and rotOverride is off. SaveCameraPosition writes the angles to PlayerPrefs per
 * level, and they are restored when levels 1 to 3 load. DisableRotation and EnableRotation pause
 * and resume the whole update.
 */
using UnityEngine;

public class COD_SphericalCamera : MonoBehaviour {
	GameObject inputMgr;
	COD_GameManager inputMgrScr;
	Vector2 dP;
	public float rotationY = 0f;
    public float rotationX = 0f;
	Vector3 target;
	Vector3 lastRotation;
	float lastX;
	float lastY;
	public float minY;
	public float maxY;
	public float sensitivityX;
	public float sensitivityY;
	public bool rotOverride = false;
	public bool sphericalCamera = false;
	
	
	void OnLevelWasLoaded(int level) {
		if (level == 1) {
			if (PlayerPrefs.HasKey("L1CX")) {
				rotationX = PlayerPrefs.GetFloat("L1CX");
				rotationY = PlayerPrefs.GetFloat("L1CY");
			}
		}
		
		if (level == 2) {
			if (PlayerPrefs.HasKey("L2CX")) {
				rotationX = PlayerPrefs.GetFloat("L2CX");
				rotationY = PlayerPrefs.GetFloat("L2CY");
			}
		}
		
		if (level == 3) {
			if (PlayerPrefs.HasKey("L3CX")) {
				rotationX = PlayerPrefs.GetFloat("L3CX");
				rotationY = PlayerPrefs.GetFloat("L3CY");
			}
		}
	}
	
	void Start() {
		inputMgr = GameObject.Find("GameManager");
		inputMgrScr = (COD_GameManager) inputMgr.GetComponent(typeof(COD_GameManager));
		sphericalCamera = true;
	}
	
	void Update () {
		if (sphericalCamera) {
			dP = inputMgrScr.dM;
			
			if (inputMgrScr.targetBG && !rotOverride) {
				rotationX += dP.x * sensitivityX;
				// Yaw over 360 wraps back by 360. LerpAngle compares angles modulo 360, so a
				// negative yaw still eases correctly.
				if (rotationX > 360) {
					rotationX -= 360;
				}
				
				rotationY += dP.y * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minY, maxY);
			}
			
			// Pitch is negated because a negative x rotation tilts a Unity camera upward.
			target = new Vector3(-rotationY,rotationX,0);
			Vector3 angles = transform.localEulerAngles;
			// Each axis moves 10*deltaTime of the way to its target per frame, which is about a
			// sixth at 60 fps and gives a smooth lag.
			angles.x = Mathf.LerpAngle(angles.x, target.x, 10*Time.deltaTime);
			transform.localEulerAngles = angles;
			angles = transform.localEulerAngles;
			angles.y = Mathf.LerpAngle(angles.y, target.y, 10*Time.deltaTime);
			transform.localEulerAngles = angles;
		}
	}
	
	void DisableRotation() {
		sphericalCamera = false;
		// This stores (-pitch, yaw, 0), and EnableRotation applies it directly to restore the
		// aimed view.
		lastRotation = target;
	}
	
	void EnableRotation() {
		sphericalCamera = true;
		transform.localEulerAngles = lastRotation;
	}
	
	void SaveCameraPosition(int level) {
		// Angles are saved only while rotation is enabled. Levels outside 1 to 3 save nothing but
		// still call PlayerPrefs.Save.
		if (sphericalCamera) {
			if (level == 1) {
				PlayerPrefs.SetFloat("L1CX", rotationX);
				PlayerPrefs.SetFloat("L1CY", rotationY);
			}
			
			if (level == 2) {
				PlayerPrefs.SetFloat("L2CX", rotationX);
				PlayerPrefs.SetFloat("L2CY", rotationY);
			}
			
			if (level == 3) {
				PlayerPrefs.SetFloat("L3CX", rotationX);
				PlayerPrefs.SetFloat("L3CY", rotationY);
			}
			PlayerPrefs.Save();
		}
	}
}
