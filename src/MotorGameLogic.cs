using UnityEngine;

/// <summary>
/// Race-side listener of GameState. isDialogState is true while a dialog holds the race.
/// </summary>
public class MotorGameLogic : MonoBehaviour
{
	public static bool isDialogState = false;

	public CountDownNew countDownNewScript;

	/// <summary>
	/// The track starts in the flyover; CameraControl.OverLookScence leaves it at the flyover's end.
	/// </summary>
	void Start()
	{
		GameState.SetCurrentState(GameState.State.GAME_START_LOOK_STATE);
	}

	/// <summary>
	/// Entering GAME_START_READ_GO_STATE starts the start lights; their last clock event enters play.
	/// </summary>
	public void EnterState(GameState.State state)
	{
		if(state == GameState.State.GAME_START_READ_GO_STATE)
		{
			countDownNewScript.PlayAnimation();
		}
	}
}
