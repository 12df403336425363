/*
 * Drives the race start on a wired track scene: the camera flyover, the countdown lights and the
 * move into play, then touch buttons, tilt steering and the tutorial tips. Race() builds the
 * scene, and the GameState object stays inactive until its script references are filled in. Race()
 * then steps one frame. The state lives in statics on GameState, so each test reads and sets it
 * through GameState and sees GameState.preState. GameManager.currentType is expected to be set
 * from the control type saved in GameData at the time play is entered or returned to.
 */
using UnityEngine;
using Xunit;
using S = GameState.State;

public class RaceStartControlTests : GameTest
{
    /// <summary>
    /// Shared texture instances, so the assertions can test which LED or button picture is shown by
    /// reference.
    /// </summary>
    static Texture2D red = new Texture2D(), green = new Texture2D(), midRed = new Texture2D(), midGreen = new Texture2D(), brakeOn = new Texture2D(), nitroOn = new Texture2D();
    GameAudios audios;
    UserInputControl input;
    CountDownNew lights;
    CameraControl cam;

    static GameObject Gui(string name) => Make<GUITexture>(name).gameObject;

    // The track scene's race-start objects as the editor wires them; fields are set before the GameState wakes.
    void Race()
    {
        audios = SoundScene.Build<GameAudios>();
        // Left inactive so that waking it, at the line that activates it, happens only once the
        // input and game-logic references are set.
        GameObject state = new GameObject("GameState") { active = false };
        GameState gs = state.AddComponent<GameState>();
        gs.UserInputControlScript = input = Make<UserInputControl>();
        input.BrakeTextureObject1 = Gui("Brake");
        input.OpenNitroObject = Gui("Nitro");
        input.BrakeTextureObject1.guiTexture.pixelInset = input.OpenNitroObject.guiTexture.pixelInset = new Rect(-40, -40, 80, 80);
        input.NitrolShowObject = new GameObject("NitroShow");
        // One texture instance serves both normal states, while the active brake and nitro
        // textures are distinct, so a Same check proves the button switched.
        input.brakeNormalTexture1 = input.NitroNormalTexture = new Texture2D();
        input.brakeActiveTexture1 = brakeOn;
        input.NitroActiveTexture = nitroOn;
        lights = Make<CountDownNew>("Lights");
        lights.gameObject.AddComponent<Animation>();
        lights.LefAndRightRedTexture = red; lights.LeftANdRightGreenTexture = green;
        lights.MidRedTexture = midRed; lights.MidGreenTexture = midGreen;
        lights.LeftLed = Gui("LeftLed"); lights.MidLed = Gui("MidLed"); lights.RightLed = Gui("RightLed");
        // The three LEDs become children of the lights object that the animation events are sent
        // to.
        foreach (GameObject led in new[] { lights.LeftLed, lights.MidLed, lights.RightLed }) led.transform.parent = lights.transform;
        gs.motorGameLogicScript = Make<MotorGameLogic>();
        gs.motorGameLogicScript.countDownNewScript = lights;
        // Activation wakes GameState with every reference in place.
        state.active = true;
        cam = Make<CameraControl>("Main Camera");
        // A playing camera animation stands for the flyover; the OverLookScence event is expected
        // to stop it.
        cam.gameObject.AddComponent<Animation>().Play();
        // With the boat at (10,0,20) and unrotated, the camera is expected to land at
        // (10,0.75,18.75), 1.25 behind and 0.75 above it.
        cam.target = new GameObject("Boat").transform;
        cam.target.position = new Vector3(10, 0, 20);
        UnityHost.Frame();
    }

    /// <summary>
    /// Sets the given touches and advances one frame, so each call is one frame of the fingers held
    /// there.
    /// </summary>
    static void Hold(params Touch[] touches)
    {
        UnityHost.SetTouches(touches);
        UnityHost.Frame();
    }

