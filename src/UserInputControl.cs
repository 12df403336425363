/*
 * Turns touch and tilt input into the boat's accelerate, brake, nitro and steering values, which
 * other components read through the properties. Update runs ControlBoat only in the play and
 * finish-buffer states. ControlBoat resets the flags for each frame, then reads either fixed brake
 * and nitro buttons with left and right screen halves for steering, or, for any other control
 * type, half-screen touches that put the brake and nitro icons under the finger while device
 * acceleration steers. The raw steer is then held within a deadband and shaped by a cubic curve
 * scaled by the saved sensitivity. InitControl reloads the control type and UI on Start and on
 * entering play.
 */
using UnityEngine;

public class UserInputControl : MonoBehaviour {
    private bool accelKey = true ;
    private bool brakeKey1 ;
  
    private bool brakeKey2 ;
 
    private bool isInWater=true ;

    private float motoSteer ;

    private  bool openNitro ;
    private bool lanchProp ;

    /// <summary>
    /// Reports false while out of water, whatever is touched.
    /// </summary>
    public bool BrakeKey {
        get{ if (isInWater)
            {
                return brakeKey1 || brakeKey2;
            }
            return false;
        }
    }
    public float MotoSteer{
        get{return motoSteer;}
    }

    public bool OpenNitro{
        get{return openNitro;}
    }
    /// <summary>
    /// Reading the value clears it, so a set flag is returned as true only once.
    /// </summary>
    public bool LanchProp{
        get{ if(lanchProp)
            {lanchProp = false; return true;}
            return false;}
    }

    public bool AccelKey
    {
        get{if(isInWater)
                return accelKey;
            return false;}
    }

  private	float preMotoSteer;

  private	bool touchPropFlag;
  private bool isMotion;

  private bool isLeftTouch ;
  private bool isRightTouch ;

  private float steerVelocity ;

    /// <summary>
    /// Only the two listed control types change the UI; any other value leaves the objects as they
    /// are.
    /// </summary>
    private void ChangeControl()
    {
        switch (GameManager.currentType)
        {
            case GameManager.ControlType.G_SENSOR_AUTO_ACC:
                BrakeTextureObject1.guiTexture.enabled = false;
                OpenNitroObject.guiTexture.enabled = false;
                NitrolShowObject.active = true;
                   break;
            case GameManager.ControlType.TOUCH_AUTO_ACC:
                BrakeTextureObject1.active = true ;

                BrakeTextureObject1.transform.localPosition = new Vector3(0.0675f, 0.1229167f, 0f);
                OpenNitroObject.active = true;
                OpenNitroObject.transform.localPosition = new Vector3(0.925363f, 0.133637f, 0f);

                BrakeTextureObject1.guiTexture.enabled = true;
                OpenNitroObject.guiTexture.enabled = true;
                OpenNitroObject.guiTexture.texture = NitroNormalTexture;
               
                BrakeTextureObject1.guiTexture.texture = brakeNormalTexture1;

                NitrolShowObject.active = false;
                break ;
        }
    }

    public void SetMotionFlag(bool isCanMotion)
    {
        isMotion = isCanMotion;
    }

    private bool inArea(Touch touch,GameObject mArea)
    {
        // Strict comparisons put a touch that lies exactly on the button's edge outside it.
        return touch.position.x > mArea.guiTexture.GetScreenRect().xMin && touch.position.x < mArea.guiTexture.GetScreenRect().xMax &&
             touch.position.y > mArea.guiTexture.GetScreenRect().yMin && touch.position.y < mArea.guiTexture.GetScreenRect().yMax;
    }

    /// <summary>
    ///     Init the  control UI.
    /// </summary>
    private void InitControl()
    {
        GameManager.currentType = (GameManager.ControlType)GameData.ReadControlType();//每次打开游戏从存储文件中读取控制方式。
        motoSteer = 0;
        ChangeControl();
        // Loads the sensitivity saved for this control type, which ControlBoat later reads as
        // GameManager.controlSensitive.
        GameData.ReadSenstive(GameData.ReadControlType());

    }
    /// <summary>
    /// Clearing isTouchEvent makes the tilt scheme ignore touches until one ends or is cancelled.
    /// </summary>
    public void setTouchEvent()
    {
        isTouchEvent = false;
    }

