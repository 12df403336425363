/*
 * Steps the main texture's horizontal offset through 0, 0.25, 0.5 and 0.75 every 0.1 seconds, then
 * wraps back to 0.
 */
using UnityEngine;

public class TextureAnim : MonoBehaviour {
	float currentValue;

	// Update is called once per frame
	void Update () {
	
	}
	void Anim ()
	{
		renderer.material.mainTextureOffset = new Vector2(currentValue,0);
		currentValue+= 0.25f;
		if(currentValue >= 1.0f)
		{
			currentValue = 0;

		}


	}
	void Start ()
	{
		InvokeRepeating("Anim",0.0f,0.1f);
	}

}
