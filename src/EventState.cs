/*
 * Base component whose three virtual hooks do nothing unless a derived class overrides them.
 */
using UnityEngine;

/**
 *  Description : 2d坦克大战游戏
 **/

public class EventState :MonoBehaviour
{

	public virtual void EnterState( ScenceState  state)
	{}
	
	public virtual void ExitState( ScenceState  state)
	{}
	
	public virtual void ChangePerformanceValue( int iValue)
	{}
}
