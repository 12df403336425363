/*
 * Base MonoBehaviour whose virtual methods all do nothing, so AudioController can call any
 * operation on any subclass. A subclass overrides only the operations its scene supports, and the
 * rest stay silent no-ops.
 */
using UnityEngine;

public class Audios : MonoBehaviour {
	
	public virtual void SetMusicVolume()
	{				
	}

	public virtual void SetSoundVolume()
	{		
	}
	
	public virtual void playSound(AUDIO_NAME soundType)
	{		
	}
	
	public virtual void stopSound(AUDIO_NAME soundType)
	{			
	}

	public virtual void stopAllSounds()
	{		
	}
	
	public virtual void turnOffMusic()
	{
	}
	
	public virtual void turnOnMusic()
	{		
	}

	public virtual void pauseSounds()
	{		
	}

	public virtual void resumeSounds()
	{		
	}

	public virtual void SetSoundsVolume(AUDIO_NAME soundType,float f)
	{		
	}

	public virtual void PlaySoundsVolume(AUDIO_NAME soundType,float f)
	{		
	}

	public virtual  void SetSoundsVolumeAndPitch(AUDIO_NAME soundType,float f,float f1)
	{		
	}

	public virtual  void PlaySoundsVolumeAndPitch(AUDIO_NAME soundType,float f,float f1)
	{		
	}
}
