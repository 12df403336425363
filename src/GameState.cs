/*
 * Tracks one global game state and its previous value, and forwards each change to the motor logic
 * and input control components. The first instance to wake copies its inspector-assigned
 * components into static fields, and later copies destroy themselves. A state change notifies both
 * components before the stored state is updated. ReturnState restores the previous state.
 */
using UnityEngine;

public class GameState : MonoBehaviour {
	public enum State
	{
		GAME_PAUSE_STATE = 0,
		GAME_START_LOOK_STATE, 
		GAMR_TIME_SYS_STATE,
		GAME_START_READ_GO_STATE,
		GAME_PlAY_STATE,		//游戏进行时状态
		GAME_FINISH_BUFFER_STATE,
		GAME_FINISH_STATE,	//游戏完成时状态
		GAME_MOTION_TIME_STATE,	// 漫游状态
		NULL
	}
	
	private static GameState GameStateScript;
	
	public static State currentState = State.GAME_PlAY_STATE;
	public static State preState = State.GAME_PlAY_STATE;
	
	public MotorGameLogic motorGameLogicScript;
	public static MotorGameLogic MotorGameLogicScriptStatic;
	
	public UserInputControl UserInputControlScript;
	public static UserInputControl UserInputControlScriptStatic;
	
	void Awake()
	{
		if(GameStateScript != null)
		{
			Destroy(gameObject);
			return;
		}
		
		GameStateScript = this;
		
		Init();
	}
	
	void OnDisable()
	{
		// A copy that destroyed itself in Awake leaves the first instance's statics alone.
		if(GameStateScript != this)
		{
			return;
		}
		
		MotorGameLogicScriptStatic = null;
		UserInputControlScriptStatic = null;
		
		motorGameLogicScript = null;
		UserInputControlScript = null;
	}
	
	public static State GetCurrentState()
	{
		return currentState;
	}
	
	void Init()
	{
		if(motorGameLogicScript != null)
		{
			MotorGameLogicScriptStatic = motorGameLogicScript;
		}
		
		if(UserInputControlScript != null)
		{
			UserInputControlScriptStatic = UserInputControlScript;
		}
	}
	
	/// <summary>
	/// Asking for the current state again does nothing. Otherwise, going from PLAY to PAUSE leaves
	/// preState as PLAY and currentState as PAUSE.
	/// </summary>
	public static void SetCurrentState( State state )
	{
		if(state == currentState)
		{
			return;
		}
		
		// Both static components must already be set by Init before any state change.
		MotorGameLogicScriptStatic.EnterState(state);
		UserInputControlScriptStatic.EnterState(state);
		
		if(preState != currentState)
		{
			preState = currentState;
		}
		
		currentState = state;
		
	}
	
	public static void ReturnState()
	{
		UserInputControlScriptStatic.EnterState();
		currentState = preState;
	}
}
