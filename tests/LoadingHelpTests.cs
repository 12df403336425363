/*
 * Covers two help flows. Tapping the tutorials button on the help page leaves all three tutorials
 * set to show again and sets HELP mode. That tap also loads the Loading scene exactly once, which
 * then opens TrackOne and hides the feature view. Finishing the last help tip marks tutorial 0 as
 * seen and returns through Loading to MainScene in MAIN_STATE.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LoadingHelpTests : GameTest
{
    [Fact]
    public void HelpButtonResetsTutorialsAndLoadsTheHelpRaceThroughLoadingOnce()
    {
        Boot();
        for (int i = 0; i < 3; i++) GameData.SaveShowTutorials(i, 1);
        int loads = 0;
        // Counts each load of the Loading scene and gives it a Loading component.
        UnityHost.RegisterScene("Loading", () => { loads++; Make<Loading>(); });
        var help = Make<UIPicHelp>();
        // The button covers 300 to 500 by 200 to 260, so a tap at (400, 230) hits it;
        // ReciveMessage sends the click to UIPicHelp.
        MenuKit.Gui("UIHelpTutoriasBtn", new Rect(300, 200, 200, 60)).AddComponent<MySingleTouchPointButton>().ReciveMessage = help.gameObject;
        UnityHost.Frame();
        Tap(new Vector2(400, 230));
        // 0.3 s lets Loading start and move on to TrackOne.
        UnityHost.Run(0.3f);
        Assert.Equal(1, loads);
        Assert.Equal("TrackOne", Application.loadedLevelName);
        Assert.True(GameData.ReadShowTutorials(0) && GameData.ReadShowTutorials(1) && GameData.ReadShowTutorials(2));
        Assert.Equal(GameMode.GAMEMODE.HELP, GameMode.GetCurrentGameMode());
        Assert.Contains("internalHideFeatureView()", AndroidActivity.current.calls);
        NoErrors();
    }

    [Fact]
    public void TutorialEndSavesItSeenAndReturnsToTheMainMenu()
    {
        UnityHost.RegisterScene("Loading", () => Make<Loading>());
        UnityHost.RegisterScene("MainScene", () => Make<MainScenceManger>());
        GameManager.isFirstEnterGame = false;
        GameManager.mainState = (int)MainScenceManger.MAIN_STATE.ONLINE;
        Make<UserInputControl>().enabled = false;
        var help = Make<UIHelp>();
        // Seven tips; index 6 is the last.
        help.TipsGameObject = new GameObject[7];
        for (int i = 0; i < 7; i++) help.TipsGameObject[i] = new GameObject("Tip" + i);
        // 1.1 s lets UIHelp finish its start before the step is forced.
        UnityHost.Run(1.1f);
        // The nitro step's transition to the last tip (its in-race steps are the race-control tests' part).
        help.StartCoroutine((IEnumerator)typeof(UIHelp).GetMethod("SetState", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(help, new object[] { 6, 0 }));
        UnityHost.Frame();
        Assert.True(help.TipsGameObject[6].active);
        // A tap on the last tip ends the tutorial.
        Tap(new Vector2(400, 240));
        UnityHost.Frame();
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.False(GameData.ReadShowTutorials(0));
        Assert.Equal(ScenceState.MAIN_STATE, Messenger.GetCurrentState());
        NoErrors();
    }
}