    /// <summary>
    /// Builds a touch with finger id 0; Moved is the default phase, so a finger counts as already
    /// down.
    /// </summary>
    static Touch At(float x, float y, TouchPhase phase = TouchPhase.Moved) => new Touch(0, phase, new Vector2(x, y));

    // An animation event, delivered as the engine does.
    static void Event(Component c, string method) => c.gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);

    /// <summary>
    /// Reads the shown textures in left, middle, right order for comparison with expected arrays.
    /// </summary>
    Texture[] Leds() => new[] { lights.LeftLed.guiTexture.texture, lights.MidLed.guiTexture.texture, lights.RightLed.guiTexture.texture };

    [Fact]
    public void FlyoverEndLightsTheLedsThenPlayStartsAndTouchesSteer()
    {
        // Control type 1 is saved before the scene wakes; play is later expected to use touch
        // steering.
        GameData.SaveControlType(1);
        Race();
        // A touch during the flyover look state must not steer.
        Hold(At(600, 200));
        Assert.Equal(S.GAME_START_LOOK_STATE, GameState.GetCurrentState());
        Assert.Equal(0f, input.MotoSteer);
        // Ending the flyover moves to the ready-go state, stops the camera animation, places the
        // camera behind the boat and starts the lights animation.
        Event(cam, "OverLookScence");
        Assert.Equal(S.GAME_START_READ_GO_STATE, GameState.GetCurrentState());
        Assert.False(cam.animation.isPlaying);
        Assert.Equal(new Vector3(10, 0.75f, 18.75f), cam.transform.position);
        Assert.True(lights.animation.isPlaying);
        // Event sequence: the first clock starts the countdown sound, after three clocks all LEDs
        // are red, the fourth turns them green without leaving ready-go, and the fifth hides the
        // lights and enters play.
        Event(lights, "clock");
        Assert.True(audios.Src("CountDown").isPlaying);
        Event(lights, "clock");
        Event(lights, "clock");
        Assert.Equal(new Texture[] { red, midRed, red }, Leds());
        Event(lights, "clock");
        Assert.Equal(new Texture[] { green, midGreen, green }, Leds());
        Assert.Equal(S.GAME_START_READ_GO_STATE, GameState.GetCurrentState());
        Event(lights, "clock");
        Assert.False(lights.LeftLed.active || lights.gameObject.active);
        Assert.Equal(S.GAME_PlAY_STATE, GameState.GetCurrentState());
        // Three frames of a right-side touch give a partial steer between 0.2 and 0.9; six frames
        // on the left reach the full -1.
        for (int i = 0; i < 3; i++) Hold(At(600, 200));
        Assert.InRange(input.MotoSteer, 0.2f, 0.9f);
        for (int i = 0; i < 6; i++) Hold(At(200, 200));
        Assert.Equal(-1f, input.MotoSteer);
        NoErrors();
    }

    [Fact]
    public void GameStateTellsBothListenersKeepsThePreviousStateAndReturns()
    {
        Race();
        GameData.SaveControlType(1);
        // Entering ready-go starts the lights animation; setting the same state again after
        // stopping it leaves it stopped.
        GameState.SetCurrentState(S.GAME_START_READ_GO_STATE);
        Assert.True(lights.animation.isPlaying);
        lights.animation.Stop();
        GameState.SetCurrentState(S.GAME_START_READ_GO_STATE);
        Assert.False(lights.animation.isPlaying);
        // The type saved after Race() is not used yet; only entering play switches to
        // TOUCH_AUTO_ACC for saved type 1.
        Assert.Equal(GameManager.ControlType.G_SENSOR_AUTO_ACC, GameManager.currentType);
        GameState.SetCurrentState(S.GAME_PlAY_STATE);
        Assert.Equal(GameManager.ControlType.TOUCH_AUTO_ACC, GameManager.currentType);
        // preState keeps the state that was left, so it reads ready-go after the move into play.
        Assert.Equal(S.GAME_START_READ_GO_STATE, GameState.preState);
        GameState.SetCurrentState(S.GAME_PAUSE_STATE);
        GameData.SaveControlType(0);
        // Returning from pause restores play and reads the control type again: the type 0 saved
        // during the pause gives G_SENSOR_AUTO_ACC.
        GameState.ReturnState();
        Assert.Equal(S.GAME_PlAY_STATE, GameState.GetCurrentState());
        Assert.Equal(GameManager.ControlType.G_SENSOR_AUTO_ACC, GameManager.currentType);
        NoErrors();
    }

    [Fact]
    public void OldCountDownShowsItsFourPicturesThenHidesAndStartsPlay()
    {
        Race();
        CountDown count = Make<CountDown>();
        count.gameObject.AddComponent<Animation>();
        count.gameObject.AddComponent<GUITexture>().enabled = false;
        Texture2D[] pictures = { count.third = new Texture2D(), count.Two = new Texture2D(), count.one = new Texture2D(), count.GO = new Texture2D() };
        // Each Clock event is expected to show the next of third, Two, one and GO, with the
        // texture enabled.
        count.PlayAnimation();
        foreach (Texture2D picture in pictures)
        {
            Event(count, "Clock");
            Assert.True(count.guiTexture.enabled);
            Assert.Same(picture, count.guiTexture.texture);
        }
        // Showing GO alone does not start play; the fifth Clock hides the texture and enters play.
        Assert.Equal(S.GAME_START_LOOK_STATE, GameState.GetCurrentState());
        Event(count, "Clock");
        Assert.False(count.guiTexture.enabled);
        Assert.Equal(S.GAME_PlAY_STATE, GameState.GetCurrentState());
        NoErrors();
    }

    [Fact]
    public void TouchModeButtonsBrakeOrOpenNitroOnlyInPlay()
    {
        GameData.SaveControlType(1);
        Race();
        // The brake spot is ignored outside play.
        Hold(At(54, 59));
        Assert.False(input.BrakeKey);
        GameState.SetCurrentState(S.GAME_PlAY_STATE);
        Hold(At(54, 59));
        Assert.True(input.BrakeKey && !input.AccelKey);
        Assert.Same(brakeOn, input.BrakeTextureObject1.guiTexture.texture);
        // The nitro spot opens nitro and accelerates, releasing the brake.
        Hold(At(740, 64));
        Assert.True(input.OpenNitro && input.AccelKey && !input.BrakeKey);
        Assert.Same(nitroOn, input.OpenNitroObject.guiTexture.texture);
        // With both spots held at once, brake wins and nitro is off.
        Hold(At(54, 59), new Touch(1, TouchPhase.Moved, new Vector2(740, 64)));
        Assert.True(input.BrakeKey && !input.OpenNitro);
        // Leaving the water clears both brake and accelerate.
        input.SetInWater(false);
        Assert.False(input.BrakeKey || input.AccelKey);
        NoErrors();
    }

    [Fact]
    public void TiltSteersBySavedSensitivityAndTouchesBrakeOrOpenNitroWhereTheFingerIsBelowTheTopFifth()
    {
        // Sensitivity is saved before the scene wakes so the tilt steering picks it up; the
        // expected steer for y -0.2 is the product 0.728*0.42.
        GameData.SaveSenstive(255, 0);
        Race();
        GameState.SetCurrentState(S.GAME_PlAY_STATE);
        UnityHost.SetAcceleration(new Vector3(0, -0.2f, 0));
        UnityHost.Frame();
        Assert.Equal(0.728f * 0.42f, input.MotoSteer, 4);
        // A stronger tilt of -0.23 is expected to give the same steer value.
        UnityHost.SetAcceleration(new Vector3(0, -0.23f, 0));
        UnityHost.Frame();
        Assert.Equal(0.728f * 0.42f, input.MotoSteer, 4);
        // The new sensitivity only applies after a pause and return; tilting the other way then
        // gives the negative product 0.728*0.18.
        GameData.SaveSenstive(0, 0);
        GameState.SetCurrentState(S.GAME_PAUSE_STATE);
        GameState.ReturnState();
        UnityHost.SetAcceleration(new Vector3(0, 0.2f, 0));
        // In tilt mode a touch here brakes and shows the brake picture; ending the touch hides it
        // and releases the brake.
        Hold(At(100, 120));
        Assert.Equal(-0.728f * 0.18f, input.MotoSteer, 4);
        Assert.True(input.BrakeKey && !input.AccelKey && input.BrakeTextureObject1.guiTexture.enabled);
        Hold(At(100, 120, TouchPhase.Ended));
        Assert.False(input.BrakeKey || input.BrakeTextureObject1.guiTexture.enabled);
        // A touch at y 400 does not open nitro, while one at y 240 does and moves the nitro
        // picture to local (0.75,0.5,-7).
        Hold(At(600, 400));
        Assert.False(input.OpenNitro || input.OpenNitroObject.guiTexture.enabled);
        Hold(At(600, 240));
        Assert.True(input.OpenNitro && input.OpenNitroObject.guiTexture.enabled);
        Assert.Equal(new Vector3(0.75f, 0.5f, -7), input.OpenNitroObject.transform.localPosition);
        // After setTouchEvent() the held finger no longer opens nitro; the finger must lift and
        // touch again.
        input.setTouchEvent();
        Hold(At(600, 240));
        Assert.False(input.OpenNitro);
        Hold(At(600, 240, TouchPhase.Ended));
        Hold(At(600, 240));
        Assert.True(input.OpenNitro);
        NoErrors();
    }

    [Fact]
    public void TutorialStepsThroughSteeringBrakeAndNitroTipsThenReturnsToMainScene()
    {
        UnityHost.RegisterScene("Loading", () => { });
        GameData.SaveControlType(1);
        Race();
        UIHelp help = Make<UIHelp>();
        help.TipsGameObject = new GameObject[7];
        for (int i = 0; i < 7; i++) help.TipsGameObject[i] = new GameObject("Tip" + i);
        // Index of the first active tip, or -1 when none shows.
        int Shown() => System.Array.FindIndex(help.TipsGameObject, t => t.active);
        // Runs the given seconds of game time and checks which tip is showing.
        void Wait(float s, int tip) { UnityHost.Run(s); Assert.Equal(tip, Shown()); }
        Wait(0.1f, -1);
        GameState.SetCurrentState(S.GAME_PlAY_STATE);
        // With the tutorial present, play uses tilt control even though type 1 was saved.
        Assert.Equal(GameManager.ControlType.G_SENSOR_AUTO_ACC, GameManager.currentType);
        // Expected tip sequence: tip 0 after one second; tilting hides it, and tip 1 follows two
        // seconds later and stays during the stronger tilt; tilting back gives tip 2; a tap gives
        // 3, the brake touch 4, and the nitro touch 6.
        Wait(1, 0);
        UnityHost.SetAcceleration(new Vector3(0, -0.5f, 0));
        Wait(2.1f, -1);
        Wait(2, 1);
        UnityHost.SetAcceleration(new Vector3(0, -0.9f, 0));
        Wait(1, 1);
        UnityHost.SetAcceleration(new Vector3(0, 0.5f, 0));
        Wait(3.1f, 2);
        Tap(new Vector2(400, 300));
        Wait(2.1f, 3);
        Hold(At(100, 120));
        Wait(2.1f, 4);
        Hold(At(600, 240));
        Wait(2.1f, 6);
        // After the last tip, no level is loaded at 2.8 s; 0.3 s later Loading is loaded with
        // MainScene queued next.
        UnityHost.Run(2.8f);
        Assert.Equal("", Application.loadedLevelName);
        UnityHost.Run(0.3f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("MainScene", GameManager.nextScence);
        NoErrors();
    }
}
