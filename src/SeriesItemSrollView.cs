/*
 * Drives a spring-scrolled list of career or online levels. Each frame it shows up to seven items
 * around the rounded scroll position, lets SpringScroll's MyUpdate move that position, and moves
 * and resizes a scrollbar thumb. MyInit sets the item count and end position by game mode.
 * ShowItem hides the first eight items and reactivates the neighbours through
 * ActiveScrollViewItem, which sets lock, reward and picture state. Press tints the pressed
 * unlocked item. A release while the list has nearly settled stores that index as
 * GameManager.currentLevel and enters SELECT_MOTOR_BOATSTATE. While the static isDialogState is
 * set, Update does nothing.
 */
using UnityEngine;


public class SeriesItemSrollView : SpringScroll {
	
const string kickName = "SeriesItemSrollViewOnClick" ;
/// <summary>
/// Number of ScrollViewItems hidden at the start of each ShowItem. Items are also indexed by level,
/// so the array needs at least this many entries and at least itemsLen.
/// </summary>
const int orginlen = 8 ;
	public static bool isDialogState = false ;
	
	// change texture
	public GameObject[] changeTextureObject1 ;
	
	//others feature because animation deosn't contain script befor mesege center
	public GameObject ReciveMessageObject ;
	
	
	//change slider
	public GameObject Slider ;
	/// <summary>
	/// Thumb inset as placed in the scene; UpdateSlider starts from it each frame, so width changes
	/// never pile up.
	/// </summary>
	Rect OrginPixelInset ;
	
	
	//This array confirm Is the item is lock ,by plus

	public GameObject[] UISelectSeriesLevelLockBK ;
	public GameObject[] UISelectSeriesLevelLockFlag ;

	public GameObject[] UISelectSeriesLevelTypeFlag ;  //there is no used
	public GameObject[] UISelectSeriesLevelTypeName ;
	public GameObject[] UISelectSeriesLevelRewards;

	public Texture2D[] RaceNameTexture ;
	public Texture2D[] ReWardTexture ;
	public Texture2D[] ScenceTexture ;

	//about animation
	//now bot on used
	public float interDuration = 2;
	public float elapsedTime ;

	//about Texture
	int previsousIndex = -1 ;

	/// <summary>
	/// Tint for the pressed item, replaced by normalColor on release.
	/// </summary>
	Color activatedColor = new Color(0.671875f , 0.671875f , 0.671875f , 0.5f) ;
	Color normalColor = new Color(0.5f , 0.5f , 0.5f , 0.5f ) ;
	
