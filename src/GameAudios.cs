/*
 * Plays the race scene's audio by picking an AudioSource and clip for each AUDIO_NAME, setting
 * looping, and scaling volume by GameData.soundVolume or GameData.musicVolume. The component
 * registers itself with AudioController on Awake and clears that registration on OnDisable, so
 * callers reach it only while it is enabled. pauseSounds records which sources were playing, and
 * resumeSounds calls Play on just those; isPause keeps a second pause from overwriting that
 * record. Names this class does not handle fall through to empty defaults, and turnOffMusic and
 * turnOnMusic stay the base no-ops.
 */
using UnityEngine;

public class GameAudios : Audios 
{	
	/// <summary>
	/// Each GameObject must carry an AudioSource, reached through the audio shortcut. Some names
	/// share one source, so starting one clip cuts off whatever that source was playing.
	/// </summary>
	public GameObject objectButtonPress;				
	public GameObject objectScenceMusic;		
	public GameObject objectMotorEngine;		
	public GameObject objectMotorColide;		
	public GameObject objectCountDown;		
	public GameObject objectNitrol;		
	public GameObject objectWaterSplash;		
	public GameObject objectGameOver;	

	public AudioClip audioMusicScence;			
	public AudioClip audioButtonPress;			
	public AudioClip audioOtherButtonPress;										
	public AudioClip audioMotorEngine;				
	public AudioClip audioMotorColide;				
	public AudioClip audioCountDown;	
	public AudioClip audioNitrol;		
	public AudioClip audioWaterSplash;
	public AudioClip audioGameOver;			
	public AudioClip audioAddNitrol;


	/// <summary>
	/// Snapshot flags filled by pauseSounds and read by resumeSounds. isMotorEnginePlaying is also
	/// read by SetSoundVolume, and stopSound clears the engine, music and splash flags.
	/// </summary>
	private bool isPause=false;
	private bool isScenceMusicPlaying=false;
	private bool isButtonPressPlaying=false;
	private bool isMotorEnginePlaying=false;
	private bool isMotorColidePlaying=false;
	private bool isCountDownPlaying=false;
	private bool isNitrolPlaying=false;
	private bool isWaterSplashPlaying=false;	
	private bool isGameOverPlaying=false;

	void Awake()
	{		
		// Makes this component the target of every AudioController call, replacing any earlier
		// registration.
		AudioController.init (this);
	}

	void OnDisable()
	{		
		// Clears the shared reference on disable, even if another component registered after this
		// one.
		AudioController.Remove ();
	}

	public override  void playSound(AUDIO_NAME soundType)
	{		
		// Music and effects are gated by separate flags. Music_Menu appears only in this first
		// switch, so it plays when music is on even if effects are off.
		if (GameData.isMusicing) {
			switch (soundType) {
				case AUDIO_NAME.Music_Menu:
					this.objectScenceMusic.audio.clip=this.audioMusicScence;
					this.objectScenceMusic.audio.loop=true;
					this.objectScenceMusic.audio.Play ();
					this.objectScenceMusic.audio.volume=GameData.musicVolume;
					break;
			}
		}

		if (GameData.isSounding) {
						switch (soundType) {
						case AUDIO_NAME.MainButtonPress:
								this.objectButtonPress.audio.clip = this.audioButtonPress;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.Play ();
								this.objectButtonPress.audio.volume = GameData.soundVolume;
								break;
						case AUDIO_NAME.OtherButtonPress:
								this.objectButtonPress.audio.clip = this.audioOtherButtonPress;
								this.objectButtonPress.audio.loop = false;
								this.objectButtonPress.audio.Play ();
								this.objectButtonPress.audio.volume = GameData.soundVolume;
								break;																	
						case AUDIO_NAME.CountDown:
								this.objectCountDown.audio.clip = this.audioCountDown;
								this.objectCountDown.audio.loop = false;
								this.objectCountDown.audio.Play ();
								this.objectCountDown.audio.volume = GameData.soundVolume;
								break;
						// Loops until stopSound(Nitrol) or stopAllSounds stops this source.
						case AUDIO_NAME.Nitrol:						
								this.objectNitrol.audio.clip = this.audioNitrol;
								this.objectNitrol.audio.loop = true;
								this.objectNitrol.audio.Play ();
								this.objectNitrol.audio.volume = GameData.soundVolume;
								break;
						case AUDIO_NAME.GameOver:												
								this.objectGameOver.audio.clip = this.audioGameOver;
								this.objectGameOver.audio.loop = false;
								this.objectGameOver.audio.Play ();
								this.objectGameOver.audio.volume = GameData.soundVolume;
								break;	
					// Shares objectGameOver with the GameOver clip, so one replaces the other on
					// that source.
					case AUDIO_NAME.ADD_Nitrol:												
						this.objectGameOver.audio.clip = this.audioAddNitrol;
						this.objectGameOver.audio.loop = false;
						this.objectGameOver.audio.Play ();
						this.objectGameOver.audio.volume = GameData.soundVolume;
						break;	
						default:
								break;
						}
				}		
	}	

