using UnityEngine;

/// <summary>
/// Spins about the local up axis at speed degrees per second. A direction of -1 reverses the spin.
/// </summary>
public class Rotate : MonoBehaviour {

	public float speed = 1f ;
	public int direction  = 1;
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.up*speed * Time.deltaTime * direction ) ;
	}
}
