using UnityEngine;

public class ShowNirtolChange : MonoBehaviour {

	public Material NitroRangeMaterial ;
	float progressVelocity ;
	
	void Start() {
		
		// Starts the gauge at the current nitro level so it does not sweep in from an old material
		// value.
		float t = GameManager.AllPlayer[GameManager.myID].nitro / GameManager.MAX_NITROL ;
		
		NitroRangeMaterial.SetFloat( "_Progress" , t );
		
	}
	
	// Update is called once per frame
	void Update () {
		ShowNitrolChange() ;
	}
	
	void ShowNitrolChange() {
		
		float t = GameManager.AllPlayer[GameManager.myID].nitro / GameManager.MAX_NITROL ;
		
		float tBefore = NitroRangeMaterial.GetFloat( "_Progress" ) ;
		
		t = Mathf.Clamp01(t) ;
		
		
		// The value is read back from the material each frame, and progressVelocity carries the
		// velocity between frames. The gauge closes on the target in about 0.3 s.
		t = Mathf.SmoothDamp( tBefore , t , ref progressVelocity , 0.3f ) ;
		
		NitroRangeMaterial.SetFloat( "_Progress" , t );
		
	}
}
