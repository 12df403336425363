using UnityEngine;

/// <summary>
/// One racer slot in GameManager.AllPlayer. A struct, so the array's slots are set field by field.
/// </summary>
public struct MotorPlayer
{
	public int id;
	public int motorType;
	public int motorPerformanceID;
	public int playerPerfomanceID;
	public int sideNum;
	public int rank;
	public bool isFinish;
	public float nitro;
	public float finishTime;
	public double time;				// peer clock offset in online races
	public string OnlineID;
	public string OnlineName;
	public GameObject motorObject;
	public MotorBoatControl motorBoatControlScripts;
	public BuoyancyControl buoyancyControlScripts;
}
