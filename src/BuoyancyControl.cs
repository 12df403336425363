using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Floats the craft by sampling a grid of points on the collider's footprint. Each point below
/// world y = 0 pushes up in proportion to how deep it sits.
/// </summary>
public class BuoyancyControl : MonoBehaviour {

	// number of samples taken - more is slower but more accurate
	public int samples = 5;

	// legacy/fallback/still calculated just in case needed
	private Collider buoyancyCollider;
	private float inverseVolume;

	// Reference to the component we are going to apply buoyancy forces to
	private Rigidbody motoBoatRigidbody;
	private Transform motoBoatTransform;

	private float playerHeight;
	private float motorHeight;

	// an array of ray start points to the main collider (we project these down to the water plane)
	private List<Vector3> points;

	// track the volume so we can empirically come up with forces that work well
	private float volume;

	// use a heavier downward force as we get away from the center of mass
	public bool useWeighting = true;

	// How hard should it be to twist the shit out of you
	private float weightFactor = 1.5f;
	private static float boundsExtentBias = 0.01f;
	private static float weightFactorBias = 4f;

	// Where the player's position in the water is known or needs to be stored
	public Vector3 waterPosition = Vector3.zero;
	private Vector3 tempPosition = Vector3.zero;

	void Init () {
		buoyancyCollider = collider;

		motoBoatRigidbody = rigidbody;
		motoBoatTransform = transform;
	}

    void SimulateBuoyancy ()  {

        Bounds b = buoyancyCollider.bounds;

        motorHeight = b.size.y;	

        float sampleWidth = b.size.x / samples;
        float sampleDepth = b.size.z / samples;

        // Gravity speed gained in one physics step, e.g. 9.81 * 0.02 = 0.1962.
        float impulse = -Physics.gravity.y * Time.fixedDeltaTime;

        if (useWeighting) {
            // Scales by (1.5 + 4) = 5.5 times mass per approximate volume. If no volume over 0.01
            // was measured, inverseVolume stays 0 and the craft gets no lift.
            impulse *= (weightFactor + weightFactorBias) * motoBoatRigidbody.mass * inverseVolume;
        }

        // Reset every step because the sample calls add to it.
        volume = 0.0f;

        for (int i = 0; i < points.Count; i++) {

            // Points are stored in local space, so re-transforming each step makes them follow the
            // craft's tilt and position.
            Vector3 pointTransformed = motoBoatTransform.TransformPoint(points[i]);    

            AddSampleImpulse1(pointTransformed, sampleWidth, sampleDepth, -pointTransformed.y, impulse);
        }
    }
    private float GetHeight (Vector3 start) {
        float height = 0.1f;

        Ray ray = new Ray(start + (Vector3.up * 100000.0f), Vector3.down);
        RaycastHit hit;

        int layerMask = 1 << 4;

        if (Physics.Raycast(ray, out hit, 100000.0f, layerMask)) {
            waterPosition = hit.point;
            height = 100000.0f - hit.distance;
        }

        return height;
    }

	// for a given sample point, work out its depth in the water and apply an (immaginary) upward counteracting force to the boat
	void AddSampleImpulse (Vector3 start, float width, float depth, float height, float impulse) {

		RaycastHit hit1, hit2;

		int layerMask = 1 << 8;

		float forceSample = 0.0f;
		
		

		if (Physics.Raycast(new Ray(start, Vector3.up), out hit1, height, layerMask)) {

			float forceDist = hit1.distance;

			if (Physics.Raycast(new Ray(start + (Vector3.up * height), Vector3.down), out hit2, height, layerMask)) {
				forceDist += hit2.distance;
			}

			float forceScale = (height - forceDist);				 	

			// the actual velocity at this point on the boat
			Vector3 boatPointVelocity = motoBoatRigidbody.GetPointVelocity(hit1.point);

			// work out how much area of the boat this sample is representing
			forceSample = forceScale * width * depth;

			// keep track of total/approx volume for empirical comparision with other methods
			volume += forceSample;

			// apply the up force, cancelling out gravity
			motoBoatRigidbody.AddForceAtPosition(Vector3.up * (forceSample * impulse * 26f), hit1.point, ForceMode.Force);
		}

	}



