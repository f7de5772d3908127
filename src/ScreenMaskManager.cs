/*
 * Draws black bars over the top and bottom thirds of the screen through OnGUI while masking is
 * switched on by StartMask and off by EndMask.
 */
using UnityEngine;

public class ScreenMaskManager : MonoBehaviour 
{
	private bool m_isDrawScreenMask;
	Texture2D upperTexture;
	Texture2D lowerTexture;
	// Use this for initialization
	void Awake () 
	{
		m_isDrawScreenMask=false;
		SetupUpperLowerTexture();
	}

	public void StartMask()
	{
		m_isDrawScreenMask=true;
	}

	public void EndMask()
	{
		m_isDrawScreenMask=false;
	}
	
	void OnGUI()
	{
		if (m_isDrawScreenMask)
		{
			GUI.color = Color.black;
			GUI.depth = 30001;
			// Integer math: on a 900-pixel screen the top bar covers rows 0 to 300 and the lower
			// bar starts at 600.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height * 1 / 3), upperTexture);
			GUI.DrawTexture(new Rect(0, Screen.height * 2 / 3, Screen.width, Screen.height), lowerTexture);
			
		}
	}
	
	void SetupUpperLowerTexture()
	{
		upperTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		upperTexture.SetPixel(0, 0, Color.black);
		upperTexture.Apply();

		lowerTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		lowerTexture.SetPixel(0, 0, Color.black);
		lowerTexture.Apply();
	}
	
}
