/*
 * Turns a single-finger drag inside a screen area into a fractional scroll position over a ring of
 * itemsLen items, with flinging and snapping to whole values. Init must run first: it scales
 * imgRect and activeArea from an 800x480 layout to the real screen and sets how many pixels make
 * one step. MyUpdate is then called each frame. During a drag smoothValue follows the finger. On
 * release, a velocity taken from recent touch samples drives a decaying fling. Once that velocity
 * is 0.5 or less, smoothValue eases toward the rounded currentValue, and Press and
 * TouchEvent(true) fire once for the wrapped item index. currentValue and smoothValue are static,
 * so every instance shares them.
 */
using UnityEngine;
using System;


public class ExScroll : MonoBehaviour {
	
	public ScrollDirection selectDirection = ScrollDirection.HORIZONTAL;

	/// <summary>
	/// Pixels of drag that equal one unit of value; Init sets it to the item width, or the height
	/// when vertical.
	/// </summary>
	float pxDistBetweenValues;
	//Set this to the start value of your slider. (start value will be rounded) 
	public float startValue = 0;
	//Set this to the maximum value of your slider. (max value will be rounded)
	public int maxValue = 10;	
	//smoothValue is the value that will move with a smooth velocity to currentValue. Start progress bar with 0 value 
	public static float smoothValue = 0;
	
	public static float currentValue = 0;
	
	/// <summary>
	/// Anchor taken at TouchPhase.Began so that smoothValue = smoothStartPos - position *
	/// partFactor leaves smoothValue unchanged on the first frame and moves it by 1 per
	/// pxDistBetweenValues pixels.
	/// </summary>
	private float smoothStartPos;
	private float touchStartPos;
	
	private float realtimeStamp;
	public float velocity;
	public float tempVelocity;
	public float temp2Velocity;
	Vector2 pos;
	Vector2 originPos;
	bool touched = false;

	//小scrollView的区域
	public Rect imgRect;

	//note pixel Rect change the size
	public Rect pixel = new Rect();

	//存储选择点击区域
	private Rect ClickRet = new Rect();

    //ExScroll的itemObject数组
    public GameObject[] ScrollViewItems;

	//ExScroll的精灵数组
	public GameObject[] ScrollViewItemColum;
	
    //选择的index
    public int index;	
	
	//整个ExScroll的区域
	public Rect activeArea = new Rect(0,0,800,480); 
	
	//ExScroll的长度
	public int itemsLen = 0;
	private float smoothDragOffset = 0.1f;

	private float maxSpeed = 20f;
	/// <summary>
	/// -1 means no finger owns the scroll; it is set when a touch begins inside activeArea and
	/// cleared on Ended or Canceled.
	/// </summary>
	private int scrollFingerId = -1;
	
	/// <summary>
	/// -1 means no item is currently pressed, so release skips Press(false).
	/// </summary>
	public int pressIndex = -1;
	
	// to compute the hand's moving speed
	private int NUM_PAST = 10;
	private int mLastTouch = 0;

	/// <summary>
	/// Ring buffer of the last NUM_PAST sample positions and times; the -1 times make unfilled
	/// slots look older than the 0.8 s window, so the backward scan stops at them.
	/// </summary>
	private float[] prePosition = new float[10];
	private float[] preTime = new float[10] {-1, -1, -1, -1, -1, -1, -1, -1, -1, -1};

	private float LONGEST_PAST_TIME = 0.8f;
	private float partFactor = 1f;

	private bool isSelect = false;
	private Vector2 screenScale;


	//  to compute the touch moving speed.
	private void AddTheTouchPoint(float position) {
		// Advances the ring index with wrap-around: after slot 9 the next write goes to slot 0.
		int next = mLastTouch + 1 > NUM_PAST -1  ? 0 : mLastTouch + 1;
		prePosition[next] = position;
		preTime[next] = Time.time;
		mLastTouch = next;
	}
	
