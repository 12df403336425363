/*
 * While enabled, moves the shared material's texture offset every 0.1 seconds through three
 * vertical positions.
 */
using UnityEngine;

public class MotoNitrolEffect : MonoBehaviour {

	float[] countValue = {0.0f,0.333f,0.667f};
	int count = 0;
	Material shareMaterial = null;
	
	void OnEnable ()
	{
		if(shareMaterial == null)
		{
			shareMaterial = renderer.sharedMaterial;
		}
		
		InvokeRepeating("Repeat" ,0 ,0.1f);
	}
	
	void OnDisable ()
	{
	   CancelInvoke("Repeat");	
	}
	
	void Repeat ()
	{
		// count%3 cycles 0, 1, 2, so the offsets repeat 0, 0.333, 0.667.
		shareMaterial.mainTextureOffset = new Vector2(0,countValue[count%3]);
		count++;
	}
}
