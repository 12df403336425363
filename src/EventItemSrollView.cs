/*
 * Shows a scrolling row of topic items built on SpringScroll. Each frame, unless a dialog is open,
 * it places up to seven items around the rounded scroll value, runs the base scroll update, saves
 * the value to GameManager, and resizes a slider bar. Pressing a visible, unlocked item tints it.
 * Releasing it while the scroll has settled stores that topic and enters the series-selection
 * state. Start calls ShowItem before MyInit, and MyInit restores the saved scroll value.
 */
using UnityEngine;
using System;

public class EventItemSrollView : SpringScroll
{
	
	private const string kickName = "EventItemSrollViewOnClick";
	
	public float elapsedTime =0;
	
	public GameObject[] changeTextureObject1;

	
	public GameObject ReciveMessageObject;
	
	public GameObject Slider;
	
	private Rect OrginPixelInset;

	/// <summary>
	/// While this is true, Update returns at once, so the row, the saved value and the slider all
	/// stay frozen.
	/// </summary>
	public static System.Boolean isDialogState = false;
	
	
	public GameObject[] UISelectEventLevelLockBK;
	public GameObject[] UISelectEventLevelLockFlag;
	public GameObject[] UISelectEventLevelUnTolock;
	public GameObject[] UISelectEventLevelLockNum;
	
	public float interDuration = 2f;
	
	void MyInit () 
	{
		OrginPixelInset = Slider.guiTexture.pixelInset;
		// The spring's end bound is two less than the item count, so 8 items give 6.
		endSpringPosition = itemsLen - 2;
		SetSelect(GameManager.currentSmoothValue);
	}

	
	void ActiveScrollViewItem(int index, GameObject obj, float offset,float scale)
	{
		obj.SetActiveRecursively(true);
		
		int unlockLevel = GameData.ReadTopicUnlock();
		// Example: a stored value of 2 gives 3, which unlocks items 0 to 2. Lock overlays are only
		// hidden here and are never shown again.
		unlockLevel ++;
		if(index < unlockLevel)
		{
			UISelectEventLevelLockBK[index].SetActiveRecursively(false);
			UISelectEventLevelLockFlag[index].SetActiveRecursively(false);
			UISelectEventLevelUnTolock[index].SetActiveRecursively(false);
			UISelectEventLevelLockNum[index].SetActiveRecursively(false);
		}
		
		//convert to absolute size on this device
		offset = -(pixel.width * offset) / Screen.width;
		obj.transform.localPosition = new Vector3(offset, 0f, 0f);
	}
	
	bool inArea(Vector2 position, GameObject mArea)
	{
		Rect rect = mArea.guiTexture.GetScreenRect();
    	// The test uses strict comparisons, so a point exactly on an edge counts as outside.
    	return position.x > rect.xMin && position.x < rect.xMax && position.y > rect.yMin && position.y < rect.yMax;
	}
	
	bool inAreaNormal(Vector2 position, GameObject mArea)
	{
		Rect rect = mArea.guiTexture.GetScreenRect();
   		return position.x > rect.xMin && position.x < rect.xMax && position.y > rect.yMin && position.y < rect.yMax;
	}
	
	bool isContainObject()
	{
		// The first match wins. An item whose lock flag is still active is never picked.
		for(int i=0;i<itemsLen;i++)
		{
			if(changeTextureObject1[i].active && !UISelectEventLevelLockFlag[i].active
				&& inArea(originPos, changeTextureObject1[i]))
			{
				previsousIndex = i;
				return true;
			}
		}
		previsousIndex = -1;
		return false;
	}
	
	private Color activatedColor = new Color(0.671875f, 0.671875f, 0.671875f, 0.5f);
	private Color normalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	private int previsousIndex = -1;
	
	public void SetSelect(float index)
	{
		// Only values above itemsLen are clamped, and lower values pass through unchanged.
		if(index> itemsLen)
			index = itemsLen;
		currentValue = index;
		smoothValue = index;
	}
	
	public override void Press(bool isPress)
	{
		if(isPress)
		{
			AudioController.playSound(AUDIO_NAME.CareerModeSelect);
			if(isContainObject())
			{
				changeTextureObject1[previsousIndex].guiTexture.color = activatedColor;
			}
		}
		else
		{
			if(previsousIndex != -1)
			{
				changeTextureObject1[previsousIndex].guiTexture.color = normalColor;
				// The selection fires only when the scroll is within 0.1 of its target, so a
				// release at the end of a drag just restores the colour.
				if(Mathf.Abs(currentValue - smoothValue)<0.1f)
				{
				
					// isActive is cleared before the state change, and OnEnable sets it again
					// later.
					isActive = false;
					GameManager.currentTopic = previsousIndex;
					Messenger.EnterState(ScenceState.SELECT_SERIES_STATE);
					AudioController.playSound(AUDIO_NAME.SelectMotor);
				}
			}
			// The press is cleared on every release, whether or not anything was selected.
			previsousIndex = -1;
		}
	}
	
