/*
 * Checks race-world behaviours one at a time by building only the objects each needs: buoyancy on
 * boats, way-point facing and distances, the pooled cannon, camera following by state, the water
 * trail, the nitro gauge, the frame-rate check that pauses play, and the online pause menu. Static
 * game state such as GameState.currentState and Time.timeScale is set or read directly. Frames are
 * stepped through UnityHost.
 */
using UnityEngine;
using Xunit;

public class RaceWorldTests : GameTest
{
    /// <summary>
    /// Passes when the two vectors differ by less than eps in length.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float eps = 1e-3f) => Assert.True((expected - actual).magnitude < eps);

    /// <summary>
    /// The BuoyancyControl is added before the Rigidbody, on a 2x1x4 collider placed at the given
    /// point.
    /// </summary>
    static Rigidbody Boat(Vector3 at)
    {
        var go = new GameObject("Boat") { layer = 8 };
        go.transform.position = at;
        go.AddComponent<Collider>().size = new Vector3(2, 1, 4);
        go.AddComponent<BuoyancyControl>();
        return go.AddComponent<Rigidbody>();
    }

    [Fact]
    public void BuoyancyLiftsASubmergedBoatOnly()
    {
        // One boat starts one unit under the surface level used here and one five units above it.
        Rigidbody under = Boat(new Vector3(0, -1, 0)), above = Boat(new Vector3(10, 5, 0));
        for (int i = 0; i < 5; i++) UnityHost.FixedFrame();

        // The submerged boat gains upward speed and rises without spinning.
        Assert.True(under.velocity.y > 1 && under.transform.position.y > -0.9f);
        Near(Vector3.zero, under.angularVelocity);
        // The raised boat just falls freely: 5 fixed steps of 0.02 s at -9.81 give -0.981.
        Assert.Equal(-9.81f * 0.02f * 5, above.velocity.y, 3);
        NoErrors();
    }

