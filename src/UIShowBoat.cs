/*
 * Loops a show effect over three rotating objects and three materials that share one alpha. On
 * enable the object is scaled to zero, and after one second the out animation plays while alpha
 * rises from 0. Update spins the objects until 10 s, then plays the in animation, fades alpha out
 * and moves startTime 10 s ahead; the negative-time branch then restarts the fade-in.
 */
using UnityEngine;
using System.Collections;

public class UIShowBoat : MonoBehaviour
{
	public GameObject roationObjOne;
	public GameObject roationObjTwo;
	public GameObject roationObjThird;
	public Material[] showMaterial;
	private float startTime = 0;
	private bool isStart = false;
	void OnEnable()
	{
		isStart = false;
		transform.localScale = new Vector3(0, 0, 0);
		StartCoroutine(Wait());
	}
	private Color color;
	private Color color1;
	private Color color2;
	/// <summary>
	/// Alpha of material 0 drives all three; at 0.05 every 0.05 s it reaches the 1 clamp after
	/// about 20 steps, about one second, and the repeat is cancelled.
	/// </summary>
	private void AlphaInCreaseStep()
	{
		color = showMaterial[0].color;
		color.a += 0.05f;
		if(color.a > 1)
		{
			color.a = 1;
			CancelInvoke("AlphaInCreaseStep");
		}
		color1 = showMaterial[1].color;
		color2 = showMaterial[2].color;
		color1.a = color.a;
		color2.a = color.a;
		showMaterial[1].color = color1;
		showMaterial[2].color = color2;
		showMaterial[0].color = color;
	}
	/// <summary>
	/// Taking 0.08 every 0.04 s from 1 passes 0 on the 13th step, about half a second, where it
	/// clamps and stops repeating.
	/// </summary>
	private void AlphaDecreaseStep()
	{
		color = showMaterial[0].color;
		color.a -= 0.08f;
		if(color.a <= 0)
		{
			color.a = 0;
			CancelInvoke("AlphaDecreaseStep");
		}
		color1 = showMaterial[1].color;
		color2 = showMaterial[2].color;
		color1.a = color.a;
		color2.a = color.a;
		showMaterial[1].color = color1;
		showMaterial[2].color = color2;
		showMaterial[0].color = color;
	}
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(1);
		isStart = true;
		startTime = Time.time;

		animation.Play("MainScenceEffectOut");
		color = showMaterial[0].color;
		color.a = 0;
		showMaterial[0].color = color;
		color1 = showMaterial[1].color;
		color1.a = 0;
		showMaterial[1].color = color1;
		color2 = showMaterial[2].color;
		color2.a = 0;
		showMaterial[2].color = color2;
		InvokeRepeating("AlphaInCreaseStep", 0, 0.05f);
	}
	void Update()
	{
		if(!isStart) return;
		// Each second the objects turn 50, 5 and -3 degrees about their forward axis.
		if(Time.time - startTime > 1 && Time.time - startTime < 10)
		{
			roationObjOne.transform.Rotate(Vector3.forward * Time.deltaTime * 50);
		 	roationObjTwo.transform.Rotate(Vector3.forward * Time.deltaTime * 5);
			roationObjThird.transform.Rotate(-Vector3.forward * Time.deltaTime * 3);
		}
		else if(Time.time - startTime > 10) 
		{
			animation.Play("MainScenceEffectIn");
			color = showMaterial[0].color;
			color.a = 1;
			showMaterial[0].color = color;
			color1 = showMaterial[1].color;
			color1.a = 1;
			showMaterial[1].color = color1;
			color2 = showMaterial[2].color;
			color2.a = 1;
			showMaterial[2].color = color2;
			InvokeRepeating("AlphaDecreaseStep", 0.01f, 0.04f);
			startTime = Time.time + 10;

		}
		else if(Time.time - startTime < -1 && Time.time - startTime > -2)
		{
			animation.Play("MainScenceEffectOut");
			color = showMaterial[0].color;
			color.a = 0;
			showMaterial[0].color = color;
			color1 = showMaterial[1].color;
			color1.a = 0;
			showMaterial[1].color = color1;
			color2 = showMaterial[2].color;
			color2.a = 0;
			showMaterial[2].color = color2;
			InvokeRepeating("AlphaInCreaseStep", 0, 0.05f);
			startTime = Time.time;

		}
	}
}
