/*
 * Drives the career menu through taps. OpenMenu builds the topic-list and level-list prefabs with
 * eight items each, enters SELECT_EVENT_STATE and adds UISelectEventControl. Each test then taps
 * card positions and checks the state, the chosen topic and level, the flag texture and the medal
 * images. The PlayerPrefs keys TopicUnlock, LevelUnlock{topic} and LevelGrade{topic}_{level} are
 * written before the menu opens, so they decide which cards are locked and which medals show.
 */
using UnityEngine;
using Xunit;

public class CareerMenuTests : GameTest
{
    /// <summary>
    /// Filled by OpenMenu; it compares equal to null once the menu destroys it on entering boat
    /// select.
    /// </summary>
    UISelectEventControl control;

    /// <summary>
    /// Eight items, each parented under the list's root object.
    /// </summary>
    static GameObject[] Items(GameObject root) => CareerUi.Many(8, i => CareerUi.Gui("Item", parent: root));
    // One part per item; width 200 makes it the item's card, centred when the list rests on it.
    static GameObject[] Parts(GameObject[] items, float w = 0) => CareerUi.Many(8, i => CareerUi.Gui("Part", 300, 140, w, 200, items[i]));

    // The topic and level list prefabs, then the career menu's control, made once the menu's state is entered.
    void OpenMenu()
    {
        Boot();
        // The menu instantiates these registered prefabs, and List finds the copies by Unity's
        // "(Clone)" suffix.
        GameObject ev = UnityHost.Prefab("UISelectEventLevelRoot");
        var e = ev.AddComponent<EventItemSrollView>();
        e.imgRect = new Rect(0, 0, 200, 200);
        e.itemsLen = 8;
        e.ScrollViewItems = Items(ev);
        e.changeTextureObject1 = Parts(e.ScrollViewItems, 200);
        // One shared array serves as lock background, unlock mark, lock number and lock flag
        // alike.
        e.UISelectEventLevelLockBK = e.UISelectEventLevelUnTolock = e.UISelectEventLevelLockNum = e.UISelectEventLevelLockFlag = Parts(e.ScrollViewItems);
        e.Slider = CareerUi.Gui("Slider", parent: ev);

        GameObject se = UnityHost.Prefab("UISelectSeriesLevelRoot");
        var s = se.AddComponent<SeriesItemSrollView>();
        s.imgRect = e.imgRect;
        s.ScrollViewItems = Items(se);
        s.changeTextureObject1 = Parts(s.ScrollViewItems, 200);
        s.UISelectSeriesLevelLockBK = s.UISelectSeriesLevelLockFlag = Parts(s.ScrollViewItems);
        s.UISelectSeriesLevelTypeName = Parts(s.ScrollViewItems);
        s.UISelectSeriesLevelRewards = Parts(s.ScrollViewItems);
        // Four race-name, three medal and ten scene textures.
        s.RaceNameTexture = CareerUi.Textures(4);
        s.ReWardTexture = CareerUi.Textures(3);
        s.ScenceTexture = CareerUi.Textures(10);
        s.Slider = CareerUi.Gui("Slider", parent: se);

        Messenger.EnterState(ScenceState.SELECT_EVENT_STATE);
        control = CareerUi.Add<UISelectEventControl>(new GameObject("UISelectEvent"), c =>
        {
            c.UISelectEventFlag = CareerUi.Gui("Flag");
            c.UISelectEventFlagTexture1 = new Texture2D();
            c.UISelectEventFlagTexture2 = new Texture2D();
            c.UIShowAllCpNumShow = Make<SimplifyShowNum>();
            c.UIShowAllCpNumShow.numberTextures = CareerUi.Textures(13);
        });
        // One frame lets the control's startup run so that the topic list is shown.
        UnityHost.Frame();
    }

    /// <summary>
    /// Cards sit 180 px apart around the centre (400, 240); Card(1) is (580, 240), the card just
    /// right of the centred one.
    /// </summary>
    static Vector2 Card(int fromCentre) => new Vector2(400 + 180 * fromCentre, 240);
    static GameObject List(string name) => GameObject.Find(name + "(Clone)");

    [Fact]
    public void TapsOnUnlockedTopicAndLevelLeadToBoatSelectWithMedalsShown()
    {
        // TopicUnlock 1 opens topic 1 and LevelUnlock1 2 opens its level 2; the grades choose
        // medals in topic 1 and add to the total.
        PlayerPrefs.SetInt("TopicUnlock", 1);
        PlayerPrefs.SetInt("LevelUnlock1", 2);
        PlayerPrefs.SetInt("LevelGrade1_0", 0);
        PlayerPrefs.SetInt("LevelGrade1_1", 2);
        PlayerPrefs.SetInt("LevelGrade0_3", 1);
        OpenMenu();
        Assert.NotNull(List("UISelectEventLevelRoot"));
        Assert.Equal("6k", control.UIShowAllCpNumShow.showNum);   // 3 + 1 + 2

        // Tapping topic 1 switches to series state, removes the topic list and swaps the flag to
        // texture 2.
        Tap(Card(1));
        Assert.Equal(1, GameManager.currentTopic);
        Assert.Equal(ScenceState.SELECT_SERIES_STATE, Messenger.GetCurrentState());
        Assert.Null(List("UISelectEventLevelRoot"));
        Assert.Same(control.UISelectEventFlagTexture2, control.UISelectEventFlag.guiTexture.texture);
        // The level list appears only after one more frame.
        UnityHost.Frame();
        var levels = List("UISelectSeriesLevelRoot").GetComponent<SeriesItemSrollView>();
        // Eight items exist, but only five are counted for a topic.
        Assert.Equal(5, levels.itemsLen);
        GameObject[] medals = levels.UISelectSeriesLevelRewards;
        // Grade 0 shows medal texture 0 and grade 2 shows texture 2.
        Assert.Same(levels.ReWardTexture[0], medals[0].guiTexture.texture);
        Assert.Same(levels.ReWardTexture[2], medals[1].guiTexture.texture);
        Assert.False(medals[2].active);               // unlocked, no medal yet
        // Level 3, past LevelUnlock1's 2, shows its lock flag and no medal.
        Assert.True(levels.UISelectSeriesLevelLockFlag[3].active && !medals[3].active);

        Tap(Card(2));
        Assert.Equal(2, GameManager.currentLevel);
        Assert.Equal(ScenceState.SELECT_MOTOR_BOATSTATE, Messenger.GetCurrentState());
        Assert.True(control == null && List("UISelectSeriesLevelRoot") == null);
        NoErrors();
    }

    [Fact]
    public void LockedCardsSelectNothingAndEventStateBringsTopicsBack()
    {
        OpenMenu();
        Tap(Card(1));                                 // topic 1 is locked
        Assert.Equal(ScenceState.SELECT_EVENT_STATE, Messenger.GetCurrentState());
        // Topic 0 opens with no unlock keys set.
        Tap(Card(0));
        UnityHost.Frame();
        Tap(Card(1));                                 // level 1 is locked
        Assert.Equal((0, 0), (GameManager.currentTopic, GameManager.currentLevel));
        Assert.Equal(ScenceState.SELECT_SERIES_STATE, Messenger.GetCurrentState());

        // Going back a state brings the topic list back, removes the level list and restores flag
        // texture 1.
        Messenger.EnterPreState();
        Assert.NotNull(List("UISelectEventLevelRoot"));
        Assert.Null(List("UISelectSeriesLevelRoot"));
        Assert.Same(control.UISelectEventFlagTexture1, control.UISelectEventFlag.guiTexture.texture);
        NoErrors();
    }
}
