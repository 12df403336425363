/*
 * Shows a game invitation from another player. Awake sets the static isPop flag, and every close
 * path clears it. Start writes the inviter's name and notes the open time; after 12 real seconds
 * Update plays the closing animation, or closes at once when time is scaled down. Tapping the
 * pop-up accepts: outside MainScene it leaves any online room and goes through Loading back to the
 * main menu in its online state, while inside MainScene it switches to online mode and opens boat
 * selection.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class UIPopUp : OnlineEvent
{
	public static bool isPop = false;
	public GameObject TextTips;
	
	private float 	openTime;
	void UIPopUpBkOnClick()
	{
		GameManager.onlineType = 3;
		MainScenceManger.inType = 2;
		isPop = false;
        AndroidManger.DisableFeatureView();
		if(!Application.loadedLevelName.Equals("MainScene"))
		{

			if(GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.ONLINE)
			{
				AndroidManger.leaveRoom();
			}
			GameMode.SetGameMode(GameMode.GAMEMODE.ONLINE);
			Time.timeScale = 1;
			GameManager.nextScence = "MainScene";
			GameManager.DestoryReference();
			GameManager.mainState =(int)MainScenceManger.MAIN_STATE.ONLINE;
			Application.LoadLevel("Loading");
			return;
		}
        GameMode.SetGameMode(GameMode.GAMEMODE.ONLINE);
		Camera.mainCamera.animation.Stop();
        Messenger.EnterState(ScenceState.SELECT_MOTOR_BOATSTATE);
        Destroy(gameObject);
	}
	void OnDestroy()
	{
		UIPopUpBkCloseOnClick();
	}
	
	void UIPopUpBkCloseOnClick()
    {
		Destroy(gameObject);
		isPop = false;
    }
	
	void Awake()
	{
		isPop = true;
	}
	
	// Use this for initialization
	void Start()
	{
		if(Time.timeScale > 0.9f)
		{
			animation.Play("UIPopUp");
		}
		openTime = Time.realtimeSinceStartup;
		string inviterName = AndroidManger.currentActivity.Call<string>("getInvitationName");
		Regex reg = new Regex(nameRegex);
		// The pattern matches any character outside printable ASCII, space to tilde, so each such
		// character in the name shows as "?".
		TextTips.guiText.text = reg.Replace(inviterName,"?") + " is inviting to you a game!";
	}
	private string nameRegex = "[^ -~]";
	// Update is called once per frame
	void Update()
	{
		// realtimeSinceStartup is not affected by Time.timeScale, so the timeout still counts
		// while time is scaled down.
		if(Time.realtimeSinceStartup - openTime > 12)
		{
			if(Time.timeScale > 0.9f)
			{
				animation.Play("UIPopUp1");
			}
			else
			{
				UIPopUpBkCloseOnClick();
			}
		}
	}
}
