/*
 * Implements a GUITexture button whose hit area is a parallelogram fitted inside its screen
 * rectangle, driven by the first touch on Android or the left mouse button on Windows. Update
 * tracks a press: Press(true) changes the look according to currentState and sets isTouchEnter,
 * and a release inside the shape plays a sound and calls OnClick. OnClick drops repeat clicks and
 * starts a coroutine that sends "<object name><suffix>" to ReciveMessage. setEnable and
 * returnEnable switch input and tint, keeping the previous enabled state so it can be restored.
 */
using UnityEngine;
using System.Collections;

public class MySingleTouchPointSpecialButton : MonoBehaviour
{

    public Texture normalTexture;
    public Texture activatedTexture;
    public float offset;

    /// <summary>
    /// activatedColor shows while pressed, normalColor on release and re-enable, and disableColor
    /// while disabled.
    /// </summary>
    private Color activatedColor = new Color(0.75f, 0.75f, 0.75f, 0.5f);
    private Color disableColor = new Color(0.28125f, 0.28125f, 0.28125f, 0.5f);
    private Color normalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

    public bool isClick = false;
    public float duration = 0.2f;
    public bool isTouchEnter = false;

    public string suffix = "OnClick";

    public bool isEnable = true;
    public Transform tweenTarget;
    public AUDIO_NAME AudioPlayName = AUDIO_NAME.OtherButtonPress;

    public static bool isDialogState = false;
    /// <summary>
    /// Press reads this: BLACK tints, CHANGE swaps textures, and the SCALE variants also tween
    /// tweenTarget toward mScale multiplied by pressed.
    /// </summary>
    public enum ActiveState { SCALE = 0,BLACK = 1, CHANGE=2,SCALE_CHANGE=3,SCALE_BLACK=4}
    public ActiveState currentState = ActiveState.BLACK;

    /// <summary>
    /// -1 means no finger is being tracked; otherwise it holds the fingerId of the touch that began
    /// inside the area.
    /// </summary>
    private int touchId = -1;
    /// <summary>
    /// The pixelInset from Start, used as the unpressed size by Press and restored by
    /// setEnable(true).
    /// </summary>
    private	Rect mScale;
    /// <summary>
    /// Holds isEnable from just before the latest setEnable call, even when that call changed
    /// nothing, so returnEnable undoes only one step.
    /// </summary>
    private bool isCacheEnable = false;
    /// <summary>
    /// Starting at -1 lets the first click pass the 0.25 s check, since realtimeSinceStartup + 1 is
    /// at least 1.
    /// </summary>
    private float lastClickTime = -1;

	private bool isInit;

    void Start()
    {
        if (tweenTarget == null)
        {
            tweenTarget = transform;
        }
        // Must be captured before any Press call, because the scale tweens and setEnable both use
        // mScale as the rest size.
        mScale = gameObject.guiTexture.pixelInset;
        init();

        if (ReciveMessage == null && gameObject.name == "OptionsBackButtonUI")
        {
            ReciveMessage = GameObject.Find("ScreenManger");
        }
    }
	
	void init(){
		if(!isInit){
			// An already assigned texture is kept; normalTexture only fills an empty one, and
			// isInit makes this run once.
			if(guiTexture.texture == null)
			{
				guiTexture.texture = normalTexture;
			}
			
			isInit = true;
		}
	}

    public void show()
    {
        enabled = true;
	   if(guiTexture)
		 guiTexture.enabled = true;  
		init();		 
    }

