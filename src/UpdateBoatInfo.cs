/*
 * Sells four per-motor upgrades (stat index 0 top speed, 1 acceleration, 2 handling, 3 boost) and
 * keeps their panel in step. InitUpdateInfo records the motor type and redraws each stat from its
 * saved level; the click handlers route to UpdateBoatPar, which charges coins, saves the new level
 * and redraws only that stat. InitUpdateInfo must run first, because currentMotorType starts at -1
 * and UpdateBoatPar reads it. Each row's price is LevelMoney at the current level plus 200 times
 * the motor type squared, and a row locks once its level passes 3.
 */
using UnityEngine;

public class UpdateBoatInfo : MonoBehaviour {

	public GameObject[] UpdateBoatTopSpeedInfo;
	public GameObject[] UpdateBoatACCInfo;
	public GameObject[] UpdateBoatHandlingInfo;
	public GameObject[] UpdateBoatBoostInfo;
	public GameObject[,] UpdateBoatParInfo;
	
	public Texture2D UpdateTexture1;
	public Texture2D UpdateTexture2;
	
	
	
	public MySingleTouchPointButton 	UIUpdateBoatHandingButton 		= null;
	public MySingleTouchPointButton 	UIUpdateBoatTopSpeedButton 		= null;
	public MySingleTouchPointButton 	UIUpdateBoatBoostButton 		= null;
	public MySingleTouchPointButton 	UIUpdateBoatACCButton 			= null;
	
	public SimplifyShowNum UIUpdateBoatACCmoney;
	public SimplifyShowNum UIUpdateBoatBoostmoney;
	public SimplifyShowNum UIUpdateBoatHandingmoney;
	public SimplifyShowNum UIUpdateBoatTopSpeedmoney;
	
