/*
 * Drives one symbol button that cycles through 27 letter textures and remembers its choice between
 * sessions. Setup must run first: it finds the manager two levels up, offsets the child Letter
 * image by one button height, and loads the stored value. Each Actions call advances the value.
 * SetTextures then shows the matching texture, passes the value to the manager's SetLetter with
 * linkedLetter, and saves it to PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class COD_OldNoteButton : MonoBehaviour 
{
	public int number;
	public int currentValue;
	
	public Texture2D t0;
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
	
	private Transform letter;
	private Transform mgr;
	private COD_OldNoteMgr mgrScr;
	public GameObject linkedLetter;
	
	/// <summary>
	/// PlayerPrefs key built from number in Setup; buttons with the same number share one saved
	/// value.
	/// </summary>
	private string key;
	
	public void Setup () 
	{
		mgr = this.transform.parent.transform.parent;
		mgrScr = mgr.GetComponent<COD_OldNoteMgr>();
		letter = transform.FindChild("Letter");
		// The letter starts on the button's exact rectangle and is moved by the button's height:
		// to lower y under SymbolsUpper, higher y otherwise.
		letter.guiTexture.pixelInset = guiTexture.pixelInset;
		
		if(transform.parent.name == "SymbolsUpper")
		{
			float letY;
			Rect letInset;
			
			letY = letter.guiTexture.pixelInset.y - (guiTexture.pixelInset.height);
			letInset = letter.guiTexture.pixelInset;
			letInset.y = letY;
			letter.guiTexture.pixelInset = letInset;
		}
		else
		{
			float letY2;
			Rect letInset2;
			
			letY2 = letter.guiTexture.pixelInset.y + (guiTexture.pixelInset.height);
			letInset2 = letter.guiTexture.pixelInset;
			letInset2.y = letY2;
			letter.guiTexture.pixelInset = letInset2;
		}
		
		key = "ONL" + number;
		// PlayerPrefs.GetInt returns 0 for a key never saved, so a new button starts on t0.
		currentValue = PlayerPrefs.GetInt(key);

		SetTextures();
	}
	
	/// <summary>
	/// Values 0 to 26 select t0 to t26. Any other value leaves the texture unchanged but is still
	/// reported and saved.
	/// </summary>
	public void SetTextures () 
	{
		if(currentValue == 0)
			letter.guiTexture.texture = t0;
		if(currentValue == 1)
			letter.guiTexture.texture = t1;
		if(currentValue == 2)
			letter.guiTexture.texture = t2;
		if(currentValue == 3)
			letter.guiTexture.texture = t3;
		if(currentValue == 4)
			letter.guiTexture.texture = t4;
		if(currentValue == 5)
			letter.guiTexture.texture = t5;
		if(currentValue == 6)
			letter.guiTexture.texture = t6;
		if(currentValue == 7)
			letter.guiTexture.texture = t7;
		if(currentValue == 8)
			letter.guiTexture.texture = t8;
		if(currentValue == 9)
			letter.guiTexture.texture = t9;
		if(currentValue == 10)
			letter.guiTexture.texture = t10;
		if(currentValue == 11)
			letter.guiTexture.texture = t11;
		if(currentValue == 12)
			letter.guiTexture.texture = t12;
		if(currentValue == 13)
			letter.guiTexture.texture = t13;
		if(currentValue == 14)
			letter.guiTexture.texture = t14;
		if(currentValue == 15)
			letter.guiTexture.texture = t15;
		if(currentValue == 16)
			letter.guiTexture.texture = t16;
		if(currentValue == 17)
			letter.guiTexture.texture = t17;
		if(currentValue == 18)
			letter.guiTexture.texture = t18;
		if(currentValue == 19)
			letter.guiTexture.texture = t19;
		if(currentValue == 20)
			letter.guiTexture.texture = t20;
		if(currentValue == 21)
			letter.guiTexture.texture = t21;
		if(currentValue == 22)
			letter.guiTexture.texture = t22;
		if(currentValue == 23)
			letter.guiTexture.texture = t23;
		if(currentValue == 24)
			letter.guiTexture.texture = t24;
		if(currentValue == 25)
			letter.guiTexture.texture = t25;
		if(currentValue == 26)
			letter.guiTexture.texture = t26;
			
		// The value is reported after the texture changes and saved immediately on every change.
		mgrScr.SetLetter(linkedLetter, currentValue);
		
		PlayerPrefs.SetInt(key, currentValue);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Returns to value 0 and t0, reporting and saving it the same way SetTextures does.
	/// </summary>
	public void Reset () 
	{
		currentValue = 0;
		letter.guiTexture.texture = t0;
		mgrScr.SetLetter(linkedLetter, currentValue);
		
		PlayerPrefs.SetInt(key, currentValue);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Advances one step and wraps: 26 becomes 27, which is reset to 0.
	/// </summary>
	public void Actions () 
	{
		currentValue ++;
		if(currentValue > 26)
			currentValue = 0;
		
		SetTextures();
	}
}
