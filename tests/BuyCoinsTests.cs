/*
 * Checks the coin store. Clicking each of the six store buttons asks the Android activity for
 * purchases 0 to 5 in order, and leaves coins and the ad-free flag unchanged. A purchase-success
 * message sent to AndroidManger adds that pack's coins. The larger pack also sets ad-free, and
 * each known pack redraws the money on any object tagged UISelectBoat.
 */
using UnityEngine;
using Xunit;

public class BuyCoinsTests : GameTest
{
    // Stands for the boat-select screen, which is not among these files: it counts the redraws of its money.
    class MoneyShown : MonoBehaviour
    {
        public int redraws;
        void InitShowMoney() { redraws++; }
    }

    [Fact]
    public void EachStoreButtonAsksToPurchaseItsPackAndUnpaidChangesNothing()
    {
        GameData.SaveConis(700);
        Boot();
        var store = Make<UIBuyCoins>();
        // Builds the handler names UIbuyConin1ButtonOnClick through UIbuyConin6ButtonOnClick;
        // DontRequireReceiver keeps a missing handler from raising an error.
        for (int i = 1; i <= 6; i++) store.gameObject.SendMessage("UIbuyConin" + i + "ButtonOnClick", SendMessageOptions.DontRequireReceiver);
        UnityHost.Run(1);

        Assert.Equal(new[] { "purchase(0)", "purchase(1)", "purchase(2)", "purchase(3)", "purchase(4)", "purchase(5)" },
                     AndroidActivity.current.calls.FindAll(c => c.StartsWith("purchase")));
        Assert.Equal(700, GameManager.playerCoins);
        Assert.Equal(700, GameData.ReadCoins());
        Assert.Equal(0, GameData.ReadAddFree());
        NoErrors();
    }

    [Fact]
    public void DeliveredPurchaseAddsThePackSetsAdFreeAboveTheFirstAndRedrawsTheBoatSelectMoney()
    {
        GameData.SaveConis(100);
        Boot();
        // Named and tagged UISelectBoat; the asserts below count how often InitShowMoney reaches
        // it.
        var select = Make<MoneyShown>("UISelectBoat");
        select.gameObject.tag = "UISelectBoat";

        AndroidActivity.UnitySendMessage("AndroidManger", "onPurcaseSuccess", "riptideracing_199");
        // 100 + 5000 = 5100, and this first pack leaves ad-free at 0.
        Assert.Equal(5100, GameManager.playerCoins);
        Assert.Equal(0, GameData.ReadAddFree());
        Assert.Equal(1, select.redraws);

        AndroidActivity.UnitySendMessage("AndroidManger", "onPurcaseSuccess", "riptideracing_9999");
        // 5100 + 400000 = 405100, and this pack turns ad-free on.
        Assert.Equal(405100, GameData.ReadCoins());
        Assert.Equal(1, GameData.ReadAddFree());
        Assert.Equal(2, select.redraws);

        // An unknown product id changes neither the coins nor the redraw count.
        AndroidActivity.UnitySendMessage("AndroidManger", "onPurcaseSuccess", "another_sku");
        Assert.Equal(405100, GameManager.playerCoins);
        Assert.Equal(2, select.redraws);
        NoErrors();
    }
}