	void Start () 
	{		
		ShowItem();
		MyInit();
	}
	
	void ShowItem()
	{
		// Example: smoothValue 2.3 rounds to 2, so offset is 0.3. Item 2 is placed at 0.3, item 1
		// at 1.3 and item 3 at -0.7. Mathf.Round sends halves to the even integer, so 2.5 gives 2
		// with an offset of 0.5.
		float offset = smoothValue - Mathf.Round(smoothValue);
		for(int i=0;i<itemsLen;i++)
		{
			// Every item is hidden first, so only those within three places of the centre end up
			// visible.
			ScrollViewItems[i].SetActiveRecursively(false);
		}
		if(Mathf.Round(smoothValue)>= 0 && Mathf.Round(smoothValue)<itemsLen)
		{
			index = (int)Mathf.Round(smoothValue);	
			
			ActiveScrollViewItem(index, ScrollViewItems[index],offset,offset);
		}
		if(Mathf.Round(smoothValue)-1 >= 0 && Mathf.Round(smoothValue)-1 <itemsLen)
		{
			index = (int)Mathf.Round(smoothValue)- 1;		
			//distance:0~1
			ActiveScrollViewItem(index, ScrollViewItems[index],1 + offset,1+offset);
		}
		
		if(Mathf.Round(smoothValue)-2 >= 0 && Mathf.Round(smoothValue)-2 <itemsLen)
		{
			index = (int)Mathf.Round(smoothValue)- 2;	
			//distance:1~2
			ActiveScrollViewItem(index, ScrollViewItems[index],offset+2,1);
		}
		
		if(Mathf.Round(smoothValue)-3 >= 0 && Mathf.Round(smoothValue)-3 <itemsLen)
		{
			index = (int)Mathf.Round(smoothValue)- 3;
			//distance:2~3
			ActiveScrollViewItem(index, ScrollViewItems[index],offset+3,1);
		}
		
		if(Mathf.Round(smoothValue)+1 < itemsLen && Mathf.Round(smoothValue)+1 >= 0)
		{
			index = (int)Mathf.Round(smoothValue)+ 1;
			//distance:-1~0
			ActiveScrollViewItem(index, ScrollViewItems[index],offset-1,1-offset);
		}
		
		if(Mathf.Round(smoothValue)+2 < itemsLen && Mathf.Round(smoothValue)+2 >= 0)
		{
			index = (int)Mathf.Round(smoothValue)+ 2;
			//distance:-2~-1
			ActiveScrollViewItem(index, ScrollViewItems[index],offset-2,1);
		}
		
		if(Mathf.Round(smoothValue)+3 < itemsLen && Mathf.Round(smoothValue)+3 >= 0)
		{
			index = (int)Mathf.Round(smoothValue)+ 3;
			//distance:-3~-2
			ActiveScrollViewItem(index, ScrollViewItems[index],offset-3,1);
		}
	}
	
	void OnEnable()
	{
		isActive = true;
	}
	
	void UpdateSlider()
	{
		float maxSliderWidth = 600;//600 = width in the scene
		// The bar is rebuilt from the original inset each frame, so shrinking never builds up
		// across frames.
		Rect sliderInset = OrginPixelInset;
		float scaledMaxWidth = screenScale.x * maxSliderWidth;
		
		// Example: with start 0 and end 6, smoothValue 6 gives x = scaledMaxWidth, 3 gives half of
		// it, and 0 gives x = 0.
		float relvalue = (endSpringPosition-smoothValue)/(endSpringPosition-startSpringPosition);
		float normvalue = Mathf.Clamp01(relvalue);
		
		sliderInset.x = (1f-normvalue)*scaledMaxWidth;
		
		// On overscroll the bar shrinks by the overshoot. For example, a relvalue of -0.2 gives
		// widthFactor = 0.8, which cuts the width by 20% and moves x by the lost part.
		if(relvalue - normvalue < -0.0001f)
		{
			float widthFactor = 1f + (relvalue - normvalue);
			sliderInset.x += sliderInset.width*(1-widthFactor);
			sliderInset.width *= widthFactor;
		}
		else if(relvalue - normvalue >0.0001f)
		{
			// When scrolled past the start, for example a relvalue of 1.1, x stays at 0 and the
			// width is cut by 10%.
			float widthFactor = 1f - (relvalue - normvalue);
			sliderInset.width *= widthFactor;
		}
		Slider.guiTexture.pixelInset = sliderInset;
	}
	
	void Update()
	{
		if(isDialogState)
			return;
		
		ShowItem();
		MyUpdate();
		
		// MyInit reads this value back through SetSelect the next time the view starts.
		GameManager.currentSmoothValue = currentValue;
		
		UpdateSlider();
	}
}
