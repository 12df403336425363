/*
 * Shows four stored settings as horizontal sliders and lets one finger drag a handle to change and
 * save its value. Start works out the track length from the screen width, then places each fill
 * bar and handle from a stored 0–255 value. Update grabs the handle under a new touch. On each
 * move it clamps the handle position, resizes the matching fill bar and writes the value back
 * through GameData. SliderValueBk and SliderFlag are parallel arrays indexed 0–3. fingerId,
 * sliderID, startPosition and rect carry the drag state from frame to frame.
 */
using UnityEngine;

public class OptionsParAdjust : MonoBehaviour {
	
	public GameObject[] SliderValueBk ;
	public GameObject[] SliderFlag ; 
	
	/// <summary>
	/// Track length in pixel-inset units: 325 divided by screenScaleRec.x, so a 1600-pixel-wide
	/// screen gives 325 / 0.5 = 650.
	/// </summary>
	int	largestLen ;  // KO = 325 
	/// <summary>
	/// Ratio of an 800 x 480 reference layout to the real screen size, set by InitScale.
	/// </summary>
	Vector2 screenScaleRec ;
	
	GameObject touchObject ;
	int sliderID ;
	/// <summary>
	/// -1 means no handle is held; otherwise it is the finger that grabbed one.
	/// </summary>
	int	fingerId = -1 ;
	
	/// <summary>
	/// Finger position at grab time; GetValue measures the drag from here.
	/// </summary>
	Vector2 startPosition ;
	Rect rect ;
	Rect handleRect ;
	Rect fillRect ;
	
	/// <summary>
	/// Time the limit message was last shown, used to show it at most once every 3 seconds.
	/// </summary>
	float lastLimitTipTime ;
	
	// Use this for initialization
	void Start () {
		// Must run first, because largestLen is derived from screenScaleRec.x.
		InitScale() ;
		
		//1 Scale
		largestLen = (int) (325f / screenScaleRec.x ) ;
		
		//2 init Slider
		InitSlider(GameData.ReadControlType()) ;
	}
	
	void InitScale() {
		screenScaleRec.x = 800f / Screen.width ;
		screenScaleRec.y = 480f / Screen.height ;
	}
	
	void InitSlider(int type) {
		//1 InitSlider Music
		int tempLen = GameData.ReadMusic(0) ;
		// Maps the stored 0–255 value onto the track: with largestLen 650, a stored 128 gives
		// (int)(128 / 255 * 650) = 326.
		tempLen =(int)( 1f * tempLen / 255f * largestLen ) ;
		
		// The fill bar's width and the handle's x are set to the same length, so the handle sits
		// at the end of the fill.
		Rect temp_guiRect = SliderValueBk[0].guiTexture.pixelInset ;
		temp_guiRect.width = tempLen ;
		SliderValueBk[0].guiTexture.pixelInset = temp_guiRect ;
		
		
		temp_guiRect = SliderFlag[0].guiTexture.pixelInset ;
		temp_guiRect.x = tempLen ;
		SliderFlag[0].guiTexture.pixelInset = temp_guiRect ;
		
		//2 InitSlider Sound
		tempLen = GameData.ReadMusic(1) ;
		tempLen =(int)( 1f * tempLen / 255f * largestLen ) ;
		
		temp_guiRect = SliderValueBk[1].guiTexture.pixelInset ;
		temp_guiRect.width = tempLen ;
		SliderValueBk[1].guiTexture.pixelInset = temp_guiRect ;
		
		temp_guiRect = SliderFlag[1].guiTexture.pixelInset ;
		temp_guiRect.x = tempLen ;
		SliderFlag[1].guiTexture.pixelInset = temp_guiRect ;
		
		//3 InitSlider Senstive
		tempLen = GameData.ReadSenstive(type) ;
		tempLen = (int)(1f * tempLen / 255f * largestLen ) ;
		
		temp_guiRect = SliderValueBk[2].guiTexture.pixelInset ;
		temp_guiRect.width = tempLen ;
		SliderValueBk[2].guiTexture.pixelInset = temp_guiRect ;
		
		temp_guiRect = SliderFlag[2].guiTexture.pixelInset ;
		temp_guiRect.x = tempLen ;
		SliderFlag[2].guiTexture.pixelInset = temp_guiRect ;
		
		//4 Performace
		tempLen = GameData.ReadQualitySet();
		tempLen = (int)( 1f * tempLen / 255f * largestLen );
		
		temp_guiRect = SliderValueBk[3].guiTexture.pixelInset ;
		temp_guiRect.width = tempLen ;
		SliderValueBk[3].guiTexture.pixelInset = temp_guiRect ;
		
		temp_guiRect = SliderFlag[3].guiTexture.pixelInset ;
		temp_guiRect.x = tempLen ;
		SliderFlag[3].guiTexture.pixelInset = temp_guiRect ;
	}
	
	
	bool inArea( Touch touch , GameObject mArea ) {
		Rect temp_Rect = mArea.guiTexture.GetScreenRect() ;
		
		// Areas under 50 pixels on either side get 20 pixels of slack on every side. A 30 x 30
		// handle at (100,100) then accepts touches strictly inside (80,80) to (150,150).
		if(temp_Rect.width < 50 || temp_Rect.height < 50 ) {
			temp_Rect.x -= 20 ;
			temp_Rect.y -= 20 ;
			temp_Rect.width += 40 ;
			temp_Rect.height+= 40 ;
		}
		
		return (  (touch.position.x > temp_Rect.xMin && touch.position.x < temp_Rect.xMax) &&
					( touch.position.y > temp_Rect.yMin && touch.position.y < temp_Rect.yMax ) ) ;
		
	}
	
