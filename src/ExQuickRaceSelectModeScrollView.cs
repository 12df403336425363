using UnityEngine;

[AddComponentMenu("UI/Special/Quick Race Select Mode ExScroll View")]
public class ExQuickRaceSelectModeScrollView : ExScroll
{	
	private bool[] isActive;

	private bool isRollState = false;
	
	private float rollTime;
	
	private float startRollTime;
	
	/*Represent the origin Rectangle size and position of all axis object*/
	private Rect mScale;
	private Rect[] allPixelInSet;
	
	/*represent a button state when is pressed,rectangle form by four values.*/
	public Rect pressed = new Rect(1.1f, 1.1f, 1.1f, 1.1f);
	
	/*used for scale the button size when it is pressed*/
	public float duration = 0.2f;
	
	/*when exScroll is updating the position and depth of must be change ,final is */
	private Vector3 tempPosition;
	private Vector3[] ItemPosition= new Vector3[5];
	
	/*Texture*/
	public Texture  normalTexture;
	public Texture activatedTexture;
	private Color activatedColor = new Color(0.28125f, 0.28125f, 0.28125f, 0.5f);
	private Color normalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	
	public GameObject SelectTrackFlagUI;
	
	public MySingleTouchPointButton QuickRaceGoButton;
	
	public GameObject[] ScrollViewName;
	
	private float[] scaleSize = {0.9f,1f,1f,1f};
	
	private int center;
	
	private Rect Scale (Rect dscale,Rect sscale)
	{
		return new Rect(dscale.x * sscale.x, dscale.y * sscale.y,dscale.width * sscale.width,dscale.height * sscale.height);
	}
	
	/*Override the method as when button pressed we need to change the texture and size of them*/
	public override void Press(GameObject tweenObject, int pressindex,bool isPressed)
	{
	}
	
	int GetDiff(int center, int index)
	{
		int diff = Mathf.Abs(index - center);
		// Distance around the ring of items. For example, with 5 items, 0 and 4 are 1 apart.
		if(diff > itemsLen*0.5f)
		{
			diff = itemsLen - diff;
		}
		return diff;
	}
	
	void ActiveScrollViewItem (int index,GameObject obj,float offset,float deplth, int center)
	{
		/*Mark the object Visible*/
		obj.SetActiveRecursively(true);
		
		if (center != index) {
			// Only the centre item keeps its name label visible.
			ScrollViewName[index].SetActiveRecursively(false);
		}
		/*convert to absolute size on this device*/
		offset = -(pixel.width * offset) / Screen.width;
		
		// Items next to the centre are pulled in to 90%; scaleSize allows a distance of at most 3.
		offset *= scaleSize[GetDiff(center, index)];
		
		/*must change the position of the Sprite object*/
		obj.transform.localPosition = new Vector3(offset,0f,-4f);
		/*Accpet a float value from 0 to 1 means the distance between the middle*/
		offset = Mathf.Clamp01(Mathf.Abs(offset));
		/*change the texture object's scale and deplth value*/
		ChangeTextureScale(index,offset,deplth + 6f);
		
	}

	/*convert to absolute size on this device*/
	void ChangeTextureScale(int index, float scale, float deplth)
	{
		// The offset, from 0 to 1, maps to a scale from 1 down to 0.2.
		scale = 1f-0.8f*scale;
		ScrollViewItemColum[index].guiTexture.pixelInset = new Rect(allPixelInSet[1].x *scale, allPixelInSet[1].y *scale,
                                                                    allPixelInSet[1].width *scale, allPixelInSet[1].height *scale);

		/*must change the position of the Sprite object*/
		tempPosition = ItemPosition[1];
		tempPosition.z += deplth;
		
		ScrollViewItemColum[index].transform.localPosition = tempPosition;		
	}
	
	void RollItem ()
	{
		/*get difference of smoothValue and currentValue*/
		float offset = smoothValue - Mathf.Round(smoothValue);
		/*disable all mesh*/
		for (int i = 0; i < itemsLen; i++) {
			// Flags are cleared first so that only the centre and its two neighbours stay visible.
			isActive[i] = false;
		}
		
		// The index is wrapped into 0 to itemsLen-1, because rounding MOD can land on itemsLen.
		index = (int)Mathf.Round (MOD(smoothValue));
		/*scale the modulo into the legal range*/
		if (index < 0) {
			index += itemsLen;
		} else if (index > itemsLen - 1) {
			index -= itemsLen;
		}
		
		center = index;
		
		ActiveScrollViewItem (index, ScrollViewItems[index], offset,0f,center);
		isActive[index] = true;
		
		index = (int)Mathf.Round (MOD(smoothValue)) - 1;
		if (index < 0) {
			index += itemsLen;
		}
		/*Left +1 */
		ActiveScrollViewItem (index, ScrollViewItems[index], offset + 1, -3f, center);
		isActive[index] = true;
		
		index = (int)Mathf.Round (MOD(smoothValue)) + 1;
		if (index > itemsLen - 1) {
			index -= itemsLen;
		}
		/*Right -1 */
		ActiveScrollViewItem (index, ScrollViewItems[index], offset - 1,-3f,center);
		isActive[index] = true;

		/*Hide the items who are invisible*/
		for (int i = 0; i < itemsLen; i++) {
			if (!isActive[i]) {
				ScrollViewItems[i].SetActiveRecursively(false);
			}
		}
	}
	
	public void RandomRollItem(float time)
	{
		isRollState = true;
		rollTime = time;
		startRollTime = Time.time;
		// Any held press is released before the random roll starts.
		DisablePress();
	}
	
	private void DisablePress()
	{
		if(pressIndex!=-1)
		{
			Press(ScrollViewItemColum[pressIndex],pressIndex,false);
			pressIndex = -1;			
		}
	}
	
	void Awake ()
	{
		/*MyScrollView initlization*/
		Init ();
		
		/*Stored the Object GUI pixel and original position*/
		mScale = ScrollViewItemColum[0].guiTexture.pixelInset;
		
		// Sized after Init because itemsLen must be set by then.
		isActive = new bool[itemsLen];
		
		
		// Only slot 1 of these arrays is used; it holds the reference inset and position of the
		// first column.
		allPixelInSet = new Rect[5];
		allPixelInSet[1] = ScrollViewItemColum[0].guiTexture.pixelInset;
		ItemPosition[1] = ScrollViewItemColum[0].transform.localPosition;

		RollItem();
	}
	void Update()
	{
		if(isRollState)
		{
			// While rolling, the list spins at 5 items per second and ignores input.
			smoothValue += 5* Time.deltaTime;
			if(Time.time - startRollTime > rollTime)
			{
				int itemIndex = 2;
				// The roll ends on a random whole value from 0 to 2, since the int Range excludes
				// its upper bound.
				smoothValue = Random.Range(0,itemIndex+1);
				currentValue = smoothValue;
				currentValue = Mathf.CeilToInt(smoothValue);
				int index = Mathf.RoundToInt(MOD(currentValue));
				if (index < 0) {
					index += itemsLen;
				} else if (index > itemsLen - 1) {
					index -= itemsLen;
				}
				isRollState = false;
				// The chosen item is pressed to act as the selection.
				Press(ScrollViewItemColum[index],index,true);
			}
		}
		else
		{
			MyUpdate();
		}
		RollItem();
	}
}
