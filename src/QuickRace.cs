/*
 * Runs a screen with four mode buttons, a track scroll view, a random button and a go button.
 * Touching a mode button, or the random cycle, goes through ChangeTexture. It gives the chosen
 * button its second texture, shows only that mode's name object, stores the index in the static
 * selectGameMode and passes it on as the current RaceType. Escape enters MAIN_STATE and go enters
 * SELECT_MOTOR_BOATSTATE. The screen is registered with Messenger only while enabled.
 */
using UnityEngine;
using System.Collections;

public class QuickRace : EventState {
	
	//2 select game mode
	const int MAX_GAME_MODE = 4 ;
	/// <summary>
	/// Parallel arrays of MAX_GAME_MODE entries indexed by mode: name objects, buttons, and the
	/// unselected (One) and selected (Two) textures.
	/// </summary>
	public GameObject[] UIQuickRaceModeName ;
	public GameObject[] UIQuickRaceModeTexture ;
	Rect[] OriginTexturePixelRect ;
	public Texture2D[] UIQuickRaceMOdeTextureOne ;
	public Texture2D[] UIQuickRaceMOdeTextureTwo ;
	
	//3. select racetrcak
	public ExQuickRaceSelectScenceScrollView ExQuickRaceSelectScenceScrollViewScript;
	
	public MainScenceManger  MainScenceMangerScripts ;
	
	// Use this for initialization
	
	//change value
	public static int selectGameMode = 0 ;
	
	/// <summary>
	/// selectGameMode is static, so the mode picked on an earlier visit is shown again.
	/// </summary>
	void Start () {
		ChangeTexture(selectGameMode) ;
		
		ExQuickRaceSelectScenceScrollViewScript.SetSelectIndex(GameManager.currentSmoothValue) ;
	}
	
	void OnEnable() {
		Messenger.AddListener(this);
		AndroidManger.showFeatureView(1);
	}
	
	void OnDisable() {
		Messenger.RemoveListener(this);
		AndroidManger.DisableFeatureView();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Messenger.EnterState(ScenceState.MAIN_STATE) ;
		}
		
		TouchEventMode();
	}
	
	/// <summary>
	/// Rolls the track list and cycles the mode for about 3 seconds each; whichever mode is current
	/// when the cycling stops stays selected.
	/// </summary>
	void UIQuickRaceRandomButtonOnClick() {
		ExQuickRaceSelectScenceScrollViewScript.RandomRollItem(3f) ;
		
		
		StartCoroutine(RandomGameMode(3)) ;
		
	}
	
	void UIQuickRaceGoButtonOnClick() {
	
		
		//UI Event To Select BoatmMotor
		
		Messenger.EnterState(ScenceState.SELECT_MOTOR_BOATSTATE) ;
	}
	
	
	bool inArea( Vector2 position , GameObject mArea ) {
		
		return (  (position.x > mArea.guiTexture.GetScreenRect().xMin && position.x < mArea.guiTexture.GetScreenRect().xMax) &&
					( position.y > mArea.guiTexture.GetScreenRect().yMin && position.y < mArea.guiTexture.GetScreenRect().yMax ) ) ;
	} 
	
	//For Select Mode
	void TouchEventMode() {
		
		int touchedMode = -1;
		
		// A single touch in any phase is checked, so a held finger hits the same button every
		// frame. The guard below plays the sound and swaps textures only when the mode actually
		// changes.
		if(Input.touchCount == 1) {
			for(int i = 0 ; i < MAX_GAME_MODE ; i ++ ) { //detector click any mode button
				if(inArea( Input.touches[0].position , UIQuickRaceModeTexture[i] )) {
					touchedMode = i ;
					break ;
				}
			}
		}
		
		if(touchedMode != selectGameMode && touchedMode != -1 ) {
			
			selectGameMode = touchedMode ;
			AudioController.playSound(AUDIO_NAME.OtherButtonPress);
			ChangeTexture(selectGameMode) ;
		}
	}
	
	/// <summary>
	/// Advances one mode every 0.2 seconds, wrapping 3 back to 0. The time test runs before each
	/// wait, so one last step can land just after the limit.
	/// </summary>
	IEnumerator RandomGameMode(float time) {
		
		float startTime = Time.time ;
		while(true) {
			if(Time.time - startTime > time ) 
				break ;
			
			yield return new WaitForSeconds(0.2f);
			
			if((++ selectGameMode ) >= MAX_GAME_MODE ) 
				selectGameMode -= MAX_GAME_MODE ;
			
			ChangeTexture(selectGameMode) ;
		}
		
	}
	
	void ChangeTexture(int index) {
		for(int i = 0 ; i < MAX_GAME_MODE ; i ++ ) 	{
			UIQuickRaceModeTexture[i].guiTexture.texture = UIQuickRaceMOdeTextureOne[i] ;
			UIQuickRaceModeName[i].active = false ;
		}
		
		UIQuickRaceModeTexture[index].guiTexture.texture = UIQuickRaceMOdeTextureTwo[index] ;
		UIQuickRaceModeName[index].active = true ;
		
		selectGameMode = index ;
		// The mode index is cast straight to RaceType.RACETYPE, so button order has to match that
		// enum's order.
		RaceType.SetCurrentRaceType((RaceType.RACETYPE)selectGameMode) ;
	}
	
}
