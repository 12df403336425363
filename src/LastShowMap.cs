/*
 * Puts a map texture chosen by the current scene onto the shared material and spins the object
 * about world up.
 */
using UnityEngine;

public class LastShowMap : MonoBehaviour {
		
	Material shareMapMaterial = null;
	
	void Init () 
	{
	  // Integer division pairs scenes, so scene 4 or 5 loads "3_map".
	  shareMapMaterial.mainTexture = Resources.Load((GameManager.currentScence/2+1).ToString() + "_map") as Texture;
	}
	
	void Start ()
	{
		shareMapMaterial = renderer.sharedMaterial;
		Init();
	}

	void Update ()
	{ 
	  transform.Rotate(Vector3.up ,30f* Time.deltaTime,Space.World);	
	}
}
