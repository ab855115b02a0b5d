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

    /// <summary>Data that the activity list fills from the server.</summary>
    public class ActivityDataManager
    {
        public static readonly ActivityDataManager instance = new ActivityDataManager();

        /// <summary>Battle-power milestone targets already received.</summary>
        public List<int> recvBCERRecord = new List<int>();
        /// <summary>The player's battle power.</summary>
        public int BPActValue;
        /// <summary>The battle-power event's end, in Unix seconds.</summary>
        public long BPActEndT;
    }
}
