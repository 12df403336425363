/*
 * Builds the example's scenes in code: Register ties each scene name to a builder, MainScene makes
 * the menu with its quick-race screen, Track makes any of the five tracks, and LastShow adds the
 * pre-race screen to whatever scene is loaded when Program calls it. The static fields hand the
 * built pieces to Program, which opens, taps and drives them. Track refills flyover, lights and
 * input on every build, so they point at the last track built. Program runs Register before its
 * first LoadLevel.
 */
using System;
using UnityEngine;

// The scenes the walk needs, built from the game's classes as the editor's scene files would hold them
// (scenes, prefabs and art are editor data and are not in the repo; unregistered art loads as a blank texture).
// Each scene is built under an inactive root, wired, then switched on, so Awake sees the wiring as in Unity.
static class Scenes
{
	public static GameObject quickRace;
	public static CameraControl flyover;
	public static CountDownNew lights;
	public static UserInputControl input;

	public static void Register()
	{
		UnityHost.RegisterScene("MainScene", MainScene);
		UnityHost.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<Loading>());
		// All five tracks share one builder; Track names its root after
		// Application.loadedLevelName, so each track's root gets its own name.
		foreach (string track in new[] { "TrackOne", "TrackTwo", "TrackThird", "TrackFour", "TrackFive" })
			UnityHost.RegisterScene(track, Track);
		foreach (string boat in new[] { "ShowBoatOne", "ShowBoatTwo", "ShowBoatThird", "ShowBoatFour", "ShowBoatFive", "ShowBoatSix" })
			UnityHost.Prefab(boat);
		UnityHost.Prefab("UILastShowHelpTipsGameobject").AddComponent<GUITexture>();
	}

	static GameObject Node(string name, Transform parent, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		// Under a root at the origin the local x and y are also world ones, and for GUI objects
		// they are screen fractions, since GetScreenRect multiplies the position by the screen
		// size.
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	// A GUI picture centred on (x, y) in screen fractions, w x h pixels.
	static GameObject Gui(string name, Transform parent, float x, float y, float w = 100, float h = 60)
	{
		GameObject g = Node(name, parent, x, y);
		// The inset puts the picture's centre on the node: for w = 160, h = 60 it is (-80, -30,
		// 160, 60), so at (0.85, 0.1) on an 800x480 screen the rect runs from (600, 18) to (760,
		// 78), centred on (680, 48).
		g.AddComponent<GUITexture>().pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return g;
	}

	// Four in a row at height y.
	static GameObject[] Row(string name, Transform parent, float y)
	{
		var list = new GameObject[4];
		// Places the four at x = 0.2, 0.4, 0.6 and 0.8, named name0 to name3.
		for (int i = 0; i < 4; i++) list[i] = Gui(name + i, parent, 0.2f * (i + 1), y);
		return list;
	}

	static Texture2D Art(string path) => (Texture2D)Resources.Load(path);

	static SimplifyShowNum Digits(string name, Transform parent)
	{
		var d = Node(name, parent).AddComponent<SimplifyShowNum>();
		d.numberTextures = new Texture[13];
		for (int i = 0; i < 13; i++) d.numberTextures[i] = Art("Num/" + i);
		d.pixelInset = new Rect(0, 0, 20, 30);
		return d;
	}

	/// <summary>
	/// The initializer switches the root off right after it is made, so nothing added under it
	/// wakes until the builder sets active to true at its end.
	/// </summary>
	static GameObject Root(string name) => new GameObject(name) { active = false };

	static GameObject Camera(Transform parent)
	{
		GameObject cam = Node("Main Camera", parent);
		// Camera.main only returns an active object with this tag and an enabled Camera.
		cam.tag = "MainCamera";
		cam.AddComponent<UnityEngine.Camera>();
		// Track plays the flyover clip on this Animation.
		cam.AddComponent<Animation>();
		return cam;
	}

	static void MainScene()
	{
		GameObject root = Root("MainScene");
		Transform t = root.transform;
		Node("StatePrinter", t).AddComponent<StatePrinter>();
		Node("MainScenceManger", t).AddComponent<MainScenceManger>();
		Camera(t);
		Node("ShowBoat", t).AddComponent<ShowBoatControl>().UISHowTips = Node("UISHowTips", t);

		// The quick-race screen, closed until the main menu opens it.
		quickRace = Node("UIQuickRace", t);
		// Set while the root is still off, so switching the root on leaves this screen closed
		// until Program opens it.
		quickRace.active = false;
		Transform q = quickRace.transform;
		var race = quickRace.AddComponent<QuickRace>();
		race.UIQuickRaceModeTexture = Row("Mode", q, 0.75f);
		race.UIQuickRaceModeName = new GameObject[4];
		race.UIQuickRaceMOdeTextureOne = new Texture2D[4];
		race.UIQuickRaceMOdeTextureTwo = new Texture2D[4];
		for (int i = 0; i < 4; i++)
		{
			race.UIQuickRaceModeName[i] = Node("ModeName" + i, q);
			race.UIQuickRaceMOdeTextureOne[i] = Art("QuickRace/mode" + i);
			race.UIQuickRaceMOdeTextureTwo[i] = Art("QuickRace/mode" + i + "on");
		}
		var tracks = Node("TrackList", q).AddComponent<ExQuickRaceSelectScenceScrollView>();
		tracks.itemsLen = 10;
		tracks.imgRect = new Rect(0, 0, 160, 120);
		tracks.activeArea = new Rect(0, 240, 800, 160);
		tracks.ScrollViewItems = new GameObject[10];
		tracks.ScrollViewItemColum = new GameObject[10];
		tracks.LockFlag = new GameObject[10];
		tracks.ScrollViewName = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// All ten items sit at the same point (0.5, 0.35), and their pictures and locks at its
			// centre.
			GameObject item = Node("Track" + i, tracks.transform, 0.5f, 0.35f);
			tracks.ScrollViewItems[i] = item;
			tracks.ScrollViewItemColum[i] = Gui("Picture", item.transform, 0, 0, 160, 120);
			tracks.LockFlag[i] = Gui("Lock", item.transform, 0, 0, 40, 40);
			tracks.ScrollViewName[i] = Node("Name", item.transform);
		}
		tracks.UIQuickRaceScenceSelect = Node("SelectFrame", q);
		tracks.QuickRaceGoButton = Gui("UIQuickRaceGoButton", q, 0.85f, 0.1f, 160, 60).AddComponent<MySingleTouchPointSpecialButton>();
		// The Go button reports to the quick-race screen's object; Program finds it by its name
		// and taps it.
		tracks.QuickRaceGoButton.ReciveMessage = quickRace;
		race.ExQuickRaceSelectScenceScrollViewScript = tracks;
		root.active = true;
	}

	// The pre-race screen, opened by the boat-select screen in the game.
	public static void LastShow()
	{
		// Not registered as a scene: the root lands in whatever scene is loaded, and Program calls
		// this after GameManager.QuickRaceLevel, before entering LAST_SHOW_STATE.
		GameObject g = Root("UILastShow");
		Transform t = g.transform;
		var s = g.AddComponent<UILastShow>();
		s.ShowRewardNumOne = Digits("RewardOne", t);
		s.ShowRewardNumTwo = Digits("RewardTwo", t);
		s.showRewardNumThree = Digits("RewardThree", t);
		s.UILastShowDetailInfoNeed1Num = Digits("NeedOneNum", t);
		s.UILastShowDetailInfoNeed2Num = Digits("NeedTwoNum", t);
		s.UILastShowDetailInfoNeed3Num = Digits("NeedThreeNum", t);
		s.UIShowMoneyNumScripts = Digits("Money", t);
		s.UILastShowBigTitleName = Gui("Title", t, 0.5f, 0.9f);
		s.UILastShowDetailInfoNeed1 = Gui("NeedOne", t, 0.3f, 0.6f);
		s.UILastShowDetailInfoNeed2 = Gui("NeedTwo", t, 0.3f, 0.5f);
		s.UILastShowDetailInfoNeed3 = Gui("NeedThree", t, 0.3f, 0.4f);
		s.UILastShowDetailInfoNeed1Texture = Art("LastShow/need1");
		s.UILastShowDetailInfoNeed2Texture = Art("LastShow/need2");
		s.UILastShowDetailInfoNeed3Texture = Art("LastShow/need3");
		s.ShowMoneyIconTexture = Art("LastShow/coin");
		s.UILastShowButtonBk = Row("CardBk", t, 0.25f);
		// The card backs and the cards take the same four places, one over the other.
		s.UILastShowButtonInfo = Row("Card", t, 0.25f);
		s.UILastShowIconInfoValue = Row("Price", t, 0.18f);
		s.UILastShowButtonBkOneNoTexture = Art("LastShow/bkOne");
		s.UILastShowButtonBkOneYesTexture = Art("LastShow/bkOneOn");
		s.UILastShowButtonBkNoTexture = Art("LastShow/bk");
		s.UILastShowButtonBkYesTexture = Art("LastShow/bkOn");
		s.cameraMap = Node("MapCamera", t);
		// Program finds this button by its name and taps it; it reports to the screen's root.
		Gui("UILastShowGo", t, 0.85f, 0.1f, 160, 60).AddComponent<MySingleTouchPointButton>().ReciveMessage = g;
		g.active = true;
	}

	static void Track()
	{
		GameObject root = Root(Application.loadedLevelName);
		Transform t = root.transform;
		var logic = Node("MotorGameLogic", t).AddComponent<MotorGameLogic>();
		// Stored for Program before its wiring; each track build replaces it.
		input = Node("UserInputControl", t).AddComponent<UserInputControl>();
		// Brake and nitro sit at the input node's origin, the screen's lower-left corner, so each
		// 80x80 rect runs from (-40, -40) to (40, 40) and its centre is pixel (0, 0).
		input.BrakeTextureObject1 = Gui("Brake", input.transform, 0, 0, 80, 80);
		input.OpenNitroObject = Gui("Nitro", input.transform, 0, 0, 80, 80);
		input.NitrolShowObject = Node("NitroGauge", input.transform);
		input.brakeNormalTexture1 = Art("Game/brake");
		input.brakeActiveTexture1 = Art("Game/brakeOn");
		input.NitroNormalTexture = Art("Game/nitro");
		input.NitroActiveTexture = Art("Game/nitroOn");
		var state = Node("GameState", t).AddComponent<GameState>();
		state.motorGameLogicScript = logic;
		state.UserInputControlScript = input;
		GameObject cam = Camera(t);
		flyover = cam.AddComponent<CameraControl>();
		// The flyover follows a bare node with no boat components.
		flyover.target = Node("PlayerBoat", t).transform;
		GameObject leds = Node("CountDown", t);
		leds.AddComponent<Animation>();
		lights = leds.AddComponent<CountDownNew>();
		lights.LeftLed = Gui("LeftLed", leds.transform, 0.4f, 0.6f);
		lights.MidLed = Gui("MidLed", leds.transform, 0.5f, 0.6f);
		lights.RightLed = Gui("RightLed", leds.transform, 0.6f, 0.6f);
		lights.LefAndRightRedTexture = Art("Game/ledRed");
		lights.LeftANdRightGreenTexture = Art("Game/ledGreen");
		lights.MidRedTexture = Art("Game/ledMidRed");
		lights.MidGreenTexture = Art("Game/ledMidGreen");
		// Lets MotorGameLogic start these lights when GameState enters GAME_START_READ_GO_STATE.
		logic.countDownNewScript = lights;
		root.active = true;
		// The flyover clip plays on load; the race manager that opens the race on it is not among these files.
		cam.GetComponent<Animation>().Play("flyover");
	}
}

// Host code: a menu listener that prints every Messenger state change.
class StatePrinter : EventState
{
	/// <summary>
	/// Registers when the menu root is switched on, so it is already listening when
	/// MainScenceManger.Start sets the start state.
	/// </summary>
	void OnEnable() { Messenger.AddListener(this); }
	void OnDisable() { Messenger.RemoveListener(this); }
	public override void EnterState(ScenceState state)
	{
		Console.WriteLine("Messenger: " + Messenger.GetCurrentState() + " -> " + state);
	}
}
