/*
 * Drives a wrapping carousel of stage cards for quick-race selection, built on ExScroll's
 * smoothValue, currentValue, index and item arrays. Each frame, Update either advances a timed
 * random spin or hands off to MyUpdate, then RollItem lays out up to seven cards around the
 * rounded center and hides the rest. Start must capture the first card's pixel insets and local
 * positions before any layout, because ChangeTextureScale scales every card from those captured
 * values. Press records the chosen stage in GameManager and disables the go button for stages past
 * the unlock count plus two.
 */
using UnityEngine;

public class ExQuickRaceSelectScenceScrollView : ExScroll {
	private bool[] isActive;
	private bool isRollState = false;
	public Texture normalTexture,activatedTexture;
	private float rollTime;
	private float startRollTime;
	private Color activatedColor = new Color(0.28125f,0.28125f,0.28125f,0.5f);
	private Color normalColor = new Color(0.5f,0.5f,0.5f,0.5f);
	private Rect mScale;
	public Rect pressed = new Rect(1.1f, 1.1f, 1.1f, 1.1f);
	public float duration = 0.2f;
	public GameObject SelectTrackFlagUI;
	public MySingleTouchPointSpecialButton QuickRaceGoButton;
	public GameObject[] LockFlag;
	public GameObject[] ScrollViewName;
    private Rect[] allPixelInSet;

	public GameObject UIQuickRaceScenceSelect;
	
	/// <summary>
	/// Throttles the locked-stage toast to at most once every three seconds.
	/// </summary>
	float lastLockedTipTime = 0;
	private int center;
	Rect Scale(Rect dscale, Rect sscale)
	{
		return new Rect(dscale.x * sscale.x,dscale.y * sscale.y,dscale.width * sscale.width, dscale.height * sscale.height);
	}
	/// <summary>
	/// Stages up to ReadTopicUnlock()+2 are playable: with an unlock value of 1, stages 0 to 3 keep
	/// the go button enabled and stage 4 disables it. currentScence is written on release as well
	/// as on press.
	/// </summary>
	public override void Press(GameObject tweenObject, int pressindex, bool isPressed) {
		GameManager.currentScence = pressindex;
		if (isPressed) {
			QuickRaceGoButton.setEnable(true);
			if (pressindex > GameData.ReadTopicUnlock()+2) {
				QuickRaceGoButton.setEnable(false);
				if (Time.time - lastLockedTipTime > 3f) {
					AndroidManger.ShowTotal("Play career mode to unlock stage");
					lastLockedTipTime = Time.time;
				}
			}
		}			
	}
	public override void TouchEvent(bool isStart) {
		if (isStart) {
			UIQuickRaceScenceSelect.active = true;
		} else {
			UIQuickRaceScenceSelect.active = false;
		}
	}
	/// <summary>
	/// Circular distance around the ring: with itemsLen 8, center 0 and index 7, diff 7 exceeds 4
	/// and becomes 1.
	/// </summary>
	int GetDiff(int center, int index) {
		int diff = Mathf.Abs(index - center);
		if (diff > itemsLen * 0.5f) {
			diff = itemsLen - diff;
		}
		return diff;
	}
	Vector3 tempPosition;
	/// <summary>
	/// Indexed by GetDiff, so a card farther from the center is pulled in by a smaller factor;
	/// RollItem only places cards within three slots of the center.
	/// </summary>
	private float[] scaleSize = new float[]{0.9f, 0.85f, 0.8f, 0.75f};
	Vector3[] ItemPosition = new Vector3[5];
	void ActiveScrollViewItem(int index, GameObject obj, float offset, float deplth, int center) {	
		int topicNum = GameData.ReadTopicUnlock()+2;
		obj.SetActiveRecursively(true);
		ScrollViewName[index].SetActiveRecursively(false);
		if (index <= topicNum) {
			LockFlag[index].active = false;
			ScrollViewItemColum[index].guiTexture.color = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f);
        }
		else {
			ScrollViewItemColum[index].guiTexture.color = new Color(0.28235295f, 0.28235295f, 0.28235295f, 0.5019608f);
		}
				
		// Converts the slot offset to a fraction of screen width: pixel.width 200, Screen.width
		// 800 and offset 1 give -0.25, then 0.85 at distance 1 gives -0.2125.
		offset = - (pixel.width * offset) / Screen.width;
		offset *= scaleSize[GetDiff(center, index)];
		obj.transform.localPosition = new Vector3(offset, 0, -4f);
		// The clamped size of the shift drives shrinking, and deplth+6 gives z boosts of 6, 3, 2
		// and 0 from the center outward.
		offset = Mathf.Clamp01(Mathf.Abs(offset));
		
