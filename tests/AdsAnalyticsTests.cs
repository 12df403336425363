/*
 * Drives AndroidManger's ad hooks and checks the calls that AndroidActivity.current records. The
 * tests cover the feature view shown and hidden with the QuickRace screen, full-screen ads asked
 * for until SaveAddFree makes the player ad-free, and the wait time derived from the activity's
 * left time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The analytics event (FlurrySend from AddCardEffect) is checked with the boosts in CareerSetupTests.
public class AdsAnalyticsTests : GameTest
{
    /// <summary>
    /// This is the activity's live call list, so Calls.Clear() empties what the later asserts read.
    /// </summary>
    static List<string> Calls => AndroidActivity.current.calls;

    [Fact]
    public void QuickRaceScreenShowsTheFeatureViewAndHidesItOnLeaving()
    {
        Boot();
        var screen = Make<QuickRace>();
        Assert.Equal("internalShowFeatureView(1)", Calls[^1]);
        Object.Destroy(screen.gameObject);
        Assert.Equal("internalHideFeatureView()", Calls[^1]);
        NoErrors();
    }

    [Fact]
    public void AdsAreAskedOnlyWhileNotAdFreeButHidingIsAlwaysAsked()
    {
        Boot();
        Calls.Clear();
        AndroidManger.IsShowFullScreen();
        AndroidManger.StopWaitView();
        // StopWaitView records three calls in this order: hide full screen, hide fake loading,
        // then show full screen.
        Assert.Equal(new[] { "interalShowFullScreen()", "internalHideFullScreen()", "internalHideFakeLoading()", "interalShowFullScreen()" }, Calls);

        Calls.Clear();
        AndroidManger.SaveAddFree();
        AndroidManger.showFeatureView(1);
        AndroidManger.IsShowFullScreen();
        AndroidManger.StopWaitView();
        AndroidManger.DisableFeatureView();
        // After SaveAddFree, the show calls (feature view and full screen) record nothing, but all
        // three hides are still recorded.
        Assert.Equal(new[] { "internalHideFullScreen()", "internalHideFakeLoading()", "internalHideFeatureView()" }, Calls);
        NoErrors();
    }

    [Fact]
    public void WaitTimeIsWhatIsLeftOfFiveSecondsAndZeroWhenAdFree()
    {
        Boot();
        AndroidActivity.current.leftTime = 1500;
        // The left time is in milliseconds: 5000 - 1500 = 3500 ms gives 3.5 s, and 6000 ms, being
        // over five seconds, gives 0.
        Assert.Equal(3.5f, AndroidManger.WaitTime());
        AndroidActivity.current.leftTime = 6000;
        Assert.Equal(0f, AndroidManger.WaitTime());
        AndroidActivity.current.leftTime = 0;
        AndroidManger.SaveAddFree();
        Assert.Equal(0f, AndroidManger.WaitTime());
        // WaitTime runs three times but only two queries are made, so the ad-free case answers 0
        // without asking the activity.
        Assert.Equal(2, Calls.FindAll(c => c == "internalGetLeftTime()").Count);
    }
}
