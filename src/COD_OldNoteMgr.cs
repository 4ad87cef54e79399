/*
 * Builds a full-screen panel of two rows of eleven GUITexture icons, with dividers, gradient bars
 * and a central hit area, all sized from the screen in Start. Start then broadcasts Setup so
 * children can position themselves from those sizes. SetupCamera saves the main camera's parent,
 * position, rotation and projection, moves the camera under CamPos in orthographic mode and shows
 * the panel. Close restores that saved state and hides the panel, so SetupCamera must run first.
 * Actions closes after two taps in one three-second window, and ResetAll needs a confirming second
 * press before broadcasting Reset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class COD_OldNoteMgr : MonoBehaviour
{
	private Transform oldParent;
	private GameObject mainCam;
	/// <summary>
	/// Optional child of the camera named BackButton; it is hidden while the panel is open, shown
	/// again by Close, and skipped when null.
	/// </summary>
	private Transform backButton;

	/// <summary>
	/// Projection state captured by SetupCamera; Close restores the saved size and rotation only
	/// when this is true.
	/// </summary>
	private bool wasOrtho;
	private float oldOrthSize;

	public string msg;
	/// <summary>
	/// Taps counted inside the current window; tStart stays true while a clickTimer coroutine is
	/// waiting, so a second timer cannot start.
	/// </summary>
	private int clicks;
	private bool tStart;

	private Vector3 oldPosition;
	private Vector3 oldRotation;

	/// <summary>
	/// Reset presses awaiting confirmation; resetTimer holds the seconds left, is refilled to 3 on
	/// each press and is counted down by Update while resetTaps is above zero.
	/// </summary>
	private int resetTaps;
	private float resetTimer = 3;

	private Transform a;
	private Transform b;
	private Transform c;
	private Transform d;
	private Transform e;
	private Transform f;
	private Transform g;
	private Transform h;
	private Transform i;
	private Transform k;
	private Transform l;
	private Transform m;
	private Transform n;
	private Transform o;
	private Transform p;
	private Transform r;
	private Transform s;
	private Transform t;
	private Transform u;
	private Transform v;
	private Transform w;
	private Transform y;
	/// <summary>
	/// Textures chosen by SetLetter, from number 1 for t1 to number 26 for t26.
	/// </summary>
	public Texture2D t1;
	public Texture2D t2;
	public Texture2D t3;
	public Texture2D t4;
	public Texture2D t5;
	public Texture2D t6;
	public Texture2D t7;
	public Texture2D t8;
	public Texture2D t9;
	public Texture2D t10;
	public Texture2D t11;
	public Texture2D t12;
	public Texture2D t13;
	public Texture2D t14;
	public Texture2D t15;
	public Texture2D t16;
	public Texture2D t17;
	public Texture2D t18;
	public Texture2D t19;
	public Texture2D t20;
	public Texture2D t21;
	public Texture2D t22;
	public Texture2D t23;
	public Texture2D t24;
	public Texture2D t25;
	public Texture2D t26;

	private Transform upperSymbols;
	private Transform s2;
	private Transform s5;
	private Transform s6;
	private Transform s8;
	private Transform s9;
	private Transform s10;
	private Transform s12;
	private Transform s15;
	private Transform s17;
	private Transform s19;
	private Transform s21;

	private Transform lowerSymbols;
	private Transform s1;
	private Transform s3;
	private Transform s4;
	private Transform s7;
	private Transform s11;
	private Transform s13;
	private Transform s14;
	private Transform s16;
	private Transform s18;
	private Transform s20;
	private Transform reset;
	
	/// <summary>
	/// Side length in pixels of each square icon, shared by both rows.
	/// </summary>
	private float uRat;
	private float lRat;
	/// <summary>
	/// Space between neighbouring icons; eleven icons and ten gaps leave half a gap at each screen
	/// edge.
	/// </summary>
	private float uGap;
	private float lGap;

	private Transform upperGradient;
	private Transform lowerGradient;

	private Transform upperDividers;
	private Transform ud1;
	private Transform ud2;
	private Transform ud3;
	private Transform ud4;
	private Transform ud5;
	private Transform ud6;
	private Transform ud7;
	private Transform ud8;
	private Transform ud9;
	private Transform ud10;

	private Transform lowerDividers;
	private Transform ld1;
	private Transform ld2;
	private Transform ld3;
	private Transform ld4;
	private Transform ld5;
	private Transform ld6;
	private Transform ld7;
	private Transform ld8;
	private Transform ld9;
	private Transform ld10;

	private Transform camPos;

	private GameObject gameManager;
	private Transform bgHit;

	/// <summary>
	/// Layout is computed once here from the current Screen size, so a later resolution change
	/// leaves every inset as it was.
	/// </summary>
	public virtual void Start()
	{
		a = transform.FindChild("A");
		b = transform.FindChild("B");
		c = transform.FindChild("C");
		d = transform.FindChild("D");
		e = transform.FindChild("E");
		f = transform.FindChild("F");
		g = transform.FindChild("G");
		h = transform.FindChild("H");
		i = transform.FindChild("I");
		k = transform.FindChild("K");
		l = transform.FindChild("L");
		m = transform.FindChild("M");
		n = transform.FindChild("N");
		o = transform.FindChild("O");
		p = transform.FindChild("P");
		r = transform.FindChild("R");
		s = transform.FindChild("S");
		t = transform.FindChild("T");
		u = transform.FindChild("U");
		v = transform.FindChild("V");
		w = transform.FindChild("W");
		y = transform.FindChild("Y");

		// Both symbol groups must exist, because their children are looked up immediately below
		// and a missing group throws here.
		upperSymbols = transform.FindChild("SymbolsUpper");
		lowerSymbols = transform.FindChild("SymbolsLower");

		s2 = upperSymbols.transform.FindChild("2");
		s5 = upperSymbols.transform.FindChild("5");
		s6 = upperSymbols.transform.FindChild("6");
		s8 = upperSymbols.transform.FindChild("8");
		s9 = upperSymbols.transform.FindChild("9");
		s10 = upperSymbols.transform.FindChild("10");
		s12 = upperSymbols.transform.FindChild("12");
		s15 = upperSymbols.transform.FindChild("15");
		s17 = upperSymbols.transform.FindChild("17");
		s19 = upperSymbols.transform.FindChild("19");
		s21 = upperSymbols.transform.FindChild("21");

		s1 = lowerSymbols.transform.FindChild("1");
		s3 = lowerSymbols.transform.FindChild("3");
		s4 = lowerSymbols.transform.FindChild("4");
		s7 = lowerSymbols.transform.FindChild("7");
		s11 = lowerSymbols.transform.FindChild("11");
		s13 = lowerSymbols.transform.FindChild("13");
		s14 = lowerSymbols.transform.FindChild("14");
		s16 = lowerSymbols.transform.FindChild("16");
		s18 = lowerSymbols.transform.FindChild("18");
		s20 = lowerSymbols.transform.FindChild("20");
		// The reset control is the lower group's child named 21 and takes the last slot of the
		// lower row.
		reset = lowerSymbols.transform.FindChild("21");
		
		upperGradient = transform.FindChild("GradientUpper");
		lowerGradient = transform.FindChild("GradientLower");

		upperDividers = transform.FindChild("DividersUpper");
		ud1 = upperDividers.transform.FindChild("1");
		ud2 = upperDividers.transform.FindChild("2");
		ud3 = upperDividers.transform.FindChild("3");
		ud4 = upperDividers.transform.FindChild("4");
		ud5 = upperDividers.transform.FindChild("5");
		ud6 = upperDividers.transform.FindChild("6");
		ud7 = upperDividers.transform.FindChild("7");
		ud8 = upperDividers.transform.FindChild("8");
		ud9 = upperDividers.transform.FindChild("9");
		ud10 = upperDividers.transform.FindChild("10");

		lowerDividers = transform.FindChild("DividersLower");
		ld1 = lowerDividers.transform.FindChild("1");
		ld2 = lowerDividers.transform.FindChild("2");
		ld3 = lowerDividers.transform.FindChild("3");
		ld4 = lowerDividers.transform.FindChild("4");
		ld5 = lowerDividers.transform.FindChild("5");
		ld6 = lowerDividers.transform.FindChild("6");
		ld7 = lowerDividers.transform.FindChild("7");
		ld8 = lowerDividers.transform.FindChild("8");
		ld9 = lowerDividers.transform.FindChild("9");
		ld10 = lowerDividers.transform.FindChild("10");

		// Screen.width / 11 is integer division. The icon size is then capped at 12% of screen
		// height: for 1100x600, 100 exceeds 7200/100 = 72, so uRat becomes 72.
		uRat = (Screen.width / 11);
		lRat = (Screen.width / 10);
		if (!(uRat <= ((12 * Screen.height) / 100)))
			uRat = ((12 * Screen.height) / 100);

		// The width left after eleven icons, split into eleven parts: (1100 - 792) / 11 = 28 in
		// the example above.
		uGap = (((Screen.width - (11 * uRat)) / 11));
		
		bgHit = transform.FindChild("CloseHit");
		// Fills the space between the bars with a quarter-icon margin on each side: with uRat 72
		// on a 600-pixel screen it starts at y 162 and is 276 high.
		bgHit.guiTexture.pixelInset = new Rect((-1 * Screen.width / 2), 2.25f * uRat, (Screen.width), (Screen.height - 4.5f * uRat));

		//Upper dividers
		ud1.guiTexture.pixelInset = new Rect((-4.5f * uRat) - (4.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));
		ud2.guiTexture.pixelInset = new Rect((-3.5f * uRat) - (3.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));
		ud3.guiTexture.pixelInset = new Rect((-2.5f * uRat) - (2.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));
		ud4.guiTexture.pixelInset = new Rect((-1.5f * uRat) - (1.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));
		ud5.guiTexture.pixelInset = new Rect((-0.5f * uRat) - (0.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));
		ud6.guiTexture.pixelInset = new Rect(( 0.5f * uRat) + (0.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));
		ud7.guiTexture.pixelInset = new Rect(( 1.5f * uRat) + (1.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));
		ud8.guiTexture.pixelInset = new Rect(( 2.5f * uRat) + (2.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));
		ud9.guiTexture.pixelInset = new Rect(( 3.5f * uRat) + (3.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));
		ud10.guiTexture.pixelInset = new Rect(( 4.5f * uRat) + (4.5f * uGap), Screen.height - (2 * uRat), 1, (2 * uRat));

		//Symbols position
		s10.guiTexture.pixelInset = new Rect((-5.5f * uRat) - (5 * uGap), Screen.height - (   uRat), (uRat), (uRat));
		s5.guiTexture.pixelInset = new Rect((-4.5f * uRat) - (4 * uGap), Screen.height - (   uRat), (uRat), (uRat));
		s2.guiTexture.pixelInset = new Rect((-3.5f * uRat) - (3 * uGap), Screen.height - (   uRat), (uRat), (uRat));
		s12.guiTexture.pixelInset = new Rect((-2.5f * uRat) - (2 * uGap), Screen.height - (   uRat), (uRat), (uRat));
		s15.guiTexture.pixelInset = new Rect((-1.5f * uRat) - (		 uGap), Screen.height - (   uRat), (uRat), (uRat));
		s6.guiTexture.pixelInset = new Rect((-0.5f * uRat) + (		   0), Screen.height - (   uRat), (uRat), (uRat));
		s17.guiTexture.pixelInset = new Rect(( 0.5f * uRat) + (     uGap), Screen.height - (   uRat), (uRat), (uRat));
		s21.guiTexture.pixelInset = new Rect(( 1.5f * uRat) + ( 2 * uGap), Screen.height - (   uRat), (uRat), (uRat));
		s8.guiTexture.pixelInset = new Rect(( 2.5f * uRat) + ( 3 * uGap), Screen.height - (   uRat), (uRat), (uRat));
		s19.guiTexture.pixelInset = new Rect(( 3.5f * uRat) + ( 4 * uGap), Screen.height - (   uRat), (uRat), (uRat));
		s9.guiTexture.pixelInset = new Rect(( 4.5f * uRat) + ( 5 * uGap), Screen.height - (   uRat), (uRat), (uRat));

		//Lower dividers
		ld1.guiTexture.pixelInset = new Rect((-4.5f * uRat) - (4.5f * uGap), 2 * uRat, 1, -(2 * uRat));
		ld2.guiTexture.pixelInset = new Rect((-3.5f * uRat) - (3.5f * uGap), 2 * uRat, 1, -(2 * uRat));
		ld3.guiTexture.pixelInset = new Rect((-2.5f * uRat) - (2.5f * uGap), 2 * uRat, 1, -(2 * uRat));
		ld4.guiTexture.pixelInset = new Rect((-1.5f * uRat) - (1.5f * uGap), 2 * uRat, 1, -(2 * uRat));
		ld5.guiTexture.pixelInset = new Rect((-0.5f * uRat) - (0.5f * uGap), 2 * uRat, 1, -(2 * uRat));
		ld6.guiTexture.pixelInset = new Rect(( 0.5f * uRat) + (0.5f * uGap), 2 * uRat, 1, -(2 * uRat));
		ld7.guiTexture.pixelInset = new Rect(( 1.5f * uRat) + (1.5f * uGap), 2 * uRat, 1, -(2 * uRat));
		ld8.guiTexture.pixelInset = new Rect(( 2.5f * uRat) + (2.5f * uGap), 2 * uRat, 1, -(2 * uRat));
		ld9.guiTexture.pixelInset = new Rect(( 3.5f * uRat) + (3.5f * uGap), 2 * uRat, 1, -(2 * uRat));
		ld10.guiTexture.pixelInset = new Rect(( 4.5f * uRat) + (4.5f * uGap), 2 * uRat, 1, -(2 * uRat));

		//Symbols position
		s1.guiTexture.pixelInset = new Rect((-5.5f * uRat) - (5 * uGap),        0, uRat, uRat);
		s13.guiTexture.pixelInset = new Rect((-4.5f * uRat) - (4 * uGap),        0, uRat, uRat);
		s4.guiTexture.pixelInset = new Rect((-3.5f * uRat) - (3 * uGap),        0, uRat, uRat);
		s3.guiTexture.pixelInset = new Rect((-2.5f * uRat) - (2 * uGap),        0, uRat, uRat);
		s20.guiTexture.pixelInset = new Rect((-1.5f * uRat) - (		 uGap),        0, uRat, uRat);
		s18.guiTexture.pixelInset = new Rect((-0.5f * uRat) + (		   0),        0, uRat, uRat);
		s7.guiTexture.pixelInset = new Rect(( 0.5f * uRat) + (     uGap),        0, uRat, uRat);
		s16.guiTexture.pixelInset = new Rect(( 1.5f * uRat) + ( 2 * uGap),        0, uRat, uRat);
		s11.guiTexture.pixelInset = new Rect(( 2.5f * uRat) + ( 3 * uGap),        0, uRat, uRat);
		s14.guiTexture.pixelInset = new Rect(( 3.5f * uRat) + ( 4 * uGap),        0, uRat, uRat);
		reset.guiTexture.pixelInset = new Rect(( 4.5f * uRat) + ( 5 * uGap),        0, uRat, uRat);
	
		// Sent only after every inset above is set, because receivers such as
		// COD_OldNoteReset.Setup copy their own inset.
		transform.BroadcastMessage("Setup", SendMessageOptions.DontRequireReceiver);

		lowerGradient.guiTexture.pixelInset = new Rect((-1 * Screen.width / 2),  2 * uRat,  Screen.width, -2 * uRat);
		upperGradient.guiTexture.pixelInset = new Rect((-1 * Screen.width / 2), Screen.height - 2 * uRat,  Screen.width,  2 * uRat);

		// Actions and ResetAll send their messages to this object, so it must be found before
		// either is called.
		gameManager = (GameObject.Find("GameManager"));

		clicks = 0;
		tStart = false;
	}

	public virtual void SetupCamera()
	{
		mainCam = (GameObject.FindGameObjectWithTag("MainCamera"));

		backButton = mainCam.transform.FindChild("BackButton");

		camPos = transform.FindChild("CamPos");

		// Local values are read before reparenting, since they are relative to the old parent
		// under which Close reapplies them.
		oldPosition = mainCam.transform.localPosition;
		oldParent = mainCam.transform.parent;
		oldRotation = mainCam.transform.localEulerAngles;
		// Only a perspective camera is sent DisableRotation; plain SendMessage logs an error if
		// the camera has no receiver for it.
		if (mainCam.camera.isOrthoGraphic)
		{
			wasOrtho = true;
			oldOrthSize = mainCam.camera.orthographicSize;
		}
		else
		{
			wasOrtho = false;
			mainCam.SendMessage("DisableRotation");
		}
		// Setting the parent first and then a zero local position puts the camera exactly at
		// CamPos.
		mainCam.transform.parent = (camPos);
		mainCam.transform.localPosition = (new Vector3(0, 0, 0));
		mainCam.transform.rotation = (camPos.transform.rotation);

		mainCam.camera.isOrthoGraphic = (true);
		mainCam.camera.orthographicSize = (2.56f);

		// A fixed layer mask while the panel is open; Close sets -1, which turns on every layer,
		// rather than restoring the earlier mask.
		mainCam.camera.cullingMask = (1544);

		Component[] guiTextures = GetComponentsInChildren(typeof(GUITexture));
		foreach (GUITexture texture in guiTextures)
			texture.enabled = (true);

		if (backButton != null) 
			backButton.guiTexture.enabled = (false);
	}

	/// <summary>
	/// Numbers 1 to 26 put textures t1 to t26 on the target's material, 0 sends ToDefault, and any
	/// other number changes nothing; GreenFlash is sent in every case.
	/// </summary>
	public virtual void SetLetter(GameObject target, int number)
	{
		if (number == 0)
			target.SendMessage("ToDefault");
		if (number == 1)
			target.renderer.material.mainTexture = (t1);
		if (number == 2)
			target.renderer.material.mainTexture = (t2);
		if (number == 3)
			target.renderer.material.mainTexture = (t3);
		if (number == 4)
			target.renderer.material.mainTexture = (t4);
		if (number == 5)
			target.renderer.material.mainTexture = (t5);
		if (number == 6)
			target.renderer.material.mainTexture = (t6);
		if (number == 7)
			target.renderer.material.mainTexture = (t7);
		if (number == 8)
			target.renderer.material.mainTexture = (t8);
		if (number == 9)
			target.renderer.material.mainTexture = (t9);
		if (number == 10)
			target.renderer.material.mainTexture = (t10);
		if (number == 11)
			target.renderer.material.mainTexture = (t11);
		if (number == 12)
			target.renderer.material.mainTexture = (t12);
		if (number == 13)
			target.renderer.material.mainTexture = (t13);
		if (number == 14)
			target.renderer.material.mainTexture = (t14);
		if (number == 15)
			target.renderer.material.mainTexture = (t15);
		if (number == 16)
			target.renderer.material.mainTexture = (t16);
		if (number == 17)
			target.renderer.material.mainTexture = (t17);
		if (number == 18)
			target.renderer.material.mainTexture = (t18);
		if (number == 19)
			target.renderer.material.mainTexture = (t19);
		if (number == 20)
			target.renderer.material.mainTexture = (t20);
		if (number == 21)
			target.renderer.material.mainTexture = (t21);
		if (number == 22)
			target.renderer.material.mainTexture = (t22);
		if (number == 23)
			target.renderer.material.mainTexture = (t23);
		if (number == 24)
			target.renderer.material.mainTexture = (t24);
		if (number == 25)
			target.renderer.material.mainTexture = (t25);
		if (number == 26)
			target.renderer.material.mainTexture = (t26);

		target.SendMessage("GreenFlash");
	}

	/// <summary>
	/// Every call shows msg. A second call inside one timer window also ends the text and closes
	/// the panel: taps at 0 s and 2 s close it, while taps at 0 s and 3.5 s do not.
	/// </summary>
	public virtual void Actions()
	{
		gameManager.SendMessage("ChangeText", (msg));

		clicks++;

		if (clicks == 2)
		{
			gameManager.SendMessage("EndText");
			
			clicks = 0;

			Close();
		}

		// Runs even after closing; if a timer is already pending this call returns at once, so the
		// window is timed from the first tap of a sequence.
		StartCoroutine(clickTimer());
	}

	/// <summary>
	/// Reads mainCam and the camera state saved by SetupCamera, so it needs that method to have run
	/// first.
	/// </summary>
	public virtual void Close()
	{
		if (backButton != null)
			backButton.guiTexture.enabled = true;

		mainCam.transform.parent = (oldParent);
		mainCam.transform.localPosition =(oldPosition);

		// For a perspective camera the saved rotation is not reapplied; the camera is switched
		// back and sent EnableRotation instead.
		if (wasOrtho) 
		{
			mainCam.transform.localEulerAngles = (oldRotation);
			mainCam.camera.orthographicSize = (oldOrthSize);
		}
		else
		{
			mainCam.camera.isOrthoGraphic =(false);
			mainCam.SendMessage("EnableRotation");
		}

		mainCam.camera.cullingMask = (-1);

		Component[] guiTextures = GetComponentsInChildren(typeof(GUITexture));
		foreach (GUITexture texture in guiTextures)
			texture.enabled = (false);

		GameObject.Find("NoteManager").SendMessage("CloseDisplay");
	}

	public virtual void Update()
	{
		if (mainCam != null) 
			MonoBehaviour.print(mainCam.camera.cullingMask);

		// Clamp pins the countdown to exactly 0 when it runs out, which lets the equality test
		// below fire and cancel the pending reset.
		if (resetTaps > 0) 
		{
			resetTimer -= 1 * Time.deltaTime;
			resetTimer = Mathf.Clamp(resetTimer, 0, 3);
			if (resetTimer == 0) 
			{
				resetTimer = 0;
				resetTaps = 0;
			}
		}
	}

	/// <summary>
	/// Each press restarts the three-second countdown, so presses at 0 s and 2.5 s reset every
	/// child, while presses at 0 s and 3.2 s only prompt twice.
	/// </summary>
	public virtual void ResetAll()
	{
		resetTaps++;
		resetTimer = 3;
		if (resetTaps == 1) 
			gameManager.SendMessage("ChangeText", "Do you want to reset all letters? Tap the reset button again to confirm.");
		if (resetTaps > 1) 
		{
			resetTaps = 0;
			transform.BroadcastMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Only a call made while no timer is pending waits; it clears clicks three seconds later,
	/// whatever happened in between.
	/// </summary>
	public virtual IEnumerator clickTimer()
	{
		if (!tStart)
		{
			tStart = true;
			yield return new WaitForSeconds(3);
			clicks = 0;
			tStart = false;
		}
	}
	
	public virtual void Main()
	{
	}
}
