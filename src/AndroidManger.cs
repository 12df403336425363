/*
 * Bridges the game and the hosting Android activity through Unity's Java interop. Static helpers
 * call named methods on the current activity object. Private handlers take a string argument and
 * react to sign-in, room, invitation, real-time message and purchase events. Most room and dialog
 * handlers reset the shared flags MainScenceManger.isNoResponse and
 * MySingleTouchPointButton.isDialogState, and often the LineState online state, so input is
 * unblocked once a network step ends. Awake keeps one persistent instance and must run before any
 * static helper that uses currentActivity. Update enforces a 60-second timeout on the race
 * handshake states.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class AndroidManger : MonoBehaviour
{
	    /// <summary>
	    /// Set by the first Awake to run; any later instance destroys itself.
	    /// </summary>
	    public static AndroidManger AndroidMangerScript = null ;
    public static AndroidJavaClass jc;
    /// <summary>
    /// Filled in Awake from UnityPlayer's static currentActivity. Most helpers skip their call
    /// while it is null, but isHaveInvitation, CallSignIn, leaveRoom and InitDefault call it
    /// without a check, so they need Awake to have run.
    /// </summary>
    public static AndroidJavaObject currentActivity;
    /// <summary>
    /// Becomes true in succeedSignIn and false in onSignOutComplete; Init can also refresh it from
    /// the activity.
    /// </summary>
    public static bool isSigin = false;
    public static int count = 0;


/* in-apps product */
    private GameObject UIWait;
    /// <summary>
    /// Static so that onInvitationReceived and the static isHaveInvitation share one popup and
    /// never stack a second one while it exists.
    /// </summary>
    private static GameObject UIPopUp;



    //sku_id
    private static string[] SKU_ID = 
        {
               "riptideracing_199",
               "riptideracing_499",
               "riptideracing_999",
               "riptideracing_1999",
               "riptideracing_4999",
               "riptideracing_9999"
           };

    //coins to add
    private static int[] iapCoins =
        {
               5000,
               13000,
               30000,
               62500,
               175000,
               400000
           };

