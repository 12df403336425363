using UnityEngine;
using static ScenceState;
using Xunit;

public class PreRaceTests : GameTest
{
    // As the boat-select screen opens it: the screen, then LAST_SHOW_STATE; Start draws it.
    static UILastShow Open()
    {
        var screen = MenuKit.Wire(Make<UILastShow>());
        Messenger.EnterState(LAST_SHOW_STATE);
        UnityHost.Frame();
        return screen;
    }

    [Fact]
    public void ShowsRewardsAndCoinsAndGoAppliesTheBoughtBoostAndLoadsTheRace()
    {
        Boot();
        GameManager.playerCoins = 1200;
        RaceType.SetCurrentRaceType(RaceType.RACETYPE.RACING_TYPE);
        GameManager.QuickRaceLevel();
        UnityHost.Prefab("UILastShowHelpTipsGameobject");
        int loads = 0;
        UnityHost.RegisterScene("Loading", () => { loads++; Make<Loading>(); });
        var screen = Open();
        Assert.Equal(new[] { "$1000", "$600", "$200" }, new[] { screen.ShowRewardNumOne.showNum, screen.ShowRewardNumTwo.showNum, screen.showRewardNumThree.showNum });
        Assert.Equal("$1200", screen.UIShowMoneyNumScripts.showNum);
        Assert.False(screen.cameraMap.active);

        float[] boat = GameManager.currentMotorPerformaceParameter[GameManager.currentSelectMotor];
        float nitro = boat[12];
        MenuKit.Send(screen, "UILastShowBoostButtonOnClick");
        Assert.Equal(700, GameData.ReadCoins());
        Assert.Equal("$700", screen.UIShowMoneyNumScripts.showNum);
        Assert.Equal("LastShow/BOOST2", screen.UILastShowButtonInfo[1].guiTexture.texture.name);
        Assert.True(screen.cameraMap.active);

        MenuKit.Gui("UILastShowGo", new Rect(600, 20, 150, 60)).AddComponent<MySingleTouchPointButton>().ReciveMessage = screen.gameObject;
        UnityHost.Frame();
        Tap(new Vector2(650, 50));
        UnityHost.Run(0.3f);
        Assert.Equal(1, loads);
        Assert.Equal("TrackFive", Application.loadedLevelName);
        Assert.Equal(nitro + 1.5f, boat[12]);
        Assert.Equal(0, GameData.ReadTempAddSkill());
        Assert.Contains("flurrySend(WhoUseCardEffect)", AndroidActivity.current.calls);
        NoErrors();
    }

    [Fact]
    public void TitleAndTargetsFollowRaceTypeAndTheTutorialShowsOnce()
    {
        UnityHost.Prefab("UILastShowHelpTipsGameobject");
        GameManager.needValue = new[] { 83, 125, 7 };
        string[] titles = { "racing", "sprint", "survival", "elimination" };
        for (int type = 0; type < 4; type++)
        {
            RaceType.SetCurrentRaceType((RaceType.RACETYPE)type);
            var screen = Open();
            Assert.Equal(type == 0, GameObject.Find("UILastShowHelpTipsGameobject(Clone)") != null);
            Assert.Equal("LastShow/" + titles[type], screen.UILastShowBigTitleName.guiTexture.texture.name);
            bool timed = type == 1 || type == 2;
            Assert.Equal(!timed, screen.UILastShowDetailInfoNeed3.active);
            if (timed)
                Assert.Equal(new[] { "01:23:00", "02:05:00", "00:07:00" }, new[] { screen.UILastShowDetailInfoNeed1Num.showNum, screen.UILastShowDetailInfoNeed2Num.showNum, screen.UILastShowDetailInfoNeed3Num.showNum });
            else
                Assert.Same(screen.UILastShowDetailInfoNeed3Texture, screen.UILastShowDetailInfoNeed3.guiTexture.texture);
            Messenger.EnterState(MAIN_STATE);
            Assert.True(screen == null);
        }
        NoErrors();
    }

    [Fact]
    public void ShortCoinsOpenTipsUnchangedSecondTapRefundsAndAddMoneyOpensStore()
    {
        GameData.SaveShowTutorials(2, 1);
        GameManager.playerCoins = 600;
        var screen = Open();
        MenuKit.Send(screen, "UILastShowTopSpeedButtonOnClick");
        MenuKit.Send(screen, "UILastShowHigherButtonOnClick");
        Assert.Equal(BUY_COINS_TIPS, Messenger.GetCurrentState());
        Assert.False(screen.cameraMap.active);
        Assert.Equal(1, GameData.ReadTempAddSkill());
        Assert.Equal(100, GameData.ReadCoins());
        Assert.Equal("$100", screen.UIShowMoneyNumScripts.showNum);

        Messenger.EnterPreState();
        Assert.True(screen.cameraMap.active);
        MenuKit.Send(screen, "UILastShowTopSpeedButtonOnClick");
        Assert.Equal(0, GameData.ReadTempAddSkill());
        Assert.Equal(600, GameData.ReadCoins());
        Assert.Same(screen.UILastShowButtonBkOneNoTexture, screen.UILastShowButtonBk[0].guiTexture.texture);

        MenuKit.Send(screen, "UIAddMoneyButtonOnClick");
        Assert.Equal(BUY_COINS_STATE, Messenger.GetCurrentState());
        GameManager.playerCoins = 5600;
        MenuKit.Send(screen, "InitShowMoney");
        Assert.Equal("$5600", screen.UIShowMoneyNumScripts.showNum);
        NoErrors();
    }
}
