/*
 * Static entry point that forwards sound and music requests to whichever Audios component last
 * registered itself through init. Each method tests the stored reference with Unity's object truth
 * check. Calls made before init, after Remove, or after that component is destroyed therefore do
 * nothing instead of throwing.
 */
using UnityEngine;

public class AudioController  
{
	/// <summary>
	/// Single shared target: a later init replaces an earlier one, and Remove clears it no matter
	/// which component calls it.
	/// </summary>
	static Audios audios;

	public static  void init(Audios _audios){
		audios = _audios;
	}

	public static  void Remove(){
		audios = null;
	}

	public static void playSound(AUDIO_NAME soundType)
	{		
		if (audios) {		
			audios.playSound (soundType);			
		}
	}

	public static void playSoundVolume(AUDIO_NAME soundType,float f)
	{		
		if (audios) {		
			audios.PlaySoundsVolume (soundType,f);			
		}
	}

	public static void playSoundVolumeAndPitch(AUDIO_NAME soundType,float f,float f1)
	{		
		if (audios) {		
			audios.PlaySoundsVolumeAndPitch (soundType,f,f1);			
		}
	}

	public static void SetSoundsVolume(AUDIO_NAME soundType,float f)
	{		
		if (audios) {		
			audios.SetSoundsVolume (soundType,f);			
		}
	}

	public static void SetSoundsVolumeAndPitch(AUDIO_NAME soundType,float f,float f1)
	{		
		if (audios) {		
			audios.SetSoundsVolumeAndPitch (soundType,f,f1);			
		}
	}
	
	public static void stopSound(AUDIO_NAME soundType)
	{
		if (audios) {
			audios.stopSound(soundType);
		}
	}
	
	public static void stopAllSounds()
	{		
		if (audios) {
			audios.stopAllSounds();
		}
	}

	
	public static void turnOffMusic()
	{
		if (audios) {
			audios.turnOffMusic();
		}
	}

	public static void turnOnMusic()
	{
		if (audios) {
			audios.turnOnMusic();
		}
	}

	public static void pauseSounds()
	{
		if (audios) {
			audios.pauseSounds();
		}
	}

	public static void resumeSounds()
	{	
		if (audios) {
			audios.resumeSounds();
		}
	}

	public static void SetSoundVolume()
	{		
		if (audios) {
			audios.SetSoundVolume();
		}
	}
	
	public static void SetMusicVolume()
	{		
		if (audios) {
			audios.SetMusicVolume();
		}
	}
}
