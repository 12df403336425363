/*
 * Holds the current online race state and the real time it was entered, shared statically so
 * AndroidManger.Update can time out stalled handshake states.
 */
using UnityEngine;

/// <summary>
/// 保存进行网络比赛中的相关状态。
/// </summary>
public static class LineState{
    public static float time = 0;
    public static OnlineState currentState = OnlineState.NULL;
    public static OnlineState GetCurrentState()
    {
        return currentState;
    }
	
	static public void SetOnlineState(OnlineState state)
	{
        currentState = state;
        time = Time.realtimeSinceStartup;
	}

    static public float getStateStartTime()
    {
        return time;
    }
}
