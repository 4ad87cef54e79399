/*
 * Shows a full-screen image that fades in on start and fades out after a two-tap close, then sends
 * CloseDisplay to NoteManager and destroys its own object. Update applies the alpha and runs the
 * fade. Up counts clean taps, and the next press within three seconds triggers the close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class COD_NoteDisplayImg : MonoBehaviour{
	
private float posUnit;
private Vector2 impact;
private Vector2 exit;


private GameObject noteMgr;
private GameObject gM;
private COD_GameManager gMScr;


/// <summary>
/// When true, the image fills the screen with ScaleAndCrop; when false, ScaleToFit shows it whole
/// inside the screen.
/// </summary>
public bool crop;
public Texture2D img;


private float bGA;
private bool fading;
private bool faded;
private float timer;
private bool close;
private int closeTaps;
private bool tStart;

//prepare positions//////////////////////////////////	
	public void  Start (){
		noteMgr = GameObject.Find("NoteManager");
		
		posUnit = COD_GameManager.posUnit;
		
		transform.guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		gM = GameObject.Find("GameManager");
		
		bGA = 0;
		timer=0;
		faded = false;
		close = false;
		
	}
	
	
//update loop////////////////////////////////////////
	
	public void  Update (){
		Color col = transform.guiTexture.color;
		col.a = bGA;
		transform.guiTexture.color = col;
		
		if(faded==false)
			FadeIn();
		if(close==true)
			FadeOut();
	}
	
	
	public void  Down ( Vector2 imp  ){
	
		impact = imp;
		
		// Closing happens on the press itself, once a prior clean tap has set closeTaps to 1
		// within the last three seconds.
		if(closeTaps==1 && close==false && faded)
		{	
			gM.SendMessage("EndText");
			closeTaps = 0;
			close = true;
		}
	}
	
	
	
	public void  Up ( Vector2 ex  ){
		exit = ex;
		
		// A tap counts only if the release equals the press and the fade-in has finished.
		if(exit == impact && close == false && faded)
		{
			gM.SendMessage("ChangeText","Tap again to close the message");
			closeTaps++;
			StartCoroutine(clickTimer());
		}
	}
	
	
	public IEnumerator clickTimer (){
	
		// Only one timer runs at a time; it clears closeTaps three seconds after the first tap.
		if(tStart==false)
		{
			tStart = true;
			yield return new WaitForSeconds(3);
			closeTaps=0;
			tStart=false;
		}
	
	}
	
//fading mechanics///////////////////////////////////	
	
	
	public void  FadeOut (){
		timer = timer-2*Time.deltaTime;
		bGA = Mathf.Clamp(timer, 0, 1.00f);
		timer = Mathf.Clamp(timer, 0, 1.00f);
		
		if(timer==0)
		{
			noteMgr.SendMessage("CloseDisplay");
			Destroy(gameObject);
		}
	}
	
	public void  FadeIn (){
		timer = timer+2*Time.deltaTime;
		bGA = Mathf.Clamp(timer, 0, 1.00f);
		timer = Mathf.Clamp(timer, 0, 1.00f);
		
		if(timer==1)
			faded = true;
	}
	
//draw template////////////////////////////////////
	public void  OnGUI (){
		Color guiCol = GUI.color;
		// The image fades with bGA, scaled by COD_GameManager.guiAlphaOverride.
		guiCol.a = bGA*COD_GameManager.guiAlphaOverride;
		GUI.color = guiCol;
		if(crop)
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),img,ScaleMode.ScaleAndCrop,true,0);
		else
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),img,ScaleMode.ScaleToFit,true,0);
	}
}
