/*
 * Plays menu-scene audio: menu music on objectMusicMenu, looping scene ambience on objectScence,
 * and one-shot UI clips on objectButtonPress, at GameData.musicVolume or GameData.soundVolume. It
 * registers with AudioController on Awake and clears that registration on OnDisable. turnOffMusic
 * and pauseSounds record whether sources were playing, and turnOnMusic and resumeSounds replay
 * only what was recorded. Names without a case here fall through to empty defaults, and the
 * volume-factor and pitch methods stay the base no-ops.
 */
using UnityEngine;

public class MainAudios : Audios {	
	/// <summary>
	/// Every UI click clip plays on this single AudioSource, so a new click cuts off the previous
	/// one.
	/// </summary>
	public GameObject objectButtonPress;		
	public GameObject objectScence;
	public GameObject objectMusicMenu;
		
	public AudioClip audioMusic_Menu;
	public AudioClip audioMianScence;
	public AudioClip audioButtonPress;
	public AudioClip audioOtherButtonPress;
	
	public AudioClip audioCareerModeSelect;
	public AudioClip audioQuickRaceSelect;	
	public AudioClip audioSelectMotorScence;
	public AudioClip audioSelectCardPress;
	public AudioClip audioRemoveCardPress;
	public AudioClip audioShowBuyCoins;
	public AudioClip auidoBuyCoinsPress;
	public AudioClip audioSelctMotorPress;

	/// <summary>
	/// isMusicMenuPlaying is shared by the music toggle and the pause pair. A pause after
	/// turnOffMusic records the music as not playing, so neither turnOnMusic nor resumeSounds
	/// restarts it.
	/// </summary>
	private bool isMusicMenuPlaying=false;	
	private  bool isButtonPressPlaying=false;
	private bool isobjectScencePlaying=false;


	void Awake()
	{
		AudioController.init (this);
	}

	void OnDisable()
	{
		AudioController.Remove ();
	}

	public override  void playSound(AUDIO_NAME soundType)
	{	
		// Music_Menu is checked only under GameData.isMusicing; every other name is checked only
		// under GameData.isSounding.
		if (GameData.isMusicing) {
			switch (soundType) {
			case AUDIO_NAME.Music_Menu:
					this.objectMusicMenu.audio.clip=this.audioMusic_Menu;
					this.objectMusicMenu.audio.loop=true;
					this.objectMusicMenu.audio.volume=GameData.musicVolume;
					this.objectMusicMenu.audio.Play ();
					break;
			}
		}

		if (GameData.isSounding) {
						switch (soundType) {
						case AUDIO_NAME.MainButtonPress:						
								this.objectButtonPress.audio.clip = this.audioButtonPress;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.volume=GameData.soundVolume;
								this.objectButtonPress.audio.Play ();
								break;
						case AUDIO_NAME.OtherButtonPress:						
								this.objectButtonPress.audio.clip = this.audioOtherButtonPress;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.volume=GameData.soundVolume;
								this.objectButtonPress.audio.Play ();
								break;
						case AUDIO_NAME.CareerModeSelect:						
								this.objectButtonPress.audio.clip = this.audioCareerModeSelect;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.volume=GameData.soundVolume;
								this.objectButtonPress.audio.Play ();
								break;
						case AUDIO_NAME.QuickRaceSelect:						
								this.objectButtonPress.audio.clip = this.audioQuickRaceSelect;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.volume=GameData.soundVolume;
								this.objectButtonPress.audio.Play ();
								break;						
						// Scene ambience loops on objectScence; MainScence and SelectMotorScence
						// replace each other there.
						case AUDIO_NAME.SelectMotorScence:						
								this.objectScence.audio.clip = this.audioSelectMotorScence;
								this.objectScence.audio.loop = true;
								this.objectScence.audio.volume=GameData.soundVolume;
								this.objectScence.audio.Play ();
								break;
						case AUDIO_NAME.MainScence:						
								this.objectScence.audio.clip = this.audioMianScence;
								this.objectScence.audio.loop = true;
								this.objectScence.audio.volume=GameData.soundVolume;
								this.objectScence.audio.Play ();
								break;
						case AUDIO_NAME.SelectCardPress:						
								this.objectButtonPress.audio.clip = this.audioSelectCardPress;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.volume=GameData.soundVolume;
								this.objectButtonPress.audio.Play ();
								break;
				
						case AUDIO_NAME.RemoveCardPress:						
								this.objectButtonPress.audio.clip = this.audioRemoveCardPress;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.volume=GameData.soundVolume;
								this.objectButtonPress.audio.Play ();
								break;
						case AUDIO_NAME.ShowBuyCoins:						
								this.objectButtonPress.audio.clip = this.audioShowBuyCoins;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.volume=GameData.soundVolume;
								this.objectButtonPress.audio.Play ();
								break;
						case AUDIO_NAME.BuyCoinsPress:						
								this.objectButtonPress.audio.clip = this.auidoBuyCoinsPress;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.volume=GameData.soundVolume;
								this.objectButtonPress.audio.Play ();
								break;
						case AUDIO_NAME.SelectMotor:							
								this.objectButtonPress.audio.clip = this.audioSelctMotorPress;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.volume=GameData.soundVolume;
								this.objectButtonPress.audio.Play ();
								break;
						default:
								break;
						}
				}
	}
	
