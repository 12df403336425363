/*
 * Keeps a water trail under the boat at a fixed height. The trail is on only when performance
 * allows and the camera is near, and it fades with the boat's speed.
 */
using UnityEngine;

public class WaterTrail : MonoBehaviour
{
    Vector3 trailPosition;
    ImprovedTrail mTrail;
    private Transform cameraTrs;
    public MotorBoatControl MotorBoatControlScript;
    public Transform motorTransform;
	// Use this for initialization
	void Start () {
        mTrail = GetComponent<ImprovedTrail>();
        cameraTrs = Camera.mainCamera.transform;
	}

    private bool isPerformaceWaterSplash()
    {
        // A squared distance of 10000 means the trail turns off beyond 100 units from the camera.
        if (Performance.getPerformanceValue() < 250 || Vector3.SqrMagnitude(cameraTrs.position - motorTransform.position) > 10000)
        {
            return false;
        }
        return true;
    }
	// Update is called once per frame
    void Update()
    {
        trailPosition = motorTransform.position;
        mTrail.enabled  = isPerformaceWaterSplash();

		// E.g. speed 15 with top speed 30 gives alpha 0.5. A boat higher than 0.5 is treated as
		// airborne and shows no trail.
		mTrail.alpha = Mathf.Clamp01(MotorBoatControlScript.motorSpeed /MotorBoatControlScript.topSpeed);
		if(trailPosition.y > 0.5)
		{
			mTrail.alpha = 0;
		}
        trailPosition.y = 0.2f;

        transform.position = trailPosition;
    }
}