    void AddSampleImpulse1 (Vector3 start, float width, float depth, float height, float impulse) {

        float forceSample = 0.0f;
        
        float sY = start.y;

        // The water surface is taken as world y = 0. Only submerged points push.
        if(sY < 0.0f) {
            sY = -sY;

            // The displaced column is depth times cell area, e.g. 0.2 * 0.4 * 0.4 = 0.032.
            forceSample = sY * width * depth;

            // keep track of total/approx volume for empirical comparision with other methods
            volume += forceSample;

            // apply the up force, cancelling out gravity
            motoBoatRigidbody.AddForceAtPosition(Vector3.up * (forceSample * impulse * 35f), start, ForceMode.Force);
        }
        
    }

	// As boats are generaly convex objects, we can work out the volume of water this is displacing
	// by sending a grid of rays from bottom to top and checking for how far the ray travelled before the first and last hits
	// as well as the total projected surface area on the waterplane.  No code/math for bottom/top faces yet - boats only
	void CaluApproximateVolume () {
		
		float volumeApprox = 0.0f;

		int layerMask = 1 << 8;

		// straighten things up so we get a better representation
		Quaternion savedRotation = motoBoatTransform.rotation;
		// With no rotation the world bounds match the craft's own box. The rotation is restored
		// once sampling is done.
		motoBoatTransform.rotation = Quaternion.identity;

		Bounds b = buoyancyCollider.collider.bounds;

		// grow the collider the push the ray start points outside of the collider/boat
		b.Expand(BuoyancyControl.boundsExtentBias);

		float sampleWidth = b.size.x / samples;
		float sampleDepth = b.size.z / samples;

		// list of sample points, will be offset against the boxcollder bounds later.
		points = new List<Vector3>(samples * samples);

		// samples must be positive. At zero the point list stays empty and no lift is ever
		// applied.
		for (int i = 0; i < samples; i++) {
			for (int j = 0; j < samples; j++) {

				// where we are in the samples
				Vector3 p = new Vector3(sampleWidth * (i + 0.5f), 0.0f, sampleDepth * (j + 0.5f));

				// local coords, this is all done using boats transform, so the boats position doesn't matter
				Vector3 v = motoBoatTransform.InverseTransformPoint(p + b.min);
				points.Add(v);


				RaycastHit hit1, hit2;

				// The upward ray finds the bottom gap and the downward ray the top gap. A cell
				// counts only when both rays hit layer 8.
				if (Physics.Raycast(new Ray(b.min + p, Vector3.up), out hit1, b.size.y, layerMask)) {
					if (Physics.Raycast(new Ray(b.min + (Vector3.up * b.size.y) + p, Vector3.down), out hit2, b.size.y, layerMask)) {
						
						volumeApprox += (b.size.y - hit1.distance - hit2.distance) * sampleWidth * sampleDepth;
					}
				}
				
			}
		}

		// restore rotation
		motoBoatTransform.rotation = savedRotation;

		// Avoids dividing by a near-zero volume.
		if (Mathf.Abs(volumeApprox) > 0.01f) {
			inverseVolume = 1.0f / volumeApprox;
		}
	}


	// Visualize the buoyancy helper points in the editor, yellow cubes.
	void OnDrawGizmos () {
		// Draw them in world coordinates
		Gizmos.color = Color.yellow;

		// The editor can draw before Start has built the points.
		if (points == null) {
			return;
		}

		foreach (Vector3 v in points) {
			Gizmos.DrawCube(transform.TransformPoint(v), new Vector3(0.05f, 0.05f, 0.05f));
		}
	}

	// Use this for initialization
	void Start () {
		// Must run first, because the volume pass reads the cached collider and transform.
		Init();

		CaluApproximateVolume();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Forces go on the rigidbody, so they are applied in the physics step.
		SimulateBuoyancy();
	}
}