    /// <summary>
    /// 2D cross product of (sp - op) and (ep - op); its sign tells which side of the line op→ep the
    /// point sp is on.
    /// </summary>
    float multiply(Vector2 sp, Vector2 ep, Vector2 op)
    {
        return ((sp.x - op.x) * (ep.y - op.y) - (ep.x - op.x) * (sp.y - op.y));
    }
    /// <summary>
    /// Takes the vertex average as an inside point, then rejects q if any edge has q and that point
    /// on opposite sides. A zero product, with q on an edge line, counts as inside.
    /// </summary>
    bool InsideConvexPolygon(Vector2[] polygon, int vcount, Vector2 q)
    {
        Vector2 p0;
        p0.x = p0.y = 0.0f;
        for (int i = 0; i < vcount; ++i)
        {
            p0.x += polygon[i].x;
            p0.y += polygon[i].y;
        }
        p0.x /= vcount;
        p0.y /= vcount;
        for (int i = 0; i < vcount; ++i)
        {
            Vector2 p1 = polygon[i];
            Vector2 p2 = polygon[(i + 1) % vcount];
            if (multiply(p0, p2, p1) * multiply(q, p2, p1) < 0)
                return false;

        }
        return true;
    }
    public float parallelogramRatio = 0.333f;
    Vector2[] points = new Vector2[4];
    /// <summary>
    /// Even-odd ray test to the left: counts edges that cross the horizontal line through pt
    /// strictly between their end heights at x &lt; pt.x. E.g. points
    /// (33.3,50),(0,0),(66.7,0),(100,50) with pt (50,25): edge 0→1 crosses at x≈16.65, edge 2→3 at
    /// x≈83.35 is skipped, and the horizontal edges are skipped, so there is 1 crossing and the
    /// point is inside.
    /// </summary>
    bool PtInArear(Vector2[] points, Vector2 pt)
    {
        int i = 0;
        int nCross = 0;
        for (i = 0; i < 4; ++i)
        {
            Vector2 p1 = points[i];
            Vector2 p2 = points[(i + 1) % 4];
            if (p2.y - p1.y == 0f) continue;// 如果线段平行，那么忽略之 
            float x = (p2.x - p1.x) / (p2.y - p1.y) * (pt.y - p1.y) + p1.x;
            if (x >= pt.x) continue;
            if (pt.y <= Mathf.Min(p1.y, p2.y)) continue; // 如果交点在两头的延长线上，那么忽略之
            if (pt.y >= Mathf.Max(p1.y, p2.y)) continue; // 如果交点在两头的延长线上，那么忽略之 
            nCross++;//统计有效相交点. 
        }
        if ((nCross & 1) == 0)
            return false;
        return true;
    }
    /// <summary>
    /// Builds a right-leaning parallelogram: the top edge runs from xMin + w·ratio to xMax at yMax,
    /// and the bottom from xMin to xMin + w·(1 - ratio) at yMin. Both overloads overwrite the
    /// shared points field.
    /// </summary>
    bool inArea(Touch touch, GameObject mArea)
    {
        Rect r = mArea.guiTexture.GetScreenRect();
        points[0].x = r.xMin + (r.xMax - r.xMin) * parallelogramRatio;
        points[0].y = r.yMax;
        points[1].x = r.xMin;
        points[1].y = r.yMin;

        points[2].x = r.xMin + (r.xMax - r.xMin) * (1f - parallelogramRatio);
        points[2].y = r.yMin;
        points[3].x = r.xMax;
        points[3].y = r.yMax;
        Debug.Log(points[0]);
        return PtInArear(points, touch.position);
    }
    /// <summary>
    /// The mouse overload uses fixed 0.333/0.667 fractions instead of parallelogramRatio.
    /// </summary>
    bool inArea(Vector2 position, GameObject mArea)
    {
        Rect r = mArea.guiTexture.GetScreenRect();
        points[0].x = r.xMin + (r.xMax - r.xMin) * .333f;
        points[0].y = r.yMax;
        points[1].x = r.xMin;
        points[1].y = r.yMin;

        points[2].x = r.xMin + (r.xMax - r.xMin) * .667f;
        points[2].y = r.yMin;
        points[3].x = r.xMax;
        points[3].y = r.yMax;
        return PtInArear(points, position);
    }
    public void hide()
    {
        enabled = false;
	   if(guiTexture)
        guiTexture.enabled = false;
    }

    public bool getEnable()
    {
        return isEnable;
    }

    /// <summary>
    /// Restores the enabled state held before the last setEnable call, with the matching tint.
    /// </summary>
    public void returnEnable()
    {
        setEnable(isCacheEnable);
    }

    /// <summary>
    /// Changes only whether input is accepted; the color and inset stay as they are.
    /// </summary>
    public void setEnableAndAppearanceNotChange(bool enable)
    {
        isEnable = enable;
    }