	/// <summary>
	/// Career uses GameManager.GetCareerModeLevel items and ends the spring three items before the
	/// last, so 10 items give endSpringPosition 7. Online uses 4 items and end 1. Other modes keep
	/// the inherited values.
	/// </summary>
	void MyInit() {
		
		
		switch(GameMode.GetCurrentGameMode()) {
			case GameMode.GAMEMODE.CAREER:
			
				itemsLen = GameManager.GetCareerModeLevel() ;
				
				endSpringPosition = itemsLen - 1 - 2 ;

				break;
			case GameMode.GAMEMODE.ONLINE:
				itemsLen = 4;
	
				endSpringPosition = itemsLen - 1 - 2 ;
				break;
				
			case GameMode.GAMEMODE.QUICKRACE:
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// nowLevel is the stored unlock value plus one. Items below it lose their lock overlay and
	/// show the reward texture for grade 0–2, or hide the reward at grade 3 or more. Locked items
	/// hide the reward.
	/// </summary>
	void ActiveScrollViewItem(int index , GameObject obj , float offset , float scale) {
		obj.SetActiveRecursively(true);
		
		//init locl state
		//get level
		int nowLevel = GameData.ReadLevelUnlock(GameManager.currentTopic) + 1 ;
		
		if(index < nowLevel) {
			UISelectSeriesLevelLockBK[index].SetActiveRecursively(false) ;
			UISelectSeriesLevelLockFlag[index].SetActiveRecursively(false) ;
			
			int grade = GameData.ReadLevelGetGrade(GameManager.currentTopic , index ) ;
			
			if(grade < 3) {
				UISelectSeriesLevelRewards[index].guiTexture.texture = ReWardTexture[grade] ;
			} else {
				UISelectSeriesLevelRewards[index].SetActiveRecursively(false) ;
			}
			
		} else {
			UISelectSeriesLevelRewards[index].SetActiveRecursively(false) ;
		}
		
		///////////////
		offset = -(pixel.width * offset) / Screen.width ;
		
		// offset is in item widths, scaled by pixel.width / Screen.width and negated: offset 1
		// with pixel.width 400 on an 800-wide screen gives x = -0.5.
		obj.transform.localPosition = new Vector3(offset , 0f , 0f) ;
		///////////////
		ChangeTexture(index) ;
		
	}
	
	/// <summary>
	/// In career mode, sets an item's race-type name and scene picture from GameManager's tables
	/// for the current topic. A level whose scene number repeats the previous level's shows a
	/// neighbouring picture: 4 after 4 shows texture 5, and 5 after 5 shows texture 4.
	/// </summary>
	void ChangeTexture(int index) {
			
		switch(GameMode.GetCurrentGameMode()) {
			case GameMode.GAMEMODE.CAREER:
				
				UISelectSeriesLevelTypeName[index].guiTexture.texture = RaceNameTexture[GameManager.GetCareerLevelModeType(GameManager.currentTopic , index)];
			
		
				if (index > 0 && GameManager.careerLevelScence[GameManager.currentTopic][index] == GameManager.careerLevelScence[GameManager.currentTopic][index - 1])
				{
						if(GameManager.careerLevelScence[GameManager.currentTopic][index - 1] % 2 == 0)
						{
							changeTextureObject1[index].guiTexture.texture = ScenceTexture[GameManager.careerLevelScence[GameManager.currentTopic][index] + 1] ;
						}
						else
						{
							changeTextureObject1[index].guiTexture.texture = ScenceTexture[GameManager.careerLevelScence[GameManager.currentTopic][index] - 1] ;
						}
				}
				else
				{
						changeTextureObject1[index].guiTexture.texture = ScenceTexture[GameManager.careerLevelScence[GameManager.currentTopic][index]] ;
				}
				
				break;
		case GameMode.GAMEMODE.ONLINE:
			
			
				
			break;
		}
	}
	
	bool inArea( Vector2 position , GameObject mArea ) {
		Rect tempRect = mArea.guiTexture.GetScreenRect() ;
		
		return position.x > tempRect.xMin && position.x < tempRect.xMax
				&& position.y > tempRect.yMin && position.y < tempRect.yMax ;
	}
	
	bool inAreaNormal(Vector2 position , GameObject mArea ) {
		Rect tempRect = mArea.guiTexture.GetScreenRect() ;
		
		return position.x > tempRect.xMin && position.x < tempRect.xMax
				&& position.y > tempRect.yMin && position.y < tempRect.yMax ;
	}
	
	/// <summary>
	/// Scans the first itemsLen items for an active, unlocked one containing originPos. It leaves
	/// the hit in previsousIndex, or -1 when none is found.
	/// </summary>
	bool isContainObject() {
		
		for(int i = 0 ; i < itemsLen ; i ++ ) {
			
			if(changeTextureObject1[i].active ) { //contain
				if(!UISelectSeriesLevelLockFlag[i].active ) {
					if(inArea(originPos , changeTextureObject1[i])) {
						previsousIndex = i ;
						return true ;
					}	
				}
				
			}
		}
		
		previsousIndex = -1 ;
		return false ;
	}
	
	public override void Press(bool isPress)
	{
		////////                          if Mouse press and if have gameobject in it           OK
		if(isPress ) {
			AudioController.playSound( AUDIO_NAME.CareerModeSelect ) ;
			if(isContainObject() ) {
				changeTextureObject1[previsousIndex].guiTexture.color = activatedColor;
				
			}
		}
		else { //unpress
		
			// The press sound plays on every press, hit or miss. A release while currentValue and
			// smoothValue still differ by 0.1 or more only clears the tint and previsousIndex.
			if(previsousIndex != -1 ) {
				changeTextureObject1[previsousIndex].guiTexture.color = normalColor;
				
				
				if(Mathf.Abs(currentValue - smoothValue) < 0.1f ) {//if sett to currentValue = smoothValue ,Whern Pass the midlle point , ot can't be detected ,which will cause LevelId is wrong
				
					// isActive is cleared here and set again only by OnEnable.
					isActive = false ; 
					
					//	on some senc the spring's value will not equal to smooth value 
					// will cause less or greater than 1 value it MakSure there i no click lost
					//clear state
					GameManager.currentLevel = previsousIndex ;
					
					AudioController.playSound(AUDIO_NAME.SelectMotor);
					Messenger.EnterState(ScenceState.SELECT_MOTOR_BOATSTATE) ;
				}
			}
			
			previsousIndex = -1 ;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		// Read once, before any overscroll shrinks the thumb.
		OrginPixelInset = Slider.guiTexture.pixelInset ; 
		// MyInit must run before ShowItem so itemsLen matches the game mode.
		MyInit() ;
		
		ShowItem() ;
	
	}
	
	void ShowItem() {
		// Signed distance of smoothValue from its nearest integer. For smoothValue 2.3, item 2
		// sits at offset 0.3, item 1 at 1.3 and item 3 at -0.7. Each neighbour is shown only if
		// its index lies within 0..itemsLen-1.
		float fractional = smoothValue - Mathf.Round(smoothValue );
		
		for(int i = 0 ; i < orginlen ; i ++ ) {
			ScrollViewItems[i].SetActiveRecursively(false) ;
		}
		
		
		if(Mathf.Round(smoothValue ) >= 0 && Mathf.Round(smoothValue ) < itemsLen ) {
			
			index = (int)Mathf.Round(smoothValue );
			ActiveScrollViewItem(index , ScrollViewItems[index] , fractional , fractional) ;
		}
		
		if(Mathf.Round(smoothValue ) - 1 >= 0 && Mathf.Round(smoothValue ) - 1< itemsLen ) {
			index = (int)Mathf.Round(smoothValue ) - 1;
			ActiveScrollViewItem(index , ScrollViewItems[index] , 1f + fractional , 1f+ fractional) ;
		}
		if(Mathf.Round(smoothValue ) - 2 >= 0 && Mathf.Round(smoothValue ) - 2 < itemsLen ) {
			index = (int)Mathf.Round(smoothValue ) - 2;
			ActiveScrollViewItem(index , ScrollViewItems[index] , 2f + fractional  , 1f) ;
		}
		
		if(Mathf.Round(smoothValue ) - 3 >= 0 && Mathf.Round(smoothValue ) - 3 < itemsLen ) {
			index = (int)Mathf.Round(smoothValue ) - 3;
			ActiveScrollViewItem(index , ScrollViewItems[index] , 3f + fractional  , 1f) ;
		}
		
		if(Mathf.Round(smoothValue ) + 1 < itemsLen && Mathf.Round(smoothValue )+1 >= 0) {
			index = (int)Mathf.Round(smoothValue ) + 1;
			ActiveScrollViewItem(index , ScrollViewItems[index] , -1f + fractional  , 1f - fractional) ;
		}
		
		if(Mathf.Round(smoothValue )+2 < itemsLen && Mathf.Round(smoothValue )+2 >= 0) {
			index = (int)Mathf.Round(smoothValue ) + 2;
			ActiveScrollViewItem(index , ScrollViewItems[index] , -2f + fractional  , 1f) ;
		}
		
		if(Mathf.Round(smoothValue )+3 < itemsLen && Mathf.Round(smoothValue )+3 >= 0 ) {
			index = (int)Mathf.Round(smoothValue ) + 3;
			ActiveScrollViewItem(index , ScrollViewItems[index] , -3f + fractional  , 1f) ;
		}
	}
	
	void OnEnable() {
		isActive = true ;
		MyInit();
	}
	

	
	/// <summary>
	/// Progress is 1 at startSpringPosition and 0 at endSpringPosition, and the thumb's x is (1 -
	/// clamped progress) times the scaled 600-unit track. With screenScale.x 1, start 0, end 7 and
	/// smoothValue 3.5, x is 300.
	/// </summary>
	void UpdateSlider(){
		 //1 update the state
		 float trackLayoutWidth = 600f ;
		 
		 Rect sliderRect = OrginPixelInset ;
		 
		 float srollviewlen = screenScale.x * trackLayoutWidth ;
		 
		 //2 check procedurep1
		 float progressValue = (endSpringPosition - smoothValue)/ (endSpringPosition - startSpringPosition);
		 
		 float clampedProgress = Mathf.Clamp01(progressValue); //if found
		 
		 sliderRect.x = (1 - clampedProgress ) * srollviewlen ;
		 
		 
		 //check procedurep2
		 
		 if(progressValue - clampedProgress < -0.0001f)  {
			 
			// Past the end (progress below 0), the thumb shrinks by the overshoot but keeps its
			// right edge. Progress -0.2 gives width fraction 0.8 and moves x right by 20% of the
			// width. The width never drops below 5%.
			float widthFraction = Mathf.Clamp(1f + (progressValue - clampedProgress  ) , 0.05f ,1f) ;
			 
			
			
			float width = sliderRect.width * (1f - widthFraction ) ;
			
			sliderRect.width *= widthFraction ;
			
			sliderRect.x += width ;
			 
			
		} else if(progressValue - clampedProgress > 0.0001f) {
			// Before the start (progress above 1), the thumb shrinks the same way but keeps its
			// left edge.
			float widthFraction = Mathf.Clamp(1f - (progressValue - clampedProgress ) ,0.05f,1f) ;
				
			sliderRect.width *=  widthFraction ;
		} else {
			//do nothing
		}
		
		
		 Slider.guiTexture.pixelInset = sliderRect ;
	}
		
	
	
	// Update is called once per frame
	void Update () {
	
		if(isDialogState)
			return ;
		
		////////////////show Item on ScrollView   on other                                       OK
		ShowItem() ;
		
		//1 NORMAL procedure
		MyUpdate() ;
		
		//4 update slider
		 UpdateSlider() ;
		
	}
}
