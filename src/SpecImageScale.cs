/*
 * Rescales a GUITexture's pixel inset from an 800x480 reference screen to the current screen size.
 */
using UnityEngine;

public class SpecImageScale : MonoBehaviour {
	public const float STANDARD_SCREEN_WIDTH = 800;
	public const float STANDARD_SCREEN_HEIGHT = 480;

	public static Vector2 screenScale;
	public static bool isInit = false;

	public static void init()
	{
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;

		screenScale.x = screenWidth / SpecImageScale.STANDARD_SCREEN_WIDTH;
		screenScale.y = screenHeight / SpecImageScale.STANDARD_SCREEN_HEIGHT;
		
		isInit = true;
	}
	
	void Awake ()
	{
		if (!isInit)
		{
			init();
		}
		
		Rect r = guiTexture.pixelInset;
		// X is floored while the others are rounded: at 1000x600 both factors are 1.25, so x 3
		// becomes 3 but y 3 becomes 4.
		guiTexture.pixelInset = new Rect(
			Mathf.FloorToInt(r.x * screenScale.x), 
			Mathf.RoundToInt(r.y * screenScale.y), 
			Mathf.RoundToInt(r.width * screenScale.x), 
			Mathf.RoundToInt(r.height * screenScale.y));
	}
}
