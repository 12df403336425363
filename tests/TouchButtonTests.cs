/*
 * Drives the touch buttons through simulated frames and touches and checks what reaches a receiver
 * object: click timing, repeat-click dropping, disabled and dialog states, hit areas, the press
 * look and multi-finger tracking. Each button is built at the screen centre with its own receiver,
 * and each test counts the receiver's recorded click times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchButtonTests : GameTest
{
    class Receiver : MonoBehaviour
    {
        /// <summary>
        /// Time.time of each GoOnClick message received, in order; tests check only the count.
        /// </summary>
        public List<float> clicks = new List<float>();
        void GoOnClick() { clicks.Add(Time.time); }
    }

    /// <summary>
    /// Position (0.5, 0.5) on an 800×480 screen is (400, 240); the inset (-50, -20, 100, 40) then
    /// gives x 350, y 220, width 100, height 40.
    /// </summary>
    static readonly Vector2 Centre = new Vector2(400, 240);   // the buttons' screen rect is (350, 220, 100, 40)
    static readonly Color Normal = new Color(0.5f, 0.5f, 0.5f, 0.5f);

    // A scene button named Go at the screen centre, sending to its own receiver.
    static MonoBehaviour Button(Type type, string state = "BLACK")
    {
        var go = new GameObject("Go");
        go.transform.position = new Vector3(0.5f, 0.5f, 0);
        go.AddComponent<GUITexture>().pixelInset = new Rect(-50, -20, 100, 40);
        // Reflection adds the component by a runtime Type, so the theory below can pass the button
        // class as data.
        var b = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        type.GetField("ReciveMessage").SetValue(b, Make<Receiver>().gameObject);
        // The state name is parsed into whatever enum type the button's currentState field has, so
        // one string serves every button class.
        type.GetField("currentState").SetValue(b, Enum.Parse(type.GetField("currentState").FieldType, state));
        return b;
    }
    static T Button<T>(string state = "BLACK") where T : MonoBehaviour => (T)Button(typeof(T), state);
    static List<float> Clicks(MonoBehaviour b) => ((GameObject)b.GetType().GetField("ReciveMessage").GetValue(b)).GetComponent<Receiver>().clicks;

    static void Touch(params Touch[] touches)
    {
        // Sets the touches for the coming frame, then runs exactly one frame so each button sees
        // them once.
        UnityHost.SetTouches(touches);
        UnityHost.Frame();
    }

    [Fact]
    public void TapInsideSendsOnClickAfterThePressAndPlaysTheButtonSound()
    {
        var audios = Make<MainAudios>();
        audios.objectButtonPress = new GameObject("ButtonPress");
        AudioSource source = audios.objectButtonPress.AddComponent<AudioSource>();
        audios.audioOtherButtonPress = new AudioClip();
        var b = Button<MySingleTouchPointButton>();
        // Lets the new buttons run one frame before any touch arrives.
        UnityHost.Frame();

        Tap(Centre);
        Assert.True(source.isPlaying);
        Assert.Same(audios.audioOtherButtonPress, source.clip);
        // The sound plays on press, but the click is not sent yet.
        Assert.Empty(Clicks(b));
        UnityHost.Run(0.2f);
        Assert.Single(Clicks(b));

        Time.timeScale = 0;     // paused: sent on the next frame
        Tap(Centre);
        UnityHost.Frame();
        Assert.Equal(2, Clicks(b).Count);
        NoErrors();
    }

    [Theory]
    [InlineData(typeof(MySingleTouchPointButton))]
    [InlineData(typeof(MySingleTouchPointSpecialButton))]
    [InlineData(typeof(DailogButton))]
    public void SecondClickWithinAQuarterSecondIsDropped(Type type)
    {
        var b = Button(type);
        UnityHost.Frame();
        // The second immediate tap falls inside a quarter second of the first and is dropped; the
        // tap after 0.3 s counts, giving two clicks.
        Tap(Centre);
        Tap(Centre);
        UnityHost.Run(0.3f);
        Tap(Centre);
        UnityHost.Run(0.3f);
        Assert.Equal(2, Clicks(b).Count);
        NoErrors();
    }

    [Fact]
    public void DisabledButtonOpenDialogAndReleaseOutsideSendNothing()
    {
        var b = Button<MySingleTouchPointButton>();
        var dialog = Button<DailogButton>();
        UnityHost.Frame();

        b.setEnable(false);
        Tap(Centre);
        // Pressing a disabled button leaves this colour; returnEnable restores the normal one.
        Assert.Equal(new Color(0.1640625f, 0.1640625f, 0.1640625f, 0.5f), b.guiTexture.color);
        b.returnEnable();
        Assert.Equal(Normal, b.guiTexture.color);

        MySingleTouchPointButton.isDialogState = true;     // the dialog's own button still works
        Tap(Centre);
        MySingleTouchPointButton.isDialogState = false;

        // Press inside, then release at x 460, which is past the right edge at 450.
        Touch(new Touch(0, TouchPhase.Began, Centre));
        Assert.True(b.isTouchEnter);
        Touch(new Touch(0, TouchPhase.Ended, new Vector2(460, 240)));
        Assert.Equal(Normal, b.guiTexture.color);
        UnityHost.Run(0.5f);
        // None of the three cases gives b a click, while the dialog button ends with exactly one.
        Assert.Empty(Clicks(b));
        Assert.Single(Clicks(dialog));
        NoErrors();
    }

    [Fact]
    public void HitAreas()
    {
        var plain = Button<MyButton>();
        var tall = Button<MySingleTouchPointButton>();
        var slanted = Button<MySingleTouchPointSpecialButton>();
        // y 0.25 × 480 = 120, minus 20 gives a rect bottom of 100.
        slanted.transform.position = new Vector3(0.5f, 0.25f, 0);    // rect (350, 100, 100, 40): top 383..450, bottom 350..417
        UnityHost.Frame();

        Tap(new Vector2(400, 215));     // below short buttons the single-touch button reaches 10 px further
        Tap(new Vector2(440, 105));     // bottom-right and top-left corners of the rect, outside the slant
        Tap(new Vector2(360, 135));
        UnityHost.Run(0.3f);
        Assert.Empty(Clicks(plain));
        Assert.Single(Clicks(tall));
        Assert.Empty(Clicks(slanted));
        // At y 135 the top row spans 383..450, so x 440 is inside the slant.
        Tap(new Vector2(440, 135));
        UnityHost.Run(0.3f);
        Assert.Single(Clicks(slanted));
        NoErrors();
    }

    [Fact]
    public void PressLookTintsSwapsTextureOrEasesTheInsetAndColour()
    {
        var tint = Button<MySingleTouchPointButton>();
        var swap = Button<MySingleTouchPointButton>("CHANGE");
        swap.normalTexture = new Texture2D();
        swap.activatedTexture = new Texture2D();
        var scale = Button<MySingleTouchPointButton>("SCALE");
        UnityHost.Frame();
        Assert.Same(swap.normalTexture, swap.guiTexture.texture);

        Touch(new Touch(0, TouchPhase.Began, Centre));
        // A plain button tints to 0.75 grey while held.
        Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 0.5f), tint.guiTexture.color);
        Assert.Same(swap.activatedTexture, swap.guiTexture.texture);
        UnityHost.Run(0.2f / 3);       // a third of the time: eased to 7/27 of the change
        // The expected 7/27 matches 3t² − 2t³ at t = 1/3: 9/27 − 2/27. Width falls by 10 overall
        // and x rises by 5, keeping the inset centred.
        Assert.Equal(100 - 10 * 7 / 27f, scale.guiTexture.pixelInset.width, 3);
        Assert.Equal(-50 + 5 * 7 / 27f, scale.guiTexture.pixelInset.x, 3);
        Assert.Equal(0.5f + 0.25f * 7 / 27f, scale.guiTexture.color.r, 3);
        UnityHost.Run(0.2f);
        // Fully eased: 90% of 100×40, centred on the same point.
        Assert.Equal(new Rect(-45, -18, 90, 36), scale.guiTexture.pixelInset);

        Touch(new Touch(0, TouchPhase.Ended, Centre));
        Assert.Equal(Normal, tint.guiTexture.color);
        Assert.Same(swap.normalTexture, swap.guiTexture.texture);
        // After release the inset and colour ease back within 0.25 s.
        UnityHost.Run(0.25f);
        Assert.Equal(new Rect(-50, -20, 100, 40), scale.guiTexture.pixelInset);
        Assert.Equal(Normal, scale.guiTexture.color);
        NoErrors();
    }

    [Fact]
    public void MyButtonFollowsTheFingerThatPressedIt()
    {
        var b = Button<MyButton>();
        UnityHost.Frame();
        Touch(new Touch(3, TouchPhase.Began, Centre));
        // Finger 5 presses and lifts inside while finger 3 is still down; the button stays held
        // for finger 3 and sends nothing for finger 5.
        Touch(new Touch(3, TouchPhase.Moved, Centre), new Touch(5, TouchPhase.Began, Centre));
        Touch(new Touch(3, TouchPhase.Moved, Centre), new Touch(5, TouchPhase.Ended, Centre));
        Assert.True(b.isTouchEnter);
        Touch(new Touch(3, TouchPhase.Ended, Centre));
        UnityHost.Run(0.2f);
        Assert.Single(Clicks(b));
        NoErrors();
    }
}
