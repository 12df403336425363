/*
 * On each enable, shows DownNumTextture[5] down to [0], 0.95 seconds apiece with the animation,
 * then deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class UICountDownTip : MonoBehaviour {
	int count = 5;
	System.Collections.IEnumerator Wait()
	{
		while (true)
		{
			guiTexture.texture = DownNumTextture[count];
			animation.Play();
			yield return new WaitForSeconds(0.95f);
			if(--count<0)
				break;
		}
		gameObject.active = false;


	}
	
	public Texture2D[] DownNumTextture;

	void OnEnable()
	{

		// This needs at least six textures in the array.
		count = 5;
		StartCoroutine(Wait());
	}
}
