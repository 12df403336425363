using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
    // The options screen: four rows, each a fill bar and a handle, 100 pixels apart.
    static OptionsParAdjust Options()
    {
        var o = Make<OptionsParAdjust>();
        o.SliderValueBk = new GameObject[4];
        o.SliderFlag = new GameObject[4];
        // Rows at y 0, 100, 200 and 300; fills start empty and handles are 30 wide.
        for (int i = 0; i < 4; i++)
        {
            o.SliderValueBk[i] = MenuKit.Gui("Fill" + i, new Rect(0, 100 * i, 0, 20));
            o.SliderFlag[i] = MenuKit.Gui("Handle" + i, new Rect(0, 100 * i, 30, 30));
        }
        UnityHost.Frame();
        return o;
    }

    static void Drag(OptionsParAdjust o, int slider, params float[] moves)
    {
        Rect r = o.SliderFlag[slider].guiTexture.pixelInset;
        // The touch starts inside the handle; moves are offsets from this point and the lift is at
        // it.
        var at = new Vector2(r.x + 10, r.y + 10);
        UnityHost.SetTouches(new Touch(0, TouchPhase.Began, at));
        UnityHost.Frame();
        foreach (float dx in moves)
        {
            UnityHost.SetTouches(new Touch(0, TouchPhase.Moved, new Vector2(at.x + dx, at.y)));
            UnityHost.Frame();
        }
        UnityHost.SetTouches(new Touch(0, TouchPhase.Ended, at));
        UnityHost.Frame();
    }

    static MainAudios MenuAudio()
    {
        var a = MenuKit.Wire(Make<MainAudios>());
        foreach (GameObject g in new[] { a.objectMusicMenu, a.objectButtonPress, a.objectScence }) g.AddComponent<AudioSource>();
        a.objectMusicMenu.audio.Play();
        return a;
    }

    [Fact]
    public void DraggingMusicHandleMovesHandleAndFillAndSetsTheVolumeAtOnce()
    {
        Boot();
        var audio = MenuAudio();
        var o = Options();
        // A handle's x runs 0 to 325 for values 0 to 255, so a value of 128 gives 163.
        Assert.Equal(new float[] { 325, 325, 163, 325 }, o.SliderFlag.Select(h => h.guiTexture.pixelInset.x));
        Assert.Equal(163, o.SliderValueBk[2].guiTexture.pixelInset.width);

        Drag(o, 0, -162);
        Assert.Equal(163, o.SliderFlag[0].guiTexture.pixelInset.x);
        Assert.Equal(163, o.SliderValueBk[0].guiTexture.pixelInset.width);
        // 163 of 325 is 127.9 of 255, stored as 127 and applied to the playing music.
        Assert.Equal(127, GameData.ReadMusic(0));
        Assert.Equal(127 / 255f, audio.objectMusicMenu.audio.volume);

        Rect r = o.SliderFlag[1].guiTexture.pixelInset;     // its finger lifts while another is down
        // Finger 0 lifts while finger 1 stays down, and the handle must still be let go.
        UnityHost.SetTouches(new Touch(0, TouchPhase.Began, new Vector2(r.x + 10, r.y + 10)));
        UnityHost.Frame();
        UnityHost.SetTouches(new Touch(0, TouchPhase.Ended, new Vector2(r.x + 10, r.y + 10)), new Touch(1, TouchPhase.Moved, new Vector2(700, 400)));
        UnityHost.Frame();
        Drag(o, 0, 100);
        // Only handle 0 moves: 163 + 100 = 263.
        Assert.Equal((263, 325), (o.SliderFlag[0].guiTexture.pixelInset.x, o.SliderFlag[1].guiTexture.pixelInset.x));
        NoErrors();
    }

    [Fact]
    public void SoundMusicAndSensitivitySaveToTheirOwnSettings()
    {
        Boot();
        var audio = MenuAudio();
        // Sensitivity is saved under the current control type, 1, leaving type 0 at 128.
        GameData.SaveControlType(1);
        var o = Options();
        Drag(o, 1, -400);
        Drag(o, 2, -400);
        Drag(o, 0, -400);
        Assert.False(GameData.isSounding);
        Assert.Equal(0, GameData.ReadMusic(1));
        Assert.Equal(0, GameData.ReadSenstive(1));
        Assert.Equal(128, GameData.ReadSenstive(0));
        // Music at zero stops the menu music.
        Assert.False(audio.objectMusicMenu.audio.isPlaying);
        NoErrors();
    }

    [Fact]
    public void QualityStopsAtTheDeviceMaximumWithOneToast()
    {
        Boot();
        UnityHost.SetScreen(480, 320);
        UnityHost.Run(3.1f);
        var o = Options();
        // The quality row runs 0 to 195, so a cap of 102 puts the handle at about 78.
        float max = 102 / 255f * 195;
        Assert.Equal((int)max, o.SliderFlag[3].guiTexture.pixelInset.x);
        // Two moves past the cap give one toast, and the handle stays at the cap.
        Drag(o, 3, 100, 120);
        Assert.Equal(max, o.SliderFlag[3].guiTexture.pixelInset.x, 3);
        Assert.InRange(GameData.ReadQualitySet(), 101, 102);
        Assert.Single(AndroidActivity.current.calls, c => c.StartsWith("internalShowTotal(Reach the best performance"));
        NoErrors();
    }
}
