/*
 * Parses one daily charge entry: its id, a count limit, and cost and reward item lists built from
 * type and num pairs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Base
{
    public class SummerDayChargeInfo
    {
        public int id;
        public int limit;
        public List<KnapsackItem> costItems = new List<KnapsackItem>();
        public List<KnapsackItem> RewardItems = new List<KnapsackItem>();

        public SummerDayChargeInfo()
        {
        
        }
        /// <summary>
        /// Items are appended without clearing the lists, so a second call keeps the first call's
        /// items and adds another set.
        /// </summary>
        public void Init(JsonValue json)
        {
            id = json.Get("id").GetInt();
            limit = json.Get("count").GetInt();
            JsonValue costInfoJson = json.Get("costInfo");
            JsonValue rewardInfoJson = json.Get("rewardInfo");
            for(int i = 0; i<costInfoJson.GetLength();i++)
            {
                int itemType = costInfoJson.Get(i).Get("type").GetInt();
                int itemNum = costInfoJson.Get(i).Get("num").GetInt();
                costItems.Add(KnapsackItem.Create(itemType, itemNum, 0));
            }
            for (int i = 0; i < rewardInfoJson.GetLength(); i++)
            {
                int itemType = rewardInfoJson.Get(i).Get("type").GetInt();
                int itemNum = rewardInfoJson.Get(i).Get("num").GetInt();
                RewardItems.Add(KnapsackItem.Create(itemType, itemNum, 0));
            }
        }
    }
}
