using UnityEngine;

/// <summary>
/// A racing boat: its current and top speed, and its height above the water.
/// </summary>
public class MotorBoatControl : MonoBehaviour
{
	public float motorSpeed;
	public float topSpeed;

	/// <summary>
	/// The water surface is at y = 0.
	/// </summary>
	public float GetPlayerHeight()
	{
		return transform.position.y;
	}
}
