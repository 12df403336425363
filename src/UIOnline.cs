/*
 * Main menu online panel. Each of the three buttons hides the feature view and checks sign-in;
 * when signed in, quick match sets onlineType 0 and invite sets 1 and both go to boat selection,
 * while the invitation button opens dialog 3, sets SYS_START_STATE and calls the Android
 * activity's launchInvitationInbox. When not signed in, CheckSiginIn opens the UIWait dialog with
 * dialogType 0. InvitationBoxSelect, reached through the OnlineMessager listener, sets type 2 and
 * opens boat selection.
 */
using UnityEngine;

public class UIOnline  : OnlineEvent
{
	private GameObject UIWait;
	void OnEnable()
	{
		OnlineMessager.AddListener(this);
	}
	void OnDisable()
	{
		OnlineMessager.RemoveListener(this);
	}
	public override void InvitationBoxSelect()
	{
		GameManager.onlineType = 2;
		Messenger.EnterState(ScenceState.SELECT_MOTOR_BOATSTATE);
	}
	bool CheckSiginIn()
	{
		if(AndroidManger.isSigin)
		{
			return true;
		}
		MainScenceManger.isNoResponse = true;
		MySingleTouchPointButton.isDialogState = true;
		GameManager.dialogType = 0;
		if(UIWait == null)
		{
			UIWait = Instantiate(Resources.Load("UIWait")) as GameObject;
		}
		return false;
	}
	void OpenDialog(int v)
	{
		MainScenceManger.isNoResponse = true;
		MySingleTouchPointButton.isDialogState = true;
		GameManager.dialogType = v;
		if(UIWait == null)
		{
			UIWait = Instantiate(Resources.Load("UIWait")) as GameObject;
		}
		
	}
	
	private void UIInviationBtnOnClick()
	{
		AndroidManger.DisableFeatureView();
		if(CheckSiginIn())
		{
			OpenDialog(3);
			LineState.SetOnlineState(OnlineState.SYS_START_STATE);
			AndroidManger.currentActivity.Call("launchInvitationInbox");
			return;
		}
	}
	private void UIInviteBtnOnClick()
	{
		AndroidManger.DisableFeatureView();
		if(CheckSiginIn())
		{
			Messenger.EnterState(ScenceState.SELECT_MOTOR_BOATSTATE);
			GameManager.onlineType = 1;
		}
	}

	private void UIQuickMatchBtnOnClick()
	{
		AndroidManger.DisableFeatureView();
		if(CheckSiginIn())
		{
			Messenger.EnterState(ScenceState.SELECT_MOTOR_BOATSTATE);
			GameManager.onlineType = 0;
		}
	}
}
