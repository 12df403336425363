/*
 * Covers three small Android-facing scripts. HHHHH shows the activity's number when its button is
 * clicked. Test111 shows the sign-in result, or fixed text when there is no activity.
 * AndroidManger1 sets the activity up once, removes a second copy and quits on Escape.
 */
using UnityEngine;
using Xunit;

public class CheckScreenTests : GameTest
{
    [Fact]
    public void HHHHHButtonShowsTheActivityNumber()
    {
        var screen = Make<GUIText>("Check");
        screen.gameObject.AddComponent<HHHHH>();
        AndroidActivity.current.number = 42;
        UnityHost.Frame();
        // GUI y runs downward, so 480 − 50 gives y 50, inside 30 to 70, and x 80 lies inside 30 to
        // 130.
        UnityHost.SetMouse(new Vector3(80, 480 - 50, 0), up: true);     // inside the button at (30,30,100,40), GUI y down
        // The button sees the click only during an OnGUI pass.
        UnityHost.Draw();
        Assert.Equal("42", screen.text);
        Assert.Contains("getNumber()", AndroidActivity.current.calls);
        NoErrors();
    }

    [Fact]
    public void Test111ShowsTheSignInResultOrItsFixedTextWithoutActivity()
    {
        AndroidActivity.current.signInSucceeds = true;
        var shown = Make<GUIText>("Signed");
        shown.gameObject.AddComponent<Test111>();
        UnityHost.Frame();
        // A successful sign-in shows as "1".
        Assert.Equal("1", shown.text);

        // With no current activity, Test111 falls back to its fixed text.
        AndroidActivity.current = null;
        var none = Make<GUIText>("NoActivity");
        none.gameObject.AddComponent<Test111>();
        UnityHost.Frame();
        Assert.Equal("123455677888", none.text);
        NoErrors();
    }

    [Fact]
    public void AndroidManger1SetsUpTheActivityOnceAndQuitsOnEscape()
    {
        Make<AndroidManger1>();
        // The second instance removes itself, so its component compares equal to null.
        Assert.True(Make<AndroidManger1>("Copy") == null);
        // Exactly these three calls, in this order, and none from the removed copy.
        Assert.Equal(new[] { "InitDefault()", "internalHideFullScreen()", "internalHideFakeLoading()" }, AndroidActivity.current.calls);
        UnityHost.Frame();
        Assert.False(UnityHost.QuitCalled);
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Frame();
        Assert.True(UnityHost.QuitCalled);
        NoErrors();
    }
}
