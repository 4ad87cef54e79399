/*
 * Opens a puzzle by spawning its prefab at z = 45 and snapping the main camera to the prefab's
 * CamPos child. It also turns off camera rotation and switches to an orthographic view of size
 * 2.56. Each call to Actions spawns a new instance.
 */
using UnityEngine;

public class COD_RotatingStart : MonoBehaviour {

	public string reqItem;
	private Transform pCam;
	private GameObject mainCam;
	public GameObject text;

	private GameObject puzzle;
	public GameObject puzzlePrefab;

	public virtual void Start () {
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		text = GameObject.Find("GUIText");
	}

	public virtual void Actions () {
		puzzle = (GameObject)Instantiate(puzzlePrefab,new Vector3(0,0,45), Quaternion.identity);
		pCam = puzzle.transform.Find("CamPos");

		mainCam.SendMessage("DisableRotation");
		mainCam.transform.position = pCam.transform.position;
		mainCam.transform.rotation = pCam.transform.rotation;
		mainCam.camera.orthographic = true;
		mainCam.camera.orthographicSize = 2.56f;
	}
}
