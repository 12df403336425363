/*
 * Keeps the chosen game mode in one static field, which is set and read through static accessors.
 */
using UnityEngine;

public class GameMode : MonoBehaviour {
	public enum GAMEMODE
	{
		CAREER = 0,
		ONLINE,
		QUICKRACE,
		HELP,
	}
	
	public static GAMEMODE currentGameMode = GAMEMODE.CAREER;
	
	public static void SetGameMode( GAMEMODE mode )
	{
		currentGameMode = mode;
	}
	
	public static GAMEMODE GetCurrentGameMode()
	{
		return currentGameMode;
	}
}
