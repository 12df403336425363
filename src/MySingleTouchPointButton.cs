/*
 * Gives a GUITexture push-button behaviour like MyButton, with these differences: on Android only
 * the first touch is read, a click within 0.25 s of the previous one in real time sends no
 * message, the message suffix and sound are configurable, and the wait before sending equals
 * duration. Rects shorter than 50 pixels get a hit area extended downward. touchId is cleared on
 * enable, disable and every init. setChangeTextureEnable also swaps textures on a set of linked
 * objects and toggles the first and last of them. A static isDialogState of this class blocks
 * input for all its instances.
 */
using System.Collections;
using UnityEngine;
public class MySingleTouchPointButton : MonoBehaviour {
    private Color activatedColor = new Color(0.75f,0.75f,0.75f,0.5f);
    private Color disableColor = new Color(0.1640625f,0.1640625f,0.1640625f,0.5f);
    private Color normalColor = new Color(0.5f,0.5f,0.5f,0.5f);
    public Texture normalTexture;
    public Texture activatedTexture;
    private Vector2 hover = new Vector3(0.9f,0.9f,0.9f);
    public float offset;
    /// <summary>
    /// Multiplier below one, so pressing shrinks the inset: (10,20,100,50) becomes (9,18,90,45).
    /// </summary>
    private Rect pressed = new Rect(0.9f,0.9f,0.9f,0.9f);
    public float duration = 0.2f;
	public float scale = 1f;
    public bool isClick;
    public bool isTouchEnter;
    public Transform tweenTarget;       //the target object of this animation
    /// <summary>
    /// Appended to the object name to form the message, e.g. "Back" + "OnClick".
    /// </summary>
    public string suffix="OnClick";
    public AUDIO_NAME AudioPlayName =AUDIO_NAME.OtherButtonPress ;
    
    private Rect mScale;
    private bool isCacheEnable;
    private bool isInit;
    public bool isEnable = true;
    public GameObject ReciveMessage;
    private string functionName ;

    /// <summary>
    /// changeNormaleTexture and changeActiveTexture are matched to changeTexture by index and must
    /// cover every index except the last.
    /// </summary>
    public GameObject[] changeTexture;
    public Texture2D[] changeNormaleTexture;
    public Texture2D[] changeActiveTexture;
	
	private int touchId = -1;
	 
	 /// <summary>
	 /// Starts at -1 so the first click always passes the 0.25 s check.
	 /// </summary>
	 private float lastClickTime = -1;
	 
	    public static bool isDialogState = false;
    public enum ActiveState:int{
        SCALE=0,
        BLACK=1,
        CHANGE=2,
        SCALE_CHANGE=3,
        SCALE_BLACK=4
    }
    public ActiveState currentState = ActiveState.BLACK;
    void Start(){
        if (tweenTarget == null){
            tweenTarget =transform;
        }
        mScale = gameObject.guiTexture.pixelInset;
        init();
		// Fallback receiver for this one object name; if GameObject.Find returns null, clicks send
		// nothing.
		if (ReciveMessage == null && (gameObject.name == "OptionsBackButtonUI"))
			ReciveMessage = GameObject.Find ("ScreenManger");
    }
	
	/// <summary>
	/// Enabling or disabling the component drops finger ownership, which covers show() and hide()
	/// through this.enabled.
	/// </summary>
	void OnEnable(){touchId = -1;}
	void OnDisable(){touchId = -1;}
    void init(){
        if (!isInit){
            // Keeps a texture already set in the scene; unlike MyButton there is no check for a
            // missing GUITexture.
            if (guiTexture.texture == null)
            {
                guiTexture.texture = normalTexture;
            }
            isInit = true;
        }
		// Outside the isInit guard, so every show() clears ownership.
		touchId = -1;
    }
    public void show(){
   
        this.enabled = true;
        if (guiTexture){
            guiTexture.enabled = true;
        }
       init();
    }
 	bool inArea(Touch touch, GameObject mArea) {
		
		Rect rect = mArea.guiTexture.GetScreenRect ();
		// For short rects, y drops by 10 and height grows by 10, keeping the top edge: a rect at y
		// 100, height 40 is tested over 90..140 instead of 100..140.
		if (rect.height < 50) {rect.y -= 10;	rect.height += 10;	}
		if ( touch.position.x > rect.xMin && touch.position.x < rect.xMax && (touch.position.y > rect.yMin && touch.position.y < rect.yMax) ) 
		{
			return true;
		}
			return false;
	}	
    public void hide() {
     
        this.enabled = false;
        if (guiTexture){
            guiTexture.enabled = false;
        }
    }
    public bool getEnable() {
        return isEnable;
    }
    public void returnEnable() {
        setEnable(isCacheEnable);
    }
    public void setEnableAndAppearanceNotChange(bool enable) {
        isEnable = enable;
    }
    /// <summary>
    /// Changes isEnable without recolouring or touching the cache. Enabling applies normal
    /// textures, shows the first object and hides the last; disabling does the reverse. The texture
    /// loop stops before the last element.
    /// </summary>
    public void setChangeTextureEnable(bool enable) {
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
        else {
            for (int i = 0; i < changeTexture.GetLength(0) - 1; i++)
            {
                changeTexture[i].guiTexture.texture = changeActiveTexture[i];
            }
            changeTexture[0].active = false;
            changeTexture[changeTexture.GetLength(0) - 1].active = true;
        }
    }
    public void setEnable(bool enable) {
        isCacheEnable = isEnable;
        if (isEnable!=enable) {  
            isEnable = enable;
            if (isEnable) {
                guiTexture.color = normalColor;
                // Re-enabling restores the resting inset, undoing any leftover pressed scale.
                gameObject.guiTexture.pixelInset = mScale;
            }
            else {
                guiTexture.color = disableColor;
            }
        }
    }
	
