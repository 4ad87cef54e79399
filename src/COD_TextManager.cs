/*
 * Subtitle box drawn with immediate-mode GUI. ChangeText sets the message, restarts a three-second
 * timer and measures the text's height. While the timer runs, OnGUI draws a top, a stretched
 * middle and a bottom texture behind the text. EndText hides the box at once. Opacity follows
 * COD_GameManager.guiAlphaOverride, so the confirmation dialog can dim it.
 */
using UnityEngine;

public class COD_TextManager : MonoBehaviour {
	public string text;
	public string desc;
	public float textTimer;
	GUIContent subContent;
	float subHeight;
	public Texture2D subTop;
	float subTopH;
	float tH;
	float tW;
	public Texture2D subMid;
	public Texture2D subBot;
	float subBotH;
	float bW;
	float bH;
	float boxWidth;
	GUIStyle subStyle;
	public GUIStyle subStyleNormal;
	public GUIStyle subStyleHighRes;
	public GUIStyle subStyleHighest;
	float posUnit;
	bool descOn;
	bool textOn;
	
	// Use this for initialization
	void Start () {
		// The text style depends on screen width: below 800, 800 to 1599, or 1600 and above.
		if (Screen.width >= 800 && Screen.width < 1600) {
			subStyle = subStyleHighRes;
		}
		if (Screen.width >= 1600) {
			subStyle = subStyleHighest;
		}
		if (Screen.width < 800) {
			subStyle = subStyleNormal;
		}
		textOn = false;
		descOn = false;
		posUnit = COD_GameManager.posUnit;
		boxWidth = Screen.width - 50*posUnit;
	}
	
	// Update is called once per frame
	void Update () {
		tH = subTop.height;
		tW = subTop.width;
		bH = subBot.height;
		bW = subBot.width;
		// Both caps keep their texture's aspect at boxWidth. For example, a 1000x50 top texture on
		// an 800-pixel box is 40 pixels high.
		subTopH = tH/tW*boxWidth;
		subBotH = bH/bW*boxWidth;
		if (textOn) {
			textTimer -= 1*Time.deltaTime;
			textTimer = Mathf.Clamp(textTimer, 0, 200);
			if (textTimer == 0) {
				textOn = false;
			}
		}
	}
	
	public void ChangeText (string newText) {
		if (!textOn) {
			text = newText;
			textTimer = 3;
			textOn = true;
		}
		
		if (textOn) {
			textOn = false;
			text = newText;
			textTimer = 3;
			textOn = true;
		}
		subContent = new GUIContent(text);
		// The middle height is the wrapped text height minus the bottom cap, so middle and bottom
		// together span the text. It uses subBotH from the most recent Update.
		subHeight = subStyle.CalcHeight(subContent, Screen.width-54*posUnit)-subBotH;
	}
	
	void EndText () {
		if (textOn) {
			textOn = false;
			textTimer = 0;
			text = string.Empty;
		}
	}
	
	void OnGUI () {
		if (textOn) {
			// A depth of -200 draws the subtitle over GUI that has a higher depth value.
			GUI.depth = -200;
			Color guiCol = GUI.color;
			guiCol.a = COD_GameManager.guiAlphaOverride;
			GUI.color = guiCol;
			GUI.DrawTexture(new Rect(25*posUnit,posUnit,boxWidth, subTopH), subTop);
			GUI.DrawTexture(new Rect(25*posUnit,posUnit+subTopH,boxWidth, subHeight), subMid);
			GUI.DrawTexture(new Rect(25*posUnit,posUnit+subHeight+subTopH,boxWidth, subBotH), subBot);
			GUI.Box(new Rect(27*posUnit, 1.5f*posUnit, Screen.width-54*posUnit, 55), text, subStyle);
		}
	}
}
