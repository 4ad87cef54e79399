/*
 * Fades this object's material alpha between 0 and 1 at one unit per second and switches its
 * colliders to match. FadeOut disables both colliders at once. FadeIn enables this object's
 * collider at once, but the Drawers_BottomHit child's collider only when alpha reaches 1.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_BotDrawer : MonoBehaviour
{
	public float alpha;

	private Transform openHit;

	public bool fading;

	private bool fadeIn;

	public virtual void Start()
	{
		alpha = 1f;
		openHit = transform.FindChild("Drawers_BottomHit");
		openHit.collider.enabled = true;
		collider.enabled = true;
	}

	public virtual void Update()
	{
		// Alpha is written to the material on every frame, even when not fading, so a value set on
		// the public alpha field shows on the next frame.
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
		if (fading)
		{
			if (fadeIn)
			{
				alpha += 1f * Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0f, 1f);
				// The clamp makes this exact comparison reachable: for example, 0.98 plus a 0.05
				// step becomes 1.
				if (alpha == 1f)
				{
					fading = false;
					fadeIn = false;
					openHit.collider.enabled = true;
				}
			}
			else if (!fadeIn)
			{
				alpha -= 1f * Time.deltaTime;
				alpha = Mathf.Clamp(alpha, 0f, 1f);
				if (alpha == 0f)
				{
					fading = false;
				}
			}
		}
	}

	public virtual void FadeIn()
	{
		fading = true;
		fadeIn = true;
		collider.enabled = true;
	}

	public virtual void FadeOut()
	{
		fading = true;
		fadeIn = false;
		collider.enabled = false;
		openHit.collider.enabled = false;
	}

	public virtual void Main()
	{
	}
}
