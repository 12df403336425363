using System;
using UnityEngine;

// Console host: does the engine's part (scenes, frames, touches, animation events) for one quick race
// and prints what the game's own code did.
static class Program
{
	static string level, raceState;

	static void Main()
	{
		UnityHost.Reset();
		GameData.SaveConis(1500);   // progress of an earlier play
		GameData.SaveControlType(1); // touch steering, as chosen in the options
		Scenes.Register();
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("AndroidManger").AddComponent<AndroidManger>();
		Console.WriteLine("boot: coins " + GameManager.playerCoins + ", boat " + GameManager.currentSelectMotor);
		Application.LoadLevel("MainScene");
		Show();
		Run(2f);

		// The title's and main menu's own screens are not among these files: the host leaves the title
		// and opens the quick-race screen as the menu's button would.
		Messenger.EnterState(ScenceState.MAIN_STATE);
		GameMode.SetGameMode(GameMode.GAMEMODE.QUICKRACE);
		Scenes.quickRace.active = true;
		Run(0.5f);
		Tap(Centre(GameObject.Find("Mode2")));
		Console.WriteLine("quick race: mode " + RaceType.GetCurrentRaceType() + ", track " + GameManager.currentScence);
		Tap(Centre(GameObject.Find("UIQuickRaceGoButton")));
		Run(0.3f);

		// The boat-select screen is not among these files: in its place the host closes the quick-race
		// screen, builds the race and opens the pre-race screen.
		Scenes.quickRace.active = false;
		GameManager.QuickRaceLevel();
		Scenes.LastShow();
		Messenger.EnterState(ScenceState.LAST_SHOW_STATE);
		Run(0.5f);
		Console.WriteLine("race: " + GameManager.numPlayers + " boats, " + GameManager.lapNum + " laps, targets "
			+ string.Join("/", GameManager.needValue) + ", rewards " + string.Join("/", GameManager.rewardConis)
			+ ", coins " + GameManager.playerCoins);
		Tap(Centre(GameObject.Find("UILastShowGo")));
		Run(2.5f); // Loading, then the track and its flyover
		Scenes.flyover.OverLookScence(); // the flyover clip's end event
		Show();
		for (int i = 0; i < 5; i++)
		{
			Run(1f);
			Scenes.lights.clock(); // the light clip's events
			Show();
			Console.WriteLine("lights: " + Led(Scenes.lights.LeftLed) + " " + Led(Scenes.lights.MidLed) + " " + Led(Scenes.lights.RightLed));
		}

		UserInputControl input = Scenes.input;
		Steer("right", new Vector2(620, 200), 5);
		Steer("left", new Vector2(180, 200), 5);
		Steer("brake", Centre(input.BrakeTextureObject1), 2);
		Steer("nitro", Centre(input.OpenNitroObject), 2);
		Steer("none", null, 3);
		Console.WriteLine("coins " + GameManager.playerCoins);
		Console.WriteLine("activity: " + string.Join(" ", AndroidActivity.current.calls));
		foreach (string e in UnityHost.Errors) Console.WriteLine("error: " + e);
		Console.WriteLine(UnityHost.Errors.Count + " script errors");
		System.IO.File.Delete(UnityHost.PrefsPath);
	}

	// Prints a scene load and each GameState change (GameState is polled from a track's first frame on).
	static void Show()
	{
		if (Application.loadedLevelName != level) { Console.WriteLine("scene: " + (level = Application.loadedLevelName)); return; }
		if (!level.StartsWith("Track") || GameState.currentState.ToString() == raceState) return;
		Console.WriteLine("GameState: " + (raceState == null ? "" : raceState + " -> ") + (raceState = GameState.currentState.ToString()));
	}

	static void Frame()
	{
		UnityHost.Frame();
		Show();
	}

	static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 1e-4f; t += 1 / 30f) Frame();
	}

	static void Tap(Vector2 at)
	{
		UnityHost.SetTouches(new Touch(0, TouchPhase.Began, at));
		Frame();
		UnityHost.SetTouches(new Touch(0, TouchPhase.Ended, at));
		Frame();
	}

	// One finger held on the point for some frames (or none), printing the controls each frame.
	static void Steer(string what, Vector2? at, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			if (at != null) UnityHost.SetTouches(new Touch(0, i == 0 ? TouchPhase.Began : TouchPhase.Moved, at.Value));
			Frame();
			UserInputControl c = Scenes.input;
			Console.WriteLine($"{what}: steer {c.MotoSteer:0.000} brake {c.BrakeKey} nitro {c.OpenNitro}");
		}
	}

	static Vector2 Centre(GameObject g)
	{
		Rect r = g.guiTexture.GetScreenRect();
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	static string Led(GameObject led) => led.active ? led.guiTexture.texture?.name ?? "off" : "hidden";
}