	public GameObject UISelectBoat;
	private int currentMotorType = -1;
	//motorType[][][] 
	//[motorType][type][etc..] type{0 topspeed 1.acc 2.handing 3.Boost}
	public static int[][][] MotorTypeUpdateNeedMoneyLevel = new int[][][]{
		// 1
		new int[][]{
			new int[]{100,300,500,800,800,500},
			new int[]{100,300,500,800,800,500},
			new int[]{100,300,500,800,800,500},
			new int[]{100,300,500,800,800,500}
		},
		// 2
		new int[][]{
			new int[]{300,500,800,1000,500,1000},
			new int[]{1000,1500,2000,3000,3500,1000},
			new int[]{1000,1500,2000,3000,3500,1000},
			new int[]{1000,1500,2000,3000,3500,1000}
		},
		// 3
		new int[][]{
			new int[]{1500,2000,2500,3500,3500,2000},
			new int[]{1500,2000,2500,3500,3500,2000},
			new int[]{1500,2000,2500,3500,3500,2000},
			new int[]{1500,2000,2500,3500,3500,2000}
		},
		// 4
		new int[][]{
			new int[]{2000,2500,3000,4000,4000,2000},
			new int[]{2000,2500,3000,4000,4000,2000},
			new int[]{2000,2500,3000,4000,4000,2000},
			new int[]{2000,2500,3000,4000,4000,2000}
		},
		// 5
		new int[][]{
			new int[]{3500,4000,4500,5500,6000,5000},
			new int[]{3500,4000,4500,5500,6000,5000},
			new int[]{3500,4000,4500,5500,6000,5000},
			new int[]{3500,4000,4500,5500,6000,5000}
		},
		// 6
		new int[][]{
			new int[]{5000,5500,6000,7000,7500,5000},
			new int[]{5000,5500,6000,7000,7500,5000},
			new int[]{5000,5500,6000,7000,7500,5000},
			new int[]{5000,5500,6000,7000,7500,5000},
			
		},
		// 7
		new int[][]{
			new int[]{8000,8500,9500,12000,12000,8000},
			new int[]{8000,8500,9500,12000,12000,8000},
			new int[]{8000,8500,9500,12000,12000,8000},
			new int[]{8000,8500,9500,12000,12000,8000},	
		},
		// 8
		new int[][]{
			new int[]{8000,8500,9500,12000,12000,8000},
			new int[]{8000,8500,9500,12000,12000,8000},
			new int[]{8000,8500,9500,12000,12000,8000},
			new int[]{8000,8500,9500,10500,12000,8000},
		},
		// 9
		new int[][]{
			new int[]{10000,10500,11500,14000,14000,8000},
			new int[]{10000,10500,11500,14000,14000,8000},
			new int[]{10000,10500,11500,14000,14000,8000},
			new int[]{10000,10500,11500,14000,14000,8000}
		},
		// 10
		new int[][]{
			new int[]{10000,10500,11500,14000,14000,8000},
			new int[]{10000,10500,11500,14000,14000,8000},
			new int[]{10000,10500,11500,14000,14000,8000},
			new int[]{10000,10500,11500,14000,14000,8000},
		},
		
	};
		
	
	/// <summary>
	/// Base price indexed by a stat's current level; five entries cover levels 0 to 4, and 4 is the
	/// highest a stat reaches because buying stops once the level exceeds 3.
	/// </summary>
	private int[] LevelMoney = {800,1000,1500,2000,2000};
	/// <summary>
	/// Rebuilds all four rows for motorType from saved levels; the four blocks differ only in stat
	/// index and target widgets.
	/// </summary>
	public void InitUpdateInfo(int motorType){
		int level = 0;
		currentMotorType = motorType;
		// topspeed
		level = GameData.ReadMotorUpdateLevel(motorType,0);

		// Price grows with the square of the motor type: motorType 2 at level 1 gives 1000 + 200 *
		// 4 = 1800.
		int CurMoney = LevelMoney[level] + 200 * (motorType * motorType);
			
		UIUpdateBoatTopSpeedmoney.show('$' + CurMoney.ToString(), 9, SimplifyShowNum.NumberAlignment.Left);
		
		// Pip i uses UpdateTexture1 when level i is already bought and UpdateTexture2 otherwise,
		// so level 2 fills pips 0 and 1.
		for(int i=0;i<UpdateBoatTopSpeedInfo.GetLength(0);i++)
		{
			if( i < level){
				UpdateBoatTopSpeedInfo[i].guiTexture.texture = UpdateTexture1;
			}else{
				UpdateBoatTopSpeedInfo[i].guiTexture.texture = UpdateTexture2;
			}
		}
		// The button is re-enabled before the level check because the same widgets are reused
		// across motor types; a row locked for one type would otherwise stay locked for the next.
		UIUpdateBoatTopSpeedButton.setEnable(true);
		// Level 4 means all four upgrades are bought, so the button is disabled and the price
		// label hidden.
		if(level > 3){
			UIUpdateBoatTopSpeedButton.setEnable(false);
			UIUpdateBoatTopSpeedmoney.Hide();
		}
		// acc
		level = GameData.ReadMotorUpdateLevel(motorType,1);
		CurMoney = LevelMoney[level] + 200 * (motorType * motorType);
		UIUpdateBoatACCmoney.show('$' + CurMoney.ToString(), 9, SimplifyShowNum.NumberAlignment.Left);
		for(int i=0;i<UpdateBoatACCInfo.GetLength(0);i++)
		{
			if( i < level){
				UpdateBoatACCInfo[i].guiTexture.texture = UpdateTexture1;
			}else{
				UpdateBoatACCInfo[i].guiTexture.texture = UpdateTexture2;
			}
		}
		UIUpdateBoatACCButton.setEnable(true);
		if(level > 3){
			UIUpdateBoatACCButton.setEnable(false);
			UIUpdateBoatACCmoney.Hide();
		}
		
		// handler
		level = GameData.ReadMotorUpdateLevel(motorType,2);
		CurMoney = LevelMoney[level] + 200 * (motorType * motorType);
		UIUpdateBoatHandingmoney.show('$' + CurMoney.ToString(), 9, SimplifyShowNum.NumberAlignment.Left);
		for(int i=0;i<UpdateBoatHandlingInfo.GetLength(0);i++)
		{
			if( i < level){
				UpdateBoatHandlingInfo[i].guiTexture.texture = UpdateTexture1;
			}else{
				UpdateBoatHandlingInfo[i].guiTexture.texture = UpdateTexture2;
			}
		}
		UIUpdateBoatHandingButton.setEnable(true);
		if(level > 3){
			UIUpdateBoatHandingButton.setEnable(false);
			UIUpdateBoatHandingmoney.Hide();
		}
		
		// boost
		level = GameData.ReadMotorUpdateLevel(motorType,3);
		CurMoney = LevelMoney[level] + 200 * (motorType * motorType);
		UIUpdateBoatBoostmoney.show('$' + CurMoney.ToString(), 9, SimplifyShowNum.NumberAlignment.Left);
		for(int i=0;i<UpdateBoatBoostInfo.GetLength(0);i++)
		{
			if( i < level){
				UpdateBoatBoostInfo[i].guiTexture.texture = UpdateTexture1;
			}else{
				UpdateBoatBoostInfo[i].guiTexture.texture = UpdateTexture2;
			}
		}
		UIUpdateBoatBoostButton.setEnable(true);
		if(level > 3){
			UIUpdateBoatBoostButton.setEnable(false);
			UIUpdateBoatBoostmoney.Hide();
		}
	}
	
	
	/// <summary>
	/// Buys one level of stat type for currentMotorType; type matches the indices used by
	/// InitUpdateInfo and the click handlers.
	/// </summary>
	private void UpdateBoatPar(int type){
		int temp = 0;
		temp = GameData.ReadMotorUpdateLevel(currentMotorType,type);
		int CurMoney = LevelMoney[temp] + 200 * (currentMotorType * currentMotorType);
		// With too few coins it switches to the buy-coins tip state and returns before touching
		// coins, pips or the saved level.
		if(GameManager.playerCoins < CurMoney)
		{
              Messenger.EnterState(ScenceState.BUY_COINS_TIPS);
              return;
        }
		// Coins are deducted and saved before the level is written.
		GameManager.playerCoins -= CurMoney;
		GameData.SaveConis(GameManager.playerCoins);
		switch(type)
		{
		// topspeed
		case 0:
			// temp is the level being bought, which is also the index of the first empty pip, so
			// filling it marks the purchase.
			UpdateBoatTopSpeedInfo[temp].guiTexture.texture = UpdateTexture1;
			
			// The label now shows the price of the next level, temp + 1; at temp 3 this reads
			// LevelMoney[4] and is hidden just below.
			CurMoney = LevelMoney[temp + 1] + 200 * (currentMotorType * currentMotorType);
			UIUpdateBoatTopSpeedmoney.show('$' + CurMoney.ToString(), 9, SimplifyShowNum.NumberAlignment.Left);
			break;
		// acc
		case 1:
			UpdateBoatACCInfo[temp].guiTexture.texture = UpdateTexture1;
			CurMoney = LevelMoney[temp + 1] + 200 * (currentMotorType * currentMotorType);
			UIUpdateBoatACCmoney.show('$' + CurMoney.ToString(), 9, SimplifyShowNum.NumberAlignment.Left);
			break;
		// handler
		case 2:			
			UpdateBoatHandlingInfo[temp].guiTexture.texture = UpdateTexture1;
			CurMoney = LevelMoney[temp + 1] + 200 * (currentMotorType * currentMotorType);
			UIUpdateBoatHandingmoney.show('$' + CurMoney.ToString(), 9, SimplifyShowNum.NumberAlignment.Left);
			break;
		// boost
		case 3:
			UpdateBoatBoostInfo[temp].guiTexture.texture = UpdateTexture1;
			CurMoney = LevelMoney[temp + 1] + 200 * (currentMotorType * currentMotorType);
			UIUpdateBoatBoostmoney.show('$' + CurMoney.ToString(), 9, SimplifyShowNum.NumberAlignment.Left);
			break;
		}
		
		// The stored level becomes temp + 1, the count of bought upgrades.
		temp++;
		GameData.SaveMotorUpdateLevel(currentMotorType,type,temp);
		// Reaching level 4 locks the row, matching the check in InitUpdateInfo.
		if(temp > 3){
			switch(type)
			{
			// topspeed
			case 0:
				UIUpdateBoatTopSpeedButton.setEnable(false);
				UIUpdateBoatTopSpeedmoney.Hide();
				break;
			// acc
			case 1:
				UIUpdateBoatACCButton.setEnable(false);
				UIUpdateBoatACCmoney.Hide();
				break;
			// handler
			case 2:			
				UIUpdateBoatHandingButton.setEnable(false);
				UIUpdateBoatHandingmoney.Hide();
				break;
			// boost
			case 3:
				UIUpdateBoatBoostButton.setEnable(false);
				UIUpdateBoatBoostmoney.Hide();
				break;
			}
		}
		
		// Tells the boat selection object to refresh its stats and money display;
		// DontRequireReceiver keeps SendMessage from logging an error when no component there has
		// the method.
		if(UISelectBoat != null)
		{
			UISelectBoat.SendMessage("ShowMotorPerformancePar",currentMotorType,SendMessageOptions.DontRequireReceiver);
			UISelectBoat.SendMessage("InitShowMoney",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// Each click handler forwards its button's stat index: 1 acceleration, 3 boost, 2 handling, 0
	/// top speed.
	/// </summary>
	void UIUpdateBoatACCButtonOnClick(){
		UpdateBoatPar(1);
		
	}
	void UIUpdateBoatBoostButtonOnClick(){
		UpdateBoatPar(3);
	}
	void UIUpdateBoatHandingButtonOnClick(){
		UpdateBoatPar(2);
	}
	void UIUpdateBoatTopSpeedButtonOnClick(){
		UpdateBoatPar(0);
	}
		
}
