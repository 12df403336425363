using UnityEngine;

/// <summary>
/// Eases a GUITexture's pixelInset and colour from their current values to the given ones.
/// </summary>
public class TweenScale : Tweener
{
	private Rect from;
	private Rect to;
	private Color fromColor;
	private Color toColor;

	/// <summary>
	/// Restarts the object's tween (adding one if needed) from where the texture is now.
	/// </summary>
	public static TweenScale Begin(GameObject go, float duration, Rect scale, Color color)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if(tween == null)
		{
			tween = go.AddComponent<TweenScale>();
		}
		tween.from = go.guiTexture.pixelInset;
		tween.to = scale;
		tween.fromColor = go.guiTexture.color;
		tween.toColor = color;
		tween.Play(duration);
		return tween;
	}

	protected override void Sample(float f)
	{
		guiTexture.pixelInset = new Rect(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f),
			Lerp(from.width, to.width, f), Lerp(from.height, to.height, f));
		guiTexture.color = new Color(Lerp(fromColor.r, toColor.r, f), Lerp(fromColor.g, toColor.g, f),
			Lerp(fromColor.b, toColor.b, f), Lerp(fromColor.a, toColor.a, f));
	}

	static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}
}
