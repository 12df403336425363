/// <summary>
/// Steps of an online race setup kept by LineState: start, race info, time sync, playing.
/// </summary>
public enum OnlineState
{
	NULL = 0,
	SYS_START_STATE,
	SYS_RACE_INFO_STATE,
	SYS_TIME_STATE,
	SYS_PLAYING_STATE
}
