using System;
using System.Collections.Generic;

public class LanguageManager
{
    static LanguageManager sInstance;
    readonly JsonValue mTable = BJUtility.LoadJsonConfig("Language");

    public static LanguageManager GetInstance()
    {
        return sInstance ?? (sInstance = new LanguageManager());
    }

    /// <summary>The text of the key in the language table; an unknown key gives the key itself.</summary>
    public string GetText(string key)
    {
        return mTable?.Get(key).GetString() ?? key;
    }
}

public class EventNotificationCenter
{
    static EventNotificationCenter sInstance;
    readonly Dictionary<string, Action> mListeners = new Dictionary<string, Action>();

    public static EventNotificationCenter GetInstance()
    {
        return sInstance ?? (sInstance = new EventNotificationCenter());
    }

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
