using System;
using UnityEngine;

/// <summary>A list that holds one row a index under its object.</summary>
public class UIEndlessList : MonoBehaviour
{
    public UIScrollView scrollView;
    Action<GameObject, int> mOnInitItem;
    int mCount;

    /// <summary>Makes the missing rows from the prefab, reuses the others, hides extra ones and hands each row to the callback.</summary>
    public void Init(Action<GameObject, int> onInitItem, int count, GameObject prefab)
    {
        mOnInitItem = onInitItem;
        mCount = count;
        for (int i = transform.childCount; i < count; i++)
        {
            NGUITools.AddChild(gameObject, prefab);
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i < count);
        }
        UpdateItem();
    }

    /// <summary>Hands the shown rows to the callback again.</summary>
    public void UpdateItem()
    {
        for (int i = 0; i < mCount; i++)
        {
            mOnInitItem(transform.GetChild(i).gameObject, i);
        }
    }
}

/// <summary>The root of a screen.</summary>
public class UIComponent : MonoBehaviour
{
    public void End()
    {
        Destroy(gameObject);
    }
}

public class Timer : MonoBehaviour
{
    Action<float> mCallback;
    float mElapsed;
    bool mRunning;

    public static Timer Create(GameObject go, Action<float> callback)
    {
        Timer timer = go.AddComponent<Timer>();
        timer.mCallback = callback;
        return timer;
    }

    /// <summary>Calls back at once, then after each second of frame time.</summary>
    public void StartTimer()
    {
        mRunning = true;
        mCallback(0f);
    }

    void Update()
    {
        if (!mRunning)
        {
            return;
        }
        for (mElapsed += Time.deltaTime; mElapsed >= 1f; mElapsed -= 1f)
        {
            mCallback(1f);
        }
    }
}

public static class WeakTipController
{
    /// <summary>Shows a short tip over the screens.</summary>
    public static void Create(string text)
    {
        GameObject.Instantiate(Resources.Load<GameObject>("WeakTip")).GetComponent<UILabel>().text = text;
    }
}

public static class StoryMapSelectController
{
    /// <summary>Opens the story map screen.</summary>
    public static GameObject Create()
    {
        return GameObject.Instantiate(Resources.Load<GameObject>("StoryMapSelect"));
    }
}

public enum RankId
{
    combatPower,
}

/// <summary>One leaderboard row: place, name and the value it is ranked by.</summary>
public class RankItemController
{
    LSharpBehavior mBehavior;

    public RankItemController(LSharpBehavior behavior)
    {
        mBehavior = behavior;
    }

    /// <summary>The value is the entry's field named after the ranking, e.g. "combatPower".</summary>
    public void Init(int index, JsonValue json, RankId rankId)
    {
        mBehavior.GetLabel("rank_num").text = (index + 1).ToString();
        mBehavior.GetLabel("rank_name").text = json.Get("name").GetString();
        mBehavior.GetLabel("rank_value").text = json.Get(rankId.ToString()).GetLong().ToString();
    }
}
