/*
 * One timer runs from 0 up to 1 and back down, and it drives two alphas: fGA for the full-screen
 * photo drawn in OnGUI, and bGA, capped at 0.5, for the backing GUITexture. A tap after the
 * fade-in sets closing, and 0.75 s later it sets close, which runs FadeOut every frame.
 */
using System.Collections;

using UnityEngine;

// Displays the photograph on screen, fading it in.
// A tap closes it: it fades out, the item is removed and a note is added.

[System.Serializable]
public class COD_Item_OldPhotoDisplay :MonoBehaviour {
	
	private float posUnit;
	
	private Vector2 impact;
	private Vector2 exit;
	
	public Texture2D img;
	
	private float bGA;
	private float fGA;
	
	private bool fading;
	private bool faded;
	private float timer;
	
	private bool close;
	private bool closing;
	
	public int invPos;
	
	private GameObject invMgr;
	private COD_InventoryManager iScr;
	
	public string text;
	private GameObject gameManager;
	public GameObject note;
	private GameObject noteMgr;
	
	public virtual void  Start (){
		posUnit = COD_GameManager.posUnit;
		
		// The inset is centred on the transform's position and spans the whole screen.
		guiTexture.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		
		var backColor = transform.guiTexture.color;
		backColor.a = bGA;
		transform.guiTexture.color = backColor;
		
		gameManager = GameObject.Find("GameManager");
		
		invMgr = GameObject.Find("InventoryManager");
		iScr = invMgr.GetComponent(typeof(COD_InventoryManager)) as COD_InventoryManager;
		noteMgr = GameObject.Find("NoteManager");
		
		bGA = 0;
		fGA = 0;
		
		timer = 0;
		fading = true;
		faded = false;
		close = false;
	}
	
	public virtual void  Update (){
		var backColor = transform.guiTexture.color;
		backColor.a = bGA;
		transform.guiTexture.color = backColor;
		
		if (fading && !faded) {
			FadeIn();
		}
		if (close) {
			FadeOut();
		}
	}
	
	public virtual void  FadeIn (){
		timer += 1*Time.deltaTime;
		fGA = Mathf.Clamp(timer, 0, 1);
		// For example, after 0.3 s both alphas are 0.3; from 0.5 s the backing stays at 0.5 while
		// the photo keeps rising to 1 at 1 s.
		bGA = Mathf.Clamp(timer, 0, 0.5f);
		// Clamping the timer itself lets timer == 1 become exactly true, which ends the fade-in.
		timer = Mathf.Clamp(timer, 0, 1);
		if (timer == 1) {
			faded = true;
		}
	}
	
	public virtual void  FadeOut (){
		timer -= 1*Time.deltaTime;
		fGA = Mathf.Clamp(timer, 0, 1);
		bGA = Mathf.Clamp(timer, 0, 0.5f);
		timer = Mathf.Clamp(timer, 0, 1);
		// The clamp makes the timer exactly 0 here, and the object is destroyed in the same call.
		if (timer == 0) {
			iScr.RemoveItem(invPos);
			
			noteMgr.SendMessage("AddNote", note);
			
			PlayerPrefs.SetInt("ONPU", 1);
			PlayerPrefs.Save();
			Destroy(gameObject);
		}
	}
	
	public virtual void  Down ( Vector2 imp  ){
		impact = imp;
	}
	
	public virtual IEnumerator  Up ( Vector2 ex  ){
		exit = ex;
		// Only a release at the exact press position counts as a tap. faded blocks closing during
		// the fade-in, and closing ignores repeat taps.
		if (exit == impact && !closing && faded) {
			closing = true;
			gameManager.SendMessage("ChangeText", text,SendMessageOptions.DontRequireReceiver);
			audio.volume = 0.01f*COD_GameManager.soundVolume;
			audio.Play();
			yield return new WaitForSeconds(0.75f);
			close = true;
		}
	}
	
	public virtual void  OnGUI (){
		var guiColor = GUI.color;
		guiColor.a = fGA;
		GUI.color = guiColor;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), img, ScaleMode.ScaleAndCrop, true, 2);
	}
}
