/*
 * Builds the pre-race summary screen for the selected event and lets the player buy or refund four
 * temporary skills before the race loads. Start calls InitShow to fill the reward amounts, the
 * event title and the requirement area for the current race type, then InitHelp to show the help
 * overlay. InitAddTempSkill reads the saved skill bit mask into GameManager.temporarySkill and
 * redraws all four skill buttons and the coin total from it. Each skill click handler flips one
 * bit, moves 500 coins, saves both values and calls InitAddTempSkill again, so the buttons match
 * what was stored. EnterState follows Messenger scene states and destroys this screen on any state
 * it does not list.
 */
using UnityEngine;

public class UILastShow : EventState
{
	
	public  SimplifyShowNum		ShowRewardNumOne;					//显示赛事一的收取信息
	public  SimplifyShowNum		ShowRewardNumTwo;					//显示赛事二的收取信息
	public  SimplifyShowNum		showRewardNumThree;					//显示赛事三的收取信息

	public  GameObject	UILastShowBigTitleName;						//显示赛事名称
	
	private GameObject	MainScenceMangerObject;
	
	public  GameObject	UILastShowDetailInfoNeed1;					//显示需求1
	public  Texture2D	UILastShowDetailInfoNeed1Texture;			//需求1的背景图
	public  GameObject	UILastShowDetailInfoNeed2;					//显示需求2
	public  Texture2D	UILastShowDetailInfoNeed2Texture;			//需求2的背景图
	public  GameObject	UILastShowDetailInfoNeed3;					//显示需求3
	public  Texture2D	UILastShowDetailInfoNeed3Texture;			//需求3的背景图
	
	public  SimplifyShowNum		UILastShowDetailInfoNeed1Num;		//显示需求1的文字
	public  SimplifyShowNum		UILastShowDetailInfoNeed2Num;		//显示需求2的文字
	public  SimplifyShowNum		UILastShowDetailInfoNeed3Num;		//显示需求3的文字
	
	/// <summary>
	/// Title texture names under Resources/LastShow; InitShow picks index 0 for RACING_TYPE, 1 for
	/// TIME_TYPE, 2 for SURVIVAL_TYPE and 3 for ELIMINATE_TYPE.
	/// </summary>
	private string[]	TextureItemModeName = new string[]{"racing","sprint","survival","elimination"};

	public Texture2D 	ShowMoneyIconTexture;
	/// <summary>
	/// Price icon per skill slot, set to ShowMoneyIconTexture when the skill is not owned and
	/// cleared when it is; slots run 0 top speed, 1 boost, 2 first, 3 jump higher.
	/// </summary>
	public GameObject[] UILastShowIconInfoValue;
	public GameObject[] UILastShowButtonBk;
	//action Item
	private string[]	UILastShowButtonInfoNoTextureName = new string[]{"speed","BOOST","FIRST","JUMP"};
	/// <summary>
	/// Art for owned skills, paired by index with the plain names above; both arrays and
	/// UILastShowButtonInfo must keep the same slot order as InitAddTempSkill.
	/// </summary>
	private string[]	UILastShowButtonInfoYesTextureName = new string[]{"speed2","BOOST2","FIRST2","JUMP2"};
	public  GameObject[]	UILastShowButtonInfo;							//4个按钮
	/// <summary>
	/// Slot 0 uses this own background pair, while slots 1 to 3 share the No and Yes pair below.
	/// </summary>
	public  Texture2D		UILastShowButtonBkOneNoTexture;					//2个图片按钮的背景图片
	public  Texture2D		UILastShowButtonBkOneYesTexture;				//2个图片按钮的背景图片

	public  Texture2D		UILastShowButtonBkNoTexture;					//2个图片按钮的背景图片
	public  Texture2D		UILastShowButtonBkYesTexture;					//2个图片按钮的背景图片
	
	public  GameObject		UILastShowDetailInfoBk4;						//第4投注需求提示
	
	public  Texture2D[]		ShowScenceTexture;
		
	public SimplifyShowNum		UIShowMoneyNumScripts;

	/// <summary>
	/// Help overlay instance made by InitHelp; DestoryTips removes it when the player first tries
	/// to buy a skill.
	/// </summary>
	private GameObject				UILastShowHelpTipsGameobject = null;
	public GameObject				cameraMap;

