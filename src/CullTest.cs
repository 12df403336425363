/// <summary>
/// Caches the length of Test and the main camera's transform on Start; Update does nothing with
/// them.
/// </summary>
public class CullTest : UnityEngine.MonoBehaviour {

	public UnityEngine.Transform[] Test;
	private int len;
	private UnityEngine.Transform cameraTransform;


	void Start () {
		len = Test.GetLength (0);
		cameraTransform = UnityEngine.Camera.mainCamera.transform;
	}
	
	void Update () {
	}
}
