/*
 * Runs the scene's decoration scripts frame by frame: GUI insets scaled to the screen and a font
 * picked by width. It also covers minimap and marker placement from the UI camera, spinning,
 * tilting and ping-pong movement, and sheet and texture animations. The remaining cases are the
 * countdown tip, a material fade, the boat showcase, particle bursts, camera culling and a GL
 * grid. Helpers build inactive objects so fields can be set before activation, and Yaw and Roll
 * read angles back from transform axes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DecorationTests : GameTest
{
    // An inactive object, so fields can be set before Awake/OnEnable run on activation.
    static GameObject Off(string name) => new GameObject(name) { active = false };

    /// <summary>
    /// Attaches T to an inactive object with the given inset, activates it and returns the inset T
    /// has left.
    /// </summary>
    static Rect Scaled<T>(Rect inset) where T : MonoBehaviour
    {
        GameObject go = Off(typeof(T).Name);
        go.AddComponent<GUITexture>().pixelInset = inset;
        go.AddComponent<T>();
        go.active = true;
        return go.guiTexture.pixelInset;
    }

    /// <summary>
    /// Heading around y from the forward axis in degrees, 0 when facing +z; Roll does the same
    /// around z from the up axis.
    /// </summary>
    static double Yaw(Transform t) => Math.Atan2(t.forward.x, t.forward.z) * 180 / Math.PI;
    static double Roll(Transform t) => Math.Atan2(-t.up.x, t.up.y) * 180 / Math.PI;

    [Fact]
    public void InsetsAndFontsFollowTheScreen()
    {
        UnityHost.SetScreen(1000, 600);
        Rect inset = new Rect(3, 5, 101, 39);

        // At 1.25 times an 800 by 480 layout the exact inset is 3.75, 6.25, 126.25, 48.75.
        // ImageScale rounds each value, SpecialImageScale truncates each, and SpecImageScale
        // truncates x but rounds the height.
        Assert.Equal(new Rect(4, 6, 126, 49), Scaled<ImageScale>(inset));
        Assert.Equal(new Rect(3, 6, 126, 49), Scaled<SpecImageScale>(inset));
        Assert.Equal(new Rect(3, 6, 126, 48), Scaled<SpecialImageScale>(inset));

        Font[] fonts = { new Font(), new Font(), new Font(), new Font() };
        // Widths up to 400 pick font 0, 401 to 500 font 1, 501 to 800 font 2 and above 800 font 3.
        int[] widths = { 400, 401, 500, 501, 800, 801 }, picks = { 0, 1, 1, 2, 2, 3 };
        for (int i = 0; i < widths.Length; i++)
        {
            UnityHost.SetScreen(widths[i], 480);
            GameObject go = Off("Text");
            go.AddComponent<GUIText>();
            go.AddComponent<FontSelect>().fonts = fonts;
            go.active = true;
            Assert.Same(fonts[picks[i]], go.guiText.font);
        }
        NoErrors();
    }

    [Fact]
    public void MapAndMarkerPlacedByTheUICamera()
    {
        Camera ui = Make<Camera>("UICamera");
        ui.transform.position = new Vector3(0, 0, -10);
        GameObject mapGo = Off("Map"), markerGo = Off("Marker");
        mapGo.AddComponent<ScalMap>().UICamera = markerGo.AddComponent<PlayerScale>().UICamera = ui;
        // The expected world point for one viewport position at depth z in front of a camera at z
        // −10 with a 60° vertical view, where tan 30° times z is the half-height.
        Func<float, float, Vector3> at = (aspect, z) =>
        {
            float h = (float)Math.Tan(Math.PI / 6) * z;
            return new Vector3((0.138f * 2 - 1) * h * aspect, (0.62645835f * 2 - 1) * h, z - 10);
        };

        mapGo.active = markerGo.active = true;
        UnityHost.SetScreen(1200, 480);
        UnityHost.Frame();

        // The map is placed as if the screen were 800 by 480 at depth 2, while the marker uses the
        // real 1200 by 480 aspect at depth 1.5.
        Assert.True((at(800 / 480f, 2) - mapGo.transform.position).magnitude < 1e-4f);
        Assert.True((at(1200 / 480f, 1.5f) - markerGo.transform.position).magnitude < 1e-4f);
        NoErrors();
    }

    [Fact]
    public void TurningAndPingPongDecorations()
    {
        var spin = Make<Rotate>();
        (spin.speed, spin.direction) = (90, -1);
        var tilt = Make<tiltAnim>();
        GameManager.currentScence = 5;
        GameObject mapGo = Off("Map");
        mapGo.AddComponent<Renderer>().sharedMaterial = new Material("");
        mapGo.AddComponent<LastShowMap>();
        mapGo.active = true;
        GameObject slider = Off("Slider");
        var ping = slider.AddComponent<AnimationControl>();
        (ping.start = new GameObject("Start").transform).localPosition = new Vector3(6, 0, 0);
        ping.end = new GameObject("End").transform;
        slider.active = true;

        double hi = 0, lo = 0;
        // The x expected at each 45th frame: it moves from 6 to 0 and back.
        float[] slide = { 3, 0, 3, 6 };
        for (int i = 1; i <= 180; i++)
        {
            UnityHost.Frame();
            hi = Math.Max(hi, Yaw(tilt.transform));
            // The low point is taken only after frame 60, past the first swing.
            if (i > 60) lo = Math.Min(lo, Yaw(tilt.transform));
            if (i % 45 == 0) Assert.Equal(slide[i / 45 - 1], slider.transform.localPosition.x, 0.25);
            // At frame 45 the spinner has turned 135° the opposite way and the map 45°.
            if (i == 45) Assert.Equal(-135, Yaw(spin.transform), 0.01);
            if (i == 45) Assert.Equal(45, Yaw(mapGo.transform), 0.01);
        }
        // The tilt swings up to about 40 to 41.4 degrees and comes back to just below 0.
        Assert.InRange(hi, 40, 41.4);
        Assert.InRange(lo, -1.4, 0);
        // The texture is chosen from currentScence 5.
        Assert.Equal("3_map", mapGo.renderer.sharedMaterial.mainTexture.name);
        NoErrors();
    }

    [Fact]
    public void TexturesOffsetsAndWaitDotsStep()
    {
        var sheet = Make<TextureAnim>();
        sheet.gameObject.AddComponent<Renderer>();
        var blink = Make<ChangeTexture>();
        blink.gameObject.AddComponent<GUITexture>();
        (blink.ChangeTextures, blink.speed) = (new[] { new Texture2D(), new Texture2D(), new Texture2D() }, 0.1f);
        var wait = Make<UIWaitLoading>();
        (wait.goObjectTrs = new GameObject("Go").transform).localPosition = new Vector3(0.44f, 0, 0);
        wait.PointObject = Enumerable.Range(0, 5).Select(i => Make<GUITexture>("Dot" + i).gameObject).ToArray();
        UnityHost.Frame(0.1f);
        GameObject flame = Off("Flame");
        Material shared = flame.AddComponent<Renderer>().sharedMaterial = new Material("");
        var nitro = flame.AddComponent<MotoNitrolEffect>();
        flame.active = true;

        // The sheet steps x by quarters and wraps after four; the flame steps y by thirds; the
        // blink cycles its three textures.
        float[] sheetX = { 0, 0.25f, 0.5f, 0.75f, 0 }, flameY = { 0, 0.333f, 0.667f, 0, 0.333f };
        for (int i = 0; i < 5; i++)
        {
            UnityHost.Frame(0.1f);
            Assert.Equal(sheetX[i], sheet.renderer.material.mainTextureOffset.x);
            Assert.Equal(flameY[i], shared.mainTextureOffset.y);
            Assert.Same(blink.ChangeTextures[i % 3], blink.guiTexture.texture);
        }
        // Four steps out: the x slid to 0.53 and the bright dot is the fourth; four more slide back.
        Assert.Equal(0.53f, wait.goObjectTrs.localPosition.x, 4);
        // Brightness falls off with distance from the bright dot.
        float[] alpha = { 0.15f, 0.25f, 0.45f, 0.75f, 0.45f };
        for (int i = 0; i < 5; i++) Assert.Equal(alpha[i], wait.PointObject[i].guiTexture.color.a);
        // With the effect disabled, the flame's offset stays at 0.333 through the next run.
        nitro.enabled = false;
        UnityHost.Run(0.6f, 0.15f);
        Assert.Equal(0.333f, shared.mainTextureOffset.y);
        Assert.Equal(0.47f, wait.goObjectTrs.localPosition.x, 4);
        Assert.Equal(0.75f, wait.PointObject[1].guiTexture.color.a);
        // A long run with no checks except that no errors come up.
        UnityHost.Run(30, 0.15f);
        NoErrors();
    }

    [Fact]
    public void CountdownTipFadeInAndShowcase()
    {
        GameObject tipGo = Off("Tip");
        tipGo.AddComponent<GUITexture>();
        Animation tipAnim = tipGo.AddComponent<Animation>();
        // Six digit textures; the tip starts on the last one, counts down to 0 and then switches
        // itself off.
        Texture2D[] digits = tipGo.AddComponent<UICountDownTip>().DownNumTextture = Enumerable.Range(0, 6).Select(i => new Texture2D()).ToArray();
        tipGo.active = true;
        GameObject fadeGo = Off("Fade");
        var fade = fadeGo.AddComponent<UI3DFadeIn>();
        (fade.NitroChange, fade.UI3D) = (new Material("") { color = new Color(0.2f, 0.6f, 1, 1) }, new Material(""));
        fadeGo.active = true;
        GameObject show = Off("Show");
        Animation showAnim = show.AddComponent<Animation>();
        var boat = show.AddComponent<UIShowBoat>();
        (boat.roationObjOne, boat.roationObjTwo, boat.roationObjThird) = (new GameObject("1"), new GameObject("2"), new GameObject("3"));
        boat.showMaterial = new[] { new Material(""), new Material(""), new Material("") };
        show.active = true;

        Assert.Same(digits[5], tipGo.guiTexture.texture);
        // The showcase starts at zero scale.
        Assert.Equal(Vector3.zero, show.transform.localScale);
        UnityHost.Run(1, 0.05f);
        Assert.True(tipGo.guiTexture.texture == digits[4] && tipAnim.isPlaying);
        // The showcase alternates between MainScenceEffectOut and MainScenceEffectIn, with its
        // materials faded to alpha 0 while In plays.
        Assert.Equal("MainScenceEffectOut", showAnim.playing);
        Assert.InRange(fade.UI3D.color.a, 0.9f, 0.96f);
        UnityHost.Run(4, 0.05f);
        Assert.Equal((new Color(0.2f, 0.6f, 1, 1), new Color(1, 1, 1, 1)), (fade.NitroChange.color, fade.UI3D.color));
        Assert.True(tipGo.guiTexture.texture == digits[0] && tipGo.active);
        UnityHost.Run(1, 0.05f);
        Assert.False(tipGo.active);

        foreach (Material m in boat.showMaterial) Assert.Equal(1, m.color.a);
        // The rotating parts settle at 20° and −12° of roll.
        Assert.Equal(20, Roll(boat.roationObjTwo.transform), 0.5);
        Assert.Equal(-12, Roll(boat.roationObjThird.transform), 0.5);
        UnityHost.Run(6, 0.05f);
        Assert.Equal("MainScenceEffectIn", showAnim.playing);
        foreach (Material m in boat.showMaterial) Assert.Equal(0, m.color.a);
        UnityHost.Run(8, 0.05f);
        Assert.Equal("MainScenceEffectOut", showAnim.playing);
        NoErrors();
    }

    [Fact]
    public void ParticlesSwitchOffAfterTheirTime()
    {
        GameObject go = new GameObject("Splash");
        ParticleEmitter emitter = go.AddComponent<ParticleEmitter>();
        go.AddComponent<ParticleAnimator>().force = new Vector3(2, 1, 0);
        var burst = go.AddComponent<DestoryMyself>();
        // Without Initialize the burst switches its object off within 0.6 s.
        UnityHost.Run(0.6f);
        Assert.False(go.active);

        // This call places the object, sets maxEmission to 9, restarts emission and negates the
        // force's x, so 2 becomes −2.
        burst.Initialize(new Vector3(1, 2, 3), 5, 9, true);
        Assert.True(go.active && emitter.emit && burst.enabled && emitter.maxEmission == 9);
        Assert.Equal(new Vector3(1, 2, 3), go.transform.position);
        Assert.Equal(new Vector3(-2, 1, 0), go.GetComponent<ParticleAnimator>().force);
        UnityHost.Run(0.4f);
        Assert.True(go.active);
        // Off 0.6 s after Initialize: object, emitter and script alike.
        UnityHost.Run(0.2f);
        Assert.False(go.active || emitter.emit || burst.enabled);
        NoErrors();
    }

    [Fact]
    public void CameraDepthCullingAndGrid()
    {
        var main = new GameObject("Main Camera") { tag = "MainCamera" };
        Camera cam = main.AddComponent<Camera>();
        main.AddComponent<CameraDepth>();
        main.AddComponent<CullDistance>();
        main.AddComponent<NewBehaviourScript>();

        UnityHost.Frame();
        Assert.Equal(DepthTextureMode.Depth, cam.depthTextureMode);
        Assert.True(cam.layerCullSpherical);
        // Layers with their cull distances; 0 on layer 21 leaves it at the far clip plane.
        Assert.Equal(new[] { 400f, 600f, 400f, 600f, 700f, 500f, 0f }, new[] { 4, 8, 13, 15, 17, 19, 21 }.Select(l => cam.layerCullDistances[l]));
        // Four draws produce no lines; the fifth draws the eight grid lines.
        for (int i = 0; i < 4; i++) UnityHost.Draw();
        Assert.Empty(GL.lines);
        UnityHost.Draw();
        Assert.Equal(8, GL.lines.Count);
        Assert.Equal(new Color(1, 1, 1, 0.5f), GL.lines[3].color);
        Assert.Equal(new Color(0, 0, 0, 0.5f), GL.lines[4].color);
        Assert.Equal(new Vector3(1, 1, 0), GL.lines[7].point);
        NoErrors();
    }
}
