/// <summary>
/// Sounds played through AudioController: menu sounds (MainAudios), then race sounds (GameAudios).
/// </summary>
public enum AUDIO_NAME
{
	Music_Menu = 0,
	MainScence,
	MainButtonPress,
	OtherButtonPress,
	CareerModeSelect,
	QuickRaceSelect,
	SelectMotorScence,
	SelectCardPress,
	RemoveCardPress,
	ShowBuyCoins,
	BuyCoinsPress,
	SelectMotor,
	MotorEngine,
	MotorColide,
	CountDown,
	Nitrol,
	MotorSplashWater,
	GameOver,
	ADD_Nitrol
}
