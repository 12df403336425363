/*
 * Holds the race game's global state in static fields and builds each race from data tables. Awake
 * makes the first instance a persistent singleton, then loads saved data, the player slots and the
 * six motor prefabs. CareerModeLevel, QuickRaceLevel and HelpMode fill AllPlayer,
 * playerStartPosition, numPlayers, lapNum, needValue and rewardConis for the next track.
 * AddCardEffect and GameReStart apply and undo one-race bonuses on the player's parameter row. The
 * online half runs a handshake over Android real-time messages, each "Start" plus a JSON object
 * with a numeric Type: the host shares race info, everyone exchanges motor types, peers measure
 * clock offsets, and the host sends each peer a start time in that peer's own clock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class GameManager : MonoBehaviour 
{
    /// <summary>
    /// Both counts are 6: MAX_PLAYER_COUNT sizes AllPlayer, playerStartPosition and
    /// motorPrefabObjects, and MOTOR_PLAYER_COUNT sizes motorRandType.
    /// </summary>
    public const int MOTOR_PLAYER_COUNT = 6;
	public const int MAX_PLAYER_COUNT = 6;
    public enum ControlType
    {
        G_SENSOR_AUTO_ACC = 0,
        TOUCH_AUTO_ACC = 1
    }
	/// <summary>
	/// Sent back as the Version field by SendCurrentVersion.
	/// </summary>
	public static int version = 1;
    //设置当前控制类型
    public static ControlType currentType = ControlType.G_SENSOR_AUTO_ACC;
	/// <summary>
	/// Value written into the local player's nitro by the ADD_JUMP_HIGHER_SKILL card in
	/// AddCardEffect.
	/// </summary>
	public static float MAX_NITROL = 100.0f;
	/// <summary>
	/// Subtracted from the scaled player value in QuickRaceLevel when picking quickRaceLevel.
	/// </summary>
	private static float playerMotorLowSpeed = 220.0f;
	public static float controlSensitive = 0.5f;
    private const int startTime = 5;
    //全局静态引用
    public static GameManager GameManagerScript = null;
    /// <summary>
    /// One Resources asset name per motor type, loaded in order by InitMotorModel, so index i must
    /// stay matched with motor type i and with the six rows of the player parameter tables.
    /// </summary>
    private static string[] motorPrefabObectName ={"MotorOne","MotorTwo","MotorThird","MotorFour","MotorFive","MotorSix"};
    /// <summary>
    /// Five track scene names. Every lookup halves the scene index first (currentScence &gt;&gt;
    /// 1), so scene values 0..9 pair up onto these: for example, 6 and 7 both give TrackFour.
    /// </summary>
    private static string[] scenceName = { "TrackOne", "TrackTwo", "TrackThird", "TrackFour", "TrackFive" };
    /// <summary>
    /// Track scene name for the coming race, recomputed by every race setup path from
    /// currentScence.
    /// </summary>
    public static string nextScence;
    public static RaceType.RACETYPE raceType;
    /// <summary>
    /// Scratch slot for the start-position swaps in AddCardEffect; QuickRaceLevel declares its own
    /// local temp that hides it.
    /// </summary>
    private static int temp;
    //玩家
    public static MotorPlayer[] AllPlayer;
    //玩家数
    public static int numPlayers = 1;
    /// <summary>
    /// Racer count the current level was built with; GameReStart restores numPlayers from it.
    /// </summary>
    public static int orginPlayers = 6;
    public static bool isReversalTrack = false;
    //比赛圈数
    public static int lapNum = 1;
    //游戏难度
    public static int serialLevel = 0;
    //限时时间
    public static float remainTime = 60; 
    //当前陆续选择的摩托艇类型id
    public static int currentSelectMotor = 0;
    //玩家拥有的金币
    public static int playerCoins = 0;
    //临时增加的技能
    public static int temporarySkill = 0;
    //当前所玩的是第几个主题
    public static int currentTopic = 0;
    //当前主题的当前关ID
    public static int currentLevel = 0;
    //当前的场景
    public static int currentScence = 9; 
    //快速比赛的关卡
    public static int quickRaceLevel = 0;
    //玩家的奖励条件值
    public static int[] needValue = new int[3];
    //获取奖励的多少
    public static int[] rewardConis = new int[4];
    //摩托艇选择界面的物体
    public static GameObject[] MotorShow = new GameObject[6];
    /// <summary>
    /// Per-player ping counters for the clock sync in ReciveSysPeerTime, reset to 0 by
    /// SendSysPeerTime.
    /// </summary>
    public static int[] count = new int[4];
	public static float currentSmoothValue = 0.0f;

	/// <summary>
	/// Matches the eight topic rows present in every career table below.
	/// </summary>
	public static int CARRER_MAX_TOPIC = 8;
	public static bool isFirstEnterGame = true;
	public static int mainState = 0;

	public static float readyGoStateStartTime = 0;
    /// <summary>
    /// Level count for each of the eight topics. Every career table indexed [topic][level] has rows
    /// of exactly these lengths (5,5,5,5,6,6,8,8), so adding a level means extending all of them
    /// together.
    /// </summary>
    public static int[] careerModeLevel = { 5, 5, 5, 5, 6, 6, 8, 8 };
    //玩家的摩托艇的模型预制体
    public static GameObject[] motorPrefabObjects = null;
    /// <summary>
    /// Indexed [topic][level]; row lengths follow careerModeLevel.
    /// </summary>
    public static int[][] PlayerEqualAISpeed = {
                                  new int[]{4, 5, 4, 4, 4 },
                                  new int[]{5, 5, 5, 5, 5 },
                                  new int[]{7, 7, 7, 7, 8 },
                                  new int[]{8, 8, 8, 9, 9},
                                  new int[]{9, 9, 10, 10, 10, 12},
                                  new int[]{14, 13, 14, 14, 15, 15},
                                  new int[]{16, 16, 16, 16, 17, 17, 17, 17},
                                  new int[]{19, 19, 18, 20, 20, 20, 20, 20}};
    /// <summary>
    /// Indexed [topic][level]; row lengths follow careerModeLevel.
    /// </summary>
    public static int[][] AIGreaterPlayerNum ={
                                  new int[]{1,0,1,2,2},
                                  new int[]{2,3,3,4,0},
                                  new int[]{4,4,4,0,4},
                                  new int[]{4,4,4,5,0},
                                  new int[]{5,5,5,5,4,0},
                                  new int[]{5,5,0,0,4,4},
                                  new int[]{4,4,4,0,4,4,4,4},
                                  new int[]{4,4,4,0,5,5,5,5}};
                                  
    /// <summary>
    /// Scene index (0..9) for each career level; CareerModeLevel copies it into currentScence and
    /// halves it to pick the track name.
    /// </summary>
    public static int[][] careerLevelScence = {
                                  new int[]{ 0, 2, 4, 6, 8 },  //休閒圖
                                  new int[]{ 2, 0, 4, 6, 8 },  //沙灘圖
                                  new int[]{ 2, 8, 6, 4, 0 }, 
                                  new int[]{ 6,4,0,8, 2 },   //古碑圖
                                  new int[]{ 9, 6, 1, 3, 0, 4 },
                                  new int[]{ 6, 5, 1, 3, 9, 4 },   //森林叢林圖
                                  new int[]{ 7, 5, 1, 2, 5, 3, 1, 9 },
                                  new int[] {1, 3, 5, 7, 9, 2, 4, 6 } };  //海底世界地圖
    /// <summary>
    /// Lap count for each career level, copied into lapNum by CareerModeLevel.
    /// </summary>
    public static int[][] LevelRaceCount ={
                                  new int[]{2,1,2,10,2},
                                  new int[]{3,2,3,10,2},
                                  new int[]{3,3,2,2,3},
                                  new int[]{3,10,3,10,1},
                                  new int[]{3,2,10,3,10,1},
                                  new int[]{10,3,3,3,3,3},
                                  new int[]{3,10,3,1,2,3,2,10},
                                  new int[]{2,10,3,3,5,5,5,5}};
    /// <summary>
    /// Total racers per level including the player; a value of 1 leaves CareerGenerateAIMotor with
    /// no AI to create.
    /// </summary>
    public static int[][] careerLevelNumPlayer = {
                                   new int[]{4,1,4,4,4},
                                   new int[]{4,4,6,6,1},
                                   new int[]{4,4,6,1,4},
                                   new int[]{4,4,6,6,1},
                                   new int[]{6,1,6,6,6,1},
                                   new int[]{6,6,1,1,6,6},
                                   new int[]{6,6,1,4,4,4,1,6},
                                   new int[]{6,6,6,1,6,6,6,6}
                                                  };
    /// <summary>
    /// Three reward amounts per career level, copied into rewardConis[0..2] by CareerModeLevel.
    /// </summary>
    public static int[][][] careerLevelReWard = new int[][][]{
                                new int [][]{new int[]{500,200,100},new int[]{500,200,100}, new int[]{500,200,100},new int[]{500,200,100},new int[]{500,200,100}}, //沙滩
                                new int [][]{new int[]{800,500,200},new int[]{800,500,200}, new int[]{800,500,200},new int[]{800,500,200},new int[]{800,500,200}}, //小镇
                                new int [][]{new int[]{1000,700,300},new int[]{1000,700,300}, new int[]{1000,700,300},new int[]{1000,700,300},new int[]{1000,700,300}}, //垃圾场
                                new int [][]{new int[]{1200,900,500},new int[]{1200,900,500}, new int[]{1200,900,500},new int[]{1200,900,500},new int[]{1200,900,500}}, //油厂
                                new int [][]{new int[]{1500,1100,800},new int[]{1500,1100,800}, new int[]{1500,1100,800},new int[]{1500,1100,800},new int[]{1500,1100,800},new int[]{1500,1100,800}}, //工艺厂
                                new int [][]{new int[]{1800,1300,1000}, new int[]{1800,1300,1000},new int[]{1800,1300,1000},new int[]{1800,1300,1000}, new int[]{1800,1300,1000},new int[]{1800,1300,1000}}, //水库
                                new int [][]{new int[]{2000,1500,1200}, new int[]{2000,1500,1200},new int[]{2000,1500,1200},new int[]{2000,1500,1200},new int[]{2000,1500,1200},new int[]{2000,1500,1200},new int[]{2000,1500,1200},new int[]{2000,1500,1200}}, //博物馆
                                new int [][]{new int[]{2500,2000,1500}, new int[]{2500,2000,1500},new int[]{2500,2000,1500},new int[]{2500,2000,1500},new int[]{2500,2000,1500},new int[]{2500,2000,1500},new int[]{2500,2000,1500},new int[]{2500,2000,1500}} //大黄峰
                                                               };
    /// <summary>
    /// Three ints per career level. CareerGenerateAIMotor adds 1 to element 0 for the leading AI's
    /// performance id and reads element 2 one byte at a time as successive decrements for the other
    /// AI. GetElimationTime and GetElimationAddTime read bytes 0 and 1 of element 1 through GetNum.
    /// Packed entries therefore hold one value per byte, highest byte first.
    /// </summary>
    public static int[][][] careerSundryValue = {
                                new int [][]{new int[]{-2,0,0x140A0000},new int[]{36,41,46},new int[]{0,0,0x0A0A0000},new int[]{1,0,0x140A0000},new int[]{4,0x0E0B0000,0x14140000 }}, //沙滩
                                new int [][]{new int[]{5,0,0x0A050000},new int[]{4,0x090A0000,0x14140000},new int[]{3,0,0x0A0F0005},new int[]{4,0,0x0F0A0505},new int[]{40,45,50}}, //小镇
                                new int [][]{new int[]{8,0,0x0A0A0000},new int[]{3,0,0x0F140000},new int[]{6,0x0E0B0000,0x0A0A0A0A},new int[]{40,45,50},new int[]{6,0x09080000,0x0A0A0000}}, //垃圾场
                                new int [][]{new int[]{6,0,0x0A0F0000},new int[]{8,0,0x0A050000},new int[]{8,0x0A080000,0x0F140000},new int[]{4,0,0x0A0A0500},new int[]{36,38,40}}, //油厂
                                new int [][]{new int[]{6,0,0x0A0A0A00},new int[]{9,0x0F0A0000,0x0A0A0A0A},new int[]{9,0,0x0A0F0A00},new int[]{9,0,0x0F0F0A0A},new int[]{9,0,0x0A0A0A00},new int[]{36,37,39}}, //工艺厂
                                new int [][]{new int[]{12,0,0x0A0A0A00},new int[]{13,0,0x0A050A00},new int[]{33,34,45},new int[]{27,28,30},new int[]{11,0x0D090000,0x0A0A0A0A},new int[]{16,0,0x0A0A0000}}, //水库
                                new int [][]{new int[]{14,0,0x0A0A0A00},new int[]{19,0,0x0A050A00},new int[]{33,34,35},new int[]{22,0,0x0A0A0000},new int[]{19,0x09090000,0x0A0A0000},new int[]{17,0x07090000,0x0A0A0000},new int[]{32,34,35},new int[]{16,0,0x0A0F0A0A}}, //博物馆
                                new int [][]{new int[]{19,0,0x0A0A0500},new int[]{19,0,0x0A0A0500},new int[]{19,0x0A080000,0x0A050A00},new int[]{26,27,28},new int[]{17,0,0x0A0A0A00},new int[]{21,0,0x05050500},new int[]{23,0,0x05050500},new int[]{24,0,0x05050500}} //大黄峰
                                                               };

    //玩家关卡的条件值
    public static int[][][] careerLevelNeedValue = {
                                new int [][]{new int[]{0,1,2},new int[]{41,44,49},new int[]{0,1,2},new int[]{0,1,2},new int[]{19,15,0}}, //沙滩 *
                                new int [][]{new int[]{0,1,2},new int[]{19,15,0},new int[]{0,1,2},new int[]{0,1,2},new int[]{42,44,49}}, //小镇
                                new int [][]{new int[]{0,1,2},new int[]{0,1,2},new int[]{20,14,0},new int[]{39,42,45},new int[]{20,15,0}}, //垃圾场 *
                                new int [][]{new int[]{0,1,2},new int[]{0,1,2},new int[]{20,15,0},new int[]{0,1,2},new int[]{34,36,39}}, //油厂
                                new int [][]{new int[]{0,1,2},new int[]{22,18,0},new int[]{0,1,2},new int[]{0,1,2},new int[]{0,1,2},new int[]{35,37,39}}, //工艺厂 *
                                new int [][]{new int[]{0,1,2},new int[]{0,1,2},new int[]{24,31,33},new int[]{30,33,37},new int[]{22,17,0},new int[]{0,1,2}}, //水库
                                new int [][]{new int[]{0,1,2},new int[]{0,1,2},new int[]{25,28,34},new int[]{0,1,2},new int[]{20,15,0},new int[]{25,17,0},new int[]{28,30,35},new int[]{0,1,2}}, //博物馆 *
                                new int [][]{new int[]{0,1,2},new int[]{0,1,2},new int[]{24,20,0},new int[]{27,29,30},new int[]{0,1,2},new int[]{0,1,2},new int[]{0,1,2},new int[]{0,1,2}} //大黄峰
                                                               };
    //关卡的模式，0单人比赛，1组队比赛，2限时比赛
    public static int[][] careerLevelModeType = { 
                                 new int[]{ 0,1,0,3,2},
                                 new int[]{ 0,2,0,3,1},
                                 new int[]{ 0,0,2,1,2}, 
                                 new int[]{ 0,3,2,3,1},
                                 new int[]{ 0,2,3,0,3,1}, 
                                 new int[]{ 3,0,1,1,2,0 },  
                                 new int[]{ 0,3,1,0,2,2,1,3}, 
                                 new int[] { 0, 3, 2, 1, 0, 0, 0, 0 }}; 

    //生涯模式的关卡解锁值
    public static int[] careerModeUnlockP = { 0, 7, 15, 25, 36, 50, 70, 100 };
    /// <summary>
    /// Holds the same eight values as careerModeUnlockP.
    /// </summary>
    public static int[] careerTopicUnlockNeedValue = { 0, 7, 15, 25, 36, 50, 70, 100 };

    //玩家选择的摩托性能参数
    public static float[][] currentMotorPerformaceParameter={
                                                                       new float[]{800, 10000, 540.0f, 6000, 657000, 10000, 240.0f, 3.7f, 15f, 8f, 20f, 15.0f, 3.0f},
                                                                       new float[]{800, 10000, 560.0f, 6000, 657000, 10000, 255.0f, 3.5f, 15f, 8f, 20f, 14.0f, 4.0f},
                                                                       new float[]{800, 10000, 580.0f, 6000, 707000, 10000, 270.0f, 3.5f, 16f, 8f, 20f, 14.0f, 3.5f},
                                                                       new float[]{800, 10000, 600.0f, 6000, 707000, 10000, 285.0f, 3.6f, 17f, 8f, 20f, 14.0f, 4.0f},
                                                                       new float[]{800, 10000, 670.0f, 6000, 757000, 10000, 310.0f, 3.7f, 17f, 8f, 20f, 14.0f, 3.5f},
                                                                       new float[]{800, 10000, 700.0f, 6000, 807000, 10000, 335.0f, 3.7f, 18f, 10f, 20f, 10.0f, 4.0f} 
                                                                   };
    //AI的性能参数
    public static float[][] aiMotorPerformanceParameter={
                                                                       new float[]{800, 10000, 500.0f, 5000, 807000, 10000, 200.0f, 3.7f, 20f, 15f, 20.0f, 15.0f, 4.0f},
                                                                       new float[]{800, 10000, 540.0f, 5000, 807000, 10000, 235.0f, 3.7f, 20f, 15f, 40.0f, 15.0f, 4.0f},
                                                                       new float[]{800, 10000, 540.0f, 5000, 807000, 10000, 240.0f, 3.7f, 20f, 15f, 45.0f, 14.4f, 4.3f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 250.0f, 3.7f, 24f, 16f, 45.0f, 13.8f, 4.6f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 255.0f, 3.7f, 24f, 16f, 45.0f, 14.0f, 5f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 265.0f, 3.7f, 24f, 16f, 45.0f, 13.0f, 5.0f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 270.0f, 3.7f, 24f, 16f, 45.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 275.0f, 3.7f, 24f, 16f, 50.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 280.0f, 3.7f, 24f, 16f, 50.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 285.0f, 3.7f, 26f, 16f, 50.0f,14.4f, 5.0f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 290.0f, 3.7f, 28f, 18f, 50.0f, 14.0f, 5f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 295.0f, 3.7f, 28f, 18f, 55.0f, 14.0f, 5f},
                                                                       new float[]{800, 10000, 600.0f, 5000, 907000, 10000, 300.0f, 3.7f, 28f, 18f, 55.0f, 14.0f, 5f},
                                                                       new float[]{800, 10000, 600.0f, 6000, 707000, 10000, 305.0f, 3.5f, 16f, 8f, 55.0f,14.0f, 5.0f},
                                                                       new float[]{800, 10000, 610.0f, 6000, 707000, 10000, 310.0f, 3.5f, 16f, 8f, 55.0f,15.0f, 5.0f},
                                                                       new float[]{800, 10000, 620.0f, 6000, 707000, 10000, 315.0f, 3.5f, 16f, 8f, 60.0f,15.0f, 5.0f},
                                                                       new float[]{800, 10000, 630.0f, 6000, 707000, 10000, 320.0f, 3.6f, 16f, 8f, 60.0f,15.0f, 5.0f},
                                                                       new float[]{800, 10000, 640.0f, 6000, 707000, 10000, 330.0f, 3.6f, 16f, 8f, 60.0f, 15.0f, 5.0f},
                                                                       new float[]{800, 10000, 650.0f, 6000, 707000, 10000, 335.0f, 3.6f, 16f, 8f, 60.0f, 15.0f, 5.0f},
                                                                       new float[]{800, 10000, 650.0f, 6000, 757000, 10000, 340.0f, 3.7f, 16f, 8f, 60.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 660.0f, 6000, 757000, 10000, 345.0f, 3.7f, 16f, 8f, 60.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 670.0f, 6000, 757000, 10000, 350.0f, 3.7f, 16f, 8f, 60.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 680.0f, 6000, 757000, 10000, 355.0f, 3.7f, 16f, 8f, 60.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 680.0f, 6000, 807000, 10000, 360.0f, 3.7f, 16f, 8f, 60.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 680.0f, 6000, 807000, 10000, 365.0f, 3.7f, 16f, 8f, 60.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 680.0f, 6000, 807000, 10000, 370.0f, 3.7f, 16f, 8f, 60.0f, 14.0f, 5.0f},
                                                                       new float[]{800, 10000, 640.0f, 6000, 807000, 10000, 375.0f, 3.7f, 16f, 8f, 60.0f, 10.0f, 5.0f},
                                                                       new float[]{800, 10000, 680.0f, 6000, 807000, 10000, 380.0f, 3.7f, 16f, 8f, 60.0f, 10.0f, 5.0f},
                                                                       new float[]{800, 10000, 680.0f, 6000, 807000, 10000, 385.0f, 3.7f, 16f, 8f, 60.0f, 10.0f, 5.0f},
                                                                       new float[]{800, 10000, 680.0f, 6000, 807000, 10000, 390.0f, 3.7f, 16f, 8f, 60.0f, 10.0f, 5.0f},
                                                                       new float[]{800, 10000, 680.0f, 6000, 807000, 10000, 395.0f, 3.7f, 16f, 8f, 60.0f, 10.0f, 5.0f}
                                                                   };
    //游戏初始属性
    public static float[][] motorPerformanceParameter = {
                                                                new float[]{800, 10000, 540.0f, 6000, 657000, 10000, 240.0f, 3.7f, 15f, 8f, 30f, 15.0f, 4.0f},
                                                                new float[]{800, 10000, 560.0f, 6000, 657000, 10000, 255.0f, 3.5f, 15f, 8f, 40f, 14.0f, 4.5f},
                                                                new float[]{800, 10000, 580.0f, 6000, 707000, 10000, 270.0f, 3.5f, 16f, 8f, 40f, 14.0f, 4.5f},
                                                                new float[]{800, 10000, 600.0f, 6000, 707000, 10000, 285.0f, 3.6f, 17f, 8f, 45f, 14.0f, 5.0f},
                                                                new float[]{800, 10000, 670.0f, 6000, 757000, 10000, 310.0f, 3.7f, 17f, 7f, 50f, 14.0f, 5.0f},
                                                                new float[]{800, 10000, 700.0f, 6000, 807000, 10000, 335.0f, 3.7f, 17f, 8.5f, 50f, 10.0f, 5.5f},
                                                                new float[]{800,10000,780.0f,5000,907000,10000,260.0f,3.7f,18f,8f,20f},
                                                                new float[]{800,10000,780.0f,5000,907000,10000,280.0f,3.7f,20f,8f,20f}
                                                            };
	
	//提升属性值数组
	public static float[][][] motorTypeUpdateLevel = {
													new float[][]{
													new float[]{240f,244f,248f,252f,256f,280f},
													new float[]{540f,545f,550f,555f,560f,370f},
													new float[]{15f,14.4f,13.8f,13.2f,12.6f,40f},
													new float[]{3f,3.3f,3.6f,3.9f,4.2f,8f},
													new float[]{0.02f,0.04f,0.06f,0.08f,0.1f,0.1f}
													},
													new float[][]{
													new float[]{255f,259f,263,267,271,305f},
													new float[]{560f,565f,570f,575,580,585f},
													new float[]{14f,13f,12f,11f,10f,45f},
													new float[]{4f,4.5f,5f,5.5f,6f,8f},
													new float[]{0.02f,0.04f,0.06f,0.08f,0.1f,0.1f}
													},
													new float[][]{
													new float[]{270f,274f,278f,282f,286f,325f},
													new float[]{580f,585f,590f,595,600,605f},
													new float[]{14f,13.2f,12.4f,11.6f,10.8f,40f},
													new float[]{3.5f,3.9f,4.3f,4.7f,5.1f,8f},
													new float[]{0.02f,0.04f,0.06f,0.08f,0.1f,0.1f}													},
													new float[][]{
													new float[]{285f,291f,297f,303f,309f,365f},
													new float[]{600f,605f,610f,615f,620f,625f},
													new float[]{14f,13f,12f,11f,10f,40f},
													new float[]{4f,4.5f,5f,5.5f,6f,8f},
													new float[]{0.02f,0.04f,0.06f,0.08f,0.1f,0.1f}
													},
													new float[][]{
													new float[]{310f,318f,326f,334f,342f,365f},
													new float[]{670f,675f,680f,685,690,645f},
													new float[]{14f,13.2f,12.4f,11.6f,10.8f,40f},
													new float[]{3.5f,3.9f,4.3f,4.7f,5.1f,8f},
													new float[]{0.04f,0.06f,0.08f,0.1f,0.12f,0.12f}
													},
													new float[][]{
													new float[]{335f,343f,351f,359f,367f,285f},
													new float[]{700f,705,710,715,720,665f},
													new float[]{10f,9f,8f,7f,6f,5f},
													new float[]{4f,4.5f,5f,5.5f,6f,8f},
													new float[]{0.04f,0.06f,0.09f,0.12f,0.14f,0.14f}
													}
												};

    /// <summary>
    /// Per-track base seconds indexed by currentScence &gt;&gt; 1. The quick-race time limits and
    /// TIME_TYPE thresholds subtract 2 per selected motor index from it before use.
    /// </summary>
    public static  float[] ElimationAddTimeEveryScence = { 33.5f, 39.3f, 40.4f, 41.5f, 39.5f };
    /// <summary>
    /// Filled by RandSelect with the motor types handed to AI racers 1..numPlayers-1, in ascending
    /// order of choice.
    /// </summary>
    private static int[] motorRandType = new int[MOTOR_PLAYER_COUNT];
    void Awake()
    {
        // Only the first GameManager survives scene loads; a later copy destroys its own object
        // and returns before any setup, so the static state below is initialised once.
        if (GameManagerScript == null)
        {
            GameManagerScript = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        // GameData.init runs before InitPlayer because InitPlayer reads the saved motor choice and
        // coin count.
        GameData.init();
        InitPlayer();
        InitScreenScale();
    }

    //获取关卡的限时时间
    public static int GetElimationTime()
    {
        // Career levels take byte 0 of element 1 of the level's careerSundryValue entry, plus 2
        // seconds when Performance.getMaxPerformacceValue() is below 128.
        if (GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.CAREER)
        {
			if (Performance.getMaxPerformacceValue() < 128)
				return GetNum(careerSundryValue[currentTopic][currentLevel][1], 0) + 2;
			else
				return GetNum(careerSundryValue[currentTopic][currentLevel][1], 0);
        }
        else if (GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.QUICKRACE)
        {
            // Quick race derives the limit from the track base as (base - 2 * motor) * 0.25 + 4,
            // or + 2 when the performance value is 128 or more, clamped to 4..50 and rounded up.
            // Example: scene 2 gives base 39.3, and motor 3 leaves 33.3. Then 8.325 + 4 = 12.325,
            // so the limit is 13 seconds, or 11 with + 2.
            if (Performance.getMaxPerformacceValue() < 128)
            	return Mathf.CeilToInt(Mathf.Clamp((ElimationAddTimeEveryScence[currentScence >> 1] - 2 * GameData.ReadSelectMotor()) * 0.25f+4f, 4, 50));
            else 
            	return Mathf.CeilToInt(Mathf.Clamp((ElimationAddTimeEveryScence[currentScence >> 1] - 2 * GameData.ReadSelectMotor()) * 0.25f+2f, 4, 50));
        }
        // Any other game mode gets 0.
        return 0;
    }
    //获取关卡的限时时间
    public static int GetElimationAddTime()
    {
        // Same as GetElimationTime but reads byte 1 of the packed value.
        if (GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.CAREER)
        {
		
			if (Performance.getMaxPerformacceValue() < 128)
            	return GetNum(careerSundryValue[currentTopic][currentLevel][1], 1) + 2;
			else
				return GetNum(careerSundryValue[currentTopic][currentLevel][1], 1);
        }
        else if (GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.QUICKRACE)
        {
            // Adds an integer 0, 1 or 2 from Random.Range(0, 3) plus 1.5 or 0.5, so successive
            // calls can differ. With the base of 33.3 above, 8.325 + 1 + 1.5 = 10.825 rounds up to
            // 11.
            if (Performance.getMaxPerformacceValue() < 128)
            	return Mathf.CeilToInt(Mathf.Clamp((ElimationAddTimeEveryScence[currentScence >> 1] - 2 * GameData.ReadSelectMotor()) * 0.25f +UnityEngine.Random.Range(0,3)+1.5f, 4, 50));
            else
            	return Mathf.CeilToInt(Mathf.Clamp((ElimationAddTimeEveryScence[currentScence >> 1] - 2 * GameData.ReadSelectMotor()) * 0.25f +UnityEngine.Random.Range(0,3)+0.5f, 4, 50));
        }
        return 0;
    }
	
    /// <summary>
    /// Number of levels in the current topic, taken from careerModeLevel.
    /// </summary>
    public static int GetCareerModeLevel()
    {
        return careerModeLevel[currentTopic];
    }

    /// <summary>
    /// Raw mode value; CareerModeLevel casts the same entry to RaceType.RACETYPE.
    /// </summary>
    public static int GetCareerLevelModeType(int topic, int level)
    {
        return careerLevelModeType[topic][level];
    }

    //针对联机模式，设置默认属性
    private static void OnlinePlayerInit()
    {
        // Resets all six slots the same way InitPlayer does but reuses the existing
        // playerStartPosition array, so InitPlayer must have run first.
        for (int i = 0; i < MAX_PLAYER_COUNT; i++)
        {
            AllPlayer[i].id = -1;
            AllPlayer[i].motorType = 0;
            AllPlayer[i].motorPerformanceID = 0;
            AllPlayer[i].sideNum = i % 2;
            playerStartPosition[i] = i;
            AllPlayer[i].nitro = 0;
        }
    }


    /// <summary>
    /// Fields are written straight into freshly allocated array elements, which works only because
    /// MotorPlayer is a value type. Each slot starts with id -1, on alternating sides, with a start
    /// slot equal to its index.
    /// </summary>
    private void InitPlayer()
    {
        //初始化玩家信息(6人)
        AllPlayer = new MotorPlayer[MAX_PLAYER_COUNT];

        playerStartPosition = new int[MAX_PLAYER_COUNT];
        for (int i = 0; i < MAX_PLAYER_COUNT; i++)
        {
            AllPlayer[i].id = -1;
            AllPlayer[i].motorType = 0;
            AllPlayer[i].motorPerformanceID = 0;
            AllPlayer[i].sideNum = i % 2;
            playerStartPosition[i] = i;
            AllPlayer[i].nitro = 0;
        }


        //初始化物体数值
        motorPrefabObjects = new GameObject[MAX_PLAYER_COUNT];
        // Caches the saved motor choice and coins; GeneratePlayerMotor reads the motor choice
        // again before each race.
        currentSelectMotor = GameData.ReadSelectMotor();
        playerCoins = GameData.ReadCoins();


        //加载所有摩托艇模型
        InitMotorModel();
    }

    /// <summary>
    /// Loads each prefab by name from a Resources folder; the "as GameObject" cast leaves a null
    /// slot if the asset is missing or of another type.
    /// </summary>
    private void InitMotorModel()
    {
        for (int i = 0; i < MAX_PLAYER_COUNT; i++)
        {
            motorPrefabObjects[i] = Resources.Load(motorPrefabObectName[i]) as GameObject;
        }
    }
    //计算活动卡片效果
    public static void AddCardEffect()
    {
		// Applies the one-race card bonuses from the saved temporary-skill bit mask, then clears
		// the saved mask. It must run after GeneratePlayerMotor and the level setup:
		// GeneratePlayerMotor recopies the player's row, and the swap relies on numPlayers and a
		// fresh playerStartPosition. The static temporarySkill keeps the mask so GameReStart can
		// undo the two parameter changes.
		bool isEffected = false;
        nextScence = scenceName[currentScence >> 1];
        temporarySkill = GameData.ReadTempAddSkill();
        //++能量瓶选择的效果   零件3
        if ((temporarySkill & Global.ADD_BOOST_SKILL) > 0)
        {
            // Index 12 of the selected motor's row gains 1.5; GameReStart subtracts the same
            // amount.
            currentMotorPerformaceParameter[currentSelectMotor][12] +=1.5f;
			isEffected = true;
        }

        //购买的统一效果
        if ((temporarySkill & Global.ADD_TOP_SPEED_SKILL) > 0)
        {
            // Index 6, the value QuickRaceLevel also scales, rises by 10%; GameReStart divides it
            // back by 1.1.
            currentMotorPerformaceParameter[currentSelectMotor][6] *= 1.1f;
            isEffected = true;
        }

        //交换位置的效果  零件4
        if ((temporarySkill & Global.ADD_FIRST_SKILL) > 0)
        {
            // With 3 or 4 racers, the player's entry 0 swaps with the AI at numPlayers-2. For 4
            // racers, [3,0,1,2] becomes [1,0,3,2], moving the player from slot 3 to slot 1.
            if (numPlayers < 5 && numPlayers > 2)
            {
                temp = playerStartPosition[0];
                playerStartPosition[0] = playerStartPosition[numPlayers - 2];
                playerStartPosition[numPlayers - 2] = temp;
            }
            else if (numPlayers > 4)
            {
                // With 5 or 6 racers, three entries rotate. For 6 racers, [5,0,1,2,3,4] becomes
                // [1,0,3,2,5,4], so the player starts in slot 1 and the two displaced AI move back
                // two slots. With 1 or 2 racers nothing moves, though the card still counts as
                // used.
                temp = playerStartPosition[numPlayers - 2];
                playerStartPosition[numPlayers - 2] = playerStartPosition[0];
                playerStartPosition[0] = playerStartPosition[numPlayers - 4];
                playerStartPosition[numPlayers - 4] = temp;
            }
			isEffected = true;
        }

        //++神秘伙伴选择的效果   零件2
        if ((temporarySkill & Global.ADD_JUMP_HIGHER_SKILL) > 0)
        {
            // Fills the local player's nitro to MAX_NITROL via myID, which GeneratePlayerMotor
            // sets to 0 offline.
            AllPlayer[myID].nitro = MAX_NITROL;
			isEffected = true;
        }

		// Reports card use once per call when any bit applied.
		if(isEffected)
			AndroidManger.FlurrySend("WhoUseCardEffect");
        //清除物品栏的属性值  
        GameData.SaveTempAddSkill(0);
    }

    //从sum数中取出id对应的值
    private static int GetNum(int sum, int id)
    {
        // Returns byte id of sum counting from the most significant byte: id 0 shifts right 24
        // bits, id 3 shifts 0. For 0x11223344, id 0 gives 0x11 and id 3 gives 0x44; any id of 4 or
        // more returns 0. The 0xff mask also strips the sign bits an arithmetic shift brings in
        // for negative sums.
        int num = 0;
        if (id < 4)
        {
            sum = sum >> ((3 - id) * 8);
            num = (sum & 0xff);
        }
        return num;
    }

    //生涯模式关卡摩托艇生成
    private static void CareerGenerateAIMotor(int topic, int level)
    {

        // Runs only when there is at least one AI. Racer 1 leads the AI field and each later AI
        // steps down from its performance id.
        if (numPlayers > 1)
        {
            // Element 0 of the level's sundry entry plus 1 is the leading AI's performance id.
            int perfomanceId = careerSundryValue[topic][level][0] + 1;

            // Picks numPlayers-1 distinct AI motor types from 0..4, with the player's own type
            // replaced by 5.
            RandSelect(5, numPlayers - 1, currentSelectMotor);
            //先生成带队的摩托艇属性
            AllPlayer[1].motorPerformanceID = Mathf.Clamp(perfomanceId, 0, 30);
            AllPlayer[1].sideNum = 0;
            AllPlayer[1].motorType = motorRandType[0];
            playerStartPosition[1] = 0;
            AllPlayer[1].nitro=0;
            //再生成其他摩托艇
            for (int i = 2; i < numPlayers; i++)
            {
                // Byte i-2 of element 2 is divided by 5, floored and subtracted cumulatively. With
                // a starting id of 10 and bytes 10 and 5, AI 2 gets 8 and AI 3 gets 7. The running
                // value stays unclamped; only each stored id is clamped.
                float difValue = GetNum(careerSundryValue[topic][level][2], i - 2);
                int newProb = perfomanceId - Mathf.FloorToInt(difValue / 5);
                 perfomanceId = perfomanceId - Mathf.FloorToInt(difValue / 5);
                AllPlayer[i].motorPerformanceID = Mathf.Clamp(newProb, 0, 30);
                // AI racers alternate sides starting from 0 and take grid slots 0..numPlayers-2 in
                // order.
                AllPlayer[i].sideNum = (i - 1) % 2;
                AllPlayer[i].motorType = motorRandType[i-1];
                playerStartPosition[i] = i - 1;
                AllPlayer[i].nitro = 0;
            }
        }
        // The player always starts last, behind every AI; with a single racer that is slot 0.
        playerStartPosition[0] = numPlayers - 1;
    }

    private static void RandSelect(int n, int m, int spec)
    {
        // Reseeds from the ceiling of Time.time, so calls within the same whole second repeat the
        // same picks. Selection sampling then walks i from 0 to n-1 and takes i with probability
        // m/(n-i), where m is the number of picks still needed. Once m equals n-i every remaining
        // index is taken, so exactly m distinct values come out, for m up to n; m of 0 picks
        // nothing.
        UnityEngine.Random.seed = Mathf.CeilToInt(Time.time);
        for (int i = 0, j = 0; i < n; i++)
        {
            if (UnityEngine.Random.Range(0, n - i) < m)
            {
                // The player's type spec is swapped for n (5), so no AI shares the player's motor;
                // when spec is 5 the loop never reaches it and the AI draw only from 0..4.
                if (spec == i)
                {
                    motorRandType[j++] = n;
                }
                else
                {
                    motorRandType[j++] = i;
                }
                m--;
            }
        }
    }

    private static void QuickRaceGenerateAIMotor(int level)
    {
        // Random.Range with integer bounds excludes the upper one, so the offset is
        // -1..numPlayers-2. Scenes above 7, the last track pair, lower it by 4 more.
        int newProb = UnityEngine.Random.Range(-1, numPlayers - 1);
        if (currentScence > 7)
        {
            newProb -= 4;
        }
        //先生成带队的摩托艇属性
        RandSelect(5, numPlayers - 1, currentSelectMotor);
        //再生成其他摩托艇
        for (int i = 1; i < numPlayers; i++)
        {
            // Each further AI is one id lower. At level 7 with offset 1 and 4 racers, AI 1..3 get
            // 8, 7 and 6. Each sum is clamped to 0..30, so level 27 with offset 4 still yields 30.
            AllPlayer[i].motorPerformanceID = Mathf.Clamp(level + newProb - i+1, 0, 30);
            AllPlayer[i].sideNum = (i - 1) % 2;
            AllPlayer[i].motorType = motorRandType[i - 1];
            playerStartPosition[i] = i - 1;
            AllPlayer[i].nitro = 0;
        }

        playerStartPosition[0] = numPlayers - 1;
    }

    private static void GeneratePlayerMotor()
    {
        // Rebuilds the player's parameter row from the base table every race, so upgrades, card
        // bonuses and the index 8/9 scaling never compound across races. The selected motor must
        // be 0..5, the row range of currentMotorPerformaceParameter and motorTypeUpdateLevel.
        currentSelectMotor = GameData.ReadSelectMotor();
        AllPlayer[0].motorPerformanceID = currentSelectMotor;
        AllPlayer[0].motorType = currentSelectMotor;
        motorPerformanceParameter[currentSelectMotor].CopyTo(currentMotorPerformaceParameter[currentSelectMotor], 0);
        //将属性值添加升级的值
        int level = GameData.ReadMotorUpdateLevel(currentSelectMotor, 1);
        currentMotorPerformaceParameter[currentSelectMotor][2] = motorTypeUpdateLevel[currentSelectMotor][1][level];

        level = GameData.ReadMotorUpdateLevel(currentSelectMotor, 0);
        currentMotorPerformaceParameter[currentSelectMotor][6] = motorTypeUpdateLevel[currentSelectMotor][0][level];

        level = GameData.ReadMotorUpdateLevel(currentSelectMotor, 2);
        currentMotorPerformaceParameter[currentSelectMotor][11] = motorTypeUpdateLevel[currentSelectMotor][2][level];
        level = GameData.ReadMotorUpdateLevel(currentSelectMotor, 3);
        currentMotorPerformaceParameter[currentSelectMotor][12] = motorTypeUpdateLevel[currentSelectMotor][3][level];

        // Upgrade 4 is a fraction that lowers index 8 and raises index 9 together. Motor 0 at
        // level 2 uses 0.06, turning 15 and 8 into 14.1 and 8.48.
        level = GameData.ReadMotorUpdateLevel(currentSelectMotor, 4);
        currentMotorPerformaceParameter[currentSelectMotor][8] = currentMotorPerformaceParameter[currentSelectMotor][8] * (1 - motorTypeUpdateLevel[currentSelectMotor][4][level]);
        currentMotorPerformaceParameter[currentSelectMotor][9] = currentMotorPerformaceParameter[currentSelectMotor][9] * (1 + motorTypeUpdateLevel[currentSelectMotor][4][level]);
        AllPlayer[0].sideNum = 0;
        AllPlayer[0].nitro = 0;
        // Offline, the local player is always slot 0.
        myID = 0;
    }
    //生成生涯模式的游戏关卡信息
    public static void CareerModeLevel()
    {
        // Order matters: numPlayers must come from the level table before CareerGenerateAIMotor
        // runs, and the player row is rebuilt here so that a later AddCardEffect applies to fresh
        // values.
        GeneratePlayerMotor();
        AllPlayer[0].motorType = currentSelectMotor;
        //初始化生成玩家摩托艇类型           
        currentScence = careerLevelScence[currentTopic][currentLevel];
        nextScence = scenceName[currentScence >> 1];
        //设置关卡的比赛类型
        RaceType.SetCurrentRaceType((RaceType.RACETYPE)(careerLevelModeType[currentTopic][currentLevel]));
        raceType = RaceType.GetCurrentRaceType();
        //设置关卡的玩家数
        orginPlayers = numPlayers = careerLevelNumPlayer[currentTopic][currentLevel];
        //设置关卡的比赛圈数
        lapNum = LevelRaceCount[currentTopic][currentLevel];
        //初始化生成AI摩托艇
        CareerGenerateAIMotor(currentTopic, currentLevel);
        //初始化比赛的条件值
        needValue[0] = careerLevelNeedValue[currentTopic][currentLevel][0];
        needValue[1] = careerLevelNeedValue[currentTopic][currentLevel][1];
        needValue[2] = careerLevelNeedValue[currentTopic][currentLevel][2];
		// Only time races at a performance value below 128 get 3 added to each of the three
		// thresholds.
		if(Performance.getMaxPerformacceValue() < 128 && raceType == RaceType.RACETYPE.TIME_TYPE){
			needValue[0]+=3;
			needValue[1]+=3;
			needValue[2]+=3;
		}
        //初始化关卡奖励
        rewardConis[0] = careerLevelReWard[currentTopic][currentLevel][0];
        rewardConis[1] = careerLevelReWard[currentTopic][currentLevel][1];
        rewardConis[2] = careerLevelReWard[currentTopic][currentLevel][2];
    }
    //从头再来关卡
    public static void GameReStart()
    {
        // Restores the original racer count, clears nitro and resets the grid to AI slot i-1 with
        // the player last, which undoes any AddCardEffect swap. The boost and speed bonuses are
        // then reversed using the still-set temporarySkill. Clearing it afterwards makes a second
        // restart leave the row unchanged.
        numPlayers = orginPlayers;
        for (int i = 0; i < numPlayers; i++)
        {
            AllPlayer[i].nitro = 0;
            playerStartPosition[i] = i - 1;
        }
        playerStartPosition[0] = numPlayers - 1;
        if ((temporarySkill & Global.ADD_BOOST_SKILL) > 0)
        {
            currentMotorPerformaceParameter[currentSelectMotor][12] -= 1.5f;
        }

        if ((temporarySkill & Global.ADD_TOP_SPEED_SKILL) > 0)
        {
            currentMotorPerformaceParameter[currentSelectMotor][6] /=  1.1f ;
        }
        temporarySkill = 0;
    }

    /// <summary>
    /// Clears per-race finish, rank and nitro for all six slots before an online race.
    /// </summary>
    public static void OnlineInit()
    {
        for (int i = 0; i < MAX_PLAYER_COUNT; i++)
        {
            AllPlayer[i].isFinish = false;
            AllPlayer[i].rank = 0;
            AllPlayer[i].nitro = 0f;
        }
    }

    //帮助模式
    public static void HelpMode()
    {
        // Fixed tutorial setup on scene 0 with the player alone. It does not rebuild the player's
        // parameter row, and motor type and performance id are forced to 0.
        currentScence = 0;
        orginPlayers = numPlayers = 1;
        //设置比赛类型为时间分数比赛
        lapNum = 1;
        RaceType.SetCurrentRaceType(RaceType.RACETYPE.TIME_TYPE);
        GameMode.SetGameMode(GameMode.GAMEMODE.HELP);
        nextScence = scenceName[0];
        AllPlayer[0].motorPerformanceID = 0;
        AllPlayer[0].sideNum = 0;
        AllPlayer[0].motorType = 0;
        AllPlayer[0].nitro = 0f;
        playerStartPosition[0] = numPlayers - 1;
    }

    //快速比赛关卡生成
    public static void QuickRaceLevel()
    {
        int temp = 0;
        GeneratePlayerMotor();
        AllPlayer[0].motorType = currentSelectMotor;
        // Time races are solo; other types get 4 to 6 racers because the integer Random.Range
        // excludes 7.
        if (RaceType.GetCurrentRaceType() == RaceType.RACETYPE.TIME_TYPE)
        {
            numPlayers = 1;
        }
        else numPlayers = UnityEngine.Random.Range(4, 7);
        orginPlayers = numPlayers;
        //设置比赛场景
        lapNum = UnityEngine.Random.Range(2, 4);
        nextScence = scenceName[currentScence >> 1];
        //初始化生成AI摩托艇
        float scaledSpeed = currentMotorPerformaceParameter[currentSelectMotor][6] * 0.9f;
        quickRaceLevel = Mathf.Clamp(Mathf.FloorToInt((scaledSpeed - playerMotorLowSpeed) * 0.2f), 0, 27);
        QuickRaceGenerateAIMotor(quickRaceLevel);
        // Defaults for race types without their own case below.
        needValue[0] = 0;
        needValue[1] = 1;
        needValue[2] = 2;
        rewardConis[0] = 1000;
        rewardConis[1] = 600;
        rewardConis[2] = 200;
        switch (RaceType.GetCurrentRaceType())
        {
            case RaceType.RACETYPE.TIME_TYPE:
                {
                    // Time-race thresholds start from the track base minus 2 per motor index,
                    // clamped to 4..120 and rounded up. That value is shifted by subtracting
                    // -3..2, so anywhere from +3 down to -2, and gains 3 more below performance
                    // value 128. With base 39.3, motor 3, zero shift and the higher performance
                    // value, the thresholds are 34, 37 and 41.
                    temp = Mathf.CeilToInt(Mathf.Clamp(ElimationAddTimeEveryScence[currentScence >> 1] - 2 * GameData.ReadSelectMotor(), 4, 120));
                    temp -= UnityEngine.Random.Range(-3, 3);

					if (Performance.getMaxPerformacceValue() < 128)
            			temp += 3;
					
                    needValue[0] = temp;
                    needValue[1] = temp + 3;
                    needValue[2] = temp + 7;
                }
                break;
            case RaceType.RACETYPE.SURVIVAL_TYPE:
                {
                    // Survival thresholds fall instead of rise: 20, 15 and 0, with the first two
                    // moved by the same -3..2 offset.
                    temp = UnityEngine.Random.Range(-3, 3);
                    needValue[0] = 20 + temp;
                    needValue[1] = 15 + temp;
                    needValue[2] = 0;
                }
                break;
        }
    }

    //注销玩家的引用
    public static void DestoryReference()
    {
        // Drops script references, destroys each spawned motor object and resets the host flag;
        // UnloadUnusedAssets then frees assets that are no longer referenced.
        for (int i = 0; i < MAX_PLAYER_COUNT; i++)
        {
            AllPlayer[i].motorBoatControlScripts = null;
            AllPlayer[i].buoyancyControlScripts = null;
            if (AllPlayer[i].motorObject != null)
            {
                Destroy(AllPlayer[i].motorObject);
            }
            AllPlayer[i].motorObject = null;
            AllPlayer[i].nitro = 0;
        }
        isOnlineHost = false;
        Resources.UnloadUnusedAssets();
    }

    //初始化屏幕比例 
    public static Vector2 ScreenScale;
    public static Vector2 ScreenScaleRec;
    /// <summary>
    /// ScreenScale is the screen size relative to an 800x480 reference. ScreenScaleRec copies it,
    /// then on any axis smaller than the reference takes reference/actual instead. A 640-wide
    /// screen gives 0.8 and 1.25; a 1280-wide screen gives 1.6 for both.
    /// </summary>
    void InitScreenScale()
    {
        ScreenScale.x = Screen.width / 800.0f;
        ScreenScale.y = Screen.height / 480.0f;
        ScreenScaleRec = ScreenScale; 
        if (Screen.width < 800f)
        {
            ScreenScaleRec.x = 800 / (float)Screen.width;
        }
        if (Screen.height < 480f)
        {
            ScreenScaleRec.y = 480 / (float)Screen.height;
        }
    }


    /*--------------------------------------------------------------Online---------------------------------------------------------------------*/
    //联网多人模式相关属性
    public static int netId = 0;
    /// <summary>
    /// Grid slot per player index; the offline builders put AI i in slot i-1 and the player last.
    /// </summary>
    public static int[] playerStartPosition;
    public static int onlineType = 0;
    public static int dialogType = 0;
    public static bool isOnlineHost = false;
    /// <summary>
    /// This device's room participant ID; hostIds holds the room host's ID.
    /// </summary>
    public static string myOnlineID;
    public static string hostIds;
    /// <summary>
    /// Index of the local player in AllPlayer; online it is the position of myOnlineID after the ID
    /// sort.
    /// </summary>
    public static int myID = 0;

    /// <summary>
    /// Motion buffers for DataCom ids 0..3, each kept in ascending startTime order by SortList.
    /// </summary>
    public static List<DataCom> list1 = new List<DataCom>();
    public static List<DataCom> list2 = new List<DataCom>();
    public static List<DataCom> list3 = new List<DataCom>();
    public static List<DataCom> list4 = new List<DataCom>();

    /// <summary>
    /// Handshake trackers keyed by OnlineID, with 0 for waiting and 1 for answered. map holds peers
    /// owing race-info feedback, map1 every player owing motor confirmation, map2 peers still in
    /// clock sync, map3 every player owing sync completion, and map4 peers whose motor type is
    /// unknown. Each step proceeds once ContainsValue(0) turns false.
    /// </summary>
    public static Dictionary<string, int> map = new Dictionary<string, int>();
    public static Dictionary<string, int> map1 = new Dictionary<string, int>();
    public static Dictionary<string, int> map2 = new Dictionary<string, int>();
    public static Dictionary<string, int> map3 = new Dictionary<string, int>();
    public static Dictionary<string, int> map4 = new Dictionary<string, int>();

    //联网多人模式设置
    public static void SetOnlineHost(int numPlayer)
    {
        // Runs on every device with the room size. It resets the slots, draws a random scene 0..9
        // and 1 or 2 laps, sets rewards by size and loads participant IDs and names from the
        // Android activity. Only the host then sends race info, which peers adopt over their own
        // draws.
        LineState.SetOnlineState(OnlineState.SYS_RACE_INFO_STATE);
        RaceType.SetCurrentRaceType(RaceType.RACETYPE.RACING_TYPE);

        OnlinePlayerInit();

        numPlayers = numPlayer;

        UnityEngine.Random.seed = Mathf.CeilToInt(Time.time);
        currentScence = UnityEngine.Random.Range(0, 10);
        nextScence = scenceName[currentScence >> 1];
        lapNum = UnityEngine.Random.Range(1, 3);
        needValue[0] = 0;
        needValue[1] = 1;
        needValue[2] = 2;
        // Four or more racers pay three places, three racers pay two, and two or fewer pay only
        // the winner.
        if (numPlayers > 3)
        {
            rewardConis[0] = 3000;
            rewardConis[1] = 2000;
            rewardConis[2] = 1000;
            rewardConis[3] = 0;
        }
        else if (numPlayers > 2)
        {
            rewardConis[0] = 2000;
            rewardConis[1] = 1000;
            rewardConis[2] = 0;
            rewardConis[3] = 0;
        }
        else
        {
            rewardConis[0] = 1000;
            rewardConis[1] = 0;
            rewardConis[2] = 0;
            rewardConis[3] = 0;
        }
        map4.Clear();
        isStart = false;

        myOnlineID = AndroidManger.currentActivity.Call<string>("getCurrRoomMyID");
        hostIds = AndroidManger.currentActivity.Call<string>("getCurrRoomParticipantHostId");
        string temps = string.Empty;
        for (int i = 0; i < numPlayer; i++)
        {
            AllPlayer[i].OnlineID = AndroidManger.currentActivity.Call<string>("getCurrRoomParticipantId", i);
            AllPlayer[i].OnlineName = AndroidManger.currentActivity.Call<string>("getCurrRoomParticipantName", i);
        }

        // Exchange sort of the IDs, with names moved alongside, using String.CompareTo, which
        // compares by the current culture. Devices that order the same IDs the same way agree on
        // every player's index.
        for (int i = 0; i < numPlayer - 1; i++)
        {
            for (int j = i + 1; j < numPlayer; j++)
            {
                if (AllPlayer[i].OnlineID.CompareTo(AllPlayer[j].OnlineID) > 0)
                {
                    temps = AllPlayer[i].OnlineID;
                    AllPlayer[i].OnlineID = AllPlayer[j].OnlineID;
                    AllPlayer[j].OnlineID = temps;
                    temps = AllPlayer[i].OnlineName;
                    AllPlayer[i].OnlineName = AllPlayer[j].OnlineName;
                    AllPlayer[j].OnlineName = temps;
                }
            }
        }
        // The local player takes its sorted index as myID and its own motor; every other ID enters
        // map4 to await its motor message. Dictionary.Add throws on a repeated key, so participant
        // IDs must be distinct.
        for (int i = 0; i < numPlayer; i++)
        {
            if (myOnlineID.Equals(AllPlayer[i].OnlineID))
            {
                myID = i;
                AllPlayer[i].id = myID;
                AllPlayer[i].motorType = currentSelectMotor;
                AllPlayer[i].motorPerformanceID = currentSelectMotor;
            }
            else
            {
                map4.Add(AllPlayer[i].OnlineID, 0);
            }
        }
        // The host bumps netId for each setup it sends, and the value is stamped on the messages
        // that follow.
        if (isOnlineHost)
        {
            netId++;
            SendRaceInfo();
        }
    }

    private static void SysTimeDisconnect(int numPlayer)
    {
        // Restarts only the clock-sync stage after a peer leaves. Participants are reloaded and
        // resorted, map3 tracks every remaining player and map4 every other one, and a new ping
        // round starts. Scene and laps keep their earlier values.
        LineState.SetOnlineState(OnlineState.SYS_TIME_STATE);
        RaceType.SetCurrentRaceType(RaceType.RACETYPE.RACING_TYPE);

        numPlayers = numPlayer;

        needValue[0] = 0;
        needValue[1] = 1;
        needValue[2] = 2;
        if (numPlayers > 3)
        {
            rewardConis[0] = 3000;
            rewardConis[1] = 2000;
            rewardConis[2] = 1000;
        }
        else if (numPlayers > 2)
        {
            rewardConis[0] = 2000;
            rewardConis[1] = 1000;
            rewardConis[2] = 0;
        }
        else
        {
            rewardConis[0] = 1000;
            rewardConis[1] = 0;
            rewardConis[2] = 0;
        }
        map3.Clear();
        map4.Clear();
        isStart = false;

        myOnlineID = AndroidManger.currentActivity.Call<string>("getCurrRoomMyID");
        hostIds = AndroidManger.currentActivity.Call<string>("getCurrRoomParticipantHostId");
        string temps = string.Empty;
        for (int i = 0; i < numPlayer; i++)
        {
            AllPlayer[i].OnlineID = AndroidManger.currentActivity.Call<string>("getCurrRoomParticipantId", i);
            AllPlayer[i].OnlineName = AndroidManger.currentActivity.Call<string>("getCurrRoomParticipantName", i);
        }

        for (int i = 0; i < numPlayer - 1; i++)
        {
            for (int j = i + 1; j < numPlayer; j++)
            {
                if (AllPlayer[i].OnlineID.CompareTo(AllPlayer[j].OnlineID) > 0)
                {
                    temps = AllPlayer[i].OnlineID;
                    AllPlayer[i].OnlineID = AllPlayer[j].OnlineID;
                    AllPlayer[j].OnlineID = temps;
                    temps = AllPlayer[i].OnlineName;
                    AllPlayer[i].OnlineName = AllPlayer[j].OnlineName;
                    AllPlayer[j].OnlineName = temps;
                }
            }
        }

        for (int i = 0; i < numPlayer; i++)
        {
            if (myOnlineID.Equals(AllPlayer[i].OnlineID))
            {
                myID = i;
                AllPlayer[i].id = myID;
                AllPlayer[i].motorType = currentSelectMotor;
                AllPlayer[i].motorPerformanceID = currentSelectMotor;
            }
            else
            {
                map4.Add(AllPlayer[i].OnlineID, 0);
            }
            map3.Add(AllPlayer[i].OnlineID, 0);
        }

        SendSysPeerTime();
    }

    //发送房主随机选择的赛道信息
    public static void SendRaceInfo()
    {

        // Must follow SetOnlineHost, because it sends AllPlayer's sorted IDs as numPlayer0.. so
        // every peer uses the host's order. Each peer gets its own copy and is entered in map to
        // await feedback, while map3 and map1 also include the host itself.
        JsonData race = new JsonData();
        map.Clear();
        map1.Clear();
        map3.Clear();
        race["Type"] = 83;
        race["Scence"] = currentScence;
        race["numPlayers"] = numPlayers;
        race["lapNum"] = lapNum;
        race["OnlineID"] = myOnlineID;
        race["netId"] = netId;

        for (int i = 0; i < numPlayers; i++)
        {
            race["numPlayer" + i.ToString()] = AllPlayer[i].OnlineID;
        }

        string data = "Start";
        data += race.ToJson();
        for (int i = 0; i < numPlayers; i++)
        {
            if (!myOnlineID.Equals(AllPlayer[i].OnlineID))
            {
                int sendResult = AndroidManger.currentActivity.Call<int>("sendReliableRealTimeMessage", data, AllPlayer[i].OnlineID);
                map.Add(AllPlayer[i].OnlineID, 0);
            }
            map3.Add(AllPlayer[i].OnlineID, 0);
            map1.Add(AllPlayer[i].OnlineID, 0);
        }
    }
    //接收到房主的比赛信息后发送反馈确认信息
    public static void ReciveRaceInfo(JsonData data)
    {
        // Scene values outside 0..9 or player counts outside 1..6 drop the whole message with no
        // reply, leaving local state untouched.
        int scence = (int)data["Scence"];
        int players = (int)data["numPlayers"];
        if (scence < 0 || (scence >> 1) >= scenceName.Length || players < 1 || players > MAX_PLAYER_COUNT)
        {
            return;
        }
        currentScence = scence;
        numPlayers = players;
        lapNum = (int)data["lapNum"];
        netId = (int)data["netId"];
        // IDs are copied by index, replacing the local sort with the host's order.
        for (int i = 0; i < numPlayers; i++)
        {
            AllPlayer[i].OnlineID = (string)data["numPlayer" + i.ToString()];
        }
        needValue[0] = 0;
        needValue[1] = 1;
        needValue[2] = 2;
        if (numPlayers > 3)
        {
            rewardConis[0] = 3000;
            rewardConis[1] = 2000;
            rewardConis[2] = 1000;
        }
        else if (numPlayers > 2)
        {
            rewardConis[0] = 2000;
            rewardConis[1] = 1000;
            rewardConis[2] = 0;
        }
        else
        {
            rewardConis[0] = 1000;
            rewardConis[1] = 0;
            rewardConis[2] = 0;
        }

        // Acknowledges to the host, which counts the reply in ReciveRaceFeedback.
        JsonData race = new JsonData();
        race["Type"] = 82;
        race["OnlineID"] = myOnlineID;
        race["netId"] = netId;
        string send = "Start";
        send += race.ToJson();
        int local = AndroidManger.currentActivity.Call<int>("sendReliableRealTimeMessage", send, hostIds);
    }


    public static void ReciveRaceFeedback(JsonData data)
    {
        // Senders not in map are ignored. Clearing map after the last answer means a late or
        // repeated feedback cannot trigger the motor broadcast a second time.
        string ids = (string)data["OnlineID"];

        if (map.ContainsKey(ids))
        {
            map[ids] = 1;
            if (!map.ContainsValue(0))
            {
                SendStartSendMotor();
                SendMotorInfo();
                AndroidManger.count = 0;
                map.Clear();
            }
        }
    }
    //发送准备就绪后确认摩托艇类型信息
    public static void SendStartSendMotor()
    {
        // Broadcasts the local motor choice to every participant; SendMotorInfo sends the same
        // fields under a different Type.
        JsonData race = new JsonData();
        race["Type"] = 65;
        race["MotorType"] = currentSelectMotor;
        race["OnlineID"] = myOnlineID;
        race["netId"] = netId;
        string send = "Start";
        send += race.ToJson();
        AndroidManger.currentActivity.Call("sendReliableRealTimeMessageToAll", send);

    }

    public static void SendMotorInfo()
    {
        JsonData race = new JsonData();
        race["Type"] = 77;
        race["MotorType"] = currentSelectMotor;
        race["OnlineID"] = myOnlineID;
        race["netId"] = netId;
        string send = "Start";
        send += race.ToJson();
        AndroidManger.currentActivity.Call("sendReliableRealTimeMessageToAll", send);
    }

    public static void ReciveMoatorInfo(JsonData data)
    {
        // Matches the sender to its slot and records its motor; the indexer assignment on map4
        // adds the key if it was absent. Once no entry is 0, every motor is known: a peer reports
        // to the host, while the host confirms itself directly through RecivesMotorInfoOK.
        string ids = (string)data["OnlineID"];
        for (int i = 0; i < numPlayers; i++)
        {
            if (ids.Equals(AllPlayer[i].OnlineID))
            {
                map4[AllPlayer[i].OnlineID] = 1;
                AllPlayer[i].id = i;
                AllPlayer[i].motorType = (int)data["MotorType"];
                AllPlayer[i].playerPerfomanceID = (int)data["MotorType"];
                break;
            }
        }
        if (!map4.ContainsValue(0))
        {
            JsonData race = new JsonData();
            race["Type"] = 79;
            race["hostIds"] = hostIds;
            race["OnlineID"] = myOnlineID;
            race["netId"] = netId;
            string send = "Start";
            send += race.ToJson();
            LineState.SetOnlineState(OnlineState.SYS_TIME_STATE);
            if (!myOnlineID.Equals(hostIds))
            {
                AndroidManger.count = 0;
                AndroidManger.currentActivity.Call<int>("sendReliableRealTimeMessage", send, hostIds);
                LineState.SetOnlineState(OnlineState.SYS_TIME_STATE);
            }
            else
            {
                JsonData temp = new JsonData();
                temp["OnlineID"] = myOnlineID;
                RecivesMotorInfoOK(temp);
            }
        }
    }
    public static void RecivesMotorInfoOK(JsonData data)
    {
        // Host side: when every player, including the host, has confirmed, it broadcasts the go
        // message and loads the race scene itself.
        string ids = (string)data["OnlineID"];
        if (map1.ContainsKey(ids))
        {
            map1[ids] = 1;
            if (!map1.ContainsValue(0))
            {
                JsonData race = new JsonData();
                race["Type"] = 71;
                race["hostIds"] = hostIds;
                race["OnlineID"] = myOnlineID;
                race["netId"] = netId;
                string send = "Start";
                send += race.ToJson();
                AndroidManger.count = 0;
                AndroidManger.currentActivity.Call("sendReliableRealTimeMessageToAll", send);
                EnterOnlineScence();
                map1.Clear();
            }
        }
    }

    public static void EnterOnlineScence()
    {
        // Empties the motion buffers so samples from an earlier race are not replayed, sets
        // nextScence for this track, clears the dialog flag and loads the Loading scene.
        ClearList();
        AndroidManger.count = 0;
        nextScence = scenceName[currentScence >> 1];
        MySingleTouchPointButton.isDialogState = false;
        Application.LoadLevel("Loading");
    }

    public static void SendSysPeerTime()
    {
        // Starts clock sync by broadcasting a ping that carries this device's index and
        // Time.realtimeSinceStartup, then resets the retry counters and lists every other player
        // in map2.
        JsonData race = new JsonData();
        race["Type"] = 84;
        race["Myid"] = myID;
        race["OnlineID"] = myOnlineID;
        race["Time"] = Time.realtimeSinceStartup;
        race["netId"] = netId;
        string send = "Start";
        send += race.ToJson();
        AndroidManger.currentActivity.Call("sendReliableRealTimeMessageToAll", send);
        map2.Clear();
        for (int i = 0; i < numPlayers; i++)
        {
            count[i] = 0;
            if (i != myID)
            {
                map2.Add(AllPlayer[i].OnlineID, 0);
            }
        }
    }

    public static void DisConnectPeer(int numplayer)
    {
        // Reruns the stage in progress with the new player count and a new netId; a disconnect
        // during play changes nothing here.
        switch (LineState.GetCurrentState())
        {
            case OnlineState.SYS_RACE_INFO_STATE:
                netId++;
                LineState.SetOnlineState(OnlineState.SYS_RACE_INFO_STATE);
                SetOnlineHost(numplayer);
                break;
            case OnlineState.SYS_TIME_STATE:
                netId++;
                SysTimeDisconnect(numplayer);
                break;
            case OnlineState.SYS_PLAYING_STATE:

                break;
        }
    }

    public static void ReciveSysTimeOK(JsonData data)
    {
        // Host side: waits for every player in map3, including itself, which arrives through
        // ReciveSysPeerTime once its own pings are done.
        string ids = (string)data["OnlineID"];

        if (map3.ContainsKey(ids))
        {
            map3[ids] = 1;
            string send = "Start";
            if (!map3.ContainsValue(0))
            {
                ClearList();
                JsonData race = new JsonData();
                for (int i = 0; i < numPlayers; i++)
                {
                    race.Clear();
                    if (i != myID)
                    {
                        race["Type"] = 76;
                        // Each peer gets the host's now + 5 s converted into that peer's clock by
                        // subtracting its offset, while the host schedules the same instant
                        // locally, so all devices start together.
                        race["StartTime"] = Time.realtimeSinceStartup + 5 - AllPlayer[i].time;
                        race["netId"] = netId;
                        send = "Start";
                        send += race.ToJson();
                        AndroidManger.currentActivity.Call<int>("sendReliableRealTimeMessage", send, AllPlayer[i].OnlineID);
                    }
                    else
                    {
                        LineState.SetOnlineState(OnlineState.SYS_PLAYING_STATE);
                        letStartTime = Time.realtimeSinceStartup + 5;
                        isStart = true;
                    }

                }
                map3.Clear();
            }
        }
    }

    /// <summary>
    /// Holds -1 until a start time is fixed; afterwards it is a Time.realtimeSinceStartup value in
    /// this device's own clock.
    /// </summary>
    public static double letStartTime = -1;
    public static void ReciveLetStart(JsonData data)
    {
        // Peers take the start time as sent, since the host already converted it into their clock.
        LineState.SetOnlineState(OnlineState.SYS_PLAYING_STATE);
        letStartTime = (double)data["StartTime"];
        isStart = true;
    }

    public static void ReciveSysPeerTime(JsonData data)
    {
        int myids = (int)data["Myid"];
        string send = string.Empty;
        JsonData race = new JsonData();
        // A message carrying this device's Myid is the echo of its own ping; any other message is
        // a peer's ping that must be echoed back.
        if (myids == myID)
        {
            int ids = (int)data["Peerid"];
            if (ids < 0 || ids >= numPlayers || ids >= AllPlayer.Length || ids >= count.Length)
            {
                return;
            }
            string peerId = AllPlayer[ids].OnlineID;
            // Half the round trip estimates the one-way delay. An echo slower than 0.5 s triggers
            // a fresh ping to that peer, up to three times; the fourth echo is accepted whatever
            // its delay.
            double df = (Time.realtimeSinceStartup - (double)data["Time"]) * 0.5;
            count[ids]++;
            if (df > 0.5 && count[ids] < 4)
            {


                race["Type"] = 84;
                race["Myid"] = myID;
                race["OnlineID"] = myOnlineID;
                race["Time"] = Time.realtimeSinceStartup;
                race["netId"] = netId;
                send = "Start";
                send += race.ToJson();
                AndroidManger.currentActivity.Call<int>("sendReliableRealTimeMessage", send, peerId);
                return;
            }
            // Offset = send time + one-way delay - peer's stamp, that is, this clock minus the
            // peer's clock. Example: sent at 100.0, the peer stamped 40.2 and the echo arrived at
            // 100.4. The delay is 0.2 and the offset 60.0, so local time t corresponds to peer
            // time t - 60.
            AllPlayer[ids].time = (double)data["Time"] + df - (double)data["myTime"];

            if (map2.ContainsKey(peerId))
            {
                map2[peerId] = 1;
                if (!map2.ContainsValue(0))
                {
                    // When every peer is synced, the host marks itself done directly, while a peer
                    // reports completion to the host.
                    if (myOnlineID.Equals(hostIds))
                    {
                        JsonData temp = new JsonData();
                        temp["OnlineID"] = myOnlineID;
                        ReciveSysTimeOK(temp);

                    }
                    else
                    {
                        JsonData temp = new JsonData();
                        string OnlineID = (string)data["OnlineID"];
                        temp["Type"] = 66;
                        temp["Myid"] = myID;
                        temp["OnlineID"] = myOnlineID;
                        temp["netId"] = netId;
                        send = "Start";
                        send += temp.ToJson();
                        AndroidManger.currentActivity.Call<int>("sendReliableRealTimeMessage", send, hostIds);
                    }
                    map2.Clear();
                }
            }
        }
        else
        {
            // The echo keeps the sender's index and time, and adds this device's index as Peerid
            // and its current clock as myTime.
            JsonData temp = new JsonData();
            string OnlineID = (string)data["OnlineID"];
            temp["Type"] = 84;
            temp["Myid"] = (int)data["Myid"];
            temp["OnlineID"] = OnlineID;
            temp["Time"] = (double)data["Time"];
            temp["Peerid"] = myID;
            temp["myTime"] = (double)Time.realtimeSinceStartup;
            temp["netId"] = netId;
            send = "Start";
            send += temp.ToJson();
            AndroidManger.currentActivity.Call<int>("sendReliableRealTimeMessage", send, OnlineID);
        }
    }

    public static void SendMotion(DataCom datacom)
    {
        // Sends one unreliable copy per peer, stamping startTime as local now minus that peer's
        // offset, so it reads in the peer's clock. The same DataCom is changed on each pass, so it
        // is serialized inside the loop before the next change.
        string send = string.Empty;

        for (int i = 0; i < numPlayers; i++)
        {
            if (i != myID)
            {
                datacom.startTime = Time.realtimeSinceStartup - AllPlayer[i].time;
                datacom.Type = 68;
                datacom.netId = netId;
                send = "Start";
                send += JsonMapper.ToJson(datacom);
                AndroidManger.currentActivity.Call("sendUnreliableRealTimeMessage", send, AllPlayer[i].OnlineID);
            }
        }
    }

    public static void SendFinishTime(int myid, float time)
    {
        JsonData race = new JsonData();
        race["Type"] = 70;
        race["Myid"] = myid;
        race["FinishTime"] = time;
        race["netId"] = netId;
        string send = "Start";
        send += race.ToJson();
        // The same reliable broadcast goes out three times; ReciveFinishTime only overwrites one
        // value, so the duplicates have no further effect.
        for (int i = 0; i < 3; i++)
        {
            AndroidManger.currentActivity.Call("sendReliableRealTimeMessageToAll", send);
        }
    }

    public static void ReciveFinishTime(JsonData data)
    {
        int myid = (int)data["Myid"];
        // Player indices outside AllPlayer are ignored.
        if (myid < 0 || myid >= AllPlayer.Length)
        {
            return;
        }
        double time = (double)data["FinishTime"];
        AllPlayer[myid].finishTime = (float)time;
    }

    /// <summary>
    /// Asks every participant for its version; each one answers through SendCurrentVersion to the
    /// asking ID.
    /// </summary>
    public static void GetCurrentVersion()
    {
        JsonData race = new JsonData();
        race["Type"] = 86;
        race["OnlineID"] = myOnlineID;

        string send = "Start";
        send += race.ToJson();
        AndroidManger.currentActivity.Call("sendReliableRealTimeMessageToAll", send);
    }

    public static void SendCurrentVersion(JsonData data)
    {
        string ids = (string)data["OnlineID"];
        JsonData race = new JsonData();
        race["Type"] = 72;
        race["OnlineID"] = myOnlineID;
        race["myID"] = myID;
        race["Version"] = version;
        string send = "Start";
        send += race.ToJson();
        AndroidManger.currentActivity.Call<int>("sendReliableRealTimeMessage", send, ids);

    }

    public static void ClearList()
    {
        list1.Clear();
        list2.Clear();
        list3.Clear();
        list4.Clear();
    }

    public static void ReciveMotion(string jason)
    {

        // DataCom ids 0..3 select a buffer; any other id is dropped.
        DataCom datacom = JsonMapper.ToObject<DataCom>(jason); ;
        switch (datacom.ids)
        {
            case 0:
                SortList(list1, datacom);
                break;
            case 1:
                SortList(list2, datacom);
                break;
            case 2:
                SortList(list3, datacom);
                break;
            case 3:
                SortList(list4, datacom);
                break;
        }
    }

    /// <summary>
    /// Inserts at the front only when the sample is newer than the current first one and drops it
    /// otherwise, then trims to 50 entries, so the list runs newest first.
    /// </summary>
    private static void SortList1(List<DataCom> list, DataCom datacom)
    {
        if (list.Count > 0)
        {
            if (datacom.startTime > list[0].startTime)
            {
                list.Insert(0, datacom);
            }
        }
        else
        {
            list.Insert(0, datacom);
        }
        int lenght = list.Count;
        if (lenght > 50)
        {
            list.RemoveRange(50, lenght - 50);
        }
    }

    private static void SortList(List<DataCom> list, DataCom datacom)
    {
        // Inserts before the first sample with a later startTime, so the list stays ascending and
        // equal times keep arrival order; an empty list or a newest sample appends at the end. For
        // times [1, 3, 5], a 4 goes to index 2.
        int postion = 0;
        bool found = false;
        for (int i = 0; i < list.Count; i++)
        {
            if (datacom.startTime < list[i].startTime)
            {
                postion = i;
                found = true;
                break;
            }
        }
        if (!found)
        {
            postion = list.Count;
        }
        list.Insert(postion, datacom);
    }

    /// <summary>
    /// Set when a start time is fixed and cleared at each online setup.
    /// </summary>
    public static bool isStart = false;
}
