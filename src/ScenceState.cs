/// <summary>
/// Menu-scene screens entered through Messenger. NULL_STATE is the state before any screen.
/// </summary>
public enum ScenceState
{
	NULL_STATE = 0,
	SHOW_BOAT_STATE,
	MAIN_STATE,
	OPTIONS_STATE,
	PICHELP_STATE,
	SELECT_EVENT_STATE,
	SELECT_SERIES_STATE,
	SELECT_MOTOR_BOATSTATE,
	UPDATE_MOTOR_BOATSTATE,
	LAST_SHOW_STATE,
	BUY_COINS_STATE,
	BUY_COINS_TIPS,
	ONLINE_STATE
}
