/*
 * Rescales a GUITexture's pixel inset from an 800x480 reference screen to the current screen,
 * flooring every value.
 */
using UnityEngine;

public class SpecialImageScale : MonoBehaviour {
	public const float STANDARD_SCREEN_WIDTH = 800;
	public const float STANDARD_SCREEN_HEIGHT = 480;
	public Vector2 parentSize = new Vector2 (0f, 0f);

	public static Vector2 screenScale;
	public static bool isInit = false;

	public static void init()
	{
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		screenScale.x = screenWidth / SpecialImageScale.STANDARD_SCREEN_WIDTH;
		screenScale.y = screenHeight / SpecialImageScale.STANDARD_SCREEN_HEIGHT;
		
		isInit = true;
	}
	
	void Awake ()
	{
		// The factors are static and computed only on the first Awake, so later resolution changes
		// are ignored.
		if (!isInit)
		{
			init();
		}
		
		Rect r = guiTexture.pixelInset;
		// At 1000x600 both factors are 1.25, so an inset of 3,3,10,10 becomes 3,3,12,12.
		guiTexture.pixelInset = new Rect(
			Mathf.FloorToInt(r.x * screenScale.x), 
			Mathf.FloorToInt(r.y * screenScale.y), 
			Mathf.FloorToInt(r.width * screenScale.x), 
			Mathf.FloorToInt(r.height * screenScale.y));
	}
}
