using System.Collections.Generic;

namespace Base
{
    public enum ActivityType
    {
        Normal,
        Discount,
    }

    public enum DiscountRewardType
    {
        NORMAL,
        GROUP_BUY,
    }

    public enum FactionActivityType
    {
        SHOP_TAB_ID = 1000,
    }

    /// <summary>One event of the activity list.</summary>
    public class ActivityEventData
    {
        public const int REWARD_CAN_RECEIVE = 1;

        public int eventId;
        public string eventName;
        public int receiveType;
        public ActivityType type;
        /// <summary>One state a reward: 0 not reached, REWARD_CAN_RECEIVE, 2 received.</summary>
        public List<int> rewardStates = new List<int>();

        public bool IsAtLeastOneCanReceive()
        {
            return rewardStates.Contains(REWARD_CAN_RECEIVE);
        }
    }
}
