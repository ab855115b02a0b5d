/*
 * Tests for the activity screens' building blocks: GuidePause readiness and its one-time
 * broadcast, parsing of summer-day charge tiers and configs, how ActivityTabInfo is built from an
 * event or a navigation page, and how an ActivityTab widget renders and reacts. Each test starts
 * from a cleared EngineHost. Tab tests build a widget through CreateTab and then inspect its named
 * child controls through Child.
 */
using System.Collections.Generic;
using Base;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ActivityTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this Clear runs before every test.
    /// </summary>
    public ActivityTests()
    {
        EngineHost.Clear();
    }

    [Fact]
    public void GuidePauseBroadcastsOnceWhenAScreenBecomesReady()
    {
        int notices = 0;
        // Counts every ui_init_complete broadcast, so the test can check that exactly one is sent.
        EventNotificationCenter.GetInstance().AddEventListener("ui_init_complete", () => notices++);
        GameObject bar = new GameObject("bar");
        // An object that has never had SetReady called counts as ready.
        Assert.True(GuidePause.IsUIReady(bar));
        GuidePause.SetReady(bar, false);
        Assert.False(GuidePause.IsUIReady(bar));
        GuidePause.SetReady(bar, true);
        // A second SetReady(true) on a screen that is already ready must not broadcast again,
        // which keeps notices at 1.
        GuidePause.SetReady(bar, true);
        Assert.True(GuidePause.IsUIReady(bar));
        Assert.Equal(1, notices);
        // Repeated SetReady calls reuse one GuidePause component rather than adding one per call.
        Assert.Single(bar.GetComponents<GuidePause>());
    }

    [Fact]
    public void SummerDayChargeTierReadsLimitCostsAndRewards()
    {
        SummerDayChargeInfo info = new SummerDayChargeInfo();
        // The JSON field "count" becomes limit, and the rewards keep the order of rewardInfo.
        info.Init(JsonUtility.ToObjectFromJS("""{"id":3,"count":2,"costInfo":[{"type":1,"num":60}],"rewardInfo":[{"type":2001,"num":5},{"type":3001,"num":1}]}"""));
        Assert.Equal(3, info.id);
        Assert.Equal(2, info.limit);
        Assert.Equal(60, info.costItems[0].num);
        Assert.Equal(new List<int> { 2001, 3001 }, info.RewardItems.ConvertAll(i => i.GetItemType()));
    }

    [Fact]
    public void SummerDayChargeConfigMergesANewerRecordWithoutDuplicates()
    {
        SummerDayChargeConfig config = new SummerDayChargeConfig(JsonUtility.ToObjectFromJS(
            """{"eventId":12,"beginTime":1780000000,"endTime":1780600000,"dailyPrice":6,"totalPayInfo":[30],"extraInfo":{"a":1},"dailyPayPrice":3,"dayCount":7,"recvRecord":[1,2],"canReceive":1}"""));
        Assert.Equal(12, config.GetEventId());
        Assert.Equal(1780600000L, config.GetEndTime());
        Assert.Equal(7, config.GetDayCount());
        Assert.Equal(30, config.GetTotalPayInfo().Get(0).GetInt());
        // Merging [2,3] into the existing [1,2] adds only the new 3, giving [1,2,3].
        config.SetRecvRecordList(JsonUtility.ToObjectFromJS("""{"recvRecord":[2,3]}"""));
        Assert.Equal(new List<int> { 1, 2, 3 }, config.GetRecvRecordList());
        // The raw record still reports two entries while the merged list holds three.
        Assert.Equal(2, config.GetRecvRecord().GetLength());
    }

    [Fact]
    public void TabInfoComesFromAnEventOrANavigationPage()
    {
        ActivityEventData data = new ActivityEventData { eventId = 3, eventName = "act_name_battle_power" };
        // A single state equal to REWARD_CAN_RECEIVE among the reward states is enough to set
        // isNotif.
        data.rewardStates.AddRange(new[] { 0, ActivityEventData.REWARD_CAN_RECEIVE });
        ActivityTabInfo info = new ActivityTabInfo(data);
        Assert.Equal((3, "act_name_battle_power", true), (info.tabId, info.tabName, info.isNotif));
        // With a GROUP_BUY receive type, the event's own id and name are replaced by the discount
        // tab values, and isNotif is false because the states are now empty.
        data.receiveType = (int)DiscountRewardType.GROUP_BUY;
        data.rewardStates.Clear();
        info = new ActivityTabInfo(data);
        Assert.Equal((314159, "activity_discount_tab_name", false), (info.tabId, info.tabName, info.isNotif));
        // For a navigation page, the id and the notice flag are passed in directly, and the tab
        // name is built from the id.
        info = new ActivityTabInfo(7, true);
        Assert.Equal((7, "nav_page_7", true), (info.tabId, info.tabName, info.isNotif));
    }

    /// <summary>
    /// Builds a tab from the ActivityTab prefab with a fresh GameObject; onClick is optional and
    /// may be left null.
    /// </summary>
    static ActivityTab CreateTab(ActivityTabInfo info, SystemDelegate.GoDelegate onClick = null)
    {
        return ActivityTab.Create(info, Resources.Load<GameObject>("ActivityTab"), new GameObject("bar"), onClick);
    }

    /// <summary>
    /// Looks up a named control through the LSharpBehavior on the tab's root object.
    /// </summary>
    static GameObject Child(ActivityTab tab, string name)
    {
        return tab.GetGameObject().GetComponent<LSharpBehavior>().GetCtrl(name);
    }

    [Fact]
    public void TabShowsItsLabelIconAndRedDotAndAnswersSelectAndClick()
    {
        GameObject clicked = null;
        ActivityTab tab = CreateTab(new ActivityTabInfo(7, true), go => clicked = go);
        Assert.Equal("tab_7", tab.GetGameObject().name);
        Assert.Equal("Shop Guide", Child(tab, "activityBase_tabLabel").GetComponent<UILabel>().text);
        Assert.True(Child(tab, "activityBase_tab_notif").activeSelf);
        tab.SetNotif(false);
        Assert.False(Child(tab, "activityBase_tab_notif").activeSelf);

        Transform content = Child(tab, "tab_content").transform;
        // Selecting a tab moves its content over the frame; deselecting resets the position at
        // once, with no frame run.
        tab.Select(true);
        EngineHost.RunFrame(1f);
        Assert.Equal(72f, content.localPosition.x);
        tab.Select(false);
        Assert.Equal(0f, content.localPosition.x);

        // Clicking the tab by its object name must reach the onClick callback, which receives the
        // tab's root object.
        Assert.True(EngineHost.Click("tab_7"));
        Assert.Same(tab.GetGameObject(), clicked);
    }

    /// <summary>
    /// Ids 3 and 7 have their own sprites, id 9 falls back to tab_com, and a summer tab uses tab_1
    /// whatever its id. Each size stays within 125 pixels on both sides.
    /// </summary>
    [Theory]
    [InlineData(3, false, "tab_3", 125, 41)]
    [InlineData(7, false, "tab_7", 50, 125)]
    [InlineData(9, false, "tab_com", 100, 100)]
    [InlineData(4, true, "tab_1", 120, 120)]
    public void TabIconFallsBackAndFitsIn125Pixels(int id, bool summer, string sprite, int width, int height)
    {
        ActivityTab tab = CreateTab(new ActivityTabInfo(id, false) { isSummerAct = summer });
        UISprite icon = Child(tab, "uns_icon").GetComponent<UISprite>();
        Assert.Equal((sprite, width, height), (icon.spriteName, icon.width, icon.height));
        // Summer tabs also fill in the unselected label.
        if (summer)
        {
            Assert.Equal("Summer Gifts", Child(tab, "activityBase_tabUnLabel").GetComponent<UILabel>().text);
        }
    }

    [Fact]
    public void ShopTabTakesItsIconFromTheKnapsackAtlas()
    {
        // The shop tab id switches the icon to the knapsack atlas with sprite "1004".
        ActivityTab tab = CreateTab(new ActivityTabInfo((int)FactionActivityType.SHOP_TAB_ID, false));
        UISprite icon = Child(tab, "s_icon").GetComponent<UISprite>();
        Assert.Same(Resources.Load<UIAtlas>("knapsack_small_icons_atlas"), icon.atlas);
        Assert.Equal("1004", icon.spriteName);
    }
}