    private void OnClick ()
    {
		//这里防止短时间双击
		if (Time.realtimeSinceStartup - lastClickTime < .25f){
			return;
		}
		lastClickTime = Time.realtimeSinceStartup;
		
        if (ReciveMessage!=null)
        {
			StartCoroutine (WaitSendMessage ());
        }
    }
    IEnumerator WaitSendMessage(){
        
        // Sending waits as long as the press tween lasts, or no time when timeScale is near zero.
        float delay = duration;
        if (Time.timeScale<0.01f)
        {
            delay = 0f;
        }
        yield return new WaitForSeconds (delay);
		       functionName = gameObject.name + suffix;
		       ReciveMessage.SendMessage(functionName, null, SendMessageOptions.DontRequireReceiver);
		
	}
    private Rect Scale(Rect dscale,Rect sscale){
        return new Rect(dscale.x*sscale.x, dscale.y*sscale.y ,dscale.width*sscale.width,dscale.height*sscale.height);
    }
    void Press(bool isPressed){
        switch (currentState){
	        case ActiveState.BLACK:
	                guiTexture.color = isPressed?activatedColor:normalColor;
	            break;
	        case ActiveState.CHANGE:
	                guiTexture.texture = isPressed?activatedTexture:normalTexture;
	            break;
	        case ActiveState.SCALE:
	                TweenScale.Begin(tweenTarget.gameObject,duration,isPressed?Scale(mScale,pressed):mScale,isPressed?activatedColor:normalColor).method = Tweener.Method.EaseInOut;
	            break;
	        case ActiveState.SCALE_CHANGE:
	                guiTexture.texture = isPressed?activatedTexture:normalTexture;
	                TweenScale.Begin(tweenTarget.gameObject,duration,isPressed?Scale(mScale,pressed):mScale,isPressed?activatedColor:normalColor).method = Tweener.Method.EaseInOut;
	            break;
	        case ActiveState.SCALE_BLACK:
	                guiTexture.color = isPressed?activatedColor:normalColor;
	                TweenScale.Begin(tweenTarget.gameObject,duration,isPressed?Scale(mScale,pressed):mScale,isPressed?activatedColor:normalColor).method = Tweener.Method.EaseInOut;
	            break;
        }
        isTouchEnter = isPressed;
    }
    void Update () {
		
		if (isEnable == false || isDialogState){touchId = -1; return;}
		
	    if( Application.platform == RuntimePlatform.Android )
	    {
	    	if( Input.touchCount > 0 )
		    {
				 
				// Only the first touch is examined, so a second finger can never press or release
				// this button.
				Touch touch = Input.GetTouch (0);
				if(touch.phase == TouchPhase.Began&&inArea(touch, gameObject) && touchId == -1)
				{
					Press(true);
					touchId = touch.fingerId;
				}
				if(touch.phase == TouchPhase.Ended||touch.phase == TouchPhase.Canceled)
				{
					// A release clicks only for the finger that began the press and only inside
					// the extended area.
					if(touch.fingerId == touchId)
					{
						if(isTouchEnter&&inArea(touch, gameObject))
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
	    else if( Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor )
		{
			 
		// As in MyButton, the mouse path ignores touchId, and every left-button release reverts
		// the look.
		if (Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)){
	        
			Press(true);
		}
		if (Input.GetMouseButtonUp(0)){
			if (isTouchEnter && guiTexture.HitTest(Input.mousePosition)){
				isClick = true;
				AudioController.playSound(AudioPlayName);
				OnClick();
			}
			Press(false);
			isTouchEnter = false;
		}
	    }	
        
    }
}
