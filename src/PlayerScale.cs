/*
 * Keeps this object at a fixed screen position, 13.8% across and about 62.6% up, 1.5 world units
 * in front of UICamera.
 */
using UnityEngine;

public class PlayerScale : MonoBehaviour {

	public 	Camera UICamera;
	private Vector3 screenPoint;
	private float 	width = 800f;
	public float 	scale = 1f;

	// Use this for initialization
	void Awake () {
		screenPoint = new Vector3(.1380f * Screen.width,.62645835f*Screen.height, 1.5f) ;
		transform.position = UICamera.ScreenToWorldPoint(screenPoint);
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Recomputed every frame so a resolution change moves the object too.
		screenPoint = new Vector3 (.1380f * Screen.width,.62645835f*Screen.height, 1.5f);
		
		transform.position = UICamera.ScreenToWorldPoint (screenPoint);
	
	}
	
	

}
