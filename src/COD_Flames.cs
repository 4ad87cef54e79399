/*
 * Fades this object's material alpha at one unit per second. FadeIn starts only from exactly 0 and
 * FadeOut only from exactly 1, so a call made mid-fade or at any partial alpha is ignored.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class COD_Flames : MonoBehaviour
{
	public float alpha;

	private bool fadeIn;

	private bool fadeOut;

	public virtual void Update()
	{
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
		if (fadeIn)
		{
			alpha += 1f * Time.deltaTime;
			alpha = Mathf.Clamp(alpha, 0f, 1f);
			if (alpha == 1f)
			{
				fadeIn = false;
			}
		}
		if (fadeOut)
		{
			alpha -= 1f * Time.deltaTime;
			alpha = Mathf.Clamp(alpha, 0f, 1f);
			if (alpha == 0f)
			{
				fadeOut = false;
			}
		}
	}

	public virtual void FadeOut()
	{
		if (!fadeOut && alpha == 1f)
		{
			alpha = 1f;
			fadeOut = true;
		}
	}

	public virtual void FadeIn()
	{
		if (!fadeIn && alpha == 0f)
		{
			alpha = 0f;
			fadeIn = true;
		}
	}

	public virtual void Main()
	{
	}
}
