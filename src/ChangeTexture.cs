using UnityEngine;

public class ChangeTexture : MonoBehaviour 
{
	
	public Texture2D[] ChangeTextures;
	public float speed = 0.2f;
	
	private int index = 0;
	// Use this for initialization
	void Start () 
	{
		InvokeRepeating("Change",0,speed);
	}
	
	void Change()
	{
		guiTexture.texture = ChangeTextures[index];
		
		// Flips between 0 and 1, so only the first two textures are ever shown.
		index = 1 - index;
	}
}