	/// <summary>
	/// Walks back from the newest sample while samples are no older than 0.8 s, without wrapping
	/// onto the newest. Halves the distance, clamps it to ±20 and divides by the time clamped to
	/// 0.1–0.8 s, times 0.05. For example, 100 px in 0.2 s gives 50, clamped to 20, then 20 / 0.2 *
	/// 0.05 = 5 units per second.
	/// </summary>
	private float GetCurrentVeloity() {
		int first = mLastTouch;
		int second = mLastTouch;
		// we skip those pasted information
		float pastTime = preTime[first] - LONGEST_PAST_TIME;
		for (int older = second - 1 > -1 ? second - 1 : NUM_PAST -1; preTime[older] >= pastTime && older != first;) {
			second = older;
			older = second - 1 > -1 ? second - 1 : NUM_PAST -1;
		}
		// Inclusive sample count across the wrap, e.g. first = 1 and second = 8 gives (1 - 8 + 10)
		// % 10 + 1 = 4.
		int count = (first - second + NUM_PAST) % NUM_PAST + 1;
		// at least we should have 2
		if(count < 2) {
			return 0;
		}
		float distance = prePosition[first] - prePosition[second];
		distance *= 0.5f;
		if(distance > 20) {
			distance = 20;
		}else if(distance < -20) {
			distance = -20;
		}
		
		float time = Mathf.Clamp(preTime[first] - preTime[second], 0.1f, 0.8f);
		return distance / time * 0.1f * 0.5f;
	}
	
	void InitScreenScale()
	{
		//Screen
		float newwidth = Screen.width;
		float newheight = Screen.height;
		
		screenScale.x = newwidth / 800;
		screenScale.y = newheight / 480;
	}
	
	public void Init() {
		//for position
		this.InitScreenScale();
		
		// Size of one item in real screen pixels, e.g. a 100x60 imgRect on a 1600x960 screen
		// becomes 200x120.
		pixel = new Rect(0, 0, imgRect.width * screenScale.x, imgRect.height * screenScale.y);
		//set Area
		activeArea = new Rect(activeArea.x * screenScale.x, activeArea.y * screenScale.y, activeArea.width * screenScale.x, activeArea.height * screenScale.y);
		pxDistBetweenValues =  pixel.width;
		
		if (selectDirection == ScrollDirection.VERTICAL) {
			pxDistBetweenValues =  pixel.height;
		}

		// Until Init runs, partFactor keeps its initializer value of 1.
		partFactor = 1f / pxDistBetweenValues;
		currentValue = startValue;
		smoothValue = Mathf.Round(currentValue);
	}
	
	public int GetSelectIndex()
	{
		// MOD returns a value in (-1, itemsLen-1], so rounding can fall outside the range. For
		// example, with itemsLen 5 and value 4.4, MOD gives -0.6, which rounds to -1 and wraps to
		// 4.
		int ret = Mathf.RoundToInt(MOD(currentValue));

		if(ret < 0){
			ret += itemsLen;
		}
		else if(ret > itemsLen - 1){
			ret -= itemsLen;
		}
		
		return ret;
	}

	/// <summary>
	/// Setting both values jumps straight to the index with no easing.
	/// </summary>
	public void SetSelectIndex(float index)
	{
		currentValue = index;
		smoothValue = index;
	}

    private bool inArea(Vector2 position, GameObject mArea)
	{
		// Uses strict comparisons, so a point exactly on the texture's edge counts as outside.
		if(position.x > mArea.guiTexture.GetScreenRect().xMin && position.x < mArea.guiTexture.GetScreenRect().xMax
		   && position.y>mArea.guiTexture.GetScreenRect().yMin && position.y < mArea.guiTexture.GetScreenRect().yMax)
		{
			return true;
		}
		return false;
	}

	float GetAvgValue(float[] arr) {
		float sum = 0f;
		for(int i = 0; i < arr.Length; ++i) {
			sum += arr[i];
		}
		if(arr.Length == 5) {
			return sum * 0.2f;
		}
		return sum / arr.Length;
	}
	
	void FillArrayWithValue(float[] arr, float val) {
		for(int i = 0; i < arr.Length; ++i) {
			arr[i] = val;
		}
	}

    /// <summary>
    /// Hook: called with true when scrolling settles on an item, and with false for that item when
    /// the next touch is released.
    /// </summary>
    public virtual void Press(GameObject tweenObject, int pressindex, bool isPressed)
    {
		
    }
	
	public virtual void TouchEvent(bool isStart)
	{
		
	}
	
