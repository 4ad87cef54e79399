/*
 * Fades the top drawer and its note and nozzle children in or out at one alpha unit per second.
 * FadeIn and FadeOut only start a fade; Update writes alpha to all three materials each frame and
 * then advances it. When fully shown it enables the close control, note and nozzle colliders, and
 * when fully hidden it disables the drawer and close colliders. Note and nozzle keep alphaOverride
 * set while hidden or fading.
 */
using UnityEngine;

[System.Serializable]
public class COD_TopDrawer : MonoBehaviour
{
	Transform nozzle;
	Transform note;
	
	COD_FullInteract nozzleScr;
	COD_NoteInteract noteScr;
	
	Transform topClose;
	
	public bool fading;
	bool fadeIn;
	public float alpha;
	
	public virtual void Start ()
	{
		note = transform.FindChild("Drawers_Top_Note");
		noteScr = (COD_NoteInteract)note.GetComponent(typeof(COD_NoteInteract));
		
		nozzle = transform.FindChild("Drawers_Top_Nozzle");
		nozzleScr = (COD_FullInteract)nozzle.GetComponent(typeof(COD_FullInteract));
		
		topClose = transform.FindChild("Drawer_Top_Close");
		
		// Starts hidden with every collider off.
		alpha = 0;
		collider.enabled = false;
		topClose.collider.enabled = false;
		
		if (note != null)
		{
			noteScr.alphaOverride = true;
			note.collider.enabled = false;
		}
		
		if (nozzle != null)
		{
			nozzleScr.alphaOverride = true;
			nozzle.collider.enabled = false;
		}
	}

	public virtual void Update ()
	{
		// Alpha is written before it is advanced, so what is shown lags the stored value by one
		// frame.
		Color drawerColor = renderer.material.color;
		drawerColor.a = alpha;
		renderer.material.color = drawerColor;
		if (note != null)
		{
			Color noteColor = note.renderer.material.color;
			noteColor.a = alpha;
			note.renderer.material.color = noteColor;
		}
		
		if (nozzle != null)
		{
			Color nozzleColor = nozzle.renderer.material.color;
			nozzleColor.a = alpha;
			nozzle.renderer.material.color = nozzleColor;
		}
		
		if (fading)
		{
			if (fadeIn)
			{
				alpha += (1 * Time.deltaTime);
				// Clamping makes the exact comparison with 1 reachable; a full fade takes about
				// one second.
				alpha = Mathf.Clamp(alpha, 0, 1);
				
				if (alpha == 1)
				{
					fading = false;
					fadeIn = false;
					
					topClose.collider.enabled = true;
					
					if (note != null)
					{
						noteScr.alphaOverride = false;
						note.collider.enabled = true;	
					}
					
					if (nozzle != null)
					{
						nozzleScr.alphaOverride = false;
						nozzle.collider.enabled = true;	
					}
				}
			}
			else if (!(fadeIn))
			{
				alpha -= (1 * Time.deltaTime);
				alpha = Mathf.Clamp(alpha, 0, 1);
				
				if (alpha == 0)
				{
					fading = false;
					collider.enabled = false;
					topClose.collider.enabled = false;
				}	
			}	
		}
	}

	public virtual void FadeIn ()
	{
		// Calls made mid-fade are ignored, and a fade in restarts from 0 rather than from the
		// current alpha.
		if (!(fading))
		{
			alpha = 0;
			fadeIn = true;
			fading = true;
			
			// The drawer's own collider turns on at once, and the others only when the fade
			// finishes.
			collider.enabled = true;
			
			if (note != null)
			{
				noteScr.alphaOverride = true;
				note.collider.enabled = false;	
			}
			
			if (nozzle != null)
			{
				nozzleScr.alphaOverride = true;
				nozzle.collider.enabled = false;	
			}
		}
	}

	public virtual void FadeOut ()
	{	
		if (!(fading))
		{
			alpha = 1;
			fadeIn = false;
			fading = true;
			
			// Note and nozzle lose their colliders as soon as the fade out starts.
			if (note != null)
			{
				noteScr.alphaOverride = true;
				note.collider.enabled = false;	
			}
			
			if (nozzle != null)
			{
				nozzleScr.alphaOverride = true;
				nozzle.collider.enabled = false;	
			}
		}
	}

	public virtual void Main ()
	{
	}

}
