/*
 * Rescales this object's GUITexture pixelInset from an 800x480 layout to the current screen,
 * rounding to whole pixels. The ratio is static and computed once for all instances, e.g. on
 * 1600x960 an inset of (10, 20, 100, 50) becomes (20, 40, 200, 100).
 */
using UnityEngine;

public class ImageScale : MonoBehaviour {
	public const float STANDARD_SCREEN_WIDTH = 800;
	public const float STANDARD_SCREEN_HEIGHT = 480;
	
	public static Vector2 screenScale;	//屏幕缩放比例
	public static bool isInit = false;
	public static void init() {
		float width = Screen.width;
		float height = Screen.height;
		
		// 缩放：我的屏幕像素在标准屏幕像素中的比例
		screenScale.x = width / STANDARD_SCREEN_WIDTH;
		screenScale.y = height / STANDARD_SCREEN_HEIGHT;
		
		isInit = true;
	}

	void Awake() {
		if(isInit == false) {
			init();
		}
		Rect rect = this.guiTexture.pixelInset;
		this.guiTexture.pixelInset = new Rect(Mathf.RoundToInt(rect.x * screenScale.x), 
											  Mathf.RoundToInt(rect.y * screenScale.y), 
											  Mathf.RoundToInt(rect.width * screenScale.x), 
											  Mathf.RoundToInt(rect.height * screenScale.y));
	}
}