	public override void SetMusicVolume()
	{						
		if (GameData.isMusicing) {
			// Adjusts the running music in place, or starts it from the beginning at the new
			// volume when it is not playing.
			if(this.objectMusicMenu.audio.isPlaying)
			{
				this.objectMusicMenu.audio.volume=GameData.musicVolume;
			}else{				
				playSound (AUDIO_NAME.Music_Menu);
			}
		}
	}

	/// <summary>
	/// When the click source is idle, this plays the main click clip at GameData.soundVolume;
	/// otherwise only the running clip's volume is updated.
	/// </summary>
	public override void SetSoundVolume()
	{		
		if (GameData.isSounding) {
			if(this.objectButtonPress.audio.isPlaying)
			{
				this.objectButtonPress.audio.volume=GameData.soundVolume;
			}else{				
				playSound (AUDIO_NAME.MainButtonPress);
			}
		}
	}

	/// <summary>
	/// Only MainButtonPress stops the click source; the other click names reach the default and do
	/// nothing.
	/// </summary>
	public override void stopSound(AUDIO_NAME soundType)
	{
		switch (soundType) {
		case AUDIO_NAME.Music_Menu:
				this.objectMusicMenu.audio.Stop ();
				break;
			
		case AUDIO_NAME.MainScence:
		case AUDIO_NAME.SelectMotorScence:
				this.objectScence.audio.Stop ();
				break;
			
		case AUDIO_NAME.MainButtonPress:
				this.objectButtonPress.audio.Stop ();
				break;
						
			default:
				break;
		}
	}

	
	/// <summary>
	/// Stops only the menu music; scene ambience and clicks keep playing, and no flag changes.
	/// </summary>
	public override void stopAllSounds()
	{		
		this.objectMusicMenu.audio.Stop ();
	}
	public override void turnOffMusic()
	{
		// The snapshot is taken before pausing. A second call while paused sets the flag false,
		// and turnOnMusic will then not resume the music.
		this.isMusicMenuPlaying = this.objectMusicMenu.audio.isPlaying;
		if(this.isMusicMenuPlaying)
		{
			this.objectMusicMenu.audio.Pause ();
		}
	}
	
	public override void turnOnMusic()
	{
		// Does not check GameData.isMusicing; it replays only if the last turnOffMusic or
		// pauseSounds saw the music playing.
		if(this.isMusicMenuPlaying)
		{
			this.objectMusicMenu.audio.Play ();
		}
	}	
	public override void pauseSounds()
	{
		// With no guard, a second call sees the paused sources as not playing and resets both
		// flags, so resumeSounds then plays nothing.
		this.isMusicMenuPlaying = this.objectMusicMenu.audio.isPlaying;
		this.isobjectScencePlaying = this.objectScence.audio.isPlaying;
		if(this.isMusicMenuPlaying)
			{
				this.objectMusicMenu.audio.Pause ();
			}
		if(this.isobjectScencePlaying)
		{
			this.objectScence.audio.Pause ();
		}	
	}
	
	public override void resumeSounds()
	{		
		// The flags keep their values after resuming, so a later resume without a new pause calls
		// Play on the same sources again.
		if (this.isMusicMenuPlaying) {
						this.objectMusicMenu.audio.Play ();
		}
		if(this.isobjectScencePlaying)
		{
			this.objectScence.audio.Play ();
		}
	}
}