	public override void SetMusicVolume()
	{						
		if (GameData.isMusicing) {
			// If the music is already playing only its volume changes; otherwise playSound starts
			// it from the beginning at the new volume.
			if(this.objectScenceMusic.audio.isPlaying)
			{
				this.objectScenceMusic.audio.volume=GameData.musicVolume;
			}else{				
				playSound (AUDIO_NAME.Music_Menu);
			}
		}
	}

	public override void SetSoundVolume()
	{		
		// isMotorEnginePlaying becomes true only in pauseSounds. Whenever it is false, this starts
		// the engine loop with volume 0 and pitch 0, provided GameData.isSounding is on.
		if (!this.isMotorEnginePlaying) {
			PlaySoundsVolumeAndPitch (AUDIO_NAME.MotorEngine, 0, 0);
		} 
	}	

	public override void PlaySoundsVolume(AUDIO_NAME soundType,float f)
	{		
		if (GameData.isSounding) {
			switch (soundType) {				
				case AUDIO_NAME.MotorColide:
					this.objectMotorColide.audio.clip = this.audioMotorColide;
					this.objectMotorColide.audio.loop = false;
					// f is a per-call factor on the global volume: f = 0.5 with soundVolume 0.8
					// gives 0.4.
					this.objectMotorColide.audio.volume = f*GameData.soundVolume;
					this.objectMotorColide.audio.Play ();				
					break;
				case AUDIO_NAME.MotorSplashWater:						
					this.objectWaterSplash.audio.clip = this.audioWaterSplash;
					this.objectWaterSplash.audio.loop = true;
					this.objectWaterSplash.audio.volume = f*GameData.soundVolume;
					this.objectWaterSplash.audio.Play ();				
					break;
				default:
					break;
			}
		}		
	}

	public override  void PlaySoundsVolumeAndPitch(AUDIO_NAME soundType,float f,float f1)
	{		
		if (GameData.isSounding) {
			switch (soundType) {
			case AUDIO_NAME.MotorEngine:
				this.objectMotorEngine.audio.clip = this.audioMotorEngine;
				this.objectMotorEngine.audio.loop = true;
				this.objectMotorEngine.audio.volume = f*GameData.soundVolume;
				// f1 is applied to pitch unscaled, while f is multiplied by GameData.soundVolume
				// as in the other volume methods.
				this.objectMotorEngine.audio.pitch = f1;
				this.objectMotorEngine.audio.Play ();
				break;			
			default:
				break;
			}
		} 
	}

	public override void SetSoundsVolume(AUDIO_NAME soundType,float f)
	{
		// Only changes the volume of sources that may already be playing; nothing is started, and
		// the factor is applied to the current GameData.soundVolume.
		if (GameData.isSounding) {
			switch (soundType) {
			case AUDIO_NAME.MotorColide:						
				this.objectMotorColide.audio.volume = f*GameData.soundVolume;				
				break;
			case AUDIO_NAME.MotorSplashWater:					
				this.objectWaterSplash.audio.volume = f*GameData.soundVolume;				
				break;
			default:
				break;
			}
		}
	}

	public override void SetSoundsVolumeAndPitch(AUDIO_NAME soundType,float f,float f1)
	{		
		// Unlike SetSoundsVolume, this is not gated by GameData.isSounding, so engine volume and
		// pitch update even while effects are off.
		switch (soundType) {		
		case AUDIO_NAME.MotorEngine:				
			this.objectMotorEngine.audio.volume = f*GameData.soundVolume;
			this.objectMotorEngine.audio.pitch = f1;				
			break;
		default:
			break;
		}
	}

