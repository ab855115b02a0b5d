using System;
using System.Collections.Generic;

public class Singleton<T> where T : new()
{
    static T sInstance;

    public static T GetInstance()
    {
        return sInstance ?? (sInstance = new T());
    }
}

public class LanguageManager : Singleton<LanguageManager>
{
    readonly JsonValue mTable = BJUtility.LoadJsonConfig("Language");

    /// <summary>The text of the key in the language table; an unknown key gives the key itself.</summary>
    public string GetText(string key)
    {
        return mTable?.Get(key).GetString() ?? key;
    }
}

public class GlobalConfig : Singleton<GlobalConfig>
{
    readonly JsonValue mConfig = BJUtility.LoadJsonConfig("GlobalConfig");

    /// <summary>The global setting of that key; the default when it is not set.</summary>
    public int GetGameIntByKey(string key, int defaultValue)
    {
        JsonValue value = mConfig?.Get(key);
        return JsonUtility.IsNull(value) ? defaultValue : value.GetInt();
    }
}

public class EventNotificationCenter : Singleton<EventNotificationCenter>
{
    readonly Dictionary<string, Action> mListeners = new Dictionary<string, Action>();

    public void AddEventListener(string eventName, Action listener)
    {
        mListeners.TryGetValue(eventName, out Action listeners);
        mListeners[eventName] = listeners + listener;
    }

    public void Broadcast(string eventName)
    {
        if (mListeners.TryGetValue(eventName, out Action listeners))
        {
            listeners();
        }
    }
}

public class GameManager : Singleton<GameManager>
{
    /// <summary>Unix seconds.</summary>
    public long GetCurrentTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}

public class HeroManager : Singleton<HeroManager>
{
    int mLevel = 1;

    public int GetLevel()
    {
        return mLevel;
    }

    public void SetLevel(int level)
    {
        mLevel = level;
    }
}

public class EidolonManager : Singleton<EidolonManager>
{
    readonly JsonValue mTable = BJUtility.LoadJsonConfig("Eidolon");

    /// <summary>The eidolon that the stone of that item type belongs to; 0 when there is none.</summary>
    public int GetEidolonIdByStone(int stoneType)
    {
        for (int i = 0; i < mTable.GetLength(); i++)
        {
            if (mTable.Get(i).Get("stone").GetInt() == stoneType)
            {
                return mTable.Get(i).Get("id").GetInt();
            }
        }
        return 0;
    }
}
