/*
 * On Awake only, places this object 13.8% across and about 62.6% up the screen, 2 world units in
 * front of UICamera.
 */
using UnityEngine;

public class ScalMap : MonoBehaviour {
	
	public Camera UICamera;
	private Vector3 screenPoint;
	private float width = 800;
	public float scale = 1;
	
	// Use this for initialization
	void Awake () {
		screenPoint = new Vector3(.138f * Screen.width,.62645835f*Screen.height, 2) ;
		
		transform.position = UICamera.ScreenToWorldPoint(screenPoint);
	}
}
