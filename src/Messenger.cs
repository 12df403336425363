/*
 * Keeps a global current scene state and the state before it, and tells registered EventState
 * listeners about state changes and performance values. EnterState calls ExitState on the old
 * state and then EnterState on the new one for each listener, and only afterwards updates the
 * history, which EnterPreState uses to go back.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Messenger 
{    
		
	private static Dictionary<string,System.Delegate> eventTable = new Dictionary<string,System.Delegate>();
	private static List<EventState> listeners = new List<EventState>();
	private static ScenceState currentSate = ScenceState.NULL_STATE;
	private static ScenceState preState = ScenceState.NULL_STATE;
	public static ScenceState GetCurrentState()
	{
		return currentSate;
	}
	
	public static ScenceState GetPreState()
	{
		return preState;
	}
	
	/// <summary>
	/// Duplicate registrations are ignored, so each listener is notified once per broadcast.
	/// </summary>
	public static void AddListener (EventState state) 
	{
		if (!listeners.Contains(state))
		{
			listeners.Add (state);
		}
	}
	
	public static void RemoveListener (EventState state) 
	{
		if (listeners.Contains(state))
		{
			listeners.Remove (state);
		}
	}

	public static void SetNullState()
	{
		currentSate = ScenceState.NULL_STATE;
	}
	
	public static void EnterState (ScenceState state)
	{	
		// Entering the current state again does nothing, and BUY_COINS_TIPS is ignored while in
		// BUY_COINS_STATE.
		if(state == currentSate || (state == ScenceState.BUY_COINS_TIPS && currentSate == ScenceState.BUY_COINS_STATE)){
			return;
		}
	
		for (int i = 0; i < listeners.Count; i++)
		{
			listeners[i].ExitState(currentSate);
			listeners[i].EnterState(state);
		}
		// Leaving BUY_COINS_TIPS, OPTIONS_STATE or PICHELP_STATE does not overwrite preState, so
		// EnterPreState goes back to the state held before that screen.
		if(state != currentSate && currentSate != ScenceState.BUY_COINS_TIPS 
			&& currentSate != ScenceState.OPTIONS_STATE&&currentSate != ScenceState.PICHELP_STATE){
			preState = currentSate;
		}
		currentSate = state;
	}

	public static void EnterPreState ()
	{

		EnterState(preState);
	}
	
	public static void ExitState(ScenceState state)
	{
		for (int i = 0; i < listeners.Count; i++)
		{
			listeners[i].ExitState(state);
		}
	}

	public static void ChangePerformanceValue (int iValue)
	{
		for (int i = 0; i < listeners.Count; i++)
		{
			listeners[i].ChangePerformanceValue(iValue);
		}
	}
}
