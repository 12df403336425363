/*
 * Moves this object back and forth along local x between start and end at a constant speed, taking
 * `time` seconds for each leg. Awake works out the direction, the start point and the speed once,
 * and Update steps the position each frame.
 */
using UnityEngine;

public class AnimationControl : MonoBehaviour 
{
	public float time = 3;
	public Transform start;
	public Transform end;
	public string AnimName = "AnimT1";
	
	private Animation myAnimation;
	
	private AnimationClip myClip;
	
	private float speed = 1f;
	
	private bool towardLargerX;
	
	private bool returning = false;
	
	private float currentx;
	
	private float length;
	
	void Awake ()
	{
		towardLargerX = start.localPosition.x < end.localPosition.x;
		currentx = start.localPosition.x;
		length = Mathf.Abs(end.localPosition.x - start.localPosition.x);
		// Example: start x 0, end x 6 and time 3 give a speed of 2 units per second.
		speed = length /time;
	}
	
	void Update () 
	{
		if(towardLargerX)
		{
			// The bound is checked before the step is added, so currentx can pass end by up to one
			// frame's step before the direction flips.
			if(currentx < end.localPosition.x && !returning )
			{
				currentx += Time.deltaTime * speed;
			}
			else if(currentx > start.localPosition.x && returning)
			{
				currentx -= Time.deltaTime * speed;
			}
			else
			{
				// On the frame the direction flips, the position does not move.
				returning = !returning;
			}
		}
		else
		{
			if(currentx > end.localPosition.x && !returning )
			{
				currentx -= Time.deltaTime * speed;
			}
			else if(currentx < start.localPosition.x && returning)
			{
				currentx += Time.deltaTime * speed;
			}
			else 
			{
				returning = !returning;
			}
		}
		
		// Only x is overwritten, so y and z keep their scene values.
		Vector3 localPosition = transform.localPosition;
		localPosition.x = currentx;
		transform.localPosition = localPosition;
	}
}
