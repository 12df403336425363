/*
 * Saves coins and a selected motor, registers six boat prefabs as resources and sets a 1600x960
 * screen, then boots and checks what boot sets up. The checks cover saved progress, six players on
 * alternating sides, the prefabs in order, the screen scale, a single GameManager and the activity
 * calls made at start.
 */
using UnityEngine;
using Xunit;

public class BootTest : GameTest
{
    [Fact]
    public void BootLoadsSavedProgressAndSetsUpPlayersPrefabsAndActivity()
    {
        GameData.SaveConis(1234);
        PlayerPrefs.SetInt("SelectMotor", 3);
        GameObject[] boats = new GameObject[6];
        string[] names = { "MotorOne", "MotorTwo", "MotorThird", "MotorFour", "MotorFive", "MotorSix" };
        for (int i = 0; i < 6; i++) boats[i] = UnityHost.Prefab(names[i]);
        for (int i = 0; i < 6; i++) UnityHost.RegisterResource(names[i], boats[i]);
        UnityHost.SetScreen(1600, 960);

        Boot();

        Assert.Equal(1234, GameManager.playerCoins);
        Assert.Equal(3, GameManager.currentSelectMotor);
        Assert.Equal(6, GameManager.AllPlayer.Length);
        for (int i = 0; i < 6; i++)
        {
            // Sides alternate by index: 0, 1, 0, 1, 0, 1.
            Assert.Equal(i % 2, GameManager.AllPlayer[i].sideNum);
            Assert.Same(boats[i], GameManager.motorPrefabObjects[i]);
        }
        Assert.Equal(2f, GameManager.ScreenScale.x);
        GameManager first = GameManager.GameManagerScript;
        GameManager second = Make<GameManager>("Copy");
        // A second GameManager does not survive its creation, and the first stays the singleton.
        Assert.True(second == null);
        Assert.Same(first, GameManager.GameManagerScript);
        Assert.Contains("InitDefault()", AndroidActivity.current.calls);
        Assert.Contains("internalStartBilling()", AndroidActivity.current.calls);
        NoErrors();
    }
}
