using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static ScenceState;
using Xunit;

// Builds what the menu scene's editor data would hold, for the menu tests.
static class MenuKit
{
    public static GameObject Gui(string name, Rect inset = default)
    {
        var g = new GameObject(name);
        g.AddComponent<GUITexture>().pixelInset = inset;
        return g;
    }

    public static SimplifyShowNum Num(string name)
    {
        var n = new GameObject(name).AddComponent<SimplifyShowNum>();
        // Thirteen textures, the same sheet size the digit tests use.
        n.numberTextures = Enumerable.Range(0, 13).Select(i => new Texture2D()).ToArray<Texture>();
        return n;
    }

    // Fills each empty public field as the editor would: GUI objects, digit displays, textures, four-item object arrays.
    public static T Wire<T>(T script) where T : Component
    {
        // Only public fields, and only those still null, so values a test set beforehand stay.
        foreach (FieldInfo f in typeof(T).GetFields())
            if (f.GetValue(script) == null)
            {
                if (f.FieldType == typeof(GameObject)) f.SetValue(script, Gui(f.Name));
                else if (f.FieldType == typeof(SimplifyShowNum)) f.SetValue(script, Num(f.Name));
                else if (f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D { name = f.Name });
                else if (f.FieldType == typeof(GameObject[]))
                    f.SetValue(script, new[] { Gui(f.Name + 0), Gui(f.Name + 1), Gui(f.Name + 2), Gui(f.Name + 3) });
            }
        return script;
    }

    /// <summary>
    /// DontRequireReceiver keeps a missing handler from logging an error.
    /// </summary>
    public static void Send(Component to, string method) => to.gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
}

public class MenuStateTests : GameTest
{
    /// <summary>
    /// Logs "name+state" on enter and "name-state" on exit into a shared list, and listens only
    /// while enabled.
    /// </summary>
    class Ear : EventState
    {
        public List<string> heard;
        public override void EnterState(ScenceState s) { heard.Add(name + "+" + s); }
        public override void ExitState(ScenceState s) { heard.Add(name + "-" + s); }
        void OnEnable() { Messenger.AddListener(this); }
        void OnDisable() { Messenger.RemoveListener(this); }
    }

    /// <summary>
    /// Static so the test reaches the showcase rebuilt by each load of the scene.
    /// </summary>
    static ShowBoatControl title;

    // The menu scene as the host builds it: the camera, the scene manager, the title showcase.
    static void MainScene()
    {
        // Tagged so Camera.main finds it; the Animation plays the title camera clip.
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<Animation>();
        new GameObject("MainScenceManger").AddComponent<MainScenceManger>();
        title = MenuKit.Wire(new GameObject("ShowBoat").AddComponent<ShowBoatControl>());
    }

    [Fact]
    public void TitleShowsSavedBoatAndTipsAfterCameraMoveAndLaterEntriesOpenMainOrOnline()
    {
        UnityHost.RegisterScene("MainScene", MainScene);
        UnityHost.Prefab("ShowBoatThird");
        PlayerPrefs.SetInt("SelectMotor", 2);
        Application.LoadLevel("MainScene");
        UnityHost.Frame();
        Assert.Equal(SHOW_BOAT_STATE, Messenger.GetCurrentState());
        Assert.Equal("cameraAnim1", Camera.main.animation.playing);
        Assert.False(title.UISHowTips.active);
        // The saved boat, index 2, is not made until the camera move ends.
        Assert.True(GameManager.MotorShow[2] == null);

        UnityHost.Run(1.6f);
        Assert.True(title.UISHowTips.active);
        Assert.Equal("ShowBoatThird(Clone)", GameManager.MotorShow[2].name);
        Messenger.EnterState(MAIN_STATE);
        Assert.False(title.UISHowTips.active);

        Application.LoadLevel("MainScene");
        UnityHost.Frame();
        Assert.Equal(MAIN_STATE, Messenger.GetCurrentState());
        Assert.Null(Camera.main.animation.playing);
        // A later load keeps the boat and parents it to the new showcase.
        Assert.Same(title.transform, GameManager.MotorShow[2].transform.parent);
        GameManager.mainState = (int)MainScenceManger.MAIN_STATE.ONLINE;
        Application.LoadLevel("MainScene");
        UnityHost.Frame();
        Assert.Equal(ONLINE_STATE, Messenger.GetCurrentState());
        Assert.Equal(GameMode.GAMEMODE.ONLINE, GameMode.GetCurrentGameMode());
        NoErrors();
    }

    [Fact]
    public void ListenersHearExitThenEnterAndOverlaysNeverBecomeThePreviousState()
    {
        var log = new List<string>();
        Make<Ear>("A").heard = log;
        Make<Ear>("B").heard = log;
        Messenger.EnterState(MAIN_STATE);
        // Entering the current state again notifies nobody, so the log holds one pair per
        // listener.
        Messenger.EnterState(MAIN_STATE);
        // Each listener hears its exit before its enter, one listener after the other.
        Assert.Equal(new[] { "A-NULL_STATE", "A+MAIN_STATE", "B-NULL_STATE", "B+MAIN_STATE" }, log);

        Messenger.EnterState(SELECT_EVENT_STATE);
        // Overlays never replace the previous state, so it stays SELECT_EVENT_STATE through all
        // four.
        foreach (ScenceState overlay in new[] { OPTIONS_STATE, PICHELP_STATE, BUY_COINS_TIPS, BUY_COINS_STATE })
        {
            Messenger.EnterState(overlay);
            Assert.Equal(SELECT_EVENT_STATE, Messenger.GetPreState());
        }
        // The coin tips are ignored while the store is open.
        Messenger.EnterState(BUY_COINS_TIPS);
        Assert.Equal(BUY_COINS_STATE, Messenger.GetCurrentState());

        Messenger.EnterPreState();
        Assert.Equal(SELECT_EVENT_STATE, Messenger.GetCurrentState());
        Assert.Equal(BUY_COINS_STATE, Messenger.GetPreState());
        int heard = log.Count;
        // SetNullState keeps the previous state and tells no listener.
        Messenger.SetNullState();
        Assert.Equal(NULL_STATE, Messenger.GetCurrentState());
        Assert.Equal(BUY_COINS_STATE, Messenger.GetPreState());
        Assert.Equal(heard, log.Count);
    }

    [Fact]
    public void CoinDialogNoReturnsYesOpensStoreAndStoreCloseReturns()
    {
        var dialog = Make<UIOpenDialog>();
        var store = Make<UIBuyCoins>();
        Messenger.EnterState(LAST_SHOW_STATE);
        // Both answers clear the dialog flag; No returns to the state before the tips, Yes opens
        // the store.
        foreach (var (answer, next) in new[] { ("UIDialogNoOnClick", LAST_SHOW_STATE), ("UIDialogYesOnClick", BUY_COINS_STATE) })
        {
            Messenger.EnterState(BUY_COINS_TIPS);
            MySingleTouchPointButton.isDialogState = true;
            MenuKit.Send(dialog, answer);
            Assert.False(MySingleTouchPointButton.isDialogState);
            Assert.Equal(next, Messenger.GetCurrentState());
        }
        // Closing the store goes back past the tips overlay to LAST_SHOW_STATE.
        MenuKit.Send(store, "UIbuyCoinCloseBtnOnClick");
        Assert.Equal(LAST_SHOW_STATE, Messenger.GetCurrentState());
        NoErrors();
    }
}
