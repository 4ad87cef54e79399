/*
 * Shows a scrollable note, made of a title, a logo and body text over a full-screen paper
 * background, that fades in on start and fades out when closed. Start picks text styles by screen
 * width, sizes the GUITextures, hides them, and measures the body to find how far it can scroll.
 * Each frame, Update applies the shared alpha, runs the fade, and scrolls or coasts the text from
 * the press state and drag values of the COD_GameManager on the object named GameManager. Down and
 * Up form a two-tap close that leads to FadeOut, which sends CloseDisplay to NoteManager and
 * destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class COD_NoteDisplay : MonoBehaviour{
	
/// <summary>
/// Copied from COD_GameManager.posUnit in Start; every layout size below is a multiple of it.
/// </summary>
private float posUnit;
/// <summary>
/// Down stores the press position here and Up stores the release position in exit; a tap only
/// counts when the two are equal.
/// </summary>
private Vector2 impact;
private Vector2 exit;

public Texture2D handFG;
private Transform handBG;
private Transform scrollIndicator;
private float scrollAlpha;

/// <summary>
/// slow stays true from a drag until the coast stops; velSet makes the release velocity be read
/// only once per coast.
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

public GUIStyle tStyle;
public GUIStyle titleStyle;
public GUIStyle titleStyleL;
public GUIStyle titleStyleXL;
public GUIStyle bStyle;
public GUIStyle bodyStyle;
public GUIStyle bodyStyleL;
public GUIStyle bodyStyleXL;
/// <summary>
/// Scroll distance in pixels, kept between 0 and maxOffset and subtracted from every y in OnGUI.
/// </summary>
private float offset;
public float maxOffset;
private float textHeight;


private Transform bG;


public Texture2D logo;

/// <summary>
/// Shared alpha from 0 to 1, taken from timer by FadeIn and FadeOut and applied to every texture
/// and to the GUI.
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
		// The three ranges cover every width: for example, 1000 pixels picks the L styles and 1250
		// picks the XL styles.
		if(Screen.width>750 && Screen.width < 1250)
		{
			tStyle = titleStyleL;
			bStyle = bodyStyleL;
		}
		if(Screen.width>=1250)
		{
			tStyle = titleStyleXL;
			bStyle = bodyStyleXL;
		}
		if(Screen.width<=750)
		{
			tStyle = titleStyle;
			bStyle = bodyStyle;
		}
		

		noteMgr = GameObject.Find("NoteManager");
		
		//backgroundplane
		bG = transform.FindChild("PaperBG");
		bG.guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		//choices are always backgroundplane's size, for easy of use		
		guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		
		scrollIndicator = transform.FindChild("ScrollIndicator");
		
		gM = GameObject.Find("GameManager");
		gMScr = (COD_GameManager)gM.GetComponent(typeof(COD_GameManager));
		
		
		
		posUnit = COD_GameManager.posUnit;
		
		offset = 0;
		
		
		bodyContent = new GUIContent(bodyText);
		// Text height minus the visible height, which is Screen.height - 50.5*posUnit; with
		// posUnit 10, a screen height of 800 and text 500 high, this gives 500 - 295 = 205.
		maxOffset = bStyle.CalcHeight(bodyContent,Screen.width-10*posUnit)-(Screen.height - (5*posUnit + 45.5f*posUnit));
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
			
		// All textures start fully transparent, so nothing shows until FadeIn raises bGA.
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
		
		// With 40 pixels left to scroll, the indicator gets alpha 0.4; this value is applied on
		// the next frame.
		if(maxOffset-offset>=100)
			scrollAlpha = 1;
		else
			scrollAlpha = (maxOffset-offset)/100;
	
	
		// close is only set once faded is true, so FadeIn and FadeOut never run in the same frame.
		if(faded==false)
			FadeIn();
		if(close==true)
			FadeOut();
		
		
		if(gMScr.inputDown && maxOffset > 0)
		{
			Scroll(gMScr.dM.y);
			velocity = 0;
			slow = true;
			velSet = false;
		}
		
		// On the first frame after release, dragVel.y is taken as the coasting velocity; SlowDown
		// then runs every frame until it stops.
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
	
		// Two units per second, so a full fade takes about half a second; the clamp lets timer
		// reach exactly 1.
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
		
		if(exit == impact && close == false && faded)
		{
			gM.SendMessage("ChangeText","Tap again to close the message");
			closeTaps++;
			// A second tap within three seconds makes closeTaps 2 and starts the close.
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
		// Dragging by a positive amount lowers the offset, for example 50 - 20 = 30, clamped to
		// the scroll range.
		float tOS = offset - amount;
		tOS = Mathf.Clamp(tOS,0,maxOffset);
		
		offset = tOS;
	
	}
	
	
public void  SlowDown (){
	// At 60 fps this keeps about 92% of the velocity each frame; the coast ends when the velocity
	// is within 0.01 of zero.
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

		
			// The group clips the scrolled content to a band that starts 4*posUnit from the top.
			GUI.BeginGroup(new Rect(0,4*posUnit,Screen.width,Screen.height-12*posUnit));
			
			GUI.depth = 0;
			Color guiCol = GUI.color;
			guiCol.a = bGA*COD_GameManager.guiAlphaOverride;
			GUI.color = guiCol;
			
			//title
			GUI.Box(new Rect(50*posUnit,12.5f*posUnit-offset,Screen.width-55*posUnit,200),titleText, tStyle);
			GUI.DrawTexture(new Rect(5*posUnit, (2.5f*posUnit-offset),1.4f*(30*posUnit),30*posUnit),logo,ScaleMode.StretchToFill,true,0);
			
			//body
			GUI.Box(new Rect(5*posUnit,2.5f*posUnit + 35*posUnit-offset,Screen.width-10*posUnit, textHeight), bodyContent.text, bStyle);
			
			GUI.EndGroup();
		
		
		// Drawn outside the group, so the hand neither scrolls nor gets clipped, but it still uses
		// the faded GUI.color.
		GUI.DrawTexture(new Rect(Screen.width-30*posUnit,70*posUnit,80*posUnit,80*posUnit),handFG);
		
	}
}