	private static bool isInit = false;
	private void InitButton()
	{
		InitAddTempSkill();
	}
	private void InitShowMoney()
	{
		// Prefixes the coin total with '$', so 1200 coins shows as "$1200".
		UIShowMoneyNumScripts.show('$' + GameManager.playerCoins.ToString(),  3,  SimplifyShowNum.NumberAlignment.Left);
	}
	private void UIAddMoneyButtonOnClick()
	{
		// EnterState handles BUY_COINS_STATE by hiding the feature view.
		Messenger.EnterState(ScenceState.BUY_COINS_STATE);
	}
	private void InitAddTempSkill()
	{
		// Re-reads the mask from storage on every call; the click handlers save before calling
		// here, so the redraw shows the saved state.
		GameManager.temporarySkill = GameData.ReadTempAddSkill();
		InitShowMoney();
		// Each skill is one bit of the mask: a set bit gives the Yes background, no price icon and
		// the "2" art, a clear bit gives the No background, the coin icon and the plain art.
		if((GameManager.temporarySkill & Global.ADD_TOP_SPEED_SKILL )> 0)
		{
			UILastShowButtonBk[0].guiTexture.texture 		= UILastShowButtonBkOneYesTexture;
			UILastShowIconInfoValue[0].guiTexture.texture 	= null;
			UILastShowButtonInfo[0].guiTexture.texture =  Resources.Load("LastShow/" + UILastShowButtonInfoYesTextureName[0]) as Texture2D;
		}
		else
		{
			UILastShowButtonBk[0].guiTexture.texture 		= UILastShowButtonBkOneNoTexture;
			UILastShowIconInfoValue[0].guiTexture.texture 	= ShowMoneyIconTexture;
			UILastShowButtonInfo[0].guiTexture.texture =  Resources.Load("LastShow/" + UILastShowButtonInfoNoTextureName[0]) as Texture2D;
		}
		if((GameManager.temporarySkill & Global.ADD_BOOST_SKILL )> 0)
		{
			UILastShowButtonBk[1].guiTexture.texture = UILastShowButtonBkYesTexture;
			UILastShowIconInfoValue[1].guiTexture.texture 	= null;
			UILastShowButtonInfo[1].guiTexture.texture =  Resources.Load("LastShow/" + UILastShowButtonInfoYesTextureName[1]) as Texture2D;
		}
		else
		{
			UILastShowButtonBk[1].guiTexture.texture = UILastShowButtonBkNoTexture;
			UILastShowIconInfoValue[1].guiTexture.texture 	= ShowMoneyIconTexture;
			UILastShowButtonInfo[1].guiTexture.texture =  Resources.Load("LastShow/" + UILastShowButtonInfoNoTextureName[1]) as Texture2D;
		}
		if((GameManager.temporarySkill & Global.ADD_FIRST_SKILL )> 0)
		{
			UILastShowButtonBk[2].guiTexture.texture = UILastShowButtonBkYesTexture;
			UILastShowIconInfoValue[2].guiTexture.texture 	= null;
			UILastShowButtonInfo[2].guiTexture.texture =  Resources.Load("LastShow/" + UILastShowButtonInfoYesTextureName[2]) as Texture2D;
		}
		else
		{
			UILastShowButtonBk[2].guiTexture.texture = UILastShowButtonBkNoTexture;
			UILastShowIconInfoValue[2].guiTexture.texture 	= ShowMoneyIconTexture;
			UILastShowButtonInfo[2].guiTexture.texture =  Resources.Load("LastShow/" + UILastShowButtonInfoNoTextureName[2]) as Texture2D;
		}
		if((GameManager.temporarySkill & Global.ADD_JUMP_HIGHER_SKILL )> 0)
		{
			UILastShowButtonBk[3].guiTexture.texture = UILastShowButtonBkYesTexture;
			UILastShowIconInfoValue[3].guiTexture.texture 	= null;
			UILastShowButtonInfo[3].guiTexture.texture =  Resources.Load("LastShow/" + UILastShowButtonInfoYesTextureName[3]) as Texture2D;
		}
		else
		{
			UILastShowButtonBk[3].guiTexture.texture = UILastShowButtonBkNoTexture;
			UILastShowIconInfoValue[3].guiTexture.texture 	= ShowMoneyIconTexture;
			UILastShowButtonInfo[3].guiTexture.texture =  Resources.Load("LastShow/" + UILastShowButtonInfoNoTextureName[3]) as Texture2D;		
		}
	}
	private void InitShow()
	{
		// rewardConis entries 0 to 2 fill the three reward fields in order.
		ShowRewardNumOne.show('$' + GameManager.rewardConis[0].ToString(),  3,  SimplifyShowNum.NumberAlignment.Left);
		ShowRewardNumTwo.show('$' + GameManager.rewardConis[1].ToString(),  3,  SimplifyShowNum.NumberAlignment.Left);
		showRewardNumThree.show('$' + GameManager.rewardConis[2].ToString(),  3,  SimplifyShowNum.NumberAlignment.Left);
		
		// A race type not listed here leaves the title and requirement fields unchanged, since the
		// switch has no default.
		switch(RaceType.GetCurrentRaceType())
		{
		// Racing and eliminate show the three requirement images and hide the number fields.
		case RaceType.RACETYPE.RACING_TYPE:
			UILastShowBigTitleName.guiTexture.texture =  Resources.Load("LastShow/" + TextureItemModeName[0]) as Texture2D;
			UILastShowDetailInfoNeed1.active = true;
			UILastShowDetailInfoNeed2.active = true;
			UILastShowDetailInfoNeed3.active = true;
			
			UILastShowDetailInfoNeed1Num.Hide();
			UILastShowDetailInfoNeed2Num.Hide();
			UILastShowDetailInfoNeed3Num.Hide();
			UILastShowDetailInfoNeed1.guiTexture.texture = UILastShowDetailInfoNeed1Texture;
			UILastShowDetailInfoNeed2.guiTexture.texture = UILastShowDetailInfoNeed2Texture;
			UILastShowDetailInfoNeed3.guiTexture.texture = UILastShowDetailInfoNeed3Texture;
			
			break;
		// Time and survival hide the requirement images and instead show the three target times
		// from needValue, formatted by StyleTime.
		case RaceType.RACETYPE.TIME_TYPE:
			UILastShowBigTitleName.guiTexture.texture =  Resources.Load("LastShow/" + TextureItemModeName[1]) as Texture2D;
			UILastShowDetailInfoNeed1.active = false;
			UILastShowDetailInfoNeed2.active = false;
			UILastShowDetailInfoNeed3.active = false;

			StyleTime(GameManager.needValue[0],UILastShowDetailInfoNeed1Num);
			StyleTime(GameManager.needValue[1],UILastShowDetailInfoNeed2Num);
			StyleTime(GameManager.needValue[2],UILastShowDetailInfoNeed3Num);
			break;
		case RaceType.RACETYPE.SURVIVAL_TYPE:
			UILastShowBigTitleName.guiTexture.texture =  Resources.Load("LastShow/" + TextureItemModeName[2]) as Texture2D;
			UILastShowDetailInfoNeed1.active = false;
			UILastShowDetailInfoNeed2.active = false;
			UILastShowDetailInfoNeed3.active = false;
			
			StyleTime(GameManager.needValue[0],UILastShowDetailInfoNeed1Num);
			StyleTime(GameManager.needValue[1],UILastShowDetailInfoNeed2Num);
			StyleTime(GameManager.needValue[2],UILastShowDetailInfoNeed3Num);
			break;
		case RaceType.RACETYPE.ELIMINATE_TYPE:
			UILastShowBigTitleName.guiTexture.texture =  Resources.Load("LastShow/" + TextureItemModeName[3]) as Texture2D;
			UILastShowDetailInfoNeed1.active = true;
			UILastShowDetailInfoNeed2.active = true;
			UILastShowDetailInfoNeed3.active = true;
			
			UILastShowDetailInfoNeed1Num.Hide();
			UILastShowDetailInfoNeed2Num.Hide();
			UILastShowDetailInfoNeed3Num.Hide();
			UILastShowDetailInfoNeed1.guiTexture.texture = UILastShowDetailInfoNeed1Texture;
			UILastShowDetailInfoNeed2.guiTexture.texture = UILastShowDetailInfoNeed2Texture;
			UILastShowDetailInfoNeed3.guiTexture.texture = UILastShowDetailInfoNeed3Texture;
			
			break;
		}
		// InitButton only forwards to InitAddTempSkill, which also redraws the coin total.
		InitButton();
		// Clears the guard so the Go button accepts one press on this screen.
		isClick = false;
	}
	/// <summary>
	/// Takes 60 off until under 60, returns the whole minutes and leaves the rest in seconds
	/// through ref; 125 returns 2 and leaves seconds at 5.
	/// </summary>
	private int SecondToMinute(ref int seconds)
	{
		int minute = 0;
		while(seconds >= 60)
		{
			minute ++;
			seconds = seconds - 60;
		}

		return minute;
	}
	/// <summary>
	/// Writes time as MM:SS:hh with hundredths last; 83.5 gives seconds 83 and hundredths 50, then
	/// 1 minute and 23 seconds, so "01:23:50".
	/// </summary>
	private void StyleTime(float time, SimplifyShowNum TimeShow)
	{
		// Negative times are shown as 00:00:00.
		if(time < 0)
		{
			time = 0.0f;
		}
		int seconds = Mathf.FloorToInt(time);
		int minuteToPer100 = Mathf.FloorToInt((time - seconds) * 100);
		
		int minute = SecondToMinute(ref seconds);
		
		string timeMinu = minute.ToString();
		// Pads one digit to two; 100 minutes or more prints three digits and widens the text.
		if(timeMinu.Length < 2)
			timeMinu = "0" + timeMinu;
		timeMinu +=":";
		string min = timeMinu;
		
		seconds = seconds % 100; 
		timeMinu = seconds.ToString();
		if(timeMinu.Length < 2)
			timeMinu = "0" + timeMinu;
		timeMinu +=":";
		min += timeMinu;
		
		timeMinu = minuteToPer100.ToString();
		if(timeMinu.Length < 2)
			timeMinu = "0" + timeMinu;
		min += timeMinu;
		
		TimeShow.show(min , 3 , SimplifyShowNum.NumberAlignment.Left);  
	}
	/// <summary>
	/// Guard for UILastShowGoOnClick so a second tap does not start another level load.
	/// </summary>
	private bool isClick = false;
	/// <summary>
	/// A set bit refunds 500 coins and clears it. Otherwise the help overlay is removed and, with
	/// 500 or more coins, the bit is set and 500 taken; with fewer, BUY_COINS_TIPS opens and the
	/// mask stays as it was. With 700 coins one purchase leaves 200, and the next purchase opens
	/// the tip.
	/// </summary>
	private void UILastShowBoostButtonOnClick()
	{
		if((GameManager.temporarySkill & Global.ADD_BOOST_SKILL )> 0)
		{
			GameManager.playerCoins += 500;
			GameData.SaveConis(GameManager.playerCoins);
			GameManager.temporarySkill &= ~Global.ADD_BOOST_SKILL;
			AudioController.playSound(AUDIO_NAME.RemoveCardPress);
		}
		else
		{
			DestoryTips();
			AudioController.playSound(AUDIO_NAME.SelectCardPress);
			if(GameManager.playerCoins >= 500)
			{
				GameManager.temporarySkill |= Global.ADD_BOOST_SKILL;
				GameManager.playerCoins -= 500;
				GameData.SaveConis(GameManager.playerCoins);
			}
			else {
				Messenger.EnterState(ScenceState.BUY_COINS_TIPS);
			}
		}
		// Saved on every path, then the buttons and coin total are redrawn from storage.
		GameData.SaveTempAddSkill(GameManager.temporarySkill);
		InitAddTempSkill();
	}
	/// <summary>
	/// Same buy and refund flow as the boost handler, on the ADD_FIRST_SKILL bit.
	/// </summary>
	private void UILastShowFirstGoButtonOnClick()
	{
		if((GameManager.temporarySkill & Global.ADD_FIRST_SKILL )> 0)
		{
			GameManager.playerCoins += 500;
			GameData.SaveConis(GameManager.playerCoins);
			GameManager.temporarySkill &= ~Global.ADD_FIRST_SKILL;
			AudioController.playSound(AUDIO_NAME.RemoveCardPress);
		}
		else
		{
			DestoryTips();
			AudioController.playSound(AUDIO_NAME.SelectCardPress);
			if(GameManager.playerCoins >= 500)
			{
				GameManager.temporarySkill |= Global.ADD_FIRST_SKILL;
				GameManager.playerCoins -= 500;
				GameData.SaveConis(GameManager.playerCoins);
			}
			else {
				Messenger.EnterState(ScenceState.BUY_COINS_TIPS);
			}
		}
		GameData.SaveTempAddSkill(GameManager.temporarySkill);
		InitAddTempSkill();
	}
	/// <summary>
	/// Same buy and refund flow as the boost handler, on the ADD_JUMP_HIGHER_SKILL bit.
	/// </summary>
	private void UILastShowHigherButtonOnClick()
	{
		if((GameManager.temporarySkill & Global.ADD_JUMP_HIGHER_SKILL )> 0)
		{
			GameManager.playerCoins += 500;
			GameData.SaveConis(GameManager.playerCoins);
			GameManager.temporarySkill &= ~Global.ADD_JUMP_HIGHER_SKILL;
			
			AudioController.playSound(AUDIO_NAME.RemoveCardPress);
		}
		else
		{
			DestoryTips();
			AudioController.playSound(AUDIO_NAME.SelectCardPress);
			if(GameManager.playerCoins >= 500)
			{
				GameManager.temporarySkill |= Global.ADD_JUMP_HIGHER_SKILL;
				GameManager.playerCoins -= 500;
				GameData.SaveConis(GameManager.playerCoins);
			}
			else {
				Messenger.EnterState(ScenceState.BUY_COINS_TIPS);
			}
		}
		GameData.SaveTempAddSkill(GameManager.temporarySkill);
		InitAddTempSkill();
	}
	/// <summary>
	/// Same buy and refund flow as the boost handler, on the ADD_TOP_SPEED_SKILL bit, with the
	/// sound played before the overlay is removed.
	/// </summary>
	private void UILastShowTopSpeedButtonOnClick()
	{
		if((GameManager.temporarySkill & Global.ADD_TOP_SPEED_SKILL )> 0)
		{
			GameManager.playerCoins += 500;
			GameData.SaveConis(GameManager.playerCoins);
			GameManager.temporarySkill &= ~Global.ADD_TOP_SPEED_SKILL;
			AudioController.playSound(AUDIO_NAME.RemoveCardPress);
		}
		else
		{
			AudioController.playSound(AUDIO_NAME.SelectCardPress);
			DestoryTips();
			if(GameManager.playerCoins >= 500)
			{
				GameManager.temporarySkill |= Global.ADD_TOP_SPEED_SKILL;
				GameManager.playerCoins -= 500;
				GameData.SaveConis(GameManager.playerCoins);
			}
			else {
				Messenger.EnterState(ScenceState.BUY_COINS_TIPS);
			}
		}
		GameData.SaveTempAddSkill(GameManager.temporarySkill);
		InitAddTempSkill();
	}
	/// <summary>
	/// Removes the overlay made by InitHelp and turns back on the map camera it hid.
	/// </summary>
	private void DestoryTips()
	{
		if(UILastShowHelpTipsGameobject != null)
		{
			GameObject.Destroy(UILastShowHelpTipsGameobject);
			cameraMap.SetActiveRecursively(true);
		}
	}
	