    [Fact]
    public void WayPointsTurnToTheNextAndFillLoopDistances()
    {
        var root = new GameObject("WayPoints");
        Vector3[] at = { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10) };
        Transform[] p = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            (p[i] = new GameObject("WayPoint_" + i).transform).parent = root.transform;
            p[i].position = at[i];
        }

        WayPoints w = Make<WayPoints>();

        Assert.Equal(3, w.GetWayPointsCount());
        Assert.Equal(at, w.GetWayPoints());
        // Each point is expected to face the next point, and the last to face the first:
        // (0,0,10)-(0,0,0) is forward, (10,0,10)-(0,0,10) is +x, and (0,0,0)-(10,0,10) is
        // (-1,0,-1) normalized.
        Near(Vector3.forward, p[0].forward);
        Near(new Vector3(1, 0, 0), p[1].forward);
        Near(new Vector3(-1, 0, -1).normalized, p[2].forward);
        // Squared leg lengths are 100, 100 and 200; the expected figures equal twice the sum of
        // squared legs left in the lap from each point: 2*400, 2*300, 2*200.
        Assert.Equal(new float[] { 800, 600, 400 }, w.GetWayPointsSqrDistance());
    }

    [Fact]
    public void CannonFiresAFreeBallOfTenThatHomesOntoTheTarget()
    {
        UnityHost.Prefab("Ball").AddComponent<FireCannonball>();
        var cannon = Make<CannonBallControl>();
        cannon.CannonBall = (GameObject)Resources.Load("Ball");
        // One frame lets the cannon create its ten balls.
        UnityHost.Frame();
        var balls = new FireCannonball[10];
        // Renaming each found clone lets the next Find return another one, and the null check
        // after the loop proves there are exactly ten.
        for (int i = 0; i < 10; i++) (balls[i] = GameObject.Find("Ball(Clone)").GetComponent<FireCannonball>()).name = "Ball" + i;
        Assert.Null(GameObject.Find("Ball(Clone)"));
        Transform shooter = new GameObject("Shooter").transform, target = new GameObject("Target").transform;
        target.position = new Vector3(0, 0, 300);

        // Two shots one second apart use balls 0 and 1; both count as not free while flying.
        cannon.Fire(target, shooter);
        UnityHost.Run(1);
        cannon.Fire(target, shooter);

        Assert.False(balls[0].isEnable || balls[1].isEnable);
        Assert.True(balls[0].transform.position.z > 20 && balls[0].transform.position.y > 1.5f);
        // The second ball is still near its launch point 1.5 above the shooter; the first is
        // already ahead and up.
        Near(new Vector3(0, 1.5f, 0), balls[1].transform.position, 3);
        // After six more seconds both balls have reached the target and are free again.
        UnityHost.Run(6);
        Assert.True(balls[0].isEnable && balls[1].isEnable);
        Near(target.position, balls[0].transform.position, 0.5f);
        Near(target.position, balls[1].transform.position, 0.5f);
        NoErrors();
    }

    [Fact]
    public void CameraFollowsInStartPlayAndFinishBufferOnly()
    {
        var cam = Make<CameraControl>("Camera");
        cam.turnSpeed = 2;
        (cam.target = new GameObject("Boat").transform).position = new Vector3(0, 0, 10);
        cam.target.eulerAngles = new Vector3(0, 90, 0);
        // The boat at (0,0,10) yawed 90 degrees faces +x, so the follow goal 1.25 behind and 0.75
        // above is (-1.25,0.75,10).
        Vector3 goal = new Vector3(-1.25f, 0.75f, 10);
        // Walks every state from pause up to, but not including, NULL.
        for (GameState.State s = GameState.State.GAME_PAUSE_STATE; s < GameState.State.NULL; s++)
        {
            GameState.currentState = s;
            bool follows = s == GameState.State.GAME_START_READ_GO_STATE || s == GameState.State.GAME_PlAY_STATE || s == GameState.State.GAME_FINISH_BUFFER_STATE;
            Vector3 from = cam.transform.position;
            // In a following state one frame is expected to close 4/30 of the gap to the goal and
            // blend the rotation 2/30 toward the boat's; other states leave the camera where it
            // is.
            Quaternion turn = Quaternion.Lerp(cam.transform.rotation, cam.target.rotation, 2 / 30f);
            UnityHost.Frame();
            Near(follows ? from + (goal - from) * (4 / 30f) : from, cam.transform.position);
            if (follows) Near(turn * Vector3.forward, cam.transform.forward);
        }
        // Proves that at least one state moved the camera.
        Assert.NotEqual(Vector3.zero, cam.transform.position);
        NoErrors();
    }

    [Fact]
    public void WaterTrailFollowsAndFades()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var boat = Make<MotorBoatControl>("Boat");
        (boat.topSpeed, boat.motorSpeed) = (100, 50);
        boat.transform.position = new Vector3(5, 0.1f, 5);
        ImprovedTrail trail = Make<ImprovedTrail>("Trail");
        var follow = trail.gameObject.AddComponent<WaterTrail>();
        (follow.MotorBoatControlScript, follow.motorTransform) = (boat, boat.transform);

        // The trail sits 0.1 above the boat, and alpha 0.5 follows motorSpeed 50 of topSpeed 100.
        UnityHost.Frame();
        Assert.Equal(new Vector3(5, 0.2f, 5), trail.transform.position);
        Assert.True(trail.alpha == 0.5f && trail.enabled);
        // A speed over topSpeed gives alpha 1.
        boat.motorSpeed = 150;
        UnityHost.Frame();
        Assert.Equal(1f, trail.alpha);
        // With the boat raised and moved far off, the trail fades to zero alpha and disables
        // itself.
        boat.transform.position = new Vector3(5, 0.6f, 200);
        UnityHost.Frame();
        Assert.False(trail.alpha > 0 || trail.enabled);
        boat.transform.position = Vector3.zero;
        // After this quality setting is saved, the trail stays disabled even with the boat back at
        // the origin.
        GameData.SaveQualitySet(249);
        UnityHost.Frame();
        Assert.False(trail.enabled);
        NoErrors();
    }

    [Fact]
    public void NitroGaugeEasesToThePlayersNitro()
    {
        Boot();
        // Nitro 50 gives progress 0.5 on the first frame.
        GameManager.AllPlayer[GameManager.myID].nitro = 50;
        var gauge = Make<ShowNirtolChange>();
        Material m = gauge.NitroRangeMaterial = new Material("");
        UnityHost.Frame();
        Assert.Equal(0.5f, m.GetFloat("_Progress"), 3);

        // Nitro 150 eases the gauge up, partway after 0.2 s, and settles at 1.
        GameManager.AllPlayer[GameManager.myID].nitro = 150;
        UnityHost.Run(0.2f);
        Assert.InRange(m.GetFloat("_Progress"), 0.6f, 0.95f);
        UnityHost.Run(2);
        Assert.Equal(1f, m.GetFloat("_Progress"), 3);
        NoErrors();
    }

    /// <summary>
    /// Sets the state directly, then steps frames of dt seconds; the 0.1 s default means 10 frames
    /// per second.
    /// </summary>
    static void Play(GameState.State state, int frames, float dt = 0.1f)
    {
        GameState.currentState = state;
        for (int i = 0; i < frames; i++) UnityHost.Frame(dt);
    }

    [Fact]
    public void SlowPlayPausesWithDialogNine()
    {
        UnityHost.Prefab("UIWait");
        var audios = Make<GameAudios>();
        // Every GameObject field points at the same object, so the single music source stands for
        // all of them.
        foreach (var f in typeof(GameAudios).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(audios, audios.gameObject);
        AudioSource music = audios.gameObject.AddComponent<AudioSource>();
        music.Play();
        var counter = Make<FpsCounter>();

        // Ten ready-go frames and 38 slow play frames keep full speed; three more trigger the
        // slow-play pause.
        Play(GameState.State.GAME_START_READ_GO_STATE, 10);
        Play(GameState.State.GAME_PlAY_STATE, 38);
        Assert.Equal(1f, Time.timeScale);
        Play(GameState.State.GAME_PlAY_STATE, 3);

        // The pause sets timeScale to 0.000001, stops the music, opens dialog 9, sets the three
        // dialog flags, creates UIWait and deactivates the counter.
        Assert.Equal(0.000001f, Time.timeScale);
        Assert.False(music.isPlaying);
        Assert.Equal(9, GameManager.dialogType);
        Assert.True(MotorGameLogic.isDialogState && MySingleTouchPointButton.isDialogState && MainScenceManger.isNoResponse);
        Assert.NotNull(GameObject.Find("UIWait(Clone)"));
        Assert.False(counter.gameObject.active);
        NoErrors();
    }

    [Fact]
    public void FrameRateCheckRules()
    {
        var fast = Make<FpsCounter>();
        Play(GameState.State.GAME_PAUSE_STATE, 1);
        // 130 play frames at 30 per second pass the check: the counter deactivates with no dialog
        // and normal time.
        Play(GameState.State.GAME_PlAY_STATE, 130, 1 / 30f);
        Assert.False(fast.gameObject.active || MotorGameLogic.isDialogState);
        Assert.Equal(1f, Time.timeScale);

        // With quality set to 0, 35 slow play frames, 50 paused frames and 35 more play frames
        // leave the counter still running; seven further frames open dialog 10 and deactivate it.
        GameData.SaveQualitySet(0);
        var slow = Make<FpsCounter>();
        Play(GameState.State.GAME_PAUSE_STATE, 1);
        Play(GameState.State.GAME_PlAY_STATE, 35);
        Play(GameState.State.GAME_PAUSE_STATE, 50);
        Play(GameState.State.GAME_PlAY_STATE, 35);
        Assert.True(slow.gameObject.active);
        Play(GameState.State.GAME_PlAY_STATE, 7);
        Assert.Equal(10, GameManager.dialogType);
        Assert.False(slow.gameObject.active);
        NoErrors();
    }

    [Fact]
    public void PauseMenuHidesRestartAndSettingsOnline()
    {
        foreach (GameMode.GAMEMODE mode in new[] { GameMode.GAMEMODE.QUICKRACE, GameMode.GAMEMODE.ONLINE })
        {
            // The menu is built inactive so it wakes only after its buttons and the game mode are
            // set.
            var menu = new GameObject("UIPause") { active = false };
            var pause = menu.AddComponent<UIPause>();
            var b = new GameObject[4];
            for (int i = 0; i < 4; i++) (b[i] = new GameObject("Button" + i)).transform.parent = menu.transform;
            (pause.UIExitButton, pause.UIRestart, pause.UIResume, pause.UISetting) = (b[0], b[1], b[2], b[3]);
            GameMode.SetGameMode(mode);

            menu.active = true;

            bool online = mode == GameMode.GAMEMODE.ONLINE;
            // Exit always shows; restart and settings show only outside online mode, where resume
            // moves to (0,-0.305,2).
            Assert.True(b[0].active && b[1].active != online && b[3].active != online);
            Assert.Equal(online ? new Vector3(0, -0.305f, 2) : Vector3.zero, b[2].transform.localPosition);
        }
        NoErrors();
    }
}
