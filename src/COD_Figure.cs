/*
 * Fades this object's material in. Update writes alpha into the material every frame, and after
 * FadeIn the alpha rises by 2 per second, reaching 1 in half a second, where the fade stops.
 */
using UnityEngine;

[System.Serializable]
public class COD_Figure : MonoBehaviour
{
    private float alpha;
    private bool fadeIn;
	
    public virtual void Update()
    {
        var materialColor = renderer.material.color;
        materialColor.a = alpha;
        renderer.material.color = materialColor;
        if (fadeIn)
        {
            alpha += (2f * Time.deltaTime);
            alpha = Mathf.Clamp(alpha, 0f, 1f);
            if (alpha == 1)
            {
                fadeIn = false;
            }
        }
    }
	
    public virtual void FadeIn()
    {
        if (!fadeIn)
        {
            fadeIn = true;
        }
    }
	
    public virtual void Main()
    {
    }
}
