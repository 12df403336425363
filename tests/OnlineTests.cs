using LitJson;
using UnityEngine;
using Xunit;

// The host plays the activity's callbacks and the other players: it reads the outbox and feeds their replies.
public class OnlineTests : GameTest
{
    static AndroidActivity Act => AndroidActivity.current;
    /// <summary>
    /// Messages reach the AndroidManger object as the activity would send them.
    /// </summary>
    static void Say(string method, string arg = "") => AndroidActivity.UnitySendMessage("AndroidManger", method, arg);
    // A peer's message of the given type: the rest of its JSON written with ' for ".
    static void Got(char type, string rest) => Say("onRealTimeMessageReceived", ("Start{'Type':" + (int)type + "," + rest + "}").Replace('\'', '"'));
    const string Info = "'lapNum':2,'OnlineID':'p3','netId':5,'numPlayer0':'p1','numPlayer1':'p3'";
    /// <summary>
    /// Substring(5) drops the "Start" prefix.
    /// </summary>
    static JsonData Sent(int i) => JsonMapper.ToObject(Act.outbox[i].text.Substring(5));
    /// <summary>
    /// The outbox as one kind letter per message in send order, such as "SAM".
    /// </summary>
    static string Kinds() => string.Concat(Act.outbox.ConvertAll(m => (char)(int)JsonMapper.ToObject(m.text.Substring(5))["Type"]));
    static int Count(string call) => Act.calls.FindAll(c => c == call).Count;
    static UIPopUp Popup() => GameObject.Find("UIPopUp(Clone)")?.GetComponent<UIPopUp>();
    static void Click(Component c, string method) => c.gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);

    // The menu and loading scenes and the UIWait and UIPopUp prefabs, built from the real classes; then boot into the online menu.
    static void Online()
    {
        UnityHost.RegisterScene("Loading", () => Make<Loading>());
        UnityHost.RegisterScene("MainScene", () =>
        {
            Make<Animation>("Main Camera").gameObject.AddComponent<Camera>().gameObject.tag = "MainCamera";
            Make<MainScenceManger>();
        });
        var wait = UnityHost.Prefab("UIWait");
        wait.tag = "UIWait";
        var dots = wait.AddComponent<UIWaitLoading>();
        dots.goObjectTrs = new GameObject("Dots").transform;
        dots.goObjectTrs.parent = wait.transform;
        dots.PointObject = new GameObject[0];
        var popup = UnityHost.Prefab("UIPopUp");
        popup.AddComponent<Animation>();
        var tips = popup.AddComponent<UIPopUp>().TextTips = new GameObject("TextTips");
        tips.transform.parent = popup.transform;
        tips.AddComponent<GUIText>();
        GameManager.mainState = 3;
        Boot();
        Application.LoadLevel("MainScene");
        UnityHost.Frame();
    }

    /// <summary>
    /// setHost is sent before onRoomConnected, whose argument is the participant count.
    /// </summary>
    static void Room(bool host, string me, string hostId, params string[] ids)
    {
        Act.myId = me;
        Act.hostId = hostId;
        foreach (string id in ids) { Act.participantIds.Add(id); Act.participantNames.Add("N" + id); }
        Say("setHost", host ? "true" : "false");
        Say("onRoomConnected", ids.Length.ToString());
    }

    static GUITexture Sign(string name, Texture2D signIn, Texture2D signOut)
    {
        var s = Make<OnlineSign>(name);
        (s.SiginInTexture, s.SiginOutTexture, s.SiginTextObject) = (signIn, signOut, new GameObject(name + "Text"));
        return s.SiginTextObject.AddComponent<GUITexture>();
    }

    [Fact]
    public void SignInButtonFlipsEveryListenerAndTheOnlineMenuNeedsItForEachMatchKind()
    {
        Online();
        Texture2D signIn = new Texture2D(), signOut = new Texture2D();
        GUITexture a = Sign("SignA", signIn, signOut), b = Sign("SignB", signIn, signOut);
        var menu = Make<UIOnline>();
        UnityHost.Frame();
        Assert.Same(signIn, b.texture);

        Click(menu, "UIQuickMatchBtnOnClick");
        // Not signed in, quick match only raises dialog 0 and the wait screen, and the state stays
        // ONLINE_STATE.
        Assert.Equal((0, true, ScenceState.ONLINE_STATE), (GameManager.dialogType, MainScenceManger.isNoResponse, Messenger.GetCurrentState()));
        Assert.NotNull(GameObject.FindWithTag("UIWait"));

        Act.signInSucceeds = true;
        Click(GameObject.Find("SignA").transform, "UIsiginBtnOnClick");
        // One sign-in button updates every OnlineSign, not only its own.
        Assert.True(AndroidManger.isSigin);
        Assert.Equal((signOut, signOut), (a.texture, b.texture));
        Click(menu, "UIQuickMatchBtnOnClick");
        // onlineType records the match kind: 0 quick, 1 invite, 2 from the inbox.
        Assert.Equal((ScenceState.SELECT_MOTOR_BOATSTATE, 0), (Messenger.GetCurrentState(), GameManager.onlineType));

        Click(menu, "UIInviteBtnOnClick");
        Assert.Equal(1, GameManager.onlineType);
        Messenger.EnterState(ScenceState.ONLINE_STATE);
        Click(menu, "UIInviationBtnOnClick");           // the inbox waits under dialog 3 for the activity's answer
        Assert.Equal((3, OnlineState.SYS_START_STATE, ScenceState.ONLINE_STATE), (GameManager.dialogType, LineState.GetCurrentState(), Messenger.GetCurrentState()));
        Assert.Equal(1, Count("launchInvitationInbox()"));
        Say("InvitationBoxSelect");
        Assert.Equal((ScenceState.SELECT_MOTOR_BOATSTATE, 2, false), (Messenger.GetCurrentState(), GameManager.onlineType, MainScenceManger.isNoResponse));

        // Signing out from the other button flips both back and returns to ONLINE_STATE.
        Click(GameObject.Find("SignB").transform, "UIsiginBtnOnClick");
        Assert.False(AndroidManger.isSigin);
        Assert.Equal((signIn, signIn, ScenceState.ONLINE_STATE), (a.texture, b.texture, Messenger.GetCurrentState()));
        NoErrors();
    }

    [Fact]
    public void InvitationPopupOpensOnceWithTheNameAndItsTapOrAcceptingGoesToOnlineBoatSelect()
    {
        Online();
        GameMode.SetGameMode(GameMode.GAMEMODE.CAREER);
        Messenger.EnterState(ScenceState.MAIN_STATE);
        Act.invitationName = "Zoë Ñ";
        Say("onInvitationReceived");
        Say("onInvitationReceived");
        UnityHost.Frame();
        var popup = Popup();
        // Characters outside ASCII are shown as '?'.
        Assert.Equal("Zo? ? is inviting to you a game!", popup.TextTips.guiText.text);
        Assert.Equal(("UIPopUp", true), (popup.animation.playing, UIPopUp.isPop));

        Click(popup, "UIPopUpBkOnClick");
        Assert.Null(Popup());                           // the second invitation opened none
        // A tapped invitation sets onlineType 3 and online mode before boat select.
        Assert.Equal((false, 3, GameMode.GAMEMODE.ONLINE, ScenceState.SELECT_MOTOR_BOATSTATE),
                     (UIPopUp.isPop, GameManager.onlineType, GameMode.GetCurrentGameMode(), Messenger.GetCurrentState()));

        Application.LoadLevel("Track");                 // a tap outside the menu goes back to it through Loading
        Say("onInvitationReceived");
        Click(Popup(), "UIPopUpBkOnClick");
        // One frame for Loading, one for MainScene.
        UnityHost.Frame();
        UnityHost.Frame();
        Assert.Equal(("MainScene", ScenceState.ONLINE_STATE), (Application.loadedLevelName, Messenger.GetCurrentState()));

        Messenger.EnterState(ScenceState.ONLINE_STATE);
        Say("acceptIncomingInvitation");
        Assert.Equal((ScenceState.SELECT_MOTOR_BOATSTATE, OnlineState.SYS_START_STATE, 3), (Messenger.GetCurrentState(), LineState.GetCurrentState(), GameManager.dialogType));
        Assert.NotNull(GameObject.FindWithTag("UIWait"));
        NoErrors();
    }

    [Fact]
    public void InvitationPopupLeavesAfterTwelveSecondsAndNeverOpensOverADialog()
    {
        Online();
        Act.invitationName = "Al";
        Say("onInvitationReceived");
        // The popup stays on its entry clip until 12 seconds have passed, then plays UIPopUp1.
        UnityHost.Run(11.9f);
        var popup = Popup();
        Assert.Equal("UIPopUp", popup.animation.playing);
        UnityHost.Run(0.2f);
        Assert.Equal("UIPopUp1", popup.animation.playing);
        Click(popup, "UIPopUpBkCloseOnClick");          // the exit clip's end event
        Assert.True(popup == null);

        // With the game paused the popup still appears and still leaves after 12 seconds.
        Time.timeScale = 0;
        Say("onInvitationReceived");
        Assert.Equal(0.6f, Popup().transform.position.y);
        UnityHost.Run(12.1f);
        Assert.Null(Popup());
        Assert.False(UIPopUp.isPop);

        // isNoResponse marks an open dialog, so the invitation is not shown.
        MainScenceManger.isNoResponse = true;
        Say("onInvitationReceived");
        Assert.Null(Popup());
        NoErrors();
    }

    [Fact]
    public void HostSendsRaceInfoCollectsBoatsLoadsSyncsClocksAndStartsThePeer()
    {
        Online();
        // The host is p3, second in the list, so myID is 1 and player 0 is p1.
        Room(true, "p3", "p3", "p3", "p1");
        JsonData info = Sent(0);
        Assert.Equal((1, "Np1", 4, OnlineState.SYS_RACE_INFO_STATE), (GameManager.myID, GameManager.AllPlayer[0].OnlineName, GameManager.dialogType, LineState.GetCurrentState()));
        Assert.Equal(("S", "p1", GameManager.currentScence), (Kinds(), Act.outbox[0].to, (int)info["Scence"]));
        // Race info goes to p1 only and carries both ids and netId 1.
        Assert.Equal(("p1", "p3", 2, 1), ((string)info["numPlayer0"], (string)info["numPlayer1"], (int)info["numPlayers"], (int)info["netId"]));

        // Each reply moves one step: R brings A, M stores the boat type and starts the clock
        // state, O sends G and loads Loading.
        Got('R', "'OnlineID':'p1','netId':1");
        Assert.Equal("SAM", Kinds());
        Got('M', "'MotorType':4,'OnlineID':'p1','netId':1");
        Assert.Equal((4, OnlineState.SYS_TIME_STATE), (GameManager.AllPlayer[0].motorType, LineState.GetCurrentState()));
        Got('O', "'OnlineID':'p1','netId':1");
        Assert.Equal(("SAMG", "Loading"), (Kinds(), Application.loadedLevelName));
        UnityHost.Frame();
        Assert.Equal(GameManager.nextScence, Application.loadedLevelName);

        GameManager.SendSysPeerTime();                  // the race scene starts the clock sync
        // A 2-second round trip is too slow, so the host asks again.
        UnityHost.Run(2);
        Got('T', "'Myid':1,'OnlineID':'p3','Time':" + Sent(4)["Time"].ToJson() + ",'Peerid':0,'myTime':50.0,'netId':1");
        Assert.Equal(("SAMGTT", "p1"), (Kinds(), Act.outbox[5].to));     // a slow answer is asked again
        // Half of this 0.2-second round trip, 0.1, is added to the peer's 100.0, and the start is
        // 5 s later: 105.1.
        UnityHost.Frame(0.2f);
        Got('T', "'Myid':1,'OnlineID':'p3','Time':" + Sent(5)["Time"].ToJson() + ",'Peerid':0,'myTime':100.0,'netId':1");
        Got('B', "'Myid':0,'OnlineID':'p1','netId':1");
        Assert.Equal(("SAMGTTL", "p1"), (Kinds(), Act.outbox[6].to));
        Assert.Equal(105.1, (double)Sent(6)["StartTime"], 3);     // on the peer's clock, 5 s on
        Assert.Equal((OnlineState.SYS_PLAYING_STATE, true), (LineState.GetCurrentState(), GameManager.isStart));
        Assert.Equal(Time.realtimeSinceStartup + 5, GameManager.letStartTime, 3);

        // Motion data arriving out of order is kept sorted by startTime.
        foreach (int at in new[] { 3, 1, 2 }) Got('D', "'ids':0,'netId':1,'startTime':" + at + ".0");
        Assert.Equal(new[] { 1.0, 2.0, 3.0 }, GameManager.list1.ConvertAll(d => d.startTime));
        GameManager.SendMotion(new DataCom { ids = 1 });
        // Motion goes unreliable, stamped 100.1, the peer clock's time at the sync.
        Assert.Equal((false, 100.1), (Act.outbox[7].reliable, System.Math.Round((double)Sent(7)["startTime"], 3)));
        Got('F', "'Myid':0,'FinishTime':61.5,'netId':1");
        Assert.Equal(61.5f, GameManager.AllPlayer[0].finishTime);
        NoErrors();
    }

    [Fact]
    public void PeerAnswersTheHostThroughToTheStart()
    {
        Online();
        Room(false, "p1", "p3", "p1", "p3");
        // A peer sends nothing until the host's race info arrives.
        Assert.Empty(Act.outbox);
        Got('S', "'Scence':3,'numPlayers':2," + Info);
        // The race info sets scene 3, two laps, netId 5 and a first reward of 1000.
        Assert.Equal((3, 2, 5, 1000), (GameManager.currentScence, GameManager.lapNum, GameManager.netId, GameManager.rewardConis[0]));
        Assert.Equal(("R", "p3", 5), (Kinds(), Act.outbox[0].to, (int)Sent(0)["netId"]));
        Got('A', "'MotorType':2,'OnlineID':'p3','netId':5");
        Assert.Equal("RM", Kinds());
        Got('M', "'MotorType':2,'OnlineID':'p3','netId':5");
        Assert.Equal(("RMO", "p3"), (Kinds(), Act.outbox[2].to));
        Got('G', "'netId':5");
        Assert.Equal(("Loading", "TrackTwo"), (Application.loadedLevelName, GameManager.nextScence));

        // The peer answers the host's probe with the ids swapped and the host's Time echoed.
        Got('T', "'Myid':1,'OnlineID':'p3','Time':7.5,'netId':5");
        Assert.Equal(("p3", 1, 0, 7.5), (Act.outbox[3].to, (int)Sent(3)["Myid"], (int)Sent(3)["Peerid"], (double)Sent(3)["Time"]));
        GameManager.SendSysPeerTime();
        Got('T', "'Myid':0,'OnlineID':'p1','Time':" + Sent(4)["Time"].ToJson() + ",'Peerid':1,'myTime':9.0,'netId':5");
        // Once its own sync is answered, the peer sends B.
        Assert.Equal(("RMOTTB", "p3"), (Kinds(), Act.outbox[5].to));
        Got('L', "'StartTime':12.25,'netId':5");
        Assert.Equal((OnlineState.SYS_PLAYING_STATE, 12.25, true), (LineState.GetCurrentState(), GameManager.letStartTime, GameManager.isStart));
        // A version request is answered to its sender with Version 1.
        Got('V', "'OnlineID':'p3'");
        Assert.Equal(("p3", 1), (Act.outbox[6].to, (int)Sent(6)["Version"]));
        NoErrors();
    }

    [Fact]
    public void MessagesOfAnotherRaceAndBadRaceInfoChangeNothing()
    {
        Online();
        Room(false, "p1", "p3", "p1", "p3");
        int scene = GameManager.currentScence;
        // A scene out of range, too many players or none: the info is dropped, nothing is sent and
        // netId stays 0.
        foreach (string bad in new[] { "10,'numPlayers':2", "-1,'numPlayers':2", "3,'numPlayers':7", "3,'numPlayers':0" })
            Got('S', "'Scence':" + bad + "," + Info);
        Assert.Equal((scene, 0), (GameManager.currentScence, GameManager.netId));
        Assert.Empty(Act.outbox);

        Got('S', "'Scence':3,'numPlayers':2," + Info);
        // In race 5, messages with netId 4 or 6 are ignored, so only R was sent and no level
        // loads.
        Got('A', "'MotorType':2,'OnlineID':'p3','netId':4");
        Got('G', "'netId':6");
        Got('L', "'StartTime':12.25,'netId':4");
        Assert.Equal(("R", "MainScene", false), (Kinds(), Application.loadedLevelName, GameManager.isStart));
        NoErrors();
    }

    [Fact]
    public void DisconnectsAndSixtySecondWaitsLeaveTheRoomForTheOnlineMenu()
    {
        Online();
        int left = 0;
        foreach (OnlineState waiting in new[] { OnlineState.SYS_START_STATE, OnlineState.SYS_RACE_INFO_STATE, OnlineState.SYS_TIME_STATE })
        {
            Messenger.EnterState(ScenceState.SELECT_MOTOR_BOATSTATE);
            LineState.SetOnlineState(waiting);
            // Each waiting state gives up at 60 seconds: nothing at 59.5, leaveRoom at 60.5.
            UnityHost.Run(59.5f, 0.5f);
            Assert.Equal(left, Count("leaveRoom()"));
            UnityHost.Run(1, 0.5f);
            Assert.Equal((++left, OnlineState.NULL, ScenceState.ONLINE_STATE), (Count("leaveRoom()"), LineState.GetCurrentState(), Messenger.GetCurrentState()));
        }
        // The race itself has no such timeout.
        LineState.SetOnlineState(OnlineState.SYS_PLAYING_STATE);
        UnityHost.Run(61, 0.5f);
        Assert.Equal(left, Count("leaveRoom()"));

        Room(true, "p3", "p3", "p3", "p1");
        Application.LoadLevel(GameManager.nextScence);
        // A disconnect mid-race returns to the online menu and clears the host and dialog flags.
        Say("onDisconnectedFromRoom", "1");
        UnityHost.Run(0.1f);
        Assert.Equal(("MainScene", ScenceState.ONLINE_STATE, OnlineState.NULL), (Application.loadedLevelName, Messenger.GetCurrentState(), LineState.GetCurrentState()));
        Assert.False(GameManager.isOnlineHost || MySingleTouchPointButton.isDialogState);
        NoErrors();
    }

    [Fact]
    public void APeerLeavingWhileTheRaceIsSetUpSetsItUpAgainForThoseLeft()
    {
        Online();
        Room(true, "p1", "p1", "p3", "p1", "p2");
        int netId = GameManager.netId;
        // Cleared so only what the departure sends is counted.
        Act.outbox.Clear();
        Act.participantIds.Remove("p3");
        Say("onPeerLeft", "2");
        // The race is set up again under a new netId, two above the old one.
        Assert.Equal(netId + 2, GameManager.netId);
        Assert.Equal(2, GameManager.numPlayers);
        // One new race info, to the one remaining peer p2, for two players.
        Assert.Equal(("p2", 2), (Act.outbox[0].to, (int)Sent(0)["numPlayers"]));
        Assert.Single(Act.outbox);
        NoErrors();
    }
}
