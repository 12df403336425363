/*
 * Rocks the object on its local up axis at 40 degrees per second, reversing each time the
 * accumulated angle reaches 40.
 */
using UnityEngine;

public class tiltAnim : MonoBehaviour {

	float angle = 0;
	bool turningPositive = true;
	// Update is called once per frame
	void Update () {
		angle += Time.deltaTime * 40;
		if(turningPositive){
			if(angle>=40){
				turningPositive = false;
				angle = 0;
			}
			transform.Rotate(Vector3.up,Time.deltaTime*40,Space.Self);
		}else{
			if(angle>=40){
				turningPositive= true;
				angle = 0;
			}
			transform.Rotate(Vector3.up,-Time.deltaTime*40,Space.Self);
		}
	}
}