	/// <summary>
	/// Indices 0 and 1 are saved through SaveMusic with the index as channel, 2 as the sensitivity
	/// for the current control type, and 3 as the quality setting.
	/// </summary>
	void SaveAdjust(int id ,float tvalue) {
		// Reverses the mapping in InitSlider: with largestLen 650, an offset of 325 saves
		// (int)(325 / 650 * 255) = 127.
		int saveValue = (int)( 1f * tvalue / largestLen * 255f );
		if(id < 2)
			GameData.SaveMusic(saveValue , id );
		else if(id < 3) {
			GameData.SaveSenstive(saveValue , GameData.ReadControlType() );
		} else{
			GameData.SaveQualitySet(saveValue);
			// A quality value below 72 reloads and redraws all four sliders from storage.
			if(saveValue < 72 ) {
				InitSlider(GameData.ReadControlType()) ;
			}
				
		}
			
	}
	
	/// <summary>
	/// The handle offset at grab time plus the finger's x travel since then, clamped to
	/// 0..largestLen. Grabbed at offset 100 with the finger at 400, a finger now at 450 gives 150.
	/// </summary>
	float GetValue(int sliderID, Touch touch) {
		float value =  rect.x + touch.position.x - startPosition.x ;
		value = Mathf.Clamp(value , 0f,largestLen) ;
		
		// Slider 3 alone is capped at Performance.getMaxPerformacceValue on the 0–255 scale,
		// converted back to track units.
		if(sliderID == 3 && (1f * value / largestLen * 255f) > Performance.getMaxPerformacceValue() ) {
			value = Performance.getMaxPerformacceValue() / 255f * largestLen ; 
			if(Time.time - lastLimitTipTime > 3f ) {
				lastLimitTipTime = Time.time ;
				AndroidManger.ShowTotal("Reach the best performance supported by your device") ;
			}
		}
		
		return value ;
	}
	
	// Update is called once per frame
	void Update () {
		// Touches are read only while exactly one finger is down. Once a handle is grabbed, no
		// other handle can be grabbed until that finger ends or cancels, which is seen even while
		// other fingers are down.
		if(Input.touchCount == 1) {
			Touch touch = Input.GetTouch(0) ;
			
			// Only a new touch with no handle held is tested; the first handle in index order
			// whose area contains it is taken.
			if( touch.phase == TouchPhase.Began && fingerId == -1 ) {
				
				for(int i = 0 ; i < 4 ; i ++ ) {
					if(inArea(touch , SliderFlag[i] )) {
						fingerId = touch.fingerId ;
						touchObject = SliderFlag[i] ;
						sliderID = i ;
						
						startPosition = touch.position ;
						// rect keeps the grab-time inset for GetValue; handleRect is the copy
						// moved and written back each frame.
						rect = touchObject.guiTexture.pixelInset ;
						
						handleRect = rect ;
						
						break ;
					}
				}
				
				
			} else if( touch.phase == TouchPhase.Moved && touch.fingerId == fingerId ) {
				
				handleRect.x = GetValue(sliderID , touch) ;
				
				touchObject.guiTexture.pixelInset = handleRect;
				
				fillRect = SliderValueBk[sliderID].guiTexture.pixelInset ;
				
				// Keeps the fill bar ending exactly at the handle.
				fillRect.width = handleRect.x ;
				
				SliderValueBk[sliderID].guiTexture.pixelInset = fillRect;
				
				//save Temp
				SaveAdjust(sliderID , handleRect.x ) ;
				
			} else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ) {
				if(touch.fingerId == fingerId )
					fingerId = -1 ;
			}
			
		} else {
			foreach(Touch t in Input.touches) {
				if((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && t.fingerId == fingerId)
					fingerId = -1 ;
			}
		}
		
	}
}
