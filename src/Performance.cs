using UnityEngine;

/// <summary>
/// Graphics quality on a 0..255 scale.
/// </summary>
public class Performance
{
	/// <summary>
	/// The device's ceiling, from its screen: 800x480 pixels or more gets 255, a smaller screen
	/// its share of that area (480x320 gets 102).
	/// </summary>
	public static int getMaxPerformacceValue()
	{
		return Mathf.Clamp((int)(255f * Screen.width * Screen.height / (800f * 480f)), 0, 255);
	}

	/// <summary>
	/// The saved quality, capped by the device's ceiling.
	/// </summary>
	public static int getPerformanceValue()
	{
		return Mathf.Clamp(GameData.ReadQualitySet(), 0, getMaxPerformacceValue());
	}
}
