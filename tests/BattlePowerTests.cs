/*
 * Tests for the battle power ranking activity screen, driven through BattlePowerRankActCtr. The
 * constructor resets the engine, sets the hero to level 25, seeds the claim record with the 5000
 * milestone and puts the activity end 90061 seconds ahead. Open instantiates the prefab, fetches
 * its controller and runs one frame so setup can finish. The helpers then find controls by name
 * through LSharpBehavior. Tests that need server data start a GameServer with using, so it stops
 * when the test ends. Click asserts that the click landed, then runs a frame so its effects apply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Base;
using UnityEngine;
using Xunit;

public class BattlePowerTests
{
    /// <summary>
    /// Both fields are set by Open, or set directly by tests that skip Open's first frame.
    /// </summary>
    GameObject mScreen;
    BattlePowerRankActCtr mCtr;

    public BattlePowerTests()
    {
        EngineHost.Clear();
        // Level 25 is above the level-20 gate on the ranking tab, so the leaderboard is reachable
        // by default.
        HeroManager.GetInstance().SetLevel(25);
        ActivityDataManager.instance.recvBCERRecord.Clear();
        // Marking 5000 as already claimed makes the first milestone row show Done.
        ActivityDataManager.instance.recvBCERRecord.Add(5000);
        // 90061 seconds is 86400 + 3600 + 60 + 1, which is 1 day and 01:01:01. The regex on the
        // countdown allows 01:01:00 in case a second passes before it is read.
        ActivityDataManager.instance.BPActEndT = GameManager.GetInstance().GetCurrentTime() + 90061;
    }

    void Open()
    {
        mScreen = GameObject.Instantiate(Resources.Load<GameObject>("BattlePowerRankAct"));
        mCtr = BaseBehavior.GetControllerObj<BattlePowerRankActCtr>(mScreen);
        // A zero-length frame lets start-up work run without advancing the countdown.
        EngineHost.RunFrame(0f);
    }

    static LSharpBehavior Of(GameObject go) => go.GetComponent<LSharpBehavior>();
    GameObject Ctrl(string name) => Of(mScreen).GetCtrl(name);
    string Text(string name) => Of(mScreen).GetLabel(name).text;
    /// <summary>
    /// Returns the LSharpBehavior of the child at index inside the named list container.
    /// </summary>
    LSharpBehavior Row(string list, int index) => Of(Ctrl(list).transform.GetChild(index).gameObject);

    void Click(string name)
    {
        Assert.True(EngineHost.Click(name));
        EngineHost.RunFrame(0f);
    }

    [Fact]
    public void ScreenOpensWithRankRewardsCountdownAndNotifyIcon()
    {
        using GameServer server = GameServer.Start();
        Open();
        // Four rows: three top ranks with their own sprites, then one range row labelled "4-10"
        // with its sprite hidden.
        Assert.Equal(4, Ctrl("RankRewardObj").transform.childCount);
        Assert.Equal("zlph_01", Row("RankRewardObj", 0).GetSprite("TopThreeSprite").spriteName);
        Assert.Equal("zlph_03", Row("RankRewardObj", 2).GetSprite("TopThreeSprite").spriteName);
        Assert.False(Row("RankRewardObj", 2).GetCtrl("rankOtherLab").activeSelf);
        Assert.Equal("4-10", Row("RankRewardObj", 3).GetLabel("rankOtherLab").text);
        Assert.False(Row("RankRewardObj", 3).GetCtrl("TopThreeSprite").activeSelf);
        Transform icons = Row("RankRewardObj", 0).GetCtrl("rankRewardItemRewardGrid").transform;
        Assert.Equal(2, icons.childCount);
        Assert.Equal("3001", Of(icons.GetChild(0).gameObject).GetSprite("icon").spriteName);
        Assert.Equal("30", Of(icons.GetChild(0).gameObject).GetLabel("num").text);
        Assert.True(Ctrl("notify_icon").activeSelf);
        Assert.Equal("1 days", Text("holiday_act_part_day_time"));
        Assert.Matches("01:01:0[01]", Text("holiday_act_part_time1"));
    }

    [Fact]
    public void CountdownShowsEndedAfterTheEnd()
    {
        // An end time equal to now shows "0 days" and "Ended".
        ActivityDataManager.instance.BPActEndT = GameManager.GetInstance().GetCurrentTime();
        Open();
        Assert.Equal(("0 days", "Ended"), (Text("holiday_act_part_day_time"), Text("holiday_act_part_time1")));
    }

    [Fact]
    public void TabsShowOnePartAtATime()
    {
        Open();
        string[] parts = { "rank_reward_obj", "battle_power_reward_obj", "battle_power_rank_obj", "battle_power_activity_explain_obj" };
        string[] tabs = { "battle_power_rank_reward_tab", "battle_power_reward_tab", "battle_power_rank_tab", "battle_power_activity_explain_tab" };
        // Tabs are visited out of index order, so each click must also hide whichever part was
        // shown before.
        foreach (int shown in new[] { 3, 1, 2, 0 })
        {
            Click(tabs[shown]);
            for (int i = 0; i < parts.Length; i++)
            {
                Assert.Equal(i == shown, Ctrl(parts[i]).activeSelf);
            }
        }
        Assert.StartsWith("Raise your battle power", Text("battle_power_activity_explain_lab"));
    }

    [Fact]
    public void LeaderboardShowsTheRanksFromTheServer()
    {
        using GameServer server = GameServer.Start();
        Open();
        Click("battle_power_rank_tab");
        // At level 25 the level gate stays hidden and the server's three ranks fill the list.
        Assert.False(Ctrl("levelLimitObj").activeSelf);
        Assert.Equal(3, Ctrl("RankObj").transform.childCount);
        LSharpBehavior second = Row("RankObj", 1);
        Assert.Equal(("2", "Bram", "21000"), (second.GetLabel("rank_num").text, second.GetLabel("rank_name").text, second.GetLabel("rank_value").text));
    }

    [Fact]
    public void LevelGateClosesTheScreenAndOpensTheStoryMap()
    {
        HeroManager.GetInstance().SetLevel(19);
        Open();
        Click("battle_power_rank_tab");
        Assert.True(Ctrl("levelLimitObj").activeSelf);
        Assert.Equal("The ranking opens at level 20", Text("tip_lab"));
        Click("GoBattleBtn");
        // Unity's bool conversion makes a destroyed GameObject test false, so this checks that the
        // screen was closed.
        Assert.False(mScreen);
        Assert.Contains("StoryMapSelect", EngineHost.Print());
    }

    [Fact]
    public void FailedLoadLetsTheRankTabSetItselfUpAgain()
    {
        HeroManager.GetInstance().SetLevel(19);
        mScreen = GameObject.Instantiate(Resources.Load<GameObject>("BattlePowerRankAct"));
        mCtr = BaseBehavior.GetControllerObj<BattlePowerRankActCtr>(mScreen);
        // The tab is clicked before any frame has run, and at level 19 it fails and shows the
        // gate. Raising the level and clicking again must rebuild the tab and hide the gate.
        Assert.True(EngineHost.Click("battle_power_rank_tab"));
        Assert.True(Ctrl("levelLimitObj").activeSelf);
        EngineHost.RunFrame(0f);
        HeroManager.GetInstance().SetLevel(20);
        Click("battle_power_rank_tab");
        Assert.False(Ctrl("levelLimitObj").activeSelf);
    }

    [Fact]
    public void MilestonesShowThreeStatesAndAClaimGrantsTheRewards()
    {
        using GameServer server = GameServer.Start();
        Open();
        Click("battle_power_reward_tab");
        // Row 0 (5000) was already claimed, rows 1 and 2 can be claimed, and row 3 is still out of
        // reach.
        string[] expected = { "activityContentItemBtnDone", "activityContentItemBtnAble", "activityContentItemBtnAble", "activityContentItemBtnUnDone" };
        for (int i = 0; i < expected.Length; i++)
        {
            Assert.True(Row("BattlePowerObj", i).GetCtrl(expected[i]).activeSelf);
        }
        Assert.Equal("12000", Row("BattlePowerObj", 2).GetLabel("battlePowerValue").text);
        long before = RewardManager.GetInstance().items.GetValueOrDefault(2);

        // The first click claims row 1, adding 10000 to the record and 200 of item type 2. The
        // next click claims row 2.
        Click("activityContentItemBtnAble");
        Assert.True(Row("BattlePowerObj", 1).GetCtrl("activityContentItemBtnDone").activeSelf);
        Assert.False(Row("BattlePowerObj", 1).GetCtrl("activityContentItemBtnAble").activeSelf);
        Assert.Contains(10000, ActivityDataManager.instance.recvBCERRecord);
        Assert.Equal(before + 200, RewardManager.GetInstance().items[2]);
        // The notify icon stays on while row 2 can still be claimed, and turns off once it is.
        Assert.True(Ctrl("notify_icon").activeSelf);
        Click("activityContentItemBtnAble");
        Assert.True(Row("BattlePowerObj", 2).GetCtrl("activityContentItemBtnDone").activeSelf);
        Assert.False(Ctrl("notify_icon").activeSelf);
    }

    [Fact]
    public void ReusedRowsShowEveryIconOfALongerRewardList()
    {
        Open();
        Click("battle_power_reward_tab");
        LSharpBehavior milestone = Row("BattlePowerObj", 0);
        BattlePowerItemCtr milestoneCtr = BaseBehavior.GetControllerObj<BattlePowerItemCtr>(milestone.gameObject);
        LSharpBehavior rankReward = Row("RankRewardObj", 0);
        RankRewardItemCtr rankCtr = BaseBehavior.GetControllerObj<RankRewardItemCtr>(rankReward.gameObject);
        // Lengths 3, then 1, then 2 make the grids grow to three icons and then reuse them. After
        // the last Init the third icon must be hidden, and the second must show 10 + 1 = 11.
        foreach (int length in new[] { 3, 1, 2 })
        {
            KnapsackItem[] items = new KnapsackItem[length];
            for (int i = 0; i < length; i++)
            {
                items[i] = KnapsackItem.Create(2, 10 + i, 10 + i);
            }
            milestoneCtr.Init(5000, items, mCtr);
            rankCtr.Init(new RankRewardData { startValue_ = 1, endValue_ = 1, rewards = items });
        }
        foreach (Transform grid in new[] { milestone.GetCtrl("battlePowerItemRewardGrid").transform, rankReward.GetCtrl("rankRewardItemRewardGrid").transform })
        {
            Assert.Equal((true, true, false), (grid.GetChild(0).gameObject.activeSelf, grid.GetChild(1).gameObject.activeSelf, grid.GetChild(2).gameObject.activeSelf));
            Assert.Equal("11", Of(grid.GetChild(1).gameObject).GetLabel("num").text);
        }
    }

    [Fact]
    public void ClaimAbovePowerShowsAWeakTip()
    {
        using GameServer server = GameServer.Start();
        Open();
        // 20000 is a target the player's power does not reach, so the claim shows a weak tip and
        // records nothing.
        mCtr.OnGetBattlePowerReward(20000);
        EngineHost.RunFrame(0f);
        Assert.Contains("WeakTip \"Your battle power is below this target\"", EngineHost.Print());
        Assert.DoesNotContain(20000, ActivityDataManager.instance.recvBCERRecord);
    }

    [Fact]
    public void TryPlaySendsTheEidolonOfTheFirstRankReward()
    {
        using GameServer server = GameServer.Start();
        Open();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to read the request that was sent. The finally block restores
        // it even if the click throws, so later tests still write to the real console.
        Console.SetOut(output);
        try
        {
            Click("TryPlayBtn");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.True(TryBattleSceneHandler.isBattlePowerAct);
        // The captured request text must carry eidolonId 501.
        Assert.Contains("\"eidolonId\":501", output.ToString());
    }
}