	public override void stopSound(AUDIO_NAME soundType)
	{
		// MainButtonPress and OtherButtonPress share a source, as do ADD_Nitrol and GameOver.
		// Stopping either name stops whichever clip that source holds.
		switch (soundType) {
		case AUDIO_NAME.MainButtonPress:
		case AUDIO_NAME.OtherButtonPress:
				this.objectButtonPress.audio.Stop ();
				break;
			
		case AUDIO_NAME.MotorEngine:
				this.isMotorEnginePlaying=false;
				this.objectMotorEngine.audio.Stop ();
				break;
			
		case AUDIO_NAME.MotorColide:
				this.objectMotorColide.audio.Stop ();
				break;
			
		case AUDIO_NAME.CountDown:
				this.objectCountDown.audio.Stop ();
				break;
			
		case AUDIO_NAME.Nitrol:
				this.objectNitrol.audio.Stop ();
				break;
			
		case AUDIO_NAME.Music_Menu:
				this.isScenceMusicPlaying=false;
				this.objectScenceMusic.audio.Stop ();
				break;
			
			case AUDIO_NAME.MotorSplashWater:
				this.isWaterSplashPlaying=false;
				this.objectWaterSplash.audio.Stop ();
				break;
		case AUDIO_NAME.ADD_Nitrol:
		  case AUDIO_NAME.GameOver:
				this.objectGameOver.audio.Stop ();
				break;						
			
			default:
				break;
		}
	}

	
	/// <summary>
	/// Stops six sources; objectWaterSplash and objectGameOver are left as they are, and no
	/// snapshot flag changes.
	/// </summary>
	public override void stopAllSounds()
	{		
		this.objectButtonPress.audio.Stop ();
		this.objectMotorEngine.audio.Stop ();
		this.objectMotorColide.audio.Stop ();
		this.objectCountDown.audio.Stop ();
		this.objectNitrol.audio.Stop ();
		this.objectScenceMusic.audio.Stop ();
	
	}



	public override void pauseSounds()
	{
		// While paused, sources report isPlaying as false. Without this guard, a second pause
		// before a resume would overwrite the snapshot and lose what to restart.
		if (!this.isPause) {
			this.isScenceMusicPlaying = this.objectScenceMusic.audio.isPlaying;
			this.isButtonPressPlaying = this.objectButtonPress.audio.isPlaying;
			this.isMotorEnginePlaying = this.objectMotorEngine.audio.isPlaying;
			this.isMotorColidePlaying = this.objectMotorColide.audio.isPlaying;
			this.isCountDownPlaying = this.objectCountDown.audio.isPlaying;
			this.isNitrolPlaying = this.objectNitrol.audio.isPlaying;	
			// objectGameOver is neither recorded nor paused here.
			this.isWaterSplashPlaying=this.objectWaterSplash.audio.isPlaying;
		
			if (this.isScenceMusicPlaying) {
				this.objectScenceMusic.audio.Pause ();
			}

			if (this.isButtonPressPlaying) {
				this.objectButtonPress.audio.Pause ();
			}
						
			if (this.isMotorEnginePlaying) {
				this.objectMotorEngine.audio.Pause ();
			}
			
			if (this.isMotorColidePlaying) {
				this.objectMotorColide.audio.Pause ();
			}
			
			if (this.isCountDownPlaying) {
				this.objectCountDown.audio.Pause ();
			}
			
			if (this.isNitrolPlaying) {			
				this.objectNitrol.audio.Pause ();
			}	
			if (this.isWaterSplashPlaying) {			
				this.objectWaterSplash.audio.Pause ();
			}			
			this.isPause = true;
		}
	}

	public override void resumeSounds()
	{
		// Calls Play on each source whose flag the last pause recorded. It does not check isPause,
		// so calling it without a preceding pause acts on the older flags.
		if (this.isScenceMusicPlaying) {
			this.objectScenceMusic.audio.Play ();
		}
		
		if (this.isButtonPressPlaying) {
			this.objectButtonPress.audio.Play ();
		}
		
		if (this.isMotorEnginePlaying) {
			this.objectMotorEngine.audio.Play ();
		}
		
		if (this.isMotorColidePlaying) {
			this.objectMotorColide.audio.Play ();
		}
		
		if (this.isCountDownPlaying) {
			this.objectCountDown.audio.Play ();
		}
		
		if (this.isNitrolPlaying) {			
			this.objectNitrol.audio.Play ();
		}	
		if (this.isWaterSplashPlaying) {			
			this.objectWaterSplash.audio.Play ();
		}
		// Clearing isPause lets the next pauseSounds take a fresh snapshot.
		this.isPause = false;
	}		
}