/* in-apps product END*/

	void Awake(){
        if(AndroidMangerScript == null)
        {
            AndroidMangerScript = this;
            DontDestroyOnLoad (this);
        }
        else
        {
            // Returning here keeps a duplicate from starting billing or default account setup a
            // second time.
            Destroy(gameObject);
            return;
        }
        
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		// Billing starts before account initialisation; both rely on currentActivity, which is set
		// just above.
		CreateBilling ();//初始化购买功能
		InitDefault ();//初始化账户信息
	}


	/// <summary>
	/// Inits the default.
	/// </summary>
	private void InitDefault()
	{
		currentActivity.Call("InitDefault");
	}
	private void Init()
	{
		// Asks the activity for its sign-in state rather than relying on the callbacks.
		isSigin = currentActivity.Call<bool>("ismSignedIn");
	}
	private void  succeedSignIn(string name)
	{
        OnlineMessager.OnSignIn();
        isSigin = true;
	}
	private void onSignOutComplete(string name)
	{
	    Debug.Log("onSignOutComplete");
	    // Only on the main scene does sign-out also leave room state and, in online mode, return
	    // to the online menu state.
	    if (Application.loadedLevelName.Equals("MainScene"))
	    {
	        OnlineMessager.onLeftRoom();
            if (GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.ONLINE)
            {
                Messenger.EnterState(ScenceState.ONLINE_STATE);
            }
            
	    }
		isSigin = false;
        OnlineMessager.OnSignOut();
        OnlineMessager.onRoomCreated();
        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
        LineState.SetOnlineState(OnlineState.NULL);
    }

    private void InvitationBoxSelect(string parm)
    {
        OnlineMessager.InvitationBoxSelect();
        //对话盒关闭之后，就与一切无关了
        OnlineMessager.onRoomCreated();
        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
    }
    private void CloseInvitationBox(string parm)
    {
        OnlineMessager.onRoomCreated();
        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
    }

    private void OnCancel()
    {
        OnlineMessager.onRoomCreated();
        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
        LineState.SetOnlineState(OnlineState.NULL);
    }

    private void onRoomCreated(string parm)
    {
        OnlineMessager.onRoomCreated();
        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
    }

    /// <summary>
    /// Unlike onRoomCreated, a failed creation also returns to the online menu in online mode and
    /// clears the LineState state.
    /// </summary>
    private void onRoomCreatedErro(string parm)
    {
        OnlineMessager.onRoomCreated();

        if (GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.ONLINE)
        {
            Messenger.EnterState(ScenceState.ONLINE_STATE);
        }

        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
        LineState.SetOnlineState(OnlineState.NULL);
    }

    private void onJoinedRoom(string parm)
    {
        OnlineMessager.onRoomCreated();
        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
    }
    /// <summary>
    /// Blocks input and records the dialog type in GameManager. Any object tagged UIWait is
    /// destroyed first, and a fresh UIWait prefab is loaded only while this instance's field is
    /// null.
    /// </summary>
    private void OpenDialog(int v)
    {
        MainScenceManger.isNoResponse = true;
        MySingleTouchPointButton.isDialogState = true;
        GameManager.dialogType = v;

        GameObject staleUIWait = GameObject.FindWithTag("UIWait");

        if (staleUIWait != null)
        {
            GameObject.Destroy(staleUIWait);
        }

        if (UIWait == null)
        {
            UIWait =
                Instantiate(Resources.Load("UIWait")) as GameObject;
        }
    }
    /// <summary>
    /// Undoes OpenDialog: input is unblocked and this instance's UIWait is destroyed and cleared,
    /// so the next OpenDialog creates a new one.
    /// </summary>
    private void CloseDialog()
    {
        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
        if (UIWait != null)
        {
            GameObject.Destroy(UIWait);
            UIWait = null;
        }
    }
    private void OnLeaveRoom(string parm)
    {
        if (GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.ONLINE)
        {
            Messenger.EnterState(ScenceState.ONLINE_STATE);
        }
        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
    }
    private void OnWaitingRoomOk(string parm)
    {
    }
    private void onRoomConnected(string parm)
    {
        // parm must hold an integer; int.Parse throws on any other text. Connecting then opens
        // dialog type 4.
        GameManager.SetOnlineHost(int.Parse(parm));
        OpenDialog(4);
    }

    private void onPeerLeft(string parm)
    {
        GameManager.DisConnectPeer(int.Parse(parm));
    }
    /// <summary>
    /// Ignored while a popup already exists or input is blocked. The popup sits at y 1 when
    /// Time.timeScale is above 0.9, and at y 0.6 otherwise.
    /// </summary>
    private void onInvitationReceived(string parm)
    {
        if (UIPopUp == null && !MainScenceManger.isNoResponse)
        {
            if (Time.timeScale > 0.9f)
            {
                UIPopUp = Instantiate(Resources.Load("UIPopUp"), new Vector3(-0, 1f, 18), Quaternion.identity) as GameObject;
            }
            else
            {
                UIPopUp = Instantiate(Resources.Load("UIPopUp"), new Vector3(-0, 0.6f, 18), Quaternion.identity) as GameObject;
            }
        }
    }
    private void setHost(string parm)
    {
        // Only the exact, case-sensitive string "true" makes this side the host; any other value
        // makes it a client.
        if (parm.Equals("true"))
        {
            GameManager.isOnlineHost = true;//主机
        }
        else
        {
            GameManager.isOnlineHost = false;//客机
        }
    }
    private void onDisconnectedFromRoom(string parm)
    {
        // Outside the main scene in online mode, the return state is stored and the game goes to
        // the main scene through the Loading scene. In every case it then returns to the online
        // menu state in online mode and clears the blocking flags.
        OnlineMessager.onLeftRoom();
     //游戏内部
        if (!Application.loadedLevelName.Equals("MainScene") || Application.loadedLevelName.Equals("Loading"))
        {
            if (GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.ONLINE)
            {
                GameManager.mainState = (int)MainScenceManger.MAIN_STATE.ONLINE;
                GameManager.nextScence = "MainScene";
                GameManager.DestoryReference();
                DisableFeatureView();
                Application.LoadLevel("Loading");
            }

        }
        //选择船模和其他主场景界面     
        if (GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.ONLINE)
        {
            Messenger.EnterState(ScenceState.ONLINE_STATE);
        }

        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
        LineState.SetOnlineState(OnlineState.NULL);

    }



	/// <summary>
	/// Shows the same popup as onInvitationReceived, at the same timeScale-based height, but
	/// without checking MainScenceManger.isNoResponse.
	/// </summary>
	public static  void isHaveInvitation(){
		if( currentActivity.Call<bool>("isHaveInvitation") )
		{
            if (UIPopUp == null)
            {
                if (Time.timeScale > 0.9f)
                {
                    UIPopUp = Instantiate(Resources.Load("UIPopUp"), new Vector3(-0, 1f, 18), Quaternion.identity) as GameObject;
                }
                else
                {
                    UIPopUp = Instantiate(Resources.Load("UIPopUp"), new Vector3(-0, 0.6f, 18), Quaternion.identity) as GameObject;
                }
            }
		}
	}
	

    public static void CallSignIn()
    {
        currentActivity.Call("signIn");
    }

    public static void leaveRoom()
    {
        // The state is cleared before the Java call, so Update's handshake timeout stops checking
        // at once.
        LineState.SetOnlineState(OnlineState.NULL);
        currentActivity.Call("leaveRoom");
    }

    private void onLeftRoomOk(string parm)
    {
        OnlineMessager.onLeftRoom();
        MainScenceManger.isNoResponse = false;
        MySingleTouchPointButton.isDialogState = false;
    }

    public void onRealTimeMessageReceived(string parm)
    {
		// The message must be the literal prefix "Start" followed by JSON; a string shorter than
		// five characters makes Substring throw, and other prefixes are ignored.
		string mark = parm.Substring(0,5);
		if(mark.Equals("Start")){
			mark = parm.Substring(5);
			JsonData data = JsonMapper.ToObject(mark);
			// Type arrives as a character code, e.g. 82 becomes 'R'.
			char type = (char)((int)data["Type"]);

			// 'S' and 'V' are handled whatever netId they carry; every other type is dropped
			// unless its netId equals GameManager.netId.
			if(type == 'S')	//系统消息  用于对方获取总人数 * 以及跑道信息*
				GameManager.ReciveRaceInfo(data);
			else if(type=='V'){ // 发送当前游戏的版本号
			    GameManager.SendCurrentVersion(data);
            }
			else{
				int tempId =(int)data["netId"];
				if(tempId != GameManager.netId)
					return ;
				
				switch(type){
				case 'R':									//反馈信息
					GameManager.ReciveRaceFeedback(data);
					break;
				case 'M':									//获取船模信息
					GameManager.ReciveMoatorInfo(data);
					break;
				case 'O':									//获取船模OK
					GameManager.RecivesMotorInfoOK(data);
					break;
				case 'G':									//启动游戏
					GameManager.EnterOnlineScence();
					break;
				case 'A':									//接受UI界面加载完毕的信还
					GameManager.SendMotorInfo();
					break;
				case 'T':									//校正系统时间
					GameManager.ReciveSysPeerTime(data);
					break;
				case 'B':									//校正系统时间OK
					GameManager.ReciveSysTimeOK(data);
					break;
				case 'L':									//放水
					GameManager.ReciveLetStart(data);
					break;
				case 'D':									//人物动作同步
					// Motion sync gets the raw JSON text rather than the parsed data.
					GameManager.ReciveMotion(mark);
					break;
				case 'F':									//完成时间OK
					GameManager.ReciveFinishTime(data);
					break;
                case 'V':									//发送播放器版本号
					GameManager.SendCurrentVersion(data);
					break;

					
				}
			}
		}
    }
    public List<int> list = new List<int>();
    void TT()
    {
        test(0);
        test(2);
        test(1);
        test(6);
        test(8);
    }
    /// <summary>
    /// Inserts v before the first smaller element, so the list stays in descending order. TT builds
    /// [0], then [2,0], [2,1,0], [6,2,1,0] and finally [8,6,2,1,0].
    /// </summary>
    void test(int v)
    {
        int tempIndex = 0;
        bool isLarg = false;
        int i = 0;
        for (i = 0; i < list.Count; i++)
        {
            if (v > list[i])
            {
                tempIndex = i;
                isLarg = true;
                break;
            }
        }
        if (isLarg == false)
        {
            tempIndex = list.Count;
        }
        list.Insert(tempIndex, v);
    }
    void Update()
    {
        // Each handshake state is timed with realtimeSinceStartup, which timeScale does not
        // affect. After more than 60 seconds in one state, the room is left and the disconnect
        // handling runs as if the peer had dropped.
        switch (LineState.GetCurrentState())
        {
            case OnlineState.SYS_RACE_INFO_STATE:
                if (Time.realtimeSinceStartup - LineState.getStateStartTime() > 60)
                {
                    leaveRoom();
                    onDisconnectedFromRoom("1");
                    MainScenceManger.isNoResponse = false;
                    MySingleTouchPointButton.isDialogState = false;
                }
                break;
            case OnlineState.SYS_TIME_STATE:
                if (Time.realtimeSinceStartup - LineState.getStateStartTime() > 60)
                {
                    leaveRoom();
                    onDisconnectedFromRoom("1");
                    MainScenceManger.isNoResponse = false;
                    MySingleTouchPointButton.isDialogState = false;
                }
                break;
            case OnlineState.SYS_START_STATE:
                if (Time.realtimeSinceStartup - LineState.getStateStartTime() > 60)
                {
                    leaveRoom();
                    onDisconnectedFromRoom("1");
                    MainScenceManger.isNoResponse = false;
                    MySingleTouchPointButton.isDialogState = false;
                }
                break;
        }
    }
    private void TestTouchEvent()
    {
        if (Input.touchCount > 0)
        {
            Debug.Log("touchCount" + Input.touchCount.ToString());
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("GetKeyDown");
        }
    }

    public static void ShowTotal(string s)
    {
        if (currentActivity != null)
            currentActivity.Call("internalShowTotal", s);
    }
    public static void StopWaitView()
    {

        if (currentActivity != null)
        {
            currentActivity.Call("internalHideFullScreen");
            currentActivity.Call("internalHideFakeLoading");
        }
        ShowFullScreen();
    }
    private static int gameCount = 0;
    /// <summary>
    /// With a threshold of 1, every call resets the counter and shows the ad; raising the threshold
    /// would show it only on every nth call.
    /// </summary>
    public static void IsShowFullScreen()
    {
        gameCount++;
        //更改一下出现的循环次数
        if (gameCount >= 1)
        {
            gameCount = 0;
            ShowFullScreen();
        }
    }
    public static void ShowFullScreen()
    {
        // Skipped when GameData.ReadAddFree() returns 1, the flag stored by SaveAddFree after a
        // qualifying purchase.
        if (GameData.ReadAddFree() != 1 && currentActivity != null)
            currentActivity.Call("interalShowFullScreen");
    }
    public static void showFeatureView(int pos)
    {
        if (GameData.ReadAddFree() != 1 && currentActivity != null)
            currentActivity.Call("internalShowFeatureView", pos);
    }
    public static void DisableFeatureView()
    {
        if (currentActivity != null)
            currentActivity.Call("internalHideFeatureView");
    }
    public static void showFeatureIconView()
    {
        if (currentActivity != null)
            currentActivity.Call("internalShowFeatureIconView");
    }
    public static void DisableFeatureIconView()
    {
        if (currentActivity != null)
            currentActivity.Call("internalHideFeatureIconView");
    }
    public static void DirectToMoreGame()
    {
        if (currentActivity != null)
            currentActivity.Call("internalMoreGames");
    }
    public static void DirectToMarket()
    {
        if (currentActivity != null)
            currentActivity.Call("internalDirectToMarket");
    }
    public static void SaveAddFree()
    {
        GameData.SaveAddFree();
    }

    public static float WaitTime()
    {
        if (GameData.ReadAddFree() != 1 && currentActivity != null)
        {
            // E.g. internalGetLeftTime returns 2000: (5000 - 2000) / 1000 = 3. A return of 6000
            // gives -1, which the next line turns into 0.
            float tempTime = (5000 - currentActivity.Call<float>("internalGetLeftTime")) / 1000f;

            return tempTime > 0f ? tempTime : 0f;

        }

        return 0;
    }

    public static void CreateBilling()
    {
        if (currentActivity != null)
            currentActivity.Call("internalStartBilling");
    }
    public static void DestoryBilling()
    {
        if (currentActivity != null)
            currentActivity.Call("internalEndBilling");
    }
    public static void Purchase(int id)
    {
        // Takes an integer id; the completion comes back as a SKU string in onPurcaseSuccess.
        if (currentActivity != null)
            currentActivity.Call("purchase", id);
    }
    public static void SaveFile(string content, string type)
    {
        if (currentActivity != null)
            currentActivity.Call("SaveFile", content, type);
    }
    void SendShowMoney()
    {
        GameObject SelectMotorBoat = GameObject.FindWithTag("UISelectBoat");
        if (SelectMotorBoat != null)
        {
            // DontRequireReceiver lets the boat-select UI lack an InitShowMoney handler without an
            // error.
            SelectMotorBoat.SendMessage("InitShowMoney", SendMessageOptions.DontRequireReceiver);
        }
    }
    public static void FlurrySend(string s)
    {
        if (currentActivity != null)
            currentActivity.Call("flurrySend", s);
    }

    private void acceptIncomingInvitation(string parm)
    {
        // When not on the main scene, the game goes to it through the Loading scene before
        // entering online boat selection.
        if (!Application.loadedLevelName.Equals("MainScene") || Application.loadedLevelName.Equals("Loading"))
        {
            GameManager.nextScence = "MainScene";
            GameManager.DestoryReference();
            Application.LoadLevel("Loading");
        }
        LineState.SetOnlineState(OnlineState.SYS_START_STATE);
        DisableFeatureView();
        GameMode.SetGameMode(GameMode.GAMEMODE.ONLINE);

        Messenger.EnterState(ScenceState.SELECT_MOTOR_BOATSTATE);
        // Set a second time after the state change, so Update's 60-second timer counts from this
        // point.
        LineState.SetOnlineState(OnlineState.SYS_START_STATE);

        OpenDialog(3);
    }
    /// <summary>
    /// A SKU that matches no entry is ignored. A match adds that index's coins, saves them and
    /// refreshes the coin display. Any index above 0 also sets the ad-free flag: e.g.
    /// "riptideracing_499" (index 1) gives 13000 coins plus ad-free, while index 0 gives 5000 coins
    /// only.
    /// </summary>
    void onPurcaseSuccess(string purchaseSku)
    {
        //check added PURCHASED_SKUS
        for (int i = 0; i < SKU_ID.Length; i++)
        {
            if (purchaseSku.Equals(SKU_ID[i]))
            {
                //update remove_ad
                if (i > 0)      //if we purchased more than $1.99 product, save to file
                {
                    SaveAddFree();
                }
                GameManager.playerCoins += iapCoins[i];
                GameData.SaveConis(GameManager.playerCoins);
                SendShowMoney();
                break;
            }
        }
    }
}
