using System.Collections.Generic;
using UnityEngine;

public class KnapsackItem
{
    int mItemType;
    public int num;
    public int count;

    public static KnapsackItem Create(int itemType, int num, int count)
    {
        return new KnapsackItem { mItemType = itemType, num = num, count = count };
    }

    public int GetItemType()
    {
        return mItemType;
    }
}

public static class NGUIUtility
{
    /// <summary>Shows the named sprite of the named atlas on the object's sprite.</summary>
    public static void SetAtlas(string atlasName, Transform target, string spriteName)
    {
        UISprite sprite = target.GetComponent<UISprite>();
        sprite.atlas = Resources.Load<UIAtlas>(atlasName);
        sprite.spriteName = spriteName;
    }
}

/// <summary>A reward icon: the item's sprite and its count.</summary>
public class KnapsackItemController
{
    UISprite mIcon;
    UILabel mNum;

    public KnapsackItemController(LSharpBehavior behavior)
    {
        mIcon = behavior.GetSprite("icon");
        mNum = behavior.GetLabel("num");
    }

    public static KnapsackItemController Create(GameObject prefab, GameObject parent, KnapsackItem item)
    {
        GameObject go = NGUITools.AddChild(parent, prefab);
        go.SetActive(true);
        KnapsackItemController ctr = BaseBehavior.GetControllerObj<KnapsackItemController>(go);
        ctr.Refresh(item);
        return ctr;
    }

    public void Refresh(KnapsackItem item)
    {
        mIcon.spriteName = item.GetItemType().ToString();
        mNum.text = item.num.ToString();
    }
}

public class RewardManager : Singleton<RewardManager>
{
    /// <summary>The player's stock: item type to count.</summary>
    public readonly Dictionary<int, long> items = new Dictionary<int, long>();

    /// <summary>Adds the granted items of a server answer ("rewards") to the stock, and tells of them when asked.</summary>
    public void ProcessCurrency(JsonValue json, bool show)
    {
        JsonValue rewards = json.Get("rewards");
        for (int i = 0; i < rewards.GetLength(); i++)
        {
            int type = rewards.Get(i).Get("type").GetInt();
            int num = rewards.Get(i).Get("num").GetInt();
            items[type] = items.GetValueOrDefault(type) + num;
            if (show)
            {
                Debug.Log("granted " + type + " x" + num + ", now " + items[type]);
            }
        }
    }
}
