/*
 * Makes sure one object named OldNoteHitboxes exists, creating it from the prefab if the scene
 * lacks one, and then asks it to set up its camera.
 */
using System;

[Serializable]
public class COD_OldNoteDisplay : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject noteHitBoxes;

	private UnityEngine.GameObject hitBoxes;

	private UnityEngine.GameObject mainCam;

	public virtual void Start()
	{
		hitBoxes = UnityEngine.GameObject.Find("OldNoteHitboxes");
		if (hitBoxes == null)
		{
			hitBoxes = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(noteHitBoxes, new UnityEngine.Vector3(0f, 0f, -4000f), UnityEngine.Quaternion.identity);
			// The name lets later Start calls find and reuse this copy instead of making another.
			hitBoxes.name = "OldNoteHitboxes";
		}
		hitBoxes.SendMessage("SetupCamera", UnityEngine.SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main()
	{
	}
}
