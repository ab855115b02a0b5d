// The start: does the host's part (what the engine and the rest of the game would do) and prints
// what the game scripts show.
using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using UnityEngine;

// Formats items as "type xnum" joined by commas: the tier's rewards (2001, 5) and (3001, 1) print
// as "2001 x5, 3001 x1".
static string Items(List<KnapsackItem> items) => string.Join(", ", items.Select(i => i.GetItemType() + " x" + i.num));

using GameServer server = GameServer.Start();
HeroManager.GetInstance().SetLevel(25);
// Sets the event's end 3 * 86400 + 3661 = 262861 seconds ahead, which is 3 days, 1 hour, 1 minute
// and 1 second.
ActivityDataManager.instance.BPActEndT = GameManager.GetInstance().GetCurrentTime() + 3 * 86400 + 3661;
// Marks the 5000 milestone target as already received.
ActivityDataManager.instance.recvBCERRecord.Add(5000);

GameObject bar = new GameObject("activity_tab_bar");
EventNotificationCenter.GetInstance().AddEventListener("ui_init_complete", () => Console.WriteLine("notice: ui_init_complete"));
GuidePause.SetReady(bar, false);
Console.WriteLine("tab bar ready: " + GuidePause.IsUIReady(bar));
GuidePause.SetReady(bar, true);
GuidePause.SetReady(bar, true);
Console.WriteLine("tab bar ready: " + GuidePause.IsUIReady(bar));

ActivityEventData eventData = new ActivityEventData { eventId = 3, eventName = "act_name_battle_power" };
// One reward in the receivable state makes IsAtLeastOneCanReceive true for this event.
eventData.rewardStates.Add(ActivityEventData.REWARD_CAN_RECEIVE);
// The template is built once and marked as an asset, so frames, clicks and prints skip it.
GameObject tabPrefab = Resources.Load<GameObject>("ActivityTab");
SystemDelegate.GoDelegate onTab = go => Console.WriteLine("tab clicked: " + go.name);
ActivityTab eventTab = ActivityTab.Create(new ActivityTabInfo(eventData), tabPrefab, bar, onTab);
ActivityTab.Create(new ActivityTabInfo(7, false), tabPrefab, bar, onTab);
eventTab.Select(true);
// Click returns false, unchecked here, when no active object of that name has a UIEventListener.
EngineHost.Click("tab_3");
// One frame of a full second: a tab tween that is playing, with duration 0.2, moves min(1, 1 /
// 0.2) = 1 of the way and so finishes in this frame.
EngineHost.RunFrame(1f);
Console.Write(EngineHost.Print());

SummerDayChargeInfo tier = new SummerDayChargeInfo();
tier.Init(JsonUtility.ToObjectFromJS("""{"id":2,"count":3,"costInfo":[{"type":1,"num":60}],"rewardInfo":[{"type":2001,"num":5},{"type":3001,"num":1}]}"""));
Console.WriteLine($"summer tier {tier.id}: limit {tier.limit}, cost {Items(tier.costItems)}, rewards {Items(tier.RewardItems)}");
SummerDayChargeConfig config = new SummerDayChargeConfig(JsonUtility.ToObjectFromJS(
    """{"eventId":12,"beginTime":1780000000,"endTime":1780600000,"dailyPrice":6,"totalPayInfo":[30,98],"extraInfo":{"bonus":1},"dailyPayPrice":3,"dayCount":7,"recvRecord":[1,2],"canReceive":1}"""));
config.SetRecvRecordList(JsonUtility.ToObjectFromJS("""{"recvRecord":[2,3]}"""));
Console.WriteLine($"summer event {config.GetEventId()}: {config.GetStartTime()}-{config.GetEndTime()}, daily price {config.GetDailyPrice()}, daily pay {config.GetDailyPayPrice()}, days {config.GetDayCount()}, can receive {config.GetCanReceive()}, total pay {config.GetTotalPayInfo()}, extra {config.GetExtraInfo()}, received {string.Join(",", config.GetRecvRecordList())}");

// The bar and its whole tree count as destroyed at once, which leaves them out of later frames,
// clicks and prints.
GameObject.Destroy(bar);
// The copy is not marked as an asset, so it is part of the scene.
GameObject screen = GameObject.Instantiate(Resources.Load<GameObject>("BattlePowerRankAct"));
BaseBehavior.GetControllerObj<BattlePowerRankActCtr>(screen);
EngineHost.RunFrame(1f);
Console.Write(EngineHost.Print());
// Each command-line argument names a control to click, followed by one frame and a print.
foreach (string name in args)
{
    Console.WriteLine("> click " + name + (EngineHost.Click(name) ? "" : ": no such control"));
    EngineHost.RunFrame(1f);
    Console.Write(EngineHost.Print());
}
