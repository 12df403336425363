using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Loads the scene GameManager.nextScence names as soon as this starts.
		Application.LoadLevel(GameManager.nextScence);
	}
}
