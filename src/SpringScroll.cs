/*
 * Turns single-finger drags along one axis into a float scroll value measured in items. One item's
 * scaled width or height of drag equals 1.0. smoothValue follows the finger and may overshoot the
 * start/end range by up to 1.4. On release, currentValue is clamped into the range, and a velocity
 * estimated from a five-frame touch history drives inertia before a spring eases smoothValue back.
 * Awake calls Init, while MyUpdate must be called once per frame from outside. Press lets
 * subclasses react to press and release.
 */
using UnityEngine;

/// <summary>
/// Script that allows you to scroll through a spring roll.(SpringScroll)
/// </summary>
public class SpringScroll : MonoBehaviour
{
	public enum ScrollDirection
	{
		HORIZONTAL = 0,
		VERTICAL = 1
	}

	public ScrollDirection selectDirection = ScrollDirection.HORIZONTAL;
	/// <summary>
	/// Given in 800×480 units; Init scales it to the screen, and a touch only starts a scroll if it
	/// begins inside it.
	/// </summary>
	public Rect activeArea = new Rect(0, 0, 800, 480);		//响应拖动的区域　
	
	/// <summary>
	/// The cap on the rate at which SmoothDamp may move a value.
	/// </summary>
	private float maxSpeed = 25f;
	
	private float pxDistBetweenValues;
	/// <summary>
	/// The scroll value per pixel, set by Init.
	/// </summary>
	private float partFactor = 1f;	
	
	public float startValue;
	/// <summary>
	/// The target value: clamped into the start/end range on release and when idle.
	/// </summary>
	public float currentValue;
	/// <summary>
	/// The displayed value: it follows the drag, coasts under inertia and then eases toward
	/// currentValue.
	/// </summary>
	public float smoothValue;
	/// <summary>
	/// Set when a touch begins so that the drag formula keeps smoothValue unchanged at that moment.
	/// </summary>
	public float smoothStartPos;
	private float touchStartPos;

	private float[] prevSmoothValue;
    
	private float realtimeStamp;
	private float velocity;
	private float dragVelocity;

    private Vector2 pos;
	public Vector2 originPos;

    private bool touched = false;
	
	/// <summary>
	/// Holds -1 when no finger owns the scroll.
	/// </summary>
	private int scrollFingerId = -1;
	
	public Rect imgRect;
	public Rect pixel;
	private Rect ClickRet;
	
	public GameObject[] ScrollViewItems;
	public int index;
	public int itemsLen;
	public Vector2 screenScale;
	
	public float duration = 0.2f;				//拖动的回退动作用时(负贡献)
	
	public Vector3 smallScale = new Vector3(-0.1f, -0.1f, -3f);
	
	private int pressIndex = -1;
    public bool isActive = true;                //向量控制页面展示  
	
	/// <summary>
	/// NUM_PAST, prePosition and preTime make a five-slot ring of recent touch positions and times.
	/// </summary>
	private int NUM_PAST = 5;
	private int mLastTouch;
	//记录最近每一帧touch位置
	private float[] prePosition = new float[5];
	/// <summary>
	/// -1 is earlier than any window start, so empty slots are never counted as recent samples.
	/// </summary>
	private float[] preTime = new float[] { -1f, -1f, -1f, -1f, -1f };
	/// <summary>
	/// Only samples within this many seconds of the newest one count toward the release velocity.
	/// </summary>
	private float LONGEST_PAST_TIME = 0.2f;
	
	private float springVelocity;
	
	public float startSpringPosition;
	public float endSpringPosition;
	
	private float inertiaDampVelocity;
	private float t;
	
