using UnityEngine;

/// <summary>
/// Saved progress and settings over PlayerPrefs. Settings are on a 0..255 scale; every save is
/// written out at once.
/// </summary>
public class GameData
{
	public static bool isMusicing = true;
	public static bool isSounding = true;
	public static float musicVolume = 1f;
	public static float soundVolume = 1f;

	public static void init()
	{
		SetAudio(ReadMusic(0), 0);
		SetAudio(ReadMusic(1), 1);
	}

	static void SetAudio(int value, int channel)
	{
		if(channel == 0)
		{
			isMusicing = value > 0;
			musicVolume = value / 255f;
		}
		else
		{
			isSounding = value > 0;
			soundVolume = value / 255f;
		}
	}

	static void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public static int ReadCoins()
	{
		return PlayerPrefs.GetInt("Coins", 0);
	}

	public static void SaveConis(int coins)
	{
		Save("Coins", coins);
	}

	public static int ReadAddFree()
	{
		return PlayerPrefs.GetInt("AddFree", 0);
	}

	public static void SaveAddFree()
	{
		Save("AddFree", 1);
	}

	public static int ReadControlType()
	{
		return PlayerPrefs.GetInt("ControlType", 0);
	}

	public static void SaveControlType(int type)
	{
		Save("ControlType", type);
	}

	/// <summary>
	/// Kept per control type; also applies it to the steering as controlSensitive (0..1).
	/// </summary>
	public static int ReadSenstive(int controlType)
	{
		int value = PlayerPrefs.GetInt("Sensitive" + controlType, 128);
		GameManager.controlSensitive = value / 255f;
		return value;
	}

	public static void SaveSenstive(int value, int controlType)
	{
		Save("Sensitive" + controlType, value);
	}

	/// <summary>
	/// Channel 0 is music, 1 is sound effects.
	/// </summary>
	public static int ReadMusic(int channel)
	{
		return PlayerPrefs.GetInt("Music" + channel, 255);
	}

	/// <summary>
	/// Applies the value at once: music turned down to 0 stops the playing track.
	/// </summary>
	public static void SaveMusic(int value, int channel)
	{
		Save("Music" + channel, value);
		SetAudio(value, channel);
		if(channel != 0)
		{
			AudioController.SetSoundVolume();
		}
		else if(isMusicing)
		{
			AudioController.SetMusicVolume();
		}
		else
		{
			AudioController.stopSound(AUDIO_NAME.Music_Menu);
		}
	}

	public static int ReadQualitySet()
	{
		return PlayerPrefs.GetInt("Quality", Performance.getMaxPerformacceValue());
	}

	public static void SaveQualitySet(int value)
	{
		Save("Quality", value);
	}

	public static int ReadSelectMotor()
	{
		return PlayerPrefs.GetInt("SelectMotor", 0);
	}

	public static int ReadMotorUpdateLevel(int motor, int stat)
	{
		return PlayerPrefs.GetInt("MotorUpdateLevel" + motor + "_" + stat, 0);
	}

	public static void SaveMotorUpdateLevel(int motor, int stat, int level)
	{
		Save("MotorUpdateLevel" + motor + "_" + stat, level);
	}

	public static int ReadTopicUnlock()
	{
		return PlayerPrefs.GetInt("TopicUnlock", 0);
	}

	public static int ReadLevelUnlock(int topic)
	{
		return PlayerPrefs.GetInt("LevelUnlock" + topic, 0);
	}

	/// <summary>
	/// 0..2 is the medal won, 3 is none yet.
	/// </summary>
	public static int ReadLevelGetGrade(int topic, int level)
	{
		return PlayerPrefs.GetInt("LevelGrade" + topic + "_" + level, 3);
	}

	/// <summary>
	/// True while the tutorial is still to be shown (its saved value is 0).
	/// </summary>
	public static bool ReadShowTutorials(int index)
	{
		return PlayerPrefs.GetInt("ShowTutorials" + index, 0) == 0;
	}

	public static void SaveShowTutorials(int index, int value)
	{
		Save("ShowTutorials" + index, value);
	}

	public static int ReadTempAddSkill()
	{
		return PlayerPrefs.GetInt("TempAddSkill", 0);
	}

	public static void SaveTempAddSkill(int skill)
	{
		Save("TempAddSkill", skill);
	}

	/// <summary>
	/// Records that the frame-rate check has run.
	/// </summary>
	public static void SaveFpsTips()
	{
		Save("FpsTips", 1);
	}
}
