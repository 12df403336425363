/*
 * Fades two materials from transparent to opaque together, adding 0.05 alpha every 0.05 seconds,
 * then stops the repeating call.
 */
using UnityEngine;

public class UI3DFadeIn : MonoBehaviour {
	public Material NitroChange;
	public Material UI3D;
	Color NitroColor;
	Color UI3DColor;

	void Repeat ()
	{
		NitroColor.a += 0.05f;
		UI3DColor.a+=0.05f;
		// Both alphas are clamped to exactly 1 before being written, so each material ends fully
		// opaque.
		if(NitroColor.a>1)
		{
			UI3DColor.a = 1;
			NitroColor.a = 1;
			CancelInvoke("Repeat");
		}
		NitroChange.color = NitroColor;
		UI3D.color = UI3DColor;
	}
	void Awake ()
	{
		NitroColor = NitroChange.color;
		NitroColor.a = 0;
		UI3DColor = UI3D.color;
		UI3DColor.a = 0;
	}
	void Start () {
		InvokeRepeating("Repeat", 0, 0.05f);
		}
}
