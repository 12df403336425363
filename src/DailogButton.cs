/*
 * Drives a GUITexture button that reacts to a touch on Android or to the left mouse button in the
 * Windows player and editor. Update turns a press inside the button into Press(true), and a
 * release still inside it into OnClick. After a debounce, OnClick starts a coroutine that sends a
 * message named after the object plus suffix to ReciveMessage. Press shows the pressed look by
 * tint, texture swap, a TweenScale toward the rest rect mScale, or a mix of these, chosen by
 * currentState. setEnable, hide and show gate input and appearance, and Start must run before any
 * press so that mScale holds the rest rect.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 弹出提示框的按钮
/// </summary>

public class DailogButton : MonoBehaviour
{
    public enum ActiveState
    {
        SCALE = 0,
        BLACK = 1,
        CHANGE = 2,
        SCALE_CHANGE = 3,
        SCALE_BLACK = 4
    }
    public Texture normalTexture;          //正常状态下的贴图  
    public Texture activatedTexture;       //激活状态下的贴图
    public float offset;                   //缩放的大小
    public bool isClick;                   //是否点击
    public bool isTouchEnter;              //是否进入
    public Transform tweenTarget;          //缩放目标物体
    #region 缩小变大
    private Color activatedColor = new Color(0.75f, 0.75f, 0.75f, 0.5f);       //激活状态下按钮的颜色
    private Color disableColor = new Color(0.28125f, 0.28125f, 0.28125f, 0.5f);//不可点击状态下按钮的颜色
    private Color normalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);             //正常状态下的颜色  
    private Vector2 hover = new Vector3(0.9f, 0.9f, 0.9f);                     //鼠标停留时按钮的缩放大小
    /// <summary>
    /// Each field multiplies the matching field of the rest rect in Scale, so 0.9 shrinks both
    /// position and size by ten percent.
    /// </summary>
    private Rect pressed = new Rect(0.9f, 0.9f, 0.9f, 0.9f);  //点击时按钮缩放的大小
    /// <summary>
    /// Rest pixelInset captured in Start; it is the release target in the scale modes and the value
    /// restored when the button is enabled again.
    /// </summary>
    private Rect mScale;                    //正常状态下的缩放大小
                                            // 因为可点击与不可点击立即切换会形成频闪 所以设置点击与不可点击转换时的缓冲时间
    public float duration = 0.2f;           //缓冲时间 
    /// <summary>
    /// Holds isEnable as it was before the last setEnable call, read back by returnEnable.
    /// </summary>
    private bool isCacheEnable;             //是否可点击的缓冲
    private bool isInit;                    //是否初始化
    #endregion
    public string suffix = "OnClick";      //接受消息的函数后缀
    public GameObject ReciveMessage;       //接受消息的物体
    private string functionName;           //逻辑函数名称：物体名+后缀
    public bool isEnable = true;           //是否可点击
    public ActiveState currentState = ActiveState.BLACK;  //按钮时最初的状态 默认为色调
    /// <summary>
    /// -1 means no touch is tracked; otherwise it holds the fingerId whose release may count as a
    /// click.
    /// </summary>
    private int touchId = -1;                  //当前点击的id
    /// <summary>
    /// Starts at -1, so the first click always passes the 0.25 second check in OnClick.
    /// </summary>
    private float lastClickTime = -1.0f;        //按下的时间

    void Start()
    {
        //没有缩放目标 默认为自己
        if (tweenTarget == null)
        {
            tweenTarget = this.transform;
        }
        //记录正常状态下的缩放大小
        mScale = gameObject.guiTexture.pixelInset;
        init();
    }

    /// <summary>
    /// 初始化 保证加载后按钮不为空
    /// </summary>
    private void init()
    {
        if (!isInit)
        {

            // A texture already set on the component wins and becomes normalTexture, so releasing
            // in the texture-swap modes returns to it; otherwise normalTexture is shown.
            if (guiTexture.texture == null)
            {
                guiTexture.texture = normalTexture;
            }
            else
            {
                normalTexture = guiTexture.texture;
            }
            isInit = true;
        }
    }

    /// <summary>
    /// 显示按钮 
    /// </summary>
    public void show()
    {
        this.enabled = true;
        //显示
        if (guiTexture)
            guiTexture.enabled = true;

        // show may run before Start, so initialise here too; isInit keeps this to a single run.
        init();
    }

    /// <summary>
    /// 触碰点是否在按钮区域中
    /// </summary>
    /// <returns><c>true</c>, if area was: 是否在, <c>false</c> otherwise.</returns>
    /// <param name="touch">触敏区域，用于移动端</param>
    /// <param name="mArea">按钮物体</param>
    private bool inArea(Touch touch, GameObject mArea)
    {
        Rect mScreen = mArea.guiTexture.GetScreenRect();
        //区域太小时扩大判定范围 防止误触
        if (mScreen.height < 50)
        {
            // Lowering y and raising height by the same 10 keeps the top edge and extends the
            // bottom: a rect at y 100 with height 40 then covers 90 to 140.
            mScreen.y -= 10;
            mScreen.height += 10;
        }
        //超过 下   xMin                 超过  上          xMax
        if (touch.position.x > mScreen.xMin && touch.position.x < mScreen.xMax && touch.position.y > mScreen.yMin && touch.position.y < mScreen.yMax)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 隐藏按钮
    /// </summary>
    public void hide()
    {
        this.enabled = false;
        //不显示
        if (guiTexture)
            guiTexture.enabled = false;
    }

    /// <summary>
    /// 返回当前的可点击状态
    /// </summary>
    /// <returns><c>true</c>, if enable was gotten, <c>false</c> otherwise.</returns>
    public bool getEnable()
    {
        return isEnable;
    }

    /// <summary>
    /// 返回上一次的状态
    /// </summary>
    public void returnEnable()
    {
        // setEnable overwrites the cache with the current value, so two calls in a row swap
        // between the two states.
        setEnable(isCacheEnable);
    }


    /// <summary>
    /// 点击状态修改
    /// </summary>
    /// <param name="enable">If set to <c>true</c> enable.</param>
    public void setEnableAndAppearanceNotChange(bool enable)
    {
        isEnable = enable;
    }

    /// <summary>
    /// 设置是否可以点击
    /// </summary>
    /// <param name="enable">If set to <c>true</c> enable.</param>
    public void setEnable(bool enable)
    {
        // The value is cached even when it does not change, and returnEnable then restores that
        // same value.
        isCacheEnable = isEnable;
        if (isEnable != enable)
        {
            isEnable = enable;
            if (isEnable)
            {
                guiTexture.color = normalColor;
                // Resets pixelInset to the rest rect captured in Start whenever the button becomes
                // clickable again.
                gameObject.guiTexture.pixelInset = mScale;
            }
            else
            {
                guiTexture.color = disableColor;
            }
        }
    }

    void OnClick()
    {
        //防止重复点击
        if ((Time.realtimeSinceStartup - lastClickTime) < 0.25)
        {
            return;
        }

        lastClickTime = Time.realtimeSinceStartup;

        //发动Message
        if (ReciveMessage != null)
        {
            StartCoroutine(WaitSendMessage());
        }
    }

    IEnumerator WaitSendMessage()
    {
        // WaitForSeconds counts scaled time, so with time nearly stopped the wait would not end;
        // the delay drops to zero instead.
        float delay = duration;
        //应该是当时间停止的情况下 不等待点击结束
        if (Time.timeScale < 0.01f)
        {
            delay = 0f;
        }
        yield return new WaitForSeconds(delay);

        // For an object named Start with the default suffix, this calls StartOnClick;
        // DontRequireReceiver means a missing method raises no error.
        functionName = this.gameObject.name + suffix;

        ReciveMessage.SendMessage(functionName, null, SendMessageOptions.DontRequireReceiver);

    }

    /// <summary>
    /// 缩放
    /// </summary>
    /// <returns>.</returns>
    /// <param name="dscale">缩放的目标.</param>
    /// <param name="sscale">原始的.</param>
    private Rect Scale(Rect dscale, Rect sscale)
    {
        // The product is field by field: a rest rect of (-50,-20,100,40) times pressed 0.9 gives
        // (-45,-18,90,36).
        return new Rect(dscale.x * sscale.x, dscale.y * sscale.y, dscale.width * sscale.width, dscale.height * sscale.height);
    }

    void Press(bool isPressed)
    {
        switch (currentState)
        {
            case ActiveState.BLACK:
                guiTexture.color = isPressed ? activatedColor : normalColor;
                break;
            case ActiveState.CHANGE:
                guiTexture.texture = isPressed ? activatedTexture : normalTexture;
                break;
            case ActiveState.SCALE:
                // Passes the shrunk rect and pressed colour to TweenScale with duration and
                // ease-in-out, or mScale and normalColor on release.
                TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Scale(mScale, pressed) : mScale, isPressed ? activatedColor : normalColor).method = Tweener.Method.EaseInOut;
                break;
            case ActiveState.SCALE_CHANGE:
                guiTexture.texture = isPressed ? activatedTexture : normalTexture;
                TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Scale(mScale, pressed) : mScale, isPressed ? activatedColor : normalColor).method = Tweener.Method.EaseInOut;
                break;
            case ActiveState.SCALE_BLACK:
                guiTexture.color = isPressed ? activatedColor : normalColor;
                TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Scale(mScale, pressed) : mScale, isPressed ? activatedColor : normalColor).method = Tweener.Method.EaseInOut;
                break;
            default:
                break;
        }
        // Both release handlers require this flag, so a press that began outside the button never
        // clicks.
        isTouchEnter = isPressed;
    }

    void Update()
    {
        // A disabled button ignores all input, so a press in progress when disabling is never
        // released visually until enabled again, and is forgotten so it cannot end in a click.
        if (!isEnable)
        {
            touchId = -1;
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0) //touch 
            {
                // Only the first touch is read, so a second finger is ignored.
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    // A new press starts only when no finger is already tracked.
                    if (inArea(touch, gameObject) && touchId == -1)
                    {
                        Press(true);

                        touchId = touch.fingerId;
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    // Only the finger that began the press can end it, and the click also needs
                    // the release inside the area.
                    if (touch.fingerId == touchId)
                    {
                        if (isTouchEnter && inArea(touch, gameObject))
                        {
                            isClick = true;
                            OnClick();
                        }

                        Press(false);
                        isTouchEnter = false;
                        touchId = -1;
                    }
                }


            }

        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // HitTest checks the texture's screen area without the extra margin that inArea
                // adds for short buttons.
                if (guiTexture.HitTest(Input.mousePosition))
                {
                    Press(true);
                }
            }

            // No finger id is tracked for the mouse, so the isTouchEnter flag set by the press
            // decides whether the release clicks.
            if (Input.GetMouseButtonUp(0))
            {
                if (isTouchEnter && guiTexture.HitTest(Input.mousePosition))
                {
                    isClick = true;
                    OnClick();
                }
                Press(false);
                isTouchEnter = false;
            }

        }
    }
}
