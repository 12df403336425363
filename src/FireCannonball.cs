/// <summary>
/// Flies this object along a two-leg path using a coroutine. Fire places it 1.5 units above the
/// launch transform, aims it at a waypoint 200 units ahead horizontally and 10 units up, and starts
/// Shoot. Shoot moves it toward that waypoint each frame. Within 20 units of the waypoint, it jumps
/// to a point 200 units behind and 10 units above the target and takes the target's rotation. It
/// then homes in on the target until within 0.5 units, when the loop ends and isEnable is set.
/// </summary>
public class FireCannonball : UnityEngine.MonoBehaviour {

    public int cannonballType;
    public UnityEngine.Transform target;

    private float distanceToTarget;
    private UnityEngine.Transform realTransform;
    private UnityEngine.Vector3 firstWatedPosition;
    private UnityEngine.Vector3 secondinitPosition;
    private bool move = true;
    private float speed = 80;
    private float damping = 10;
    public bool isEnable = true;
    private bool isfirst = true;

    public static int n = 0;

    private System.Collections.IEnumerator Shoot(){
        while(move){
            if(isfirst){
                transform.LookAt(firstWatedPosition);
                float currentDist = UnityEngine.Vector3.Distance(transform.position, firstWatedPosition);
                if(currentDist < 20){
                    isfirst = false;
                    secondinitPosition = target.position;
                    secondinitPosition.y+=10f;
                    // Only the horizontal part of target.forward is used, so the point sits
                    // straight behind the target whatever its pitch.
                    secondinitPosition-=new UnityEngine.Vector3(target.forward.x,0 , target.forward.z)*200f; 
                    transform.position = secondinitPosition;
                    transform.rotation = target.rotation;
                    speed = 80;
                    distanceToTarget = UnityEngine.Vector3.Distance(transform.position, target.position);    
                }
                speed = UnityEngine.Mathf.Clamp(speed, 0, 300f);


                // The step is capped at the remaining distance so it never overshoots; at 80
                // units/s and 60 fps, each frame moves about 1.33 units.
                transform.Translate(UnityEngine.Vector3.forward*UnityEngine.Mathf.Min(speed * UnityEngine.Time.deltaTime,currentDist));

            }else{
                transform.LookAt(target.position);
                float currentDist = UnityEngine.Vector3.Distance(transform.position, target.position);
                if(currentDist < 0.5f){
                    move = false;
                    isEnable = true;
                    speed = 80;
                }
                speed = UnityEngine.Mathf.Clamp(speed, 0, 300);

                transform.Translate(UnityEngine.Vector3.forward*UnityEngine.Mathf.Min(speed * UnityEngine.Time.deltaTime,currentDist));
            }
            yield return null;
        }
    }

    public void Fire(UnityEngine.Transform targetTransform, UnityEngine.Transform initTransform){
        
        UnityEngine.Vector3 initpos = initTransform.position;

        initpos.y += 1.5f;
        transform.position = initpos;
        transform.rotation = initTransform.rotation;
        // Resetting to the raw position puts the waypoint 10 units above the launch point, not
        // 11.5.
        initpos = initTransform.position;
        initpos.y += 10f;
        UnityEngine.Vector3 ahead =  initTransform.forward*200f;
        ahead.y = 0;
        initpos += ahead;
       
        firstWatedPosition = initpos;
        isfirst = true;
        move = true;
        target = targetTransform;
        distanceToTarget = UnityEngine.Vector3.Distance(transform.position, firstWatedPosition);
        StartCoroutine(Shoot());
    }
}
