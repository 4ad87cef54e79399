/*
 * Forwards a special-action trigger by asking the target object to turn its sound on.
 */
using System;

[Serializable]
public class COD_BoxOpen : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject target;

	public virtual void SpecialActions()
	{
		target.SendMessage("EnableSound", UnityEngine.SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main()
	{
	}
}