    /// <summary>
    /// Every element except the last gets the normal or active texture at the same index. Enabling
    /// shows the first object and hides the last, and disabling does the reverse, so changeTexture
    /// must not be empty.
    /// </summary>
    public void setChangeTextureEnable(bool enable)
    {
        setEnableAndAppearanceNotChange(enable);
        if (enable)
        {
            for (int i = 0; i < changeTexture.GetLength(0) - 1; i++)
            {
                changeTexture[i].guiTexture.texture = changeNormaleTexture[i];
            }
            changeTexture[0].active = true;
            changeTexture[changeTexture.GetLength(0) - 1].active = false;
        }
        else
        {
            for (int i = 0; i < changeTexture.GetLength(0) - 1; i++)
            {
                changeTexture[i].guiTexture.texture = changeActiveTexture[i];
            }
            changeTexture[0].active = false;
            changeTexture[changeTexture.GetLength(0) - 1].active = true;
        }
    }

    /// <summary>
    /// Acts only on a real change. Enabling restores normalColor and the original inset, undoing a
    /// scale left by a press, while disabling only tints.
    /// </summary>
    public void setEnable(bool enable)
    {
        isCacheEnable = isEnable;
        if (isEnable != enable)
        {
            isEnable = enable;
            if (isEnable)
            {
                guiTexture.color = normalColor;
                gameObject.guiTexture.pixelInset = mScale;
            }
            else
            {
                guiTexture.color = disableColor;
            }
        }
    }

    private void OnClick()
    {
        // Real time is used, so the 0.25 s spacing still holds while timeScale is 0.
        if (Time.realtimeSinceStartup - lastClickTime < 0.25f)
            return;
        lastClickTime = Time.realtimeSinceStartup;
        if (ReciveMessage != null)
        {
            StartCoroutine(WaitSendMessage());
        }
    }

    public GameObject ReciveMessage;
    private string functionName;
    IEnumerator WaitSendMessage()
    {
        // WaitForSeconds counts scaled time, so with the game paused a nonzero delay would never
        // end; the message is then sent at once.
        float delay = duration;
        if (Time.timeScale < 0.01f)
            delay = 0;
        yield return new WaitForSeconds(delay);
        functionName = gameObject.name + suffix;
        // DontRequireReceiver means a missing method on the receiver is silently ignored.
        ReciveMessage.SendMessage(functionName, null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Multiplies each field, e.g. inset (10,20,100,50) scaled by pressed (.9,.9,.9,.9) gives
    /// (9,18,90,45).
    /// </summary>
    Rect Scale(Rect dscale, Rect sscale)
    {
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
        }

        // A release counts as a click only while this is true.
        isTouchEnter = isPressed;
    }

    private Vector2 hover = new Vector3(.9f, .9f, .9f);
    private Rect pressed = new Rect(.9f, .9f, .9f, .9f);

    void Update()
    {
        // The static dialog flag blocks input for every instance at once.
        // A press begun before a dialog opened or the button was disabled is forgotten and cannot
        // end in a click.
        if (!isEnable || isDialogState)
        {
            touchId = -1;
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is checked, so a second finger cannot press this button.
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    // The touchId check stops a new touch from taking over a press already in
                    // progress.
                    if (inArea(touch, gameObject) && touchId == -1)
                    {
                        Press(true);
                        touchId = touch.fingerId;
                    }
                }

                if (touch.phase == TouchPhase.Moved)
                {
                    if (isTouchEnter && inArea(touch, gameObject))
                    {
                        if (touch.fingerId == touchId)
                        {
                            ;
                        }
                    }
                }

                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    // Other fingers' releases are ignored; when this finger lifts, the press
                    // always ends, but it is a click only if the finger is still inside.
                    if (touch.fingerId == touchId)
                    {
                        if (isTouchEnter && inArea(touch, gameObject))
                        {
                            isClick = true;
                            AudioController.playSound(AudioPlayName);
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
            // Mouse input has no touchId, so any left press inside the area starts a press.
            if (Input.GetMouseButtonDown(0))
            {
                if (inArea(Input.mousePosition, gameObject))
                {
                    Press(true);
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (isTouchEnter && inArea(Input.mousePosition, gameObject))
                {
                    isClick = true;
                    AudioController					.playSound(AudioPlayName);
                    OnClick();
                }
                Press(false);
                isTouchEnter = false;
            }
        }
    }
    /// <summary>
    /// These three arrays are read by matching index in setChangeTextureEnable; both texture arrays
    /// need at least changeTexture.Length - 1 entries.
    /// </summary>
    public GameObject[] changeTexture;
    public Texture2D[] changeNormaleTexture;
    public Texture2D[] changeActiveTexture;
}