	//You have to do this in scroll because smoothValue is public
	public float MOD(float smoothValue)
	{
		// itemsLen must be positive for these loops to end.
		while(smoothValue < 0)
		{
			smoothValue += itemsLen;
		}
		
		while(smoothValue > itemsLen - 1)
		{
			smoothValue -= itemsLen;
		}
		
		return smoothValue;
	}
	
	public virtual Vector2 ConverPosition(Touch touch)
	{
		Vector2 point;
		point.x = touch.position.x;
		// Flips y to a top-left origin so the point can be tested against activeArea.
		point.y = Screen.height - touch.position.y;
		return point;
	}

	public void MyUpdate() {
		// Cleared every frame; only a frame with the owning finger present sets it, and that
		// suppresses easing and flinging.
		touched = false;
		if(Input.touchCount > 0){
			Touch touch = Input.touches[0];
			pos = ConverPosition(touch);
			
			//A touch just began ,down
			//标记TouchPhase.Began消息中的一只手指在哪一个区域中按下,以确保在TouchPhase.Moved 消息中只拖动与这个区域和那只手指对应的框
			touchStartPos = pos.x;
			if (selectDirection == ScrollDirection.VERTICAL) {
				touchStartPos = pos.y;
			}
			
			if (touch.phase == TouchPhase.Began) {
				
				// Only Input.touches[0] is read, so the scroll is claimed only when that touch
				// begins inside activeArea.
				if(activeArea.Contains(pos)) {
					scrollFingerId = touch.fingerId;
					isSelect = false;
				}
            }

            //手指在同一个区域拖动
			if(scrollFingerId == touch.fingerId) {
				touched = true;
				
				if (touch.phase == TouchPhase.Began) {
					TouchEvent(false);
					// Begin is also reported through TouchEvent(false) before the anchor is taken.
					smoothStartPos = smoothValue + touchStartPos * partFactor;
				}
				
				//smoothValue is the value that will move with a smooth velocity to currentValue
				smoothValue = smoothStartPos - touchStartPos * partFactor;
				
				//Right until a touch is released, up
				//结束触摸
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					//记录touch按钮按下的序号
					if(pressIndex != -1)
					{
						Press(ScrollViewItemColum[pressIndex], pressIndex, false);
						pressIndex = -1;
					}
					
					velocity = GetCurrentVeloity();
					// The snap target is the nearest whole value at the moment of release.
					currentValue = Mathf.Round(smoothValue);
					scrollFingerId = -1;
				}
			}

			// Every frame with a touch is recorded, whichever finger it is, so the velocity
			// reflects the latest movement.
			AddTheTouchPoint(touchStartPos);
		}
		
		if (touched == false && Mathf.Abs(velocity) <= 0.5f) {
			smoothValue = Mathf.SmoothDamp(smoothValue, currentValue, ref tempVelocity, 0.2f, maxSpeed, Time.deltaTime);
			
			// isSelect makes the settle callbacks fire once; it is reset only when a new touch
			// begins inside activeArea.
			if(isSelect == false)
			{
				pressIndex = Mathf.RoundToInt(MOD(currentValue));
	
				//span the bounder
				if(pressIndex < 0)
				{
	                pressIndex += itemsLen;
				}
				else if(pressIndex > itemsLen - 1)
				{
					pressIndex -= itemsLen;
				}
				
				Press(ScrollViewItemColum[pressIndex], pressIndex, true);
				isSelect = true;
				TouchEvent(true);
			}
		} else if(touched == false && Mathf.Abs(velocity) > 0.5f) {
			// The fling velocity decays toward zero over a doubled time step until it drops to 0.5
			// or below and the settle branch takes over.
			velocity = Mathf.SmoothDamp(velocity, 0, ref temp2Velocity, 0.3f, maxSpeed, 2*Time.deltaTime);
	        // Subtracting matches the drag direction, because a growing finger coordinate lowers
	        // smoothValue.
	        smoothValue -= velocity * Time.deltaTime;
	        if(velocity > 0){
	            currentValue = Mathf.Round(smoothValue);
	        }
	        else {
	            currentValue = Mathf.Round(smoothValue);
	        }
	    }
		
		realtimeStamp = Time.realtimeSinceStartup;
	}

	public enum ScrollDirection {
		HORIZONTAL = 0,
		VERTICAL = 1,
	}
}
