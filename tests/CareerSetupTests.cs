/*
 * Calls GameManager's career setup for a chosen topic and level and checks the globals it fills:
 * scene, race type, player count, laps, opponent boats, sides, start grid, time targets and
 * rewards. Further tests cover bought upgrades, the one-time boosts from AddCardEffect and their
 * undoing by GameReStart, and HelpMode. The static import lets GameManager's fields and methods be
 * used unqualified.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameManager;

public class CareerSetupTests : GameTest
{
    /// <summary>
    /// The topic and level are set first because CareerModeLevel reads them.
    /// </summary>
    static void Level(int topic, int level)
    {
        currentTopic = topic;
        currentLevel = level;
        CareerModeLevel();
    }

    /// <summary>
    /// The performance row of the player's selected boat.
    /// </summary>
    static float[] Boat => currentMotorPerformaceParameter[currentSelectMotor];
    /// <summary>
    /// Rounded to three decimals so that values from float arithmetic compare exactly.
    /// </summary>
    static float[] SpeedAndBoost => new[] { MathF.Round(Boat[6], 3), MathF.Round(Boat[12], 3) };
    static int[] Of(Func<MotorPlayer, int> f) => Array.ConvertAll(AllPlayer, p => f(p));

    [Fact]
    public void CareerLevelTakesSceneTypePlayersLapsAiTargetsAndRewardsFromTheTables()
    {
        // Saved before Boot so the player's boat is 2.
        PlayerPrefs.SetInt("SelectMotor", 2);
        Boot();
        Level(1, 2);
        // Topic 1, level 2 gives scene 4, TrackThird and a normal race.
        Assert.Equal((4, "TrackThird", RaceType.RACETYPE.RACING_TYPE), (currentScence, nextScence, raceType));
        Assert.Equal((6, 6, 3), (numPlayers, orginPlayers, lapNum));
        // the leader 3 + 1, each next one a fifth of its byte of 0x0A0F0005 lower, never below 0
        Assert.Equal(new[] { 2, 4, 2, 0, 0, 0 }, Of(p => p.motorPerformanceID));
        Assert.Equal(new[] { 0, 0, 1, 0, 1, 0 }, Of(p => p.sideNum));
        // The player, entry 0, starts at position 5, the last of six.
        Assert.Equal(new[] { 5, 0, 1, 2, 3, 4 }, playerStartPosition);
        Assert.Equal(2, AllPlayer[0].motorType);
        // Six distinct types, so no two boats share one.
        Assert.Equal(6, Of(p => p.motorType).Distinct().Count());
        Assert.Equal(new[] { 0, 1, 2 }, needValue);
        Assert.Equal(new[] { 800, 500, 200 }, rewardConis[..3]);
        NoErrors();
    }

    [Fact]
    public void ClockAndTimeTargetsComeFromLevelOrTrackAndGrowOnSlowDevices()
    {
        Boot();
        Level(0, 4);                                  // survival: 0x0E0B0000 -> 14 s, then 11 s more
        Assert.Equal((14, 11), (GetElimationTime(), GetElimationAddTime()));
        Level(0, 1);
        // Time targets for topic 0, level 1 on the default screen.
        Assert.Equal(new[] { 41, 44, 49 }, needValue);
        // On a 480 by 320 screen each target grows by 3: 41, 44 and 49 become 44, 47 and 52.
        UnityHost.SetScreen(480, 320);
        Level(0, 1);
        Assert.Equal(new[] { 44, 47, 52 }, needValue);
        Level(0, 4);
        Assert.Equal(new[] { 19, 15, 0 }, needValue);
        // The survival clock goes from 14 to 16 and the added time from 11 to 13 on this screen.
        Assert.Equal((16, 13), (GetElimationTime(), GetElimationAddTime()));
        GameMode.SetGameMode(GameMode.GAMEMODE.QUICKRACE);
        currentScence = 2;                            // 39.3 / 4 + 4 (+ 2 on a fast device)
        Assert.Equal(14, GetElimationTime());
        UnityHost.SetScreen(800, 480);
        // Moving to 800 by 480 alone takes the quick-race clock for scene 2 from 14 down to 12.
        Assert.Equal(12, GetElimationTime());
        Assert.InRange(GetElimationAddTime(), 11, 13);
        GameMode.SetGameMode(GameMode.GAMEMODE.HELP);
        // In HELP mode both values are 0.
        Assert.Equal((0, 0), (GetElimationTime(), GetElimationAddTime()));
    }

    [Fact]
    public void PlayerBoatCarriesEachBoughtUpgrade()
    {
        PlayerPrefs.SetInt("SelectMotor", 2);
        // Boat 2 gets upgrade levels 1 to 4 on stats 0 to 3.
        for (int stat = 0; stat < 4; stat++) GameData.SaveMotorUpdateLevel(2, stat, stat + 1);
        Boot();
        Level(0, 0);
        Assert.Equal(new[] { 274f, 590f, 11.6f, 5.1f }, new[] { Boat[6], Boat[2], Boat[11], Boat[12] });
    }

    [Fact]
    public void BoughtBoostsApplyOnceAndGameReStartUndoesThem()
    {
        Boot();
        Level(0, 0);                                  // four boats, the player starts last
        // AddCardEffect applies the stored count once and then resets it to 0.
        GameData.SaveTempAddSkill(15);
        AddCardEffect();
        // Against the baseline of 240 and 3, the boost gives 264 and 4.5.
        Assert.Equal(new[] { 264f, 4.5f }, SpeedAndBoost);
        // The player, in slot 3 without the boost, trades places with the boat in slot 1.
        Assert.Equal(new[] { 1, 0, 3, 2 }, playerStartPosition[..4]);
        Assert.Equal(MAX_NITROL, AllPlayer[0].nitro);
        Assert.Equal(0, GameData.ReadTempAddSkill());
        Assert.Contains("flurrySend(WhoUseCardEffect)", AndroidActivity.current.calls);

        // GameReStart returns speed, start grid and nitro to their unboosted values.
        GameReStart();
        Assert.Equal(new[] { 240f, 3f }, SpeedAndBoost);
        Assert.Equal(new[] { 3, 0, 1, 2 }, playerStartPosition[..4]);
        Assert.Equal(0f, AllPlayer[0].nitro);
        // With the stored count at 0, a second call changes nothing and sends no further report.
        AddCardEffect();
        Assert.Equal(new[] { 240f, 3f }, SpeedAndBoost);
        Assert.Single(AndroidActivity.current.calls, c => c.StartsWith("flurrySend"));

        Level(1, 2);                                  // six boats: the player moves up to second
        GameData.SaveTempAddSkill(4);
        AddCardEffect();
        Assert.Equal(new[] { 1, 0, 3, 2, 5, 4 }, playerStartPosition);
    }

    [Fact]
    public void HelpModeIsALoneTimeRunOnTheFirstTrack()
    {
        Boot();
        Level(3, 2);
        HelpMode();
        // HelpMode replaces topic 3, level 2 with scene 0, TrackOne, one player, one lap and start
        // slot 0.
        Assert.Equal((0, "TrackOne", 1, 1, 0), (currentScence, nextScence, numPlayers, lapNum, playerStartPosition[0]));
        Assert.Equal((RaceType.RACETYPE.TIME_TYPE, GameMode.GAMEMODE.HELP), (RaceType.GetCurrentRaceType(), GameMode.GetCurrentGameMode()));
    }
}
