/// <summary>
/// The race type of the coming race, kept across scene loads.
/// </summary>
public class RaceType
{
	public enum RACETYPE
	{
		RACING_TYPE = 0,
		TIME_TYPE,
		SURVIVAL_TYPE,
		ELIMINATE_TYPE
	}

	private static RACETYPE currentRaceType = RACETYPE.RACING_TYPE;

	public static void SetCurrentRaceType(RACETYPE type)
	{
		currentRaceType = type;
	}

	public static RACETYPE GetCurrentRaceType()
	{
		return currentRaceType;
	}
}