		ChangeTextureScale(index, offset, deplth + 6);
	}

		
	private void ChangeTextureScale(int index, float scale, float deplth) {
		// Scale 0 keeps full size; a shift of 0.25 gives 0.8 of the captured inset.
		scale = 1 - 0.8f * scale;
        LockFlag[index].guiTexture.pixelInset = new Rect(
            allPixelInSet[0].x * scale,
            allPixelInSet[0].y * scale,
            allPixelInSet[0].width * scale,
            allPixelInSet[0].height * scale);

        // Adding depth to the captured z layers the center card above its neighbours.
        tempPosition = ItemPosition[0];
        tempPosition.z += deplth;
        LockFlag[index].transform.localPosition = tempPosition;

        ScrollViewItemColum[index].guiTexture.pixelInset = new Rect(
            allPixelInSet[1].x * scale,
            allPixelInSet[1].y * scale,
            allPixelInSet[1].width * scale,
            allPixelInSet[1].height * scale);

        tempPosition = ItemPosition[1];
        tempPosition.z += deplth;
        ScrollViewItemColum[index].transform.localPosition = tempPosition;
	}
	void RollItem() {
		// Fractional distance from the nearest slot, between -0.5 and 0.5, shared by all placed
		// cards.
		float offset = (smoothValue - Mathf.Round(smoothValue));
		for (int i = 0; i < itemsLen; i ++) isActive[i] = false;
		// The rounded result is wrapped once more so it can index ScrollViewItems.
		index = (int) Mathf.Round(MOD(smoothValue));
		if (index < 0) index += itemsLen;
		else if (index > itemsLen - 1) index -= itemsLen;
		center = index;
		ActiveScrollViewItem(index, ScrollViewItems[index], offset     , 0, center); isActive[index] = true;

		index = (int) Mathf.Round(MOD(smoothValue)) - 1;
		if (index < 0) index += itemsLen;
		ActiveScrollViewItem(index, ScrollViewItems[index], offset + 1 , -3, center); isActive[index] = true;

		index = (int) Mathf.Round(MOD(smoothValue)) + 1;
		if (index > itemsLen - 1) index -= itemsLen;
		ActiveScrollViewItem(index, ScrollViewItems[index], offset - 1 , -3, center); isActive[index] = true;

		index = (int) Mathf.Round(MOD(smoothValue)) - 2;
		if (index < 0) index += itemsLen;
		ActiveScrollViewItem(index, ScrollViewItems[index], offset + 2 , -4, center); isActive[index] = true;

		index = (int) Mathf.Round(MOD(smoothValue)) + 2;
		if (index > itemsLen - 1) index -= itemsLen;
		ActiveScrollViewItem(index, ScrollViewItems[index], offset - 2 , -4, center); isActive[index] = true;

		index = (int) Mathf.Round(MOD(smoothValue)) - 3;
		if (index < 0) index += itemsLen;
		ActiveScrollViewItem(index, ScrollViewItems[index], offset + 3 , -6, center); isActive[index] = true;
		
		index = (int) Mathf.Round(MOD(smoothValue)) + 3;
		if (index > itemsLen - 1) index -= itemsLen;
		ActiveScrollViewItem(index, ScrollViewItems[index], offset - 3 , -6, center); isActive[index] = true;
		
		// Any card not placed this frame is hidden.
		for (int i = 0; i < itemsLen; i ++) {
			if (!isActive[i]) ScrollViewItems[i].SetActiveRecursively(false);			
		}
	}
	
	/// <summary>
	/// Starts a spin lasting time seconds: the held card is released, the go button is disabled and
	/// the selection UI is hidden until the spin ends.
	/// </summary>
	public void RandomRollItem(float time) {
		isRollState = true;
		rollTime = time;
		startRollTime = Time.time;
		DisablePress();
		QuickRaceGoButton.setEnable(false);
		TouchEvent(false);
	}
	
	void DisablePress() {
		if (pressIndex != -1) {
			Press(ScrollViewItemColum[pressIndex], pressIndex, false);
			pressIndex = -1;
		}
	}
	
	void Awake() {
		Init();
	}
	
	void Start() {
		mScale = ScrollViewItemColum[0].guiTexture.pixelInset;	
		isActive = new bool[itemsLen];
        allPixelInSet = new Rect[5];
        allPixelInSet[0] = LockFlag[0].guiTexture.pixelInset;
        allPixelInSet[1] = ScrollViewItemColum[0].guiTexture.pixelInset;
	    ItemPosition[0] = LockFlag[0].transform.localPosition;
	    ItemPosition[1] = ScrollViewItemColum[0].transform.localPosition;
            
		RollItem();
	}
	
	void Update() {
		if (isRollState) {
			// Spins at five slots per second.
			smoothValue -= 5 * Time.deltaTime;
			if (Time.time- startRollTime > rollTime) {
				// get random item;
				int finalUnlockTopicNum = GameData.ReadTopicUnlock();
				// Random.Range with integers excludes the upper bound, so the result is 0 through
				// unlock+2, the same playable range Press checks.
				Random.seed = Mathf.CeilToInt(Time.time) ;
				currentValue = smoothValue = Random.Range(0,finalUnlockTopicNum+2+1);
				int rolledIndex = Mathf.RoundToInt(MOD(currentValue));
				if (rolledIndex < 0) rolledIndex += itemsLen;
				else if (rolledIndex > itemsLen - 1) rolledIndex -= itemsLen;
				isRollState = false;
				TouchEvent(true);
				Press(ScrollViewItemColum[rolledIndex], rolledIndex, true);
			}
		}
		else {
			MyUpdate();
			
		}
		RollItem();
		// Publishes the settled position for other code to read.
		GameManager.currentSmoothValue = currentValue;
	}

}