    /// <summary>
    ///     Control the boat.
    /// </summary>
    private void ControlBoat()
    {
        // Flags are rebuilt from scratch each frame, and accelerating is the default when nothing
        // brakes.
        accelKey = true;
        openNitro = false;
        touchPropFlag = false;
        brakeKey1 = false;
        brakeKey2 = false;
        isHasBrakeArea = false;
        isHasNitroArea = false;
        isLeftTouch = false;
        isRightTouch = false;
 
        if (GameManager.currentType == GameManager.ControlType.TOUCH_AUTO_ACC)
        {
            Touch[] tempTouchs = Input.touches;
            for (int count = 0; count < Input.touchCount; count++)
            {

                // Brake takes priority: a touch on the brake, or any earlier brake touch this
                // frame, blocks nitro.
                if (inArea(tempTouchs[count], BrakeTextureObject1))
                {
                    brakeKey1 = true;
                    accelKey = false;
                    BrakeTextureObject1.guiTexture.texture = brakeActiveTexture1;
                }
              
                else if (inArea(tempTouchs[count], OpenNitroObject) && !brakeKey1)
                {
                    openNitro = true;
                    OpenNitroObject.guiTexture.texture = NitroActiveTexture;
                }
                else
                {
                    // A touch exactly on the centre line counts as neither left nor right.
                    if(tempTouchs[count].position.x > Screen.width*0.5f)
                    {
                        isRightTouch = true;
                    }
                    if(tempTouchs[count].position.x < Screen.width*0.5f)
                    {
                        isLeftTouch = true;
                    }
                }

               
            }

            if (!brakeKey1)
            {

                BrakeTextureObject1.guiTexture.texture = brakeNormalTexture1;
            }
            if (!openNitro)
            {
                OpenNitroObject.guiTexture.texture =NitroNormalTexture;

            }

                // Pressing the opposite side first snaps steering to 0, so a reversal starts at
                // once. When both sides or neither side are held, steering eases back to 0.
                if (isLeftTouch && !isRightTouch)
                {
                    if (motoSteer > 0)
                    {
                        motoSteer = 0;
                    }
                    motoSteer = Mathf.SmoothDamp(motoSteer, -1f, ref steerVelocity, 0.2f);
                    motoSteer = Mathf.Clamp(motoSteer,-1f,1f);
                }
                else if (!isLeftTouch && isRightTouch)
                {
                    if (motoSteer < 0 )
                    {
                        motoSteer = 0;
                    }
                    motoSteer = Mathf.SmoothDamp(motoSteer, 1f, ref steerVelocity, 0.2f);
                    motoSteer = Mathf.Clamp(motoSteer,-1f,1f);

                }
                else
                {
                   motoSteer = Mathf.Clamp(motoSteer,-1f,1f);
                    motoSteer = Mathf.SmoothDamp(motoSteer,0,ref steerVelocity,Time.deltaTime);
                }
        }
        else
        {
            Touch[] tempTouchs = Input.touches;
            for (int count = 0; count < Input.touchCount; count++)
            {
                // The top 20 percent of the screen is skipped for both brake and nitro.
                if (tempTouchs[count].position.y > 0.8f * Screen.height)// Top 20 Percent area belongss to the system,so drop it.
                {
                    continue;
                }
                if (tempTouchs[count].position.x > Screen.width * 0.5)
                {
                    if (tempTouchs[count].phase == TouchPhase.Ended || tempTouchs[count].phase == TouchPhase.Canceled)
                    {
                        OpenNitroObject.guiTexture.enabled = false;
                        isTouchEvent = true;
                    }
                    else
                    {
                        if (!isTouchEvent)
                        {
                            // This break leaves the whole touch loop, so later touches this frame
                            // are also ignored until isTouchEvent is set again.
                            break;
                        }
                        openNitro = true;
                        OpenNitroObject.guiTexture.enabled = true;
                        OpenNitroObject.guiTexture.texture = NitroActiveTexture;
                        // isHasNitroArea is reset at the start of each frame, so the icon moves to
                        // the first qualifying right-side touch every frame and follows the
                        // finger.
                        if(!isHasNitroArea)
                        {
                            // Position is stored as a screen fraction, e.g. x 960 on a 1920-wide
                            // screen gives 0.5.
                            tempVector.x = tempTouchs[count].position.x/Screen.width;
                            tempVector.y = tempTouchs[count].position.y/Screen.height;
                            tempVector.z = -7f;
                            OpenNitroObject.transform.localPosition = tempVector;
                        }
                        isHasNitroArea = true;
                    }
                }

                if (tempTouchs[count].position.x < Screen.width * 0.5)
                {
                    if (tempTouchs[count].phase == TouchPhase.Ended || tempTouchs[count].phase == TouchPhase.Canceled)
                    {
                        BrakeTextureObject1.guiTexture.enabled = false;
                        isTouchEvent = true;
                        brakeKey1 = false;

                    }
                    else
                    {
                        if (!isTouchEvent)
                        {
                            break;
                        }
                        brakeKey1 = true;
                        accelKey = false;
                        BrakeTextureObject1.guiTexture.texture = brakeActiveTexture1;
                        if(!isHasBrakeArea)
                        {
                            tempVector.x = tempTouchs[count].position.x/Screen.width;
                            tempVector.y = tempTouchs[count].position.y/Screen.height;
                            tempVector.z = -7f;
                            BrakeTextureObject1.transform.localPosition = tempVector;
                        }
                        BrakeTextureObject1.guiTexture.enabled = true ;


                        isHasBrakeArea = true;
                    }
                }
            

            }

            if(!isHasBrakeArea)
            {
                BrakeTextureObject1.guiTexture.enabled = false ;
            }

            if(!isHasNitroArea)
            {
                OpenNitroObject.guiTexture.enabled = false ;
            }

            // Tilt steering uses the negated y axis of the device accelerometer.
            motoSteer = -Input.acceleration.y; 
        }


        motoSteer = Mathf.Clamp(motoSteer,-1,1);//方向控制

        // Deadband: e.g. a change from 0.30 to 0.33 keeps 0.30. The comparison uses the clamped
        // value from before the curve, since preMotoSteer is stored before shaping.
        if(Mathf.Abs(motoSteer-preMotoSteer) < 0.05)
        {
            motoSteer = preMotoSteer;
        }
        preMotoSteer = motoSteer;

        // Sensitivity 0.5 gives a scale of 0.5 * 0.6 = 0.3. Sensitivity 1 gives 0.7 * 0.6 = 0.42.
        float steerScale = (GameManager.controlSensitive-0.5f)*0.4f+0.5f;
        steerScale *= 0.6f;
        if(motoSteer > 0)
        {
            // Cubic curve: with scale 0.3, an input of 0.2 becomes (1.728 - 1) * 0.3 ≈ 0.218,
            // while 1 becomes 2.1 and is clamped to 1 below.
            motoSteer = ((1+motoSteer)*(1+motoSteer)*(1+motoSteer)-1)*steerScale;
        }
        else if(motoSteer < 0)
        {
            // Negative input is mirrored: the curve is applied to the absolute value and the sign
            // is restored.
            motoSteer =   - motoSteer;
            motoSteer = - ((1+motoSteer)*(1+motoSteer)*(1+motoSteer)-1)*steerScale;
        }

        motoSteer = Mathf.Clamp(motoSteer,-1,1);
    }

