using UnityEngine;


/**
 *  Description : 2d坦克大战游戏补操作台支持
 **/

//继承MonoBehaviour，表示可绑定到游戏对象中作为游戏对象的一个组件
public class FpsCounter : MonoBehaviour
{
   
	//计算当前帧的FPS
	private float accum = 0; // FPS accumulated over the interval
	
	//记录一帧的数量
	private float frames = 0; // Frames drawn over the interval
	
	//获取时间的剩余
	private float timeleft; // Left time for current interval
	
	//上一次采集时间
	private float lastSample;

	public float updateInterval = 4; // How often should the number update?
	
	private float fps = 15;
	
	private float tipsValue = 20 ;
	
	private GameObject UIWait;
	
	// Use this for initialization
	void Start () {
		//让timeleft等于updateInterval 每四秒执行一次
		timeleft = updateInterval;
		// Real time, unlike Time.time, is not slowed by timeScale.
		lastSample = Time.realtimeSinceStartup;
	}
	
	void OpenDialog( int v)
	{
		MainScenceManger.isNoResponse= true;
	    MySingleTouchPointButton.isDialogState = true ;
		MotorGameLogic.isDialogState = true ;
	    GameManager.dialogType = v;
		if (UIWait == null) {
			UIWait = Instantiate( Resources.Load("UIWait")) as GameObject;
		}		
	}
		
	 /// <summary>
	 /// fps is the mean of per-frame rates: frames of 0.04 s and 0.1 s give (25 + 10) / 2 = 17.5,
	 /// which is below tipsValue, so play pauses.
	 /// </summary>
	 void FPS()
	 {
	    //累积帧数
		frames= frames+1;

		//获取系统真实时间
	    float time = Time.realtimeSinceStartup;
		//上次所用时间
	    float timeDel = time - lastSample;
		
		//设置当前累计帧时间的系统时间
		lastSample = time ;
		//获取剩余时间
		timeleft -= timeDel ;
		//获取当前帧所含帧率
		accum= accum+(1.0f/ timeDel) ;
		//当时间小于0时
		if (timeleft <= 0)
		{
	        //获取FPS
		    fps = accum / frames ;
		    //设置剩余时间
			timeleft= updateInterval ;
	        //将累计帧率置为0
			accum = 0;
	        //将frames帧数置为0
			frames= 0;
			 
			if (fps <=tipsValue)
			{
				fps =tipsValue +2;
				Time.timeScale =0.000001f ;
				AudioController.pauseSounds();
				if ( Performance.getPerformanceValue() >0 )
				{
					OpenDialog (9);
				}
				else
				{
			        OpenDialog (10);
				}
			}
			// After the first full interval the counter switches itself off whatever the result,
			// so the check runs only once.
			gameObject.active =false;
			GameData.SaveFpsTips (); 		
		}	
	}
	
	// Update is called once per frame
	void Update () {
	     
		GameState.State state = GameState.GetCurrentState();
		
		// Outside play the interval restarts, so menus and pauses never count.
		if(state!= GameState.State.GAME_PlAY_STATE)
		{		
			//剩余时间
		    timeleft = updateInterval;
		    lastSample = Time.realtimeSinceStartup;
		    //累计的FPS
		    accum = 0;
		    //累计的帧数
		    frames = 0;
		}
	    else
	    {
	        FPS ();
		}
	}
	
}
