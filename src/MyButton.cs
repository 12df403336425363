/*
 * Turns a GUITexture into a push button. Update polls touches on Android and the left mouse button
 * on the Windows player and editor. Press changes the look according to currentState, and a
 * release inside the texture after a press plays a sound and calls OnClick. OnClick starts a
 * coroutine that waits and then sends ReciveMessage a message named after this object plus
 * "OnClick". touchId records which finger owns the press, with -1 meaning none, and while isEnable
 * is false or the shared static isDialogState is true, input is ignored and touchId is cleared.
 */
using System.Collections;
using UnityEngine;
public class MyButton : MonoBehaviour {
    private Color activatedColor = new Color(0.671875f,0.671875f,0.671875f,0.5f);
    private Color disableColor = new Color(0.28125f,0.28125f,0.28125f,0.5f);
    private Color normalColor = new Color(0.5f,0.5f,0.5f,0.5f);
    public Texture normalTexture;
    public Texture activatedTexture;
    public Vector2 hover = new Vector3(1.1f,1.1f,1.1f);
    public float offset;
    /// <summary>
    /// Per-component multiplier that Scale applies to the resting inset while pressed, so an inset
    /// of (10,20,100,50) becomes (11,22,110,55).
    /// </summary>
    public Rect pressed = new Rect(1.1f,1.1f,1.1f,1.1f);
    public float duration = 0.2f;       //the duration of this animation
    public bool isClick;
    public bool isTouchEnter;
    public Transform tweenTarget;       //the target object of this animation
    AUDIO_NAME audioName =AUDIO_NAME.OtherButtonPress ;
    /// <summary>
    /// Resting pixelInset, captured in Start; release tweens return to it and pressed sizes are
    /// derived from it.
    /// </summary>
    private Rect mScale;
    /// <summary>
    /// Value isEnable had before the latest setEnable call, restored by returnEnable.
    /// </summary>
    private bool isCacheEnable;
    private bool isInit;
    public bool isEnable = true;
    /// <summary>
    /// fingerId of the touch that started the press, or -1 when no finger owns the button.
    /// </summary>
    private int touchId = -1;
    public GameObject ReciveMessage;
    private string functionName ;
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
        // Read before init, so the resting inset is whatever the scene gave the GUITexture.
        mScale = gameObject.guiTexture.pixelInset;
        init();
    }
    /// <summary>
    /// The isInit guard makes this run once, so repeated show() calls do not reset the texture.
    /// </summary>
    void init(){
        if (!isInit){
            if (guiTexture)
            {
                guiTexture.texture = normalTexture;
            }
            else {
                Debug.LogError("you should add a GUITexture component to this object:" + gameObject.name);
            }
            isInit = true;
        }
    }
    public void show(){
        this.enabled = true;
        if (guiTexture){
            guiTexture.enabled = true;
        }
       init();
    }
 	bool inArea(Touch touch, GameObject mArea) {
		
		// Uses strict comparisons, so a touch exactly on an edge misses; the screen rect and
		// touch.position are both in screen pixels.
		if ( touch.position.x > mArea.guiTexture.GetScreenRect().xMin && touch.position.x < mArea.guiTexture.GetScreenRect().xMax && (touch.position.y > mArea.guiTexture.GetScreenRect().yMin && touch.position.y < mArea.guiTexture.GetScreenRect().yMax) ) 
		{
			return true;
		}
			return false;
	}
    public void hide() {
        this.enabled = false;
        // Clearing ownership keeps a finger held while hidden from completing a click later.
        touchId = -1;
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
    public void setEnable(bool enable) {
        // The cache is overwritten on every call, even when the value does not change: starting
        // enabled, setEnable(false) twice leaves the cache false, so returnEnable keeps the button
        // disabled.
        isCacheEnable = isEnable;
        if (isEnable!=enable) {   
            isEnable = enable;
            if (isEnable) {
                guiTexture.color = normalColor;
            }
            else {
                guiTexture.color = disableColor;
            }
        }
        
    }
    private void OnClick ()
    {
        if (ReciveMessage!=null)
        {
           StartCoroutine(WaitSendMessage());
        }
       
    }
		
    
	IEnumerator WaitSendMessage(){
        // WaitForSeconds runs on scaled time, so when timeScale is near zero the wait is dropped
        // instead of stretching out.
        float delay = 0.2f;
        if (Time.timeScale<0.01f)
        {
            delay = 0f;
        }
        yield return new WaitForSeconds (delay);
        functionName = gameObject.name +"OnClick";
        // An object named "Play" sends "PlayOnClick"; DontRequireReceiver means no error when the
        // receiver has no such method.
        ReciveMessage.SendMessage (functionName, null, SendMessageOptions.DontRequireReceiver);
	}
    private Rect Scale(Rect dscale,Rect sscale){
        return new Rect(dscale.x*sscale.x, dscale.y*sscale.y ,dscale.width*sscale.width,dscale.height*sscale.height);
    }
    void Press(bool isPressed){
        // BLACK tints, CHANGE swaps textures, and the SCALE variants pass TweenScale the target,
        // duration, the scaled or resting inset and the pressed or normal colour.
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
        // A release counts as a click only while this is true.
        isTouchEnter = isPressed;
    }
    void Update () {
        if (isEnable==false||isDialogState)
        {
            touchId = -1;
            return;
        }
	    if( Application.platform == RuntimePlatform.Android )
	    {
	    	if( Input.touchCount > 0 )
		    {
		        Touch[] touches = Input.touches;
		         
		        foreach( Touch touch in touches )
		        {
					// The first touch that begins inside while no finger owns the button claims
					// it; later fingers are ignored.
					if(touch.phase == TouchPhase.Began&&inArea(touch, gameObject)&&touchId == -1)
		            {
						Press(true);
						touchId = touch.fingerId;
					}
		        }
		        foreach( Touch touch in touches )
		        {
					// Only the owning finger's release resets the press, and it clicks only if it
					// ends inside the area.
					if(touch.phase == TouchPhase.Ended||touch.phase == TouchPhase.Canceled)
		            {
						if(touch.fingerId == touchId)
						{
							if(isTouchEnter&&inArea(touch, gameObject))
							{
								isClick = true;
                                AudioController.playSound(audioName);
								OnClick();
							}
                            Press(false);
                            isTouchEnter = false;
                            touchId = -1;
						}
					}  
		        }
		    }
	    }
	    else if( Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor )
		{
		// The mouse path does not use touchId.
		if (Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)){
			Press(true);
		}
		// Every left-button release reverts the look, even when the press began elsewhere.
		if (Input.GetMouseButtonUp(0)){
			if (isTouchEnter && guiTexture.HitTest(Input.mousePosition)){
				isClick = true;
                AudioController.playSound(audioName);
				OnClick();
			}
			Press(false);
			isTouchEnter = false;
		}
	    }	
        
    }
}
