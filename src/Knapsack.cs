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