	/// <summary>
	/// 记录最近每一帧的时间和移动的距离
	/// </summary>
	/// <param name="position">Position.</param>
	void AddTheTouchPoint( float position )
	{
		// Moves to the next slot and wraps: with mLastTouch at 4 the write goes to slot 0. With
		// mLastTouch starting at 0, the first sample lands in slot 1.
		int slot = (mLastTouch + 1 > NUM_PAST - 1) ? 0 : (mLastTouch + 1);
		prePosition[slot] = position;
		preTime[slot] = Time.time;
		mLastTouch = slot;
	}
	/// <summary>
	/// 获取当前周期的速度
	/// </summary>
	/// <returns>The curren veloity.</returns>
	float GetCurrentVeloity()
	{
		int currentOne = mLastTouch;
		int past = mLastTouch;
		
		float endTime = preTime[currentOne] - LONGEST_PAST_TIME;
		// Walks back through earlier slots while they fall within the time window, stopping before
		// it would come back round to the newest slot.
		while (preTime[(past - 1 > -1) ? (past - 1) : NUM_PAST - 1] >= endTime &&
			((past - 1 > -1) ? (past - 1) : NUM_PAST - 1) != currentOne)
		{
			past = (past - 1 > -1) ? (past - 1) : NUM_PAST - 1;
		}
		
		// The number of slots from past to currentOne inclusive. For example, currentOne 1 and
		// past 3 give (1-3+5)%5+1=4.
		int sampleCount = (currentOne - past + NUM_PAST) % NUM_PAST + 1;
		
		// A single sample has no time span, so the result is no velocity.
		if (sampleCount < 2)
		{
			return 0f;
		}
		
		float distance = prePosition[currentOne] - prePosition[past];
		// Caps the distance counted at 25 pixels each way, whatever the real swipe length.
		if (distance > 25f)
		{
			distance = 25f;
		}
		else if (distance < -25f)
		{
			distance = -25f;
		} 
		
		// For 25 pixels over 0.1 s, 250 px/s times 0.01 gives 2.5 value units per second.
		float v = distance / (preTime[currentOne] - preTime[past])*0.1f*0.1f;
		
		return v;
		
		
	}

    void InitScreenScale()
    {
        float screenWidth = Screen.width;    //获取设备宽度
        float screenHeight = Screen.height;  //获取设备高度
		
		screenScale.x = screenWidth / 800.0f;
        screenScale.y = screenHeight / 480.0f;
	}

	public void Init()
    {
		InitScreenScale();      //按比例调制高度和宽度
		
		// One item's size in screen pixels. An imgRect width of 200 on a 1600-wide screen gives
		// 400.
		pixel = new Rect(0, 0, imgRect.width*screenScale.x, imgRect.height*screenScale.y);
		activeArea = new Rect(activeArea.x*screenScale.x, activeArea.y*screenScale.y, activeArea.width*screenScale.x, activeArea.height*screenScale.y);
		
		pxDistBetweenValues = pixel.width;
        if ( selectDirection == ScrollDirection.VERTICAL )
        {
			pxDistBetweenValues = pixel.height;
		}
		// With 400 pixels per item, partFactor is 0.0025, so a 400-pixel drag changes the value by
		// 1.
		partFactor = 1 / pxDistBetweenValues;
		
		currentValue = startValue;
		// Starts the displayed value on the nearest whole item.
		smoothValue = Mathf.Round( currentValue );
		
		prevSmoothValue = new float[10];
	}

	private float GetAvgValue(float[] arr)
    {
		// The mean of the array; for an empty array, 0/0 gives NaN.
		float sum = 0;
        for (int i = 0; i < arr.Length; i++)
        {
			sum += arr[i];
		}
		
        if (arr.Length == 5)    
        {
			return sum * 0.2f;    // 5的倒数
		}
        else
        {
			return sum / arr.Length;
		}
	}
	
	private void FillArrayWithValue(float[] arr, float val)
    {
        for (int i = 0; i < arr.Length; i++)
        {
			arr[i] = val;
		}
	}

    /// <summary>
    /// 向量是否被摁住，回调用的虚函数
    /// </summary>
    /// <param name="isPress"></param>
    public virtual void Press(bool isPress)
    { 
    }
	
	void Awake()
    {
		Init();
	}

