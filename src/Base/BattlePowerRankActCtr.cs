/*
 * Runs the battle power ranking activity screen with four tabs: rank rewards, battle power
 * milestone rewards, the leaderboard and an explanation. BattlePowerRankActCtr reads the reward
 * config, splits it by type into rank reward rows and milestone rows, sorts both, fills endless
 * lists through item callbacks, and asks the server for the player's power and the leaderboard.
 * The row controllers RankRewardItemCtr and BattlePowerItemCtr reuse their reward grid's children
 * for each new row. A milestone row's claim button calls OnGetBattlePowerReward, which sends the
 * claim and, on success, records it in ActivityDataManager and updates the rows, while a timer
 * keeps the countdown to the activity end current.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Base
{
    public class BattlePowerItemCtr
    {
        private LSharpBehavior mBehavior;
        private GameObject mRewardPreItem;
        private UIGrid mItemParent;

        private BattlePowerRankActCtr mParCtr;

        private UILabel mBattlePowerLab;
        private UILabel mBattleValueLab;
        private UILabel mCanGetLab;
        private UILabel mCantGetLab;
        private UILabel mReceivedLab;

        private GameObject mCanGetBtn;
        private GameObject mCantGetBtn;
        private GameObject mReceivedObj;

        private int mTargetValue;

        public BattlePowerItemCtr(LSharpBehavior behavior)
        {
            // Texts and the click handler are set once per row object here; Init fills target and
            // rewards each time the endless list hands this row new data.
            mBehavior = behavior;
            mRewardPreItem = mBehavior.GetCtrl("actComKnapsackItem");
            mItemParent = mBehavior.GetGrid("battlePowerItemRewardGrid");

            mBattlePowerLab = mBehavior.GetLabel("battlePowerLab");
            mBattleValueLab = mBehavior.GetLabel("battlePowerValue");
            mCanGetLab = mBehavior.GetLabel("activityContentItemBtnLabel");
            mCantGetLab = mBehavior.GetLabel("activityContentItemBtnUnDoneGrayLabel");
            mReceivedLab = mBehavior.GetLabel("activityContentItemBtnDoneLabel");

            mCanGetBtn = mBehavior.GetCtrl("activityContentItemBtnAble");
            mCantGetBtn = mBehavior.GetCtrl("activityContentItemBtnUnDone");
            mReceivedObj = mBehavior.GetCtrl("activityContentItemBtnDone");

            RefreshLab();

            AddListener();
        }

        /// <summary>
        /// Reward icons are reused instead of destroyed. An empty grid gets one created item per
        /// reward. With 3 children and 2 items, children 0 and 1 are shown and refreshed and child
        /// 2 is hidden; with 3 children and 5 items, all three are refreshed and two more are
        /// created.
        /// </summary>
        public void Init(int target, KnapsackItem[] items, BattlePowerRankActCtr parentCtr)
        {
            mTargetValue = target;
            mParCtr = parentCtr;

            mBattleValueLab.text = mTargetValue.ToString();
            // The button state is read from ActivityDataManager at this moment and changes only
            // when Init runs again for this row.
            RefreshBtn();
            if (mItemParent.transform.childCount == 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    KnapsackItemController.Create(mRewardPreItem, mItemParent.gameObject, items[i]);
                }
            }
            else
            {
                if (items.Length < mItemParent.transform.childCount)
                {
                    for (int i = 0; i < mItemParent.transform.childCount; i++)
                    {
                        if (i < items.Length)
                        {
                            mItemParent.transform.GetChild(i).gameObject.SetActive(true);
                            BaseBehavior.GetControllerObj<KnapsackItemController>(mItemParent.transform.GetChild(i).gameObject).Refresh(items[i]);
                        }
                        else
                        {
                            mItemParent.transform.GetChild(i).gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (i < mItemParent.transform.childCount)
                        {
                            mItemParent.transform.GetChild(i).gameObject.SetActive(true);
                            BaseBehavior.GetControllerObj<KnapsackItemController>(mItemParent.transform.GetChild(i).gameObject).Refresh(items[i]);
                        }
                        else
                        {
                            KnapsackItemController.Create(mRewardPreItem, mItemParent.gameObject, items[i]);
                        }
                    }
                }
            }
        }

        private void RefreshBtn()
        {
            // Received wins over claimable. A target is claimable once power reaches it.
            if (ActivityDataManager.instance.recvBCERRecord.Contains(mTargetValue))
            {
                mCanGetBtn.SetActive(false);
                mCantGetBtn.SetActive(false);
                mReceivedObj.SetActive(true);
            }
            else if (mTargetValue <= ActivityDataManager.instance.BPActValue)
            {
                mCanGetBtn.SetActive(true);
                mCantGetBtn.SetActive(false);
                mReceivedObj.SetActive(false);
            }
            else
            {
                mCanGetBtn.SetActive(false);
                mCantGetBtn.SetActive(true);
                mReceivedObj.SetActive(false);
            }
        }

        private void AddListener()
        {
            // Only the claimable button gets a handler, so the grey and received states take no
            // click.
            UIEventListener.Get(mCanGetBtn).onClick = OnGet;
        }

        private void RefreshLab()
        {
            mBattlePowerLab.text = LanguageManager.GetInstance().GetText("arena_power_label");
            mCanGetLab.text = LanguageManager.GetInstance().GetText("activity_receive_btn");
            mCantGetLab.text = LanguageManager.GetInstance().GetText("activity_receive_btn");
            mReceivedLab.text = LanguageManager.GetInstance().GetText("activity_receive_btn_1");
        }

        void OnGet(GameObject go)
        {
            // This row's target power is the reward key; the parent checks it against the current
            // power again before sending.
            mParCtr.OnGetBattlePowerReward(mTargetValue);
        }
    }

    /// <summary>
    /// One row of the GameConfigRewardBattleCombat config. Type 1 rows are rank rewards for ranks
    /// startValue_ to endValue_; type 2 rows are power milestones whose target is startValue_.
    /// </summary>
    public struct RankRewardData
    {
        public int type;
        public int endValue_;
        public int startValue_;
        public int limitPower_;
        public KnapsackItem[] rewards;

        public void Init(JsonValue jsonValue)
        {
            type = jsonValue.Get("type").GetInt();
            startValue_ = jsonValue.Get("targetStart").GetInt();
            endValue_ = jsonValue.Get("targetEnd").GetInt();
            limitPower_ = jsonValue.Get("limitScore").GetInt();
            // rewardInfo holds a JSON string inside the config, parsed again into an array; each
            // element's type and num make one KnapsackItem.
            JsonValue rewardInfo = JsonUtility.ToObjectFromJS(jsonValue.Get("rewardInfo").GetString());
            rewards = new KnapsackItem[rewardInfo.GetLength()];
            for (int i = 0; i < rewards.Length; i++)
            {
                JsonValue reward = rewardInfo.Get(i);
                rewards[i] = KnapsackItem.Create(reward.Get("type").GetInt(), reward.Get("num").GetInt(), reward.Get("num").GetInt());
            }
        }
    }

    public class RankRewardItemCtr
    {
        private LSharpBehavior mBehavior;
        private GameObject mRewardPreItem;
        private UIGrid mItemParent;
        private UILabel RankLab;
        private UISprite mTopThreeSprite;

        public RankRewardItemCtr(LSharpBehavior behavior)
        {
            mBehavior = behavior;
            mRewardPreItem = mBehavior.GetCtrl("actComKnapsackItem");

            mItemParent = mBehavior.GetGrid("rankRewardItemRewardGrid");

            RankLab = mBehavior.GetLabel("rankOtherLab");

            mTopThreeSprite = mBehavior.GetSprite("TopThreeSprite");
        }

        /// <summary>
        /// Single-rank rows 1, 2 and 3 show a medal sprite and hide the number; any other single
        /// rank shows its number, and a range shows start-end, so 4 and 10 give "4-10".
        /// </summary>
        public void Init(RankRewardData data)
        {
            if (data.startValue_ == data.endValue_)
            {
                if (data.startValue_ == 1)
                {
                    mTopThreeSprite.gameObject.SetActive(true);
                    mTopThreeSprite.spriteName = "zlph_01";
                    RankLab.gameObject.SetActive(false);
                }
                else if (data.startValue_ == 2)
                {
                    mTopThreeSprite.gameObject.SetActive(true);
                    mTopThreeSprite.spriteName ="zlph_02";
                    RankLab.gameObject.SetActive(false);
                }
                else if (data.startValue_ == 3)
                {
                    mTopThreeSprite.gameObject.SetActive(true);
                    mTopThreeSprite.spriteName = "zlph_03";
                    RankLab.gameObject.SetActive(false);
                }
                else
                {
                    mTopThreeSprite.gameObject.SetActive(false);
                    RankLab.gameObject.SetActive(true);
                    RankLab.text = data.startValue_.ToString();
                }
            }
            else
            {
                mTopThreeSprite.gameObject.SetActive(false);
                RankLab.gameObject.SetActive(true);
                RankLab.text = data.startValue_ + "-" + data.endValue_;
            }

            // The reward icons follow the same reuse rule as BattlePowerItemCtr.Init: create all
            // on an empty grid, otherwise refresh in place and then hide extras or create missing
            // ones.
            if (mItemParent.transform.childCount == 0)
            {
                for (int i = 0;i< data.rewards.Length;i++)
                {
                    KnapsackItemController.Create(mRewardPreItem, mItemParent.gameObject, data.rewards[i]);
                }
            }
            else
            {
                if (data.rewards.Length < mItemParent.transform.childCount)
                {
                    for (int i = 0; i < mItemParent.transform.childCount; i++)
                    {
                        if (i < data.rewards.Length)
                        {
                            mItemParent.transform.GetChild(i).gameObject.SetActive(true);
                            BaseBehavior.GetControllerObj<KnapsackItemController>(mItemParent.transform.GetChild(i).gameObject).Refresh(data.rewards[i]);
                        }
                        else
                        {
                            mItemParent.transform.GetChild(i).gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < data.rewards.Length; i++)
                    {
                        if (i < mItemParent.transform.childCount)
                        {
                            mItemParent.transform.GetChild(i).gameObject.SetActive(true); 
                            BaseBehavior.GetControllerObj<KnapsackItemController>(mItemParent.transform.GetChild(i).gameObject).Refresh(data.rewards[i]);
                        }
                        else
                        {
                            KnapsackItemController.Create(mRewardPreItem, mItemParent.gameObject, data.rewards[i]);
                        }
                    }
                }
            }
        }
    }

    public class BattlePowerRankActCtr
    {
        LSharpBehavior mBehavior;
        UIComponent mRoot;

        UIEndlessList mRankRewardEndlessList;
        UIEndlessList mBPREndlessList;
        UIEndlessList mRankEndlessList;

        GameObject mRankRewardItem;
        GameObject mBPRItem;
        GameObject mRankItem;
        List<RankRewardData> mRankRewardDatas = new List<RankRewardData>();
        List<RankRewardData> mBPDatas = new List<RankRewardData>();

        long mEndTime;
        GameObject LevelLimitObj;
        int EidolonId;

        GameObject tipIcon;

        GameObject mRankRewardTab;
        GameObject mBattlePowerTab;
        GameObject mRankTab;
        GameObject mExplainTab;
        GameObject mRankRewardObj;
        GameObject mBattlePowerObj;
        GameObject mRankObj;
        GameObject mExplainObj;
        GameObject mGoBattleBtn;

        UILabel mPartDayLab;
        UILabel mPartEndLab;
        UILabel remainLabel;
        UILabel dayLabel;
        UILabel mExplainLab;
        UILabel mTipLab;

        /// <summary>
        /// Milestones that are reached and not yet received; drives tipIcon, is recounted on each
        /// load and drops by one per successful claim.
        /// </summary>
        int canGetNum;

        /// <summary>
        /// True until the rank tab is first opened, and set back to true on a failed load so the
        /// next opening retries.
        /// </summary>
        bool isFirstRank = true;
        bool isFirstBP = true;
        /// <summary>
        /// Leaderboard array from the last successful load; null before that, which OnClickRankTab
        /// uses to decide whether to ask again.
        /// </summary>
        JsonValue mRankList;
        int mRankCount;
        /// <summary>
        /// False while a claim request is waiting for its answer, so further claim clicks are
        /// ignored until it succeeds or fails.
        /// </summary>
        bool isCanClick = true;

        /// <summary>
        /// All lookups and listeners are done before Init, because Init starts the timer and the
        /// server request whose callbacks use these fields.
        /// </summary>
        public BattlePowerRankActCtr(LSharpBehavior behavior)
        {
            mBehavior = behavior;

            tipIcon = mBehavior.GetCtrl("notify_icon");
            mRoot = mBehavior.GetComponent<UIComponent>();
            LevelLimitObj = mBehavior.GetCtrl("levelLimitObj");
            mGoBattleBtn = mBehavior.GetCtrl("GoBattleBtn");
            mTipLab = mBehavior.GetLabel("tip_lab");
            // The tip is formatted with the configured minimum level for the leaderboard, which
            // defaults to 0.
            mTipLab.text= string.Format(LanguageManager.GetInstance().GetText("BattlePowerActLevelTip") , GlobalConfig.GetInstance().GetGameIntByKey("battle_power_act_rank_level_limit", 0));
            mRankRewardTab = mBehavior.GetCtrl("battle_power_rank_reward_tab");
            mBattlePowerTab = mBehavior.GetCtrl("battle_power_reward_tab");
            mRankTab = mBehavior.GetCtrl("battle_power_rank_tab");
            mExplainTab = mBehavior.GetCtrl("battle_power_activity_explain_tab");

            mRankRewardObj = mBehavior.GetCtrl("rank_reward_obj");
            mBattlePowerObj = mBehavior.GetCtrl("battle_power_reward_obj");
            mRankObj = mBehavior.GetCtrl("battle_power_rank_obj");
            mExplainObj = mBehavior.GetCtrl("battle_power_activity_explain_obj");

            mPartDayLab = mBehavior.GetLabel("holiday_act_part_day_time");
            mPartEndLab = mBehavior.GetLabel("holiday_act_part_time1");
            remainLabel = mBehavior.GetLabel("remainLabel");
            dayLabel = mBehavior.GetLabel("dayLabel");
            remainLabel.text = LanguageManager.GetInstance().GetText("battle_power_act_time_lab");
            dayLabel.text = LanguageManager.GetInstance().GetText("time_day");

            mExplainLab = mBehavior.GetLabel("battle_power_activity_explain_lab");
            mExplainLab.text = LanguageManager.GetInstance().GetText("battle_power_activity_explain_lab");

            mRankRewardItem = mBehavior.GetCtrl("rankRewardItem");
            mBPRItem = mBehavior.GetCtrl("BattlePowerObjItem");
            mRankItem = mBehavior.GetCtrl("level_rank_tab_item");

            mRankRewardEndlessList = mBehavior.GetCtrl("RankRewardObj").GetComponent<UIEndlessList>();
            mBPREndlessList = mBehavior.GetCtrl("BattlePowerObj").GetComponent<UIEndlessList>();
            mRankEndlessList = mBehavior.GetCtrl("RankObj").GetComponent<UIEndlessList>();

            AddListener();
            Init();
        }

        private void Init()
        {
            // The end time is read before the timer starts, so the first tick already has it.
            mEndTime = ActivityDataManager.instance.BPActEndT;

            InitTimer();

            JsonValue json = BJUtility.LoadJsonConfig("GameConfigRewardBattleCombat");
            // Without the config nothing is listed and no server request is sent; the timer still
            // runs.
            if (JsonUtility.IsNull(json))
            {
                return;
            }
            json = json.Get("root");
            for (int i = 0; i < json.GetLength(); i++)
            {
                RankRewardData data = new RankRewardData();
                data.Init(json.Get(i));
                // Rows of any type other than 1 or 2 are dropped.
                if (data.type == 1)
                {
                    mRankRewardDatas.Add(data);
                }
                else if (data.type == 2)
                {
                    mBPDatas.Add(data);
                }
            }
            SortData();
            // This needs at least one type 1 row with at least one reward: after sorting, the
            // first rank reward's first item picks the EidolonId used by the try-play button.
            EidolonId = EidolonManager.GetInstance().GetEidolonIdByStone(mRankRewardDatas[0].rewards[0].GetItemType());
            // Only the rank reward list is built here; the milestone and leaderboard lists are
            // built when their tabs are opened.
            mRankRewardEndlessList.Init(OnInitItem, mRankRewardDatas.Count, mRankRewardItem);
            SpringPanel springPanel = mRankRewardEndlessList.scrollView.gameObject.AddComponentIfNull<SpringPanel>();
            springPanel.target = new Vector3(63.0f, 49.0f, 0.0f);
            springPanel.enabled = true;

            // Loads the player's power and the leaderboard; OnSuccessLoad also counts claimable
            // milestones for the tip icon.
            SocketManager.GetInstance().Send(new SocketNetCommand((short)CmdID.BattlePowerActLoad, OnSuccessLoad, OnFailLoad));
        }

        private void SortData()
        {
            // Both lists end up ordered by startValue_ ascending, such as ranks 1, 2, 3, 4-10 or
            // targets 1000, 5000. List.Sort is not stable, so rows with equal start values may
            // come out in any order.
            mBPDatas.Sort(delegate (RankRewardData d1, RankRewardData d2)
            {
                if (d1.startValue_ > d2.startValue_)
                {
                    return 1;
                }
                else if (d1.startValue_ < d2.startValue_)
                {
                    return -1;
                }
                return 0;
            });
            mRankRewardDatas.Sort(delegate (RankRewardData d1, RankRewardData d2)
            {
                if (d1.startValue_ > d2.startValue_)
                {
                    return 1;
                }
                else if (d1.startValue_ < d2.startValue_)
                {
                    return -1;
                }
                return 0;
            });
        }

        /// <summary>
        /// Called by the rank reward endless list for each row it shows; realIndex indexes
        /// mRankRewardDatas.
        /// </summary>
        private void OnInitItem(GameObject itemObj, int realIndex)
        {
            RankRewardItemCtr ctr = BaseBehavior.GetControllerObj<RankRewardItemCtr>(itemObj);
            ctr.Init(mRankRewardDatas[realIndex]);
        }

        private void AddListener()
        {
            UIEventListener.Get(mRankRewardTab).onClick = OnClickRankRewardTab;
            UIEventListener.Get(mBattlePowerTab).onClick = OnClickBattlePowerTab;
            UIEventListener.Get(mRankTab).onClick = OnClickRankTab;
            UIEventListener.Get(mExplainTab).onClick = OnClickExplainTab;
            UIEventListener.Get(mBehavior.GetCtrl("TryPlayBtn")).onClick = OnTryPlay;
        }

        private void OnClickRankTab(GameObject go)
        {
            mRankObj.SetActive(true);
            mBattlePowerObj.SetActive(false);
            mRankRewardObj.SetActive(false);
            mExplainObj.SetActive(false);
            // The rank tab is built when first opened, and again when its data arrives after that.
            // If the player's level is below the configured limit, a gate is shown with a button
            // that closes this screen and opens the story map.
            if (isFirstRank)
            {
                isFirstRank = false;
                // The leaderboard is asked for again while no load has succeeded, as after a failed
                // one.
                if (JsonUtility.IsNull(mRankList))
                {
                    SocketManager.GetInstance().Send(new SocketNetCommand((short)CmdID.BattlePowerActLoad, OnSuccessLoad, OnFailLoad));
                }
                if (HeroManager.GetInstance().GetLevel() >= GlobalConfig.GetInstance().GetGameIntByKey("battle_power_act_rank_level_limit", 0))
                {
                    LevelLimitObj.SetActive(false);
                    mRankEndlessList.Init(OnInitItemRank, mRankCount, mRankItem);
                }
                else
                {
                    LevelLimitObj.SetActive(true);
                    UIEventListener.Get(mGoBattleBtn).onClick = (GameObject g) =>
                    {
                        OnExit(g);
                        StoryMapSelectController.Create();
                    };
                }
            }
        }

        /// <summary>
        /// 获取排行榜信息成功  包括个人战斗力
        /// </summary>
        /// <param name="json"></param>
        private void OnSuccessLoad(JsonValue json)
        {
            // A milestone counts as claimable when it is not yet received and power has reached
            // its target. This matches RefreshBtn.
            canGetNum = 0;
            // BPActValue is shared through ActivityDataManager; RefreshBtn and
            // OnGetBattlePowerReward read it too.
            ActivityDataManager.instance.BPActValue = json.Get("battleCombat").GetInt();
            mRankList = json.Get("ranks");
            mRankCount = mRankList.GetLength();
            // A rank tab opened before this answer was built with no rows, so it is filled now.
            if (!isFirstRank && !LevelLimitObj.activeSelf)
            {
                mRankEndlessList.Init(OnInitItemRank, mRankCount, mRankItem);
            }

            // For example, with targets 1000, 5000 and 9000, power 6000 and 1000 already received,
            // only 5000 counts, so canGetNum is 1.
            foreach (var data in mBPDatas)
            {
                if(!ActivityDataManager.instance.recvBCERRecord.Contains(data.startValue_) && data.startValue_ <= ActivityDataManager.instance.BPActValue)
                {
                    canGetNum++;
                }
            }
            tipIcon.SetActive( canGetNum > 0 );
        }

        /// <summary>
        /// Called by the leaderboard endless list; realIndex picks the entry from mRankList, and
        /// RankItemController is told this is the combat power ranking.
        /// </summary>
        public void OnInitItemRank(GameObject go,int realIndex)
        {
            RankItemController ctr =  BaseBehavior.GetControllerObj<RankItemController>(go);
            ctr.Init(realIndex, mRankList.Get(realIndex), RankId.combatPower);
        }

        private void OnFailLoad(JsonValue json)
        {
            // Only the rank tab flag is reset; any earlier mRankList, count and tip icon stay as
            // they were.
            isFirstRank = true;
        }

        private void OnClickExplainTab(GameObject go)
        {
            mRankObj.SetActive(false);
            mBattlePowerObj.SetActive(false);
            mRankRewardObj.SetActive(false);
            mExplainObj.SetActive(true);
        }


        private void OnClickBattlePowerTab(GameObject go)
        {
            mRankObj.SetActive(false);
            mBattlePowerObj.SetActive(true);
            mRankRewardObj.SetActive(false);
            mExplainObj.SetActive(false);
            if (isFirstBP)
            {
                mBPREndlessList.Init(OnInitItemBP, mBPDatas.Count, mBPRItem);
            }
        }

        /// <summary>
        /// The row's target is the milestone's startValue_, which is also the key sent to the
        /// server and kept in recvBCERRecord.
        /// </summary>
        private void OnInitItemBP(GameObject itemObj,int realIndex)
        {
            BattlePowerItemCtr ctr = BaseBehavior.GetControllerObj<BattlePowerItemCtr>(itemObj);
            ctr.Init(mBPDatas[realIndex].startValue_, mBPDatas[realIndex].rewards, this);
        }

        private void OnClickRankRewardTab(GameObject go)
        {
            mRankObj.SetActive(false);
            mBattlePowerObj.SetActive(false);
            mRankRewardObj.SetActive(true);
            mExplainObj.SetActive(false);
        }

        public void OnGetBattlePowerReward(int target)
        {
            // Below the target, a tip is shown and nothing is sent, even if the row still offered
            // a claim button.
            if(target > ActivityDataManager.instance.BPActValue)
            {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("bp_target_not_enough"));
                return;
            }
            if (isCanClick)
            {
                isCanClick = false;
                // On success the target is added to the received record before UpdateItem, the
                // reward is processed, clicks are allowed again and the tip count drops by one.
                SocketNetCommand getReward = new SocketNetCommand((short)CmdID.BattlePowerActGetReward,
                    (json) =>
                    {
                        ActivityDataManager.instance.recvBCERRecord.Add(target);
                        RewardManager.GetInstance().ProcessCurrency(json, true);
                        isCanClick = true;
                        canGetNum--;
                        tipIcon.SetActive(canGetNum > 0);
                        mBPREndlessList.UpdateItem();
                    }, OnFailGet);
                // The server field "score" carries the milestone target.
                getReward.AddField("score", target);
                SocketManager.GetInstance().Send(getReward);
            }
        }

        private void OnFailGet(JsonValue json)
        {
            // Clears the click lock so the claim can be tried again; nothing else changes.
            isCanClick = true;
        }

        private void InitTimer()
        {
            // The timer is attached to this screen's game object and calls RefreshTime.
            Timer.Create(mBehavior.gameObject, RefreshTime).StartTimer();
        }

        private void RefreshTime(float noUse)
        {
            string txt = LanguageManager.GetInstance().GetText("remain_days_format");
            // The remaining time splits into days and an hh:mm:ss clock: 93784 seconds gives 1 day
            // and 02:03:04. At or after the end time, days show 0 and the clock is replaced by an
            // ended-state text.
            if ( mEndTime - GameManager.GetInstance().GetCurrentTime() > 0)
            {
                long remainSeconds = mEndTime - GameManager.GetInstance().GetCurrentTime();

                TimeSpan remainTime = TimeSpan.FromSeconds(remainSeconds);
                mPartDayLab.text = string.Format(txt, remainTime.Days);

                mPartEndLab.text = string.Format("{0:D2}:{1:D2}:{2:D2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
            }
            else
            {
                mPartDayLab.text = string.Format(txt, 0);
                mPartEndLab.text = LanguageManager.GetInstance().GetText("activity_state_2");
            }
        }

        private void OnTryPlay(GameObject noUse)
        {
            // A static flag on TryBattleSceneHandler is set before the trial battle is sent with
            // the eidolon chosen in Init; EidolonId stays 0 when the config was missing.
            TryBattleSceneHandler.isBattlePowerAct = true;
            TryBattleSceneHandler.SendBattle(EidolonId);
        }

        private void OnExit(GameObject go)
        {
            // Ends this screen's UIComponent; the level gate button calls this before opening the
            // story map.
            mRoot.End();
        }
    }

}
