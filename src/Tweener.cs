using UnityEngine;

/// <summary>
/// Base of the tweens: runs over duration in real time, so it also finishes while the game is
/// paused, then switches itself off.
/// </summary>
public abstract class Tweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseInOut
	}

	public Method method = Method.Linear;
	public float duration;
	private float startTime;

	protected void Play(float time)
	{
		duration = time;
		startTime = Time.realtimeSinceStartup;
		enabled = true;
	}

	protected void Update()
	{
		float t = duration > 0f ? Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / duration) : 1f;
		if(method == Method.EaseInOut)
		{
			t = t * t * (3f - 2f * t);
		}
		Sample(t);
		if(t >= 1f)
		{
			enabled = false;
		}
	}

	/// <summary>
	/// Sets the tweened values for factor 0 (start) to 1 (end).
	/// </summary>
	protected abstract void Sample(float factor);
}
