/// <summary>
/// On Awake, gives eight of the attached camera's layers their own spherical cull distances; the
/// other layers keep 0, which means the far clip plane.
/// </summary>
public class CullDistance : UnityEngine.MonoBehaviour {
	
    public float[] distances = new float[32];



    void Awake() {
        distances[8] = 600;
        distances[4] =400;
        distances[13] = 400;
        distances[14] = 400;
        distances[15] = 600;
        distances[17] = 700;
        distances[19] = 500;
        distances[20] = 700;

        camera.layerCullSpherical = true;
        camera.layerCullDistances = distances;
    }
}
