using UnityEngine;

/// <summary>
/// Opens the menu scene, with its music, on the screen GameManager.mainState asks for.
/// isNoResponse is true while a dialog blocks the menu; inType is 2 when the scene was entered from an invitation.
/// </summary>
public class MainScenceManger : MonoBehaviour
{
	public enum MAIN_STATE
	{
		MAIN = 0,
		ONLINE = 3
	}

	public static bool isNoResponse = false;
	public static int inType = 0;

	/// <summary>
	/// Runs after every listener of the scene has registered in OnEnable. The state is cleared first
	/// so they all hear the start state even if it was current before the load.
	/// </summary>
	void Start()
	{
		AudioController.playSound(AUDIO_NAME.Music_Menu);
		Messenger.SetNullState();
		if(GameManager.mainState == (int)MAIN_STATE.ONLINE)
		{
			GameMode.SetGameMode(GameMode.GAMEMODE.ONLINE);
			Messenger.EnterState(ScenceState.ONLINE_STATE);
		}
		else if(GameManager.isFirstEnterGame)
		{
			GameManager.isFirstEnterGame = false;
			Messenger.EnterState(ScenceState.SHOW_BOAT_STATE);
		}
		else
		{
			Messenger.EnterState(ScenceState.MAIN_STATE);
		}
	}
}