	public override void ExitState (ScenceState state)
	{
		
	}
	public override void EnterState (ScenceState state)
	{
		switch(state)
		{
			// The map camera is hidden while the coin tip is open and turned back on when
			// LAST_SHOW_STATE returns.
			case ScenceState.BUY_COINS_TIPS:
				cameraMap.SetActiveRecursively(false);
				break;
			case ScenceState.BUY_COINS_STATE:
				AndroidManger.DisableFeatureView();
				break;
			case ScenceState.LAST_SHOW_STATE:
				cameraMap.SetActiveRecursively(true);
				AndroidManger.showFeatureView(1);
				break;
			// Any state not listed leaves this screen, so it hides the feature view and destroys
			// itself.
			default:
				AndroidManger.DisableFeatureView();
				Destroy(gameObject);
			break;
		}
	}

	/// <summary>
	/// Registers only while enabled, so a disabled or destroyed screen gets no state calls.
	/// </summary>
	void OnEnable()
	{
		Messenger.AddListener(this);
	}
	void OnDisable()
	{
		Messenger.RemoveListener(this);
	} 
	/// <summary>
	/// Hides the feature view, applies the chosen skill effects, clears the Messenger state and
	/// frees unused assets before loading the Loading scene.
	/// </summary>
	private void UILastShowGoOnClick()
	{
		if(!isClick)
		{
			AndroidManger.DisableFeatureView();
			GameManager.AddCardEffect();
			Messenger.SetNullState();
			isClick = true;
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("Loading");
		}
	}
	/// <summary>
	/// Enables the map camera; when tutorial flag 2 reads true it saves 1 for that flag, hides the
	/// camera and shows the overlay, reusing an existing one.
	/// </summary>
	private void InitHelp()
	{
		cameraMap.SetActiveRecursively(true);
		if(GameData.ReadShowTutorials(2))
		{
			GameData.SaveShowTutorials(2,1);
			cameraMap.SetActiveRecursively(false);
			if(UILastShowHelpTipsGameobject == null)
			{
				UILastShowHelpTipsGameobject = Instantiate( Resources.Load("UILastShowHelpTipsGameobject")) as GameObject;
				// Parented to this screen so it goes away when the screen is destroyed.
				UILastShowHelpTipsGameobject.transform.parent = transform;
			}
			else {
				UILastShowHelpTipsGameobject.SetActiveRecursively(true);
			}
		}
	}
	// Use this for initialization
	void Start()
	{
		InitShow();
		InitHelp();
		MainScenceMangerObject = GameObject.Find("MainScenceManger");
	}
}
