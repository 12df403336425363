using UnityEngine;

public class CameraDepth : MonoBehaviour {
	
		// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame so whichever camera is main keeps rendering depth. The OR keeps
		// any other modes it already has.
		Camera.main.depthTextureMode |= DepthTextureMode.Depth;
    }

}
