/*
 * Builds the boat upgrade panel by hand, then buys upgrades by tapping its buttons and checks
 * coins, saved levels, pip textures and prices. The panel is an UpdateBoatInfo with four pip rows,
 * four price displays and four buttons that send to the panel's object. OpenPanel must run before
 * Buy, because it sets the info field and shows the chosen boat.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BoatUpgradeTests : GameTest
{
    UpdateBoatInfo info;

    // The upgrade panel: per stat a button (in a row at the bottom), its price and four pips.
    void OpenPanel(int coins, int boat)
    {
        // Coins are saved before Boot so that boot reads them into GameManager.playerCoins.
        GameData.SaveConis(coins);
        Boot();
        var g = new GameObject("UIUpdateBoat");
        GameObject[] Pips() => CareerUi.Many(4, i => CareerUi.Gui("Pip"));
        SimplifyShowNum Price()
        {
            var n = Make<SimplifyShowNum>();
            n.numberTextures = CareerUi.Textures(13);
            return n;
        }
        // Button i spans x 20+200i to 180+200i and y 50 to 110, so Buy's tap at (100+200i, 80)
        // hits its centre.
        MySingleTouchPointButton Button(int i) => CareerUi.Add<MySingleTouchPointButton>(
            CareerUi.Gui("UIUpdateBoat" + new[] { "TopSpeed", "ACC", "Handing", "Boost" }[i] + "Button", 20 + 200 * i, 50, 160, 60), b => b.ReciveMessage = g);
        info = CareerUi.Add<UpdateBoatInfo>(g, u =>
        {
            (u.UpdateBoatTopSpeedInfo, u.UpdateBoatACCInfo, u.UpdateBoatHandlingInfo, u.UpdateBoatBoostInfo) = (Pips(), Pips(), Pips(), Pips());
            (u.UIUpdateBoatTopSpeedmoney, u.UIUpdateBoatACCmoney, u.UIUpdateBoatHandingmoney, u.UIUpdateBoatBoostmoney) = (Price(), Price(), Price(), Price());
            (u.UIUpdateBoatTopSpeedButton, u.UIUpdateBoatACCButton, u.UIUpdateBoatHandingButton, u.UIUpdateBoatBoostButton) = (Button(0), Button(1), Button(2), Button(3));
            (u.UpdateTexture1, u.UpdateTexture2) = (new Texture2D(), new Texture2D());
        });
        // One frame runs on the new components before InitUpdateInfo shows the boat.
        UnityHost.Frame();
        info.InitUpdateInfo(boat);
    }

    void Buy(int stat)
    {
        Tap(new Vector2(100 + 200 * stat, 80));
        // Advances 0.3 s of frames after the tap before the test reads the result.
        UnityHost.Run(0.3f);
    }

    /// <summary>
    /// Reads the private tempTexture slots by reflection: a price counts as shown when any of its
    /// digit slots holds a texture.
    /// </summary>
    static bool Shown(SimplifyShowNum n) =>
        Array.Exists((GUITexture[])typeof(SimplifyShowNum).GetField("tempTexture", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(n), t => t.texture != null);

    [Fact]
    public void BuyingTopSpeedTakesThePriceSavesTheLevelAndShowsTheNext()
    {
        OpenPanel(5000, 2);
        Assert.Equal("$1600", info.UIUpdateBoatTopSpeedmoney.showNum);   // 800 + 200 * 2 * 2
        Assert.Equal("$1600", info.UIUpdateBoatBoostmoney.showNum);
        Assert.All(info.UpdateBoatTopSpeedInfo, p => Assert.Same(info.UpdateTexture2, p.guiTexture.texture));

        Buy(0);
        // 5000 coins minus the 1600 price leaves 3400, both in memory and in the saved data.
        Assert.Equal(3400, GameManager.playerCoins);
        Assert.Equal(3400, GameData.ReadCoins());
        Assert.Equal(1, GameData.ReadMotorUpdateLevel(2, 0));
        // Level 1 fills only the first pip with UpdateTexture1, and the other three keep
        // UpdateTexture2.
        Assert.Same(info.UpdateTexture1, info.UpdateBoatTopSpeedInfo[0].guiTexture.texture);
        Assert.Same(info.UpdateTexture2, info.UpdateBoatTopSpeedInfo[1].guiTexture.texture);
        Assert.Equal("$1800", info.UIUpdateBoatTopSpeedmoney.showNum);
        NoErrors();
    }

    [Fact]
    public void TooFewCoinsOpensBuyCoinsTipsAndChangesNothing()
    {
        // 1000 coins is under the 1600 ACC price, so the purchase is refused.
        OpenPanel(1000, 2);
        Buy(1);
        Assert.Equal(ScenceState.BUY_COINS_TIPS, Messenger.GetCurrentState());
        Assert.Equal(1000, GameManager.playerCoins);
        Assert.Equal(0, GameData.ReadMotorUpdateLevel(2, 1));
        Assert.Same(info.UpdateTexture2, info.UpdateBoatACCInfo[0].guiTexture.texture);
        Assert.Equal("$1600", info.UIUpdateBoatACCmoney.showNum);
        NoErrors();
    }

    [Fact]
    public void FourthUpgradeDisablesTheButtonAndHidesThePriceUntilAnotherBoatIsShown()
    {
        // Boat 0's boost is preset to level 3 before OpenPanel boots, so one purchase reaches the
        // top level.
        GameData.SaveMotorUpdateLevel(0, 3, 3);
        OpenPanel(10000, 0);
        Buy(3);
        Assert.Equal(8000, GameManager.playerCoins);  // level 3 costs 2000 on the first boat
        Assert.Equal(4, GameData.ReadMotorUpdateLevel(0, 3));
        Assert.Same(info.UpdateTexture1, info.UpdateBoatBoostInfo[3].guiTexture.texture);
        Assert.False(info.UIUpdateBoatBoostButton.isEnable);
        Assert.False(Shown(info.UIUpdateBoatBoostmoney));
        // A second tap on the disabled button takes no coins.
        Buy(3);
        Assert.Equal(8000, GameManager.playerCoins);

        // Showing the same boat again keeps it maxed, while boat 1, still at level 0, re-enables
        // the button and the price.
        info.InitUpdateInfo(0);
        Assert.False(info.UIUpdateBoatBoostButton.isEnable || Shown(info.UIUpdateBoatBoostmoney));
        info.InitUpdateInfo(1);
        Assert.True(info.UIUpdateBoatBoostButton.isEnable && Shown(info.UIUpdateBoatBoostmoney));
        NoErrors();
    }
}
