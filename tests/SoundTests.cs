/*
 * Builds scene sound players by reflection and checks that the static AudioController calls reach
 * whichever Audios object the current scene has. The tests also check that music and effects
 * follow the volume settings saved through GameData, that pause and resume restart only what was
 * playing, and which sources stopAllSounds leaves alone. Calls made when no scene sound player
 * exists must raise no errors.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static AudioController;
using A = AUDIO_NAME;

// A scene's sound player as the editor sets it up: each source object with an AudioSource, each clip named by its field.
static class SoundScene
{
    /// <summary>
    /// Each AudioClip field gets a clip named after the field, and each GameObject field gets its
    /// own object with an AudioSource. The player stays inactive until all of them are set.
    /// </summary>
    public static T Build<T>() where T : Audios
    {
        GameObject g = new GameObject(typeof(T).Name) { active = false };
        T a = g.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(AudioClip)) f.SetValue(a, new AudioClip { name = f.Name });
            if (f.FieldType != typeof(GameObject)) continue;
            GameObject s = new GameObject(f.Name);
            s.AddComponent<AudioSource>();
            f.SetValue(a, s);
        }
        g.active = true;
        return a;
    }

    /// <summary>
    /// Reads the GameObject in the field named "object" plus the given name; an unknown name makes
    /// GetField return null and the GetValue call throw.
    /// </summary>
    public static AudioSource Src(this Audios a, string field) => ((GameObject)a.GetType().GetField("object" + field).GetValue(a)).audio;
}

public class SoundTests : GameTest
{
    /// <summary>
    /// Reports isPlaying for each named source, in the order given.
    /// </summary>
    static bool[] Playing(Audios a, params string[] fields) => System.Array.ConvertAll(fields, f => a.Src(f).isPlaying);

    [Fact]
    public void ControllerPlaysThroughTheAudiosOfTheSceneAndIgnoresCallsWithNone()
    {
        UnityHost.RegisterScene("MainScene", () => { SoundScene.Build<MainAudios>(); Make<MainScenceManger>(); });
        UnityHost.RegisterScene("TrackOne", () => SoundScene.Build<GameAudios>());
        // Played before any scene has a sound player, so the call must be ignored.
        playSound(A.MainButtonPress);
        Application.LoadLevel("MainScene");
        MainAudios menu = GameObject.Find("MainAudios").GetComponent<MainAudios>();
        UnityHost.Frame();
        Assert.True(menu.Src("MusicMenu").isPlaying);
        playSound(A.MainButtonPress);
        Assert.True(menu.Src("ButtonPress").isPlaying);
        Assert.Same(menu.audioButtonPress, menu.Src("ButtonPress").clip);
        Application.LoadLevel("TrackOne");
        GameAudios race = GameObject.Find("GameAudios").GetComponent<GameAudios>();
        playSound(A.CountDown);
        Assert.True(race.Src("CountDown").isPlaying);
        Application.LoadLevel("Loading");
        // The Loading scene has no sound player, so these calls are expected to do nothing.
        playSound(A.CountDown);
        pauseSounds();
        SetMusicVolume();
        NoErrors();
    }

    [Fact]
    public void MusicAndEffectsEachFollowTheirSettingAndVolume()
    {
        // Music setting 0 and effects setting 51 are read by init; 51/255 is 0.2, so the Nitrol
        // volume is 0.2 and a 0.5 request gives 0.5*0.2 = 0.1.
        PlayerPrefs.SetInt("Music0", 0);
        PlayerPrefs.SetInt("Music1", 51);
        GameData.init();
        GameAudios race = SoundScene.Build<GameAudios>();
        playSound(A.Music_Menu);
        playSound(A.Nitrol);
        playSoundVolume(A.MotorColide, 0.5f);
        Assert.Equal(new[] { false, true, true }, Playing(race, "ScenceMusic", "Nitrol", "MotorColide"));
        Assert.Equal(0.2f, race.Src("Nitrol").volume, 5);
        Assert.Equal(0.1f, race.Src("MotorColide").volume, 5);
        // Saving the music setting starts the scene music at once: 102/255 = 0.4 and 204/255 =
        // 0.8, while 0 stops it.
        GameData.SaveMusic(102, 0);
        Assert.True(race.Src("ScenceMusic").isPlaying);
        Assert.Equal(0.4f, race.Src("ScenceMusic").volume, 5);
        GameData.SaveMusic(204, 0);
        Assert.Equal(0.8f, race.Src("ScenceMusic").volume, 5);
        GameData.SaveMusic(0, 0);
        Assert.False(race.Src("ScenceMusic").isPlaying);
        // With the settings (0,1), neither effect starts; after (255,1) the engine is found
        // playing at volume 0, and SetSoundsVolumeAndPitch then sets both values directly.
        GameData.SaveMusic(0, 1);
        playSound(A.CountDown);
        playSoundVolumeAndPitch(A.MotorEngine, 1, 1);
        Assert.Equal(new[] { false, false }, Playing(race, "CountDown", "MotorEngine"));
        GameData.SaveMusic(255, 1);
        Assert.True(race.Src("MotorEngine").isPlaying);
        Assert.Equal(0f, race.Src("MotorEngine").volume);
        SetSoundsVolumeAndPitch(A.MotorEngine, 0.5f, 1.2f);
        Assert.Equal((0.5f, 1.2f), (race.Src("MotorEngine").volume, race.Src("MotorEngine").pitch));
        Object.Destroy(race.gameObject);

        MainAudios menu = SoundScene.Build<MainAudios>();
        GameData.SaveMusic(0, 0);
        playSound(A.Music_Menu);
        // In the menu, the Scence sound plays even with music set to 0, while the menu music
        // follows the setting.
        playSound(A.MainScence);
        Assert.Equal(new[] { false, true }, Playing(menu, "MusicMenu", "Scence"));
        GameData.SaveMusic(51, 0);
        Assert.True(menu.Src("MusicMenu").isPlaying);
        Assert.Equal(0.2f, menu.Src("MusicMenu").volume, 5);
        GameData.SaveMusic(0, 0);
        Assert.False(menu.Src("MusicMenu").isPlaying);
        GameData.SaveMusic(102, 1);
        Assert.True(menu.Src("ButtonPress").isPlaying);
        Assert.Equal(0.4f, menu.Src("ButtonPress").volume, 5);
        NoErrors();
    }

    [Fact]
    public void PauseAndResumeRestartExactlyWhatWasPlaying()
    {
        string[] sources = { "ScenceMusic", "ButtonPress", "MotorEngine", "MotorColide", "CountDown", "Nitrol", "WaterSplash" };
        GameAudios race = SoundScene.Build<GameAudios>();
        playSound(A.Music_Menu);
        playSoundVolume(A.MotorSplashWater, 1);
        playSoundVolumeAndPitch(A.MotorEngine, 1, 1);
        playSound(A.Nitrol);
        pauseSounds();
        // The second pause, with nothing playing, must not erase the set saved by the first, so
        // resume still restarts music, nitro and splash.
        Assert.DoesNotContain(true, Playing(race, sources));
        pauseSounds();
        // A sound stopped while paused stays stopped on resume.
        stopSound(A.MotorEngine);
        resumeSounds();
        Assert.Equal(new[] { true, false, false, false, false, true, true }, Playing(race, sources));
        Object.Destroy(race.gameObject);

        MainAudios menu = SoundScene.Build<MainAudios>();
        // SelectMotorScence plays through the Scence source; resume restarts it but not the menu
        // music.
        playSound(A.SelectMotorScence);
        pauseSounds();
        Assert.False(menu.Src("Scence").isPlaying);
        resumeSounds();
        Assert.Equal(new[] { false, true }, Playing(menu, "MusicMenu", "Scence"));
        NoErrors();
    }

    [Fact]
    public void StopAllSoundsStopsTheListedSources()
    {
        GameAudios race = SoundScene.Build<GameAudios>();
        foreach (AUDIO_NAME n in new[] { A.Music_Menu, A.MainButtonPress, A.CountDown, A.Nitrol, A.GameOver })
            playSound(n);
        playSoundVolume(A.MotorColide, 1);
        playSoundVolume(A.MotorSplashWater, 1);
        playSoundVolumeAndPitch(A.MotorEngine, 1, 1);
        stopAllSounds();
        // WaterSplash and GameOver are the two sources expected to keep playing.
        Assert.Equal(new[] { false, false, false, false, false, false, true, true },
            Playing(race, "ScenceMusic", "ButtonPress", "MotorEngine", "MotorColide", "CountDown", "Nitrol", "WaterSplash", "GameOver"));
        Object.Destroy(race.gameObject);

        MainAudios menu = SoundScene.Build<MainAudios>();
        playSound(A.Music_Menu);
        playSound(A.MainScence);
        stopAllSounds();
        Assert.Equal(new[] { false, true }, Playing(menu, "MusicMenu", "Scence"));
        NoErrors();
    }
}