	/// <summary>
	/// Only the first touch is read. A scroll starts when it begins inside activeArea and lasts
	/// until that finger ends or is cancelled. touched is reset each call so that inertia and
	/// spring only run on frames without the owning finger.
	/// </summary>
	public void MyUpdate()
    {
		touched = false;
        if (Input.touchCount > 0)
        {
			Touch touch = Input.touches[0];
			originPos = touch.position;    
			
			//检测是否触屏了
            if (touch.phase == TouchPhase.Began && activeArea.Contains(originPos))
            {
				isActive = true;
				scrollFingerId = touch.fingerId;
			}
			
			Vector2 touchPos = touch.position;
			pos.x = touchPos.x;
			touchStartPos = pos.x;
			// Vertical drags count downwards from the top, so a finger moving down lowers the value.
			if (selectDirection == ScrollDirection.VERTICAL)
			{
				touchStartPos = Screen.height - touchPos.y;
			}
			
            if (scrollFingerId == touch.fingerId) 
            {
				touched = true;
				//检测是否在滚动一开始
                if (touch.phase == TouchPhase.Began)
                {

					// Makes smoothValue - touchStartPos * partFactor equal to the current
					// smoothValue, so the value does not jump when the drag starts.
					smoothStartPos = smoothValue + touchStartPos * partFactor;

					// Truncates the settled value to the index of the item under the press.
					pressIndex = (int)(currentValue);
					
					Press(true);
					
				}
				
				smoothValue = smoothStartPos - (touchStartPos * partFactor);
				
                // Once the drag has moved more than 0.1 item from the settled value, Press(false)
                // is sent so the press is no longer treated as a hold.
                if ( Mathf.Abs( currentValue - smoothValue ) > 0.1f )
                {
					Press(false);
				}
				
				//阻止过度滚动
                if ( smoothValue < startSpringPosition - 0.4f - 1 )
                {
					// The overscroll limit is 1.4 items past either end, so a start of 0 allows
					// dragging down to -1.4.
					smoothValue = startSpringPosition - 0.4f - 1;
				}
                else if ( smoothValue > endSpringPosition + 0.4f + 1)
                {
					smoothValue = endSpringPosition + 0.4f + 1;
				}
				
                if ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )	//一次滑动过程结束
                {
                    Press(false);
					
					// On release the clamped currentValue becomes the spring target, and
					// smoothValue is left where the finger let go.
					currentValue = smoothValue;
					
					if (currentValue > endSpringPosition)
                    {
						currentValue = endSpringPosition;
					}
                    else if (currentValue < startSpringPosition)
                    {
						currentValue = startSpringPosition;
					}
					
					scrollFingerId = -1;
					
					// A positive velocity (finger moving along the positive axis) lowers
					// smoothValue during inertia, the same direction as the drag itself.
					dragVelocity = velocity = GetCurrentVeloity();
					t=0;
				}
			}
			// Samples are recorded on every frame with a touch, whether or not that finger owns
			// the scroll.
			AddTheTouchPoint( touchStartPos );
		}
		//调试用的
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
			// On Windows the mouse only fires Press; it does not move the scroll value.
			originPos = Input.mousePosition;
			
            if (Input.GetMouseButtonDown(0))
            {
				Press(true);
			}
			
			if (Input.GetMouseButtonUp(0))
            {
				Press(false);
			}
		}
		
        // Inertia runs while the speed is above 1 value unit per second, and below that the spring
        // branch takes over.
        if (!touched && Mathf.Abs(velocity) > 1)	//惯性滑动 1     
        {
			
			// Damps the speed toward zero with a 0.6 s smoothing time and a cap of maxSpeed.
			velocity = Mathf.SmoothDamp( velocity, 0, ref inertiaDampVelocity, 0.6f, maxSpeed, Time.deltaTime);
			
			smoothValue = smoothValue - ( velocity * Time.deltaTime );
			currentValue = smoothValue;	//smoothValue;
			
			//限制惯性拉出的过度滚动位置
			if ( smoothValue < startSpringPosition - 0.4f-1 )
            {
				smoothValue = startSpringPosition - 0.4f-1;
				// Hitting the overscroll limit stops inertia, so on the next frame the spring
				// pulls the value back into range.
				velocity = 0;
			} 
            else if (smoothValue > endSpringPosition + 0.4f+1)
            {
				smoothValue = endSpringPosition + 0.4f+1;
				velocity = 0;
			}
		}
        else if (!touched)
        {
			if (currentValue > endSpringPosition)
            {
				currentValue = endSpringPosition;
			}
            else if (currentValue < startSpringPosition)
            {
				currentValue = startSpringPosition;
			}
			
			// Uses real time since the last MyUpdate, so the spring-back ignores Time.timeScale.
			smoothValue = Mathf.SmoothDamp ( smoothValue, currentValue, ref springVelocity, 0.2f, maxSpeed, Time.realtimeSinceStartup - realtimeStamp);
		}
		
		// Stored on every call so that the spring's elapsed time covers one call to the next.
		realtimeStamp = Time.realtimeSinceStartup;
	}
}
