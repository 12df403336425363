using UnityEngine;

/// <summary>
/// A boat's water trail; alpha (0..1) is its strength, set each frame by WaterTrail.
/// </summary>
public class ImprovedTrail : MonoBehaviour
{
	public float alpha;
}
