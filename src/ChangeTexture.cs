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
		
		// Steps through every texture in turn, then starts again at the first.
		index = (index + 1) % ChangeTextures.Length;
	}
}
