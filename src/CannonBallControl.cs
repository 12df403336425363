/*
 * Keeps a pool of ten cannonballs built in Start; each Fire hands the shot to the first one whose
 * script reports isEnable.
 */
using UnityEngine;
public class CannonBallControl : MonoBehaviour {

    private const int MAX_NUM = 10;
    public GameObject CannonBall;
    private GameObject[] CannonBallPool = new GameObject[MAX_NUM];
    private FireCannonball[] FireCannonballScripts = new FireCannonball[MAX_NUM];

    private void Init()
    {
        // 创建池
        for (int i = 0; i < MAX_NUM; i++)
        {
            // Fire must not run before Start, because the slots stay null until this fills them.
            CannonBallPool[i] = Instantiate(CannonBall) as GameObject;
            FireCannonballScripts[i] = CannonBallPool[i].GetComponent<FireCannonball>();
        }
    }

	void Start () {
        Init();
	}

    public void Fire(Transform targetTransform, Transform initTransform)
    {
        for (int i = 0; i < MAX_NUM; i++)
        {
            // If none is free, the loop ends and the shot is dropped.
            if (FireCannonballScripts[i].isEnable)
            {
                // Marking it busy first makes the next Fire pick another ball.
                FireCannonballScripts[i].isEnable = false;
                FireCannonballScripts[i].Fire(targetTransform, initTransform);
                break;
            }
        }
    }
}