    public void SetInWater(bool isWater)
    {
        isInWater = isWater;
    }
	void Start () {
        isMotion = false;
        InitControl();
	}

    public void EnterState(GameState.State state)
    {
        // Only entering play reloads the control setup; the other states leave it unchanged.
        switch (state)
        {
            case GameState.State.GAME_PlAY_STATE:
                InitControl();
                break;
            case GameState.State.GAME_START_READ_GO_STATE:
                break;
            case GameState.State.GAME_PAUSE_STATE:
                break;
            case GameState.State.GAME_FINISH_BUFFER_STATE:
                break;
            case GameState.State.GAME_FINISH_STATE:
                break;
        }
    }

    public void EnterState()
    {
        InitControl();
    }

    /// <summary>
    ///     Update is called 
    /// </summary>
	void Update ()
    {
        switch (GameState.GetCurrentState())
        {
            case GameState.State.GAME_PlAY_STATE:
            case GameState.State.GAME_FINISH_BUFFER_STATE:
                ControlBoat();
                break;
            default:
                break;
        }
	}

    /// <summary>
    /// Starts true so the first touches in the tilt scheme count; a touch ending or cancelling sets
    /// it true again.
    /// </summary>
    bool isTouchEvent = true;
    int fingerId = -2;
    Vector3 tempVector;
    private bool isHasBrakeArea;
    private bool isHasNitroArea;
    public GameObject BrakeTextureObject1;
    public GameObject OpenNitroObject;
    
    public Texture2D brakeNormalTexture1;
    public Texture2D brakeActiveTexture1;
    public Texture2D NitroNormalTexture;
    public Texture2D NitroActiveTexture;
    public Texture2D NitroShowTexture;

    public GameObject NitrolShowObject;
}
