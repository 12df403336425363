using UnityEngine;
using Xunit;

public class ScrollListTests : GameTest
{
    static GameObject[] Items(int n, bool picture = false)
    {
        var items = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            items[i] = new GameObject("Item" + i);
            if (picture) items[i].AddComponent<GUITexture>();
        }
        return items;
    }

    // A list as its screen holds it, items 200 px apart: fields set before it wakes.
    static T List<T>(System.Action<T> fill) where T : MonoBehaviour
    {
        var g = new GameObject("List") { active = false };
        T v = g.AddComponent<T>();
        fill(v);
        g.active = true;
        UnityHost.Frame();
        return v;
    }

    // The quick-race mode list: four modes.
    static ExQuickRaceSelectModeScrollView ModeList(bool vertical = false) => List<ExQuickRaceSelectModeScrollView>(v =>
    {
        if (vertical) v.selectDirection = ExScroll.ScrollDirection.VERTICAL;
        v.itemsLen = 4;
        v.imgRect = new Rect(0, 0, 200, 100);
        v.ScrollViewItems = Items(4);
        v.ScrollViewItemColum = Items(4, true);
        v.ScrollViewName = Items(4);
    });

    // The career topic list: five topics, springing at 0 and 3.
    static EventItemSrollView TopicList(bool vertical = false) => List<EventItemSrollView>(v =>
    {
        if (vertical) v.selectDirection = SpringScroll.ScrollDirection.VERTICAL;
        v.itemsLen = 5;
        v.imgRect = new Rect(0, 0, 200, 100);
        v.ScrollViewItems = Items(5);
        v.changeTextureObject1 = Items(5, true);
        v.UISelectEventLevelLockBK = v.UISelectEventLevelLockFlag = v.UISelectEventLevelUnTolock = v.UISelectEventLevelLockNum = Items(5);
        v.Slider = Items(1, true)[0];
    });

    static void Finger(TouchPhase phase, float x, float y = 240)
    {
        UnityHost.SetTouches(new Touch(0, phase, new Vector2(x, y)));
        UnityHost.Frame();
    }

    // A finger put down at the first x moves to each next x (one frame each), is held still for hold seconds, then lifted.
    static void Drag(float hold, params float[] xs)
    {
        Finger(TouchPhase.Began, xs[0]);
        foreach (float x in xs) Finger(TouchPhase.Moved, x);
        for (float t = 0; t < hold; t += 1 / 30f) Finger(TouchPhase.Moved, xs[^1]);
        Finger(TouchPhase.Ended, xs[^1]);
    }

    [Fact]
    public void DraggingTheModeListOneItemWidthSelectsTheNextMode()
    {
        var list = ModeList();

        Finger(TouchPhase.Began, 500);
        Finger(TouchPhase.Moved, 400);
        Assert.Equal(0.5f, ExScroll.smoothValue, 4);
        Finger(TouchPhase.Moved, 300);
        Assert.Equal(1f, ExScroll.smoothValue, 4);
        Drag(1f, 300);
        UnityHost.Run(1f);

        Assert.Equal(1f, ExScroll.currentValue);
        Assert.Equal(1, list.GetSelectIndex());
        Assert.Equal(1, list.pressIndex);
        Assert.Equal(0f, list.ScrollViewItems[1].transform.localPosition.x, 3);
        NoErrors();
    }

    [Fact]
    public void ModeListSnapsToTheNearestItemOrFlingsAndTheIndexWraps()
    {
        var list = ModeList();

        Drag(1f, 400, 520);                 // 0.6 of an item back from the first mode, held, released
        UnityHost.Run(1f);
        Assert.Equal(-1f, ExScroll.currentValue);
        Assert.Equal(3, list.GetSelectIndex());
        Assert.False(list.ScrollViewItems[1].active);   // only the centre and its two neighbours show
        Drag(1f, 400, 320);                 // 0.4 of an item on: back to the same mode
        UnityHost.Run(1f);
        Assert.Equal(-1f, ExScroll.smoothValue, 3);

        Drag(0, 500, 450, 400, 350);        // a quick swipe released at -0.25 flings on
        Assert.True(list.velocity < -0.5f);
        UnityHost.Run(2f);
        Assert.True(ExScroll.currentValue >= 1f);
        Assert.Equal(ExScroll.currentValue, Mathf.Round(ExScroll.currentValue));
        Assert.Equal(ExScroll.currentValue, ExScroll.smoothValue, 3);
        Assert.Equal((int)ExScroll.currentValue % 4, list.GetSelectIndex());
        NoErrors();
    }

    [Fact]
    public void TopicListStaysWhereReleasedFlingsAndSpringsBackFromOverscroll()
    {
        var list = TopicList();

        Drag(0.5f, 500, 400, 240);          // 1.3 items on, held, released: no snapping
        UnityHost.Run(1f);
        Assert.Equal(1.3f, list.currentValue, 3);
        Assert.Equal(1.3f, list.smoothValue, 3);
        Assert.Equal(1.3f, GameManager.currentSmoothValue, 3);

        Drag(0.5f, 100, 400, 700);          // three items back: stopped 1.4 before the first
        Assert.Equal(-1.4f, list.smoothValue, 4);
        UnityHost.Run(1.5f);
        Assert.Equal(0f, list.currentValue);
        Assert.Equal(0f, list.smoothValue, 2);

        Drag(0, 500, 450, 400, 350);        // a quick swipe flings on after the release at 0.75
        UnityHost.Run(0.1f);
        float flung = list.smoothValue;
        Assert.True(flung > 0.9f);
        UnityHost.Run(2f);
        Assert.True(list.smoothValue > flung && list.smoothValue <= 3f);
        Assert.Equal(list.currentValue, list.smoothValue, 2);
        NoErrors();
    }

    [Fact]
    public void VerticalListsFollowAndFlingWithTheFingersUpAndDownMotion()
    {
        var topics = TopicList(vertical: true);
        Finger(TouchPhase.Began, 400, 100);
        Finger(TouchPhase.Moved, 500, 150);
        Assert.Equal(0.5f, topics.smoothValue, 4);     // half an item height up; the sideways motion counts for nothing
        foreach (float y in new float[] { 200, 250, 300 }) Finger(TouchPhase.Moved, 400, y);
        Finger(TouchPhase.Ended, 400, 300);
        UnityHost.Run(0.1f);
        Assert.True(topics.smoothValue > 2.1f);        // the quick upward swipe flings on
        Object.Destroy(topics.gameObject);

        var modes = ModeList(vertical: true);
        Finger(TouchPhase.Began, 400, 100);
        foreach (float y in new float[] { 150, 200, 250 }) Finger(TouchPhase.Moved, 400, y);
        Finger(TouchPhase.Ended, 400, 250);
        Assert.True(modes.velocity < -0.5f);           // flung on the same way
        NoErrors();
    }
}
