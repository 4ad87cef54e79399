/*
 * Shows a scrollable body-only note over a full-screen paper background, fading it in on start and
 * out when closed. Start chooses a body style by screen width, sizes and hides the GUITextures,
 * and measures how far the text can scroll. Update applies the shared alpha, drives the fade, and
 * scrolls the text while input is down or coasts it after release, using values from the
 * COD_GameManager on the object named GameManager. A tap whose release matches its press asks for
 * a second tap, and a second tap within three seconds starts FadeOut, which sends CloseDisplay to
 * NoteManager and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class COD_NoteDisplayAlt : MonoBehaviour{
	
private float posUnit;
private Vector2 impact;
private Vector2 exit;

public Texture2D handFG;
private Transform handBG;
private Transform scrollIndicator;
private float scrollAlpha;

/// <summary>
/// velSet makes the release velocity be read only once; slow stays true until the coast stops.
/// </summary>
private bool velSet;
private float velocity;
private bool slow;



private GameObject noteMgr;
private GameObject gM;
private COD_GameManager gMScr;


public string titleText;
public string bodyText;
private GUIContent bodyContent;

public GUIStyle bStyle;
public GUIStyle bodyStyle;
public GUIStyle bodyStyleL;
public GUIStyle bodyStyleXL;
/// <summary>
/// Scroll distance in pixels, clamped to the range 0 to maxOffset; OnGUI subtracts it from the
/// body's y.
/// </summary>
private float offset;
public float maxOffset;
private float textHeight;


private Transform bG;


/// <summary>
/// Alpha from 0 to 1 shared by every texture and the GUI, driven by timer.
/// </summary>
private float bGA;
private bool fading;
private bool faded;
private float timer;
private bool close;
private int closeTaps;
private bool tStart;

//prepare positions//////////////////////////////////	
	public void  Start (){
		// For example, a width of 875 falls to bodyStyle and 1400 to bodyStyleXL; the three tests
		// cover every width.
		if(Screen.width>875 && Screen.width < 1400)
		{
			bStyle = bodyStyleL;
		}
		if(Screen.width>=1400)
		{
			bStyle = bodyStyleXL;
		}
		if(Screen.width<=875)
		{
			bStyle = bodyStyle;
		}
		

		noteMgr = GameObject.Find("NoteManager");
		
		//backgroundplane
		bG = transform.FindChild("PaperBG");
		bG.guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		
		//choices are always backgroundplane's size, for easy of use		
		guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		
		gM = GameObject.Find("GameManager");
		gMScr = (COD_GameManager)gM.GetComponent(typeof(COD_GameManager));
		
		
		scrollIndicator = transform.FindChild("ScrollIndicator");
		
		
		
		posUnit = COD_GameManager.posUnit;
		
		offset = 0;
		
		
		bodyContent = new GUIContent(bodyText);
		// The visible height is Screen.height - 17.5*posUnit; with posUnit 10 on an 800-pixel
		// screen and text 900 high, maxOffset is 900 - 625 = 275. Scrolling is enabled only when
		// this is positive.
		maxOffset = bStyle.CalcHeight(bodyContent,Screen.width-10*posUnit)-(Screen.height - (17.5f*posUnit));
		textHeight = bStyle.CalcHeight(bodyContent,Screen.width-10*posUnit);
		
		
		
		var a = 8.0f;
		scrollIndicator.guiTexture.pixelInset = new Rect(-6*a*posUnit, -50*posUnit,12*a*posUnit ,9*posUnit);
		
		
		handBG = transform.FindChild("Hand_BG");
		handBG.guiTexture.pixelInset = new Rect(Screen.width/2-30*posUnit, -100*posUnit,80*posUnit,80*posUnit);
		
		velSet = false;
		slow = false;
		
		bGA = 0;
		timer=0;
		close = false;
		faded = false;
			
		// Everything starts transparent until FadeIn raises bGA.
		Color col = guiTexture.color;
		col.a = 0;
		guiTexture.color = col;
		Color bGCol = bG.guiTexture.color;
		bGCol.a = 0;
		bG.guiTexture.color = bGCol;
		Color handCol = handBG.guiTexture.color;
		handCol.a = 0;
		handBG.guiTexture.color = handCol;
		Color scrollCol = scrollIndicator.guiTexture.color;
		scrollCol.a = 0;
		scrollIndicator.guiTexture.color = scrollCol;
	}
	
	
//update loop////////////////////////////////////////
	
	public void  Update (){
		Color col = guiTexture.color;
		col.a = bGA;
		guiTexture.color = col;
		Color bGCol = bG.guiTexture.color;
		bGCol.a = bGA;
		bG.guiTexture.color = bGCol;
		Color handCol = handBG.guiTexture.color;
		handCol.a = 0.5f*bGA;
		handBG.guiTexture.color = handCol;
		Color scrollCol = scrollIndicator.guiTexture.color;
		scrollCol.a = 0.5f*bGA*scrollAlpha;
		scrollIndicator.guiTexture.color = scrollCol;
		
		// The indicator fades as the end nears: 30 pixels left gives 0.3.
		if(maxOffset-offset>=100)
			scrollAlpha = 1;
		else
			scrollAlpha = (maxOffset-offset)/100;
	
	
		if(faded==false)
			FadeIn();
		if(close==true)
			FadeOut();
		
		
		// While input is down, the text follows the drag and any coasting is cancelled.
		if(gMScr.inputDown && maxOffset > 0)
		{
			Scroll(gMScr.dM.y);
			velocity = 0;
			slow = true;
			velSet = false;
		}
		
		// On the first released frame, dragVel.y is taken once as the velocity, and SlowDown then
		// eases it toward zero.
		if(!gMScr.inputDown && slow && maxOffset > 0)
		{
			if(!velSet)
			{
				velocity = COD_GameManager.dragVel.y;
				velSet = true;
			}
			SlowDown();
		}
	}
	
	
//fading mechanics///////////////////////////////////	
	
	
	
	public void  FadeIn (){
	
		// Two units per second: about half a second to fade fully in or out.
		timer = timer+2*Time.deltaTime;
		bGA = Mathf.Clamp(timer, 0, 1.00f);
		timer = Mathf.Clamp(timer, 0, 1.00f);
		
		if(timer==1)
			faded = true;
	}
	
	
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
	
	
//closing/////////////////////////////////////////////	
	public void  Down ( Vector2 imp  ){
	
		impact = imp;
		
	}
	
	
	
	public void  Up ( Vector2 ex  ){
		exit = ex;
		
		// A tap counts only when the release position equals the press position, after the fade-in
		// and before closing.
		if(exit == impact && close == false && faded)
		{
			gM.SendMessage("ChangeText","Tap again to close the message");
			closeTaps++;
			StartCoroutine(clickTimer());
			
			if(closeTaps>1 && close==false && faded)
			{	
				gM.SendMessage("EndText");
				closeTaps = 0;
				close = true;
			}
		
		
		}
	}
	
	public IEnumerator clickTimer (){
	
		// tStart makes only the first tap's coroutine run; after three seconds it resets
		// closeTaps, so a second tap after that counts as a first tap again.
		if(tStart==false)
		{
			tStart = true;
			yield return new WaitForSeconds(3);
			closeTaps=0;
			tStart=false;
		}
	
	}

//text scroll/////////////////////////////////////////
	
	
public void  Scroll ( float amount  ){
		float tOS = offset - amount;
		tOS = Mathf.Clamp(tOS,0,maxOffset);
		
		offset = tOS;
	
	}
	
	
public void  SlowDown (){
	// Each frame the velocity moves 5*deltaTime of the way to zero, about 8% at 60 fps.
	velocity = Mathf.Lerp(velocity,0,5*Time.deltaTime);
	
	float tOS = offset - velocity;
	tOS = Mathf.Clamp(tOS,0,maxOffset);
	
	offset = tOS;
	
	
	if(velocity<0.01f && velocity>-0.01f)
	{
		velSet = false;
		slow = false;
	}
	}
	
	
	
	
	
//draw template////////////////////////////////////
	public void  OnGUI (){

		
			// Content drawn inside this group is clipped to a band from 4*posUnit down to
			// 8*posUnit above the bottom.
			GUI.BeginGroup(new Rect(0,4*posUnit,Screen.width,Screen.height-12*posUnit));
			
			GUI.depth = 0;
			Color guiCol = GUI.color;
			guiCol.a = bGA*COD_GameManager.guiAlphaOverride;
			GUI.color = guiCol;
			
			//body
			GUI.Box(new Rect(5*posUnit,7.5f*posUnit-offset,Screen.width-10*posUnit,textHeight), bodyContent.text, bStyle);
			
			GUI.EndGroup();
		
		
		// Drawn outside the group, so it stays put while the text scrolls.
		GUI.DrawTexture(new Rect(Screen.width-30*posUnit,70*posUnit,80*posUnit,80*posUnit),handFG);
		
	}
}
