using UnityEngine;

/**
 *  Description : 2d坦克大战游戏资源释放
 **/
public class DestoryMyself : MonoBehaviour
{

	//保存开始时间
	private float  startTime ;
    //延迟资源释放时间 0.5s
	public float   destoryTime=0.5f;
	//声明粒子动画
	private ParticleAnimator particleAnimator;
	//声明并初始化三维向量
	private Vector3 force= Vector3.zero;

	/// <summary>
	/// Fetched here so the isLeft overload can flip the force even before Start runs.
	/// </summary>
	void Awake()
	{
		//获取粒子动画组件
		particleAnimator= gameObject.GetComponent <ParticleAnimator>() ;
	}

	// Use this for initialization
	void Start () {
	    //记录开始资源释放的时间
		startTime= Time.time ;
	}
	
	/// <summary>
	/// Restarts emission and the timer, so Update switches this burst off destoryTime seconds after
	/// this call (0.5 s by default).
	/// </summary>
	public void  Initialize( Vector3  position,float minEmission ,float  maxEmission)
	{
	    //设置资源释放特效位置
        this.transform.position = position;
		//清空所有粒子
	    this.gameObject.particleEmitter.ClearParticles();
		//让粒子开始生成
	    this.gameObject.particleEmitter.emit =true;
		//设置粒子生成速度 
	    this.gameObject.particleEmitter.minEmission =minEmission;
		//设置粒子生成速度 
		this.gameObject.particleEmitter.maxEmission =maxEmission;
		//记录开始资源释放的时间
	    startTime= Time.time ;
		//设置enabled
		this.enabled = true ;
		//将gameObject设置为活跃状态
		this.gameObject.active = true ;
		
	}
	
	/**
	 * 资源释放的初始化方法
	 * @param resource position 资源释放的位置
	 * @param  resource  minEmission 资源释放最小速率 
	 * @param  resource  maxEmission 资源释放最大速率
	 * @param  isLeft 资源释放是否要左右交换
	 * */
	public void  Initialize( Vector3  position,float minEmission, float  maxEmission, bool  isLeft)
	{
	    //将gameObject设置为活跃状态
		this.gameObject.active = true ;
		//设置资源释放地点
		this.transform.position=position;
		//清空所有的粒子
	    this.gameObject.particleEmitter.ClearParticles();
		//让粒子开始生成
	    this.gameObject.particleEmitter.emit =true;
		//设置粒子最小生成速率
	    this.gameObject.particleEmitter.minEmission =minEmission;
		//设置粒子最大生成速率
		this.gameObject.particleEmitter.maxEmission =maxEmission;
		//记录粒子开始生成的时间
	    startTime= Time.time ;
	    //设置enabled
		this.enabled = true ;
		//是否左右交换
		if ( isLeft)
		{
		    // The flipped force stays on the animator, so every isLeft call reverses it again: two
		    // left calls in a row give the original direction.
		    force= particleAnimator.force  ;
			//将作用力的x分量取反
		    force.x = -force.x ;
			//设置粒子动画的作用力
		    particleAnimator.force = force ;
		}
	}
	
	// Update is called once per frame
	void Update () {
	   //判断当前时间减去开始生成的时间是否大于延迟释放时间
		if (Time.time -startTime > destoryTime) {
		    //enabled设置为false
			this.enabled = false ;
			//让粒子不再生成
			this.gameObject.particleEmitter.emit =false;
			//gameObject设置为不活跃状态
			this.gameObject.active =false ;
		}
	}
}
