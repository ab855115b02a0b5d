using System;
using UnityEngine;

public class SystemDelegate
{
    public delegate void GoDelegate(GameObject go);
}

public static class GameObjectExtensions
{
    public static T AddComponentIfNull<T>(this GameObject go) where T : Component, new()
    {
        T component = go.GetComponent<T>();
        return component ? component : go.AddComponent<T>();
    }
}

public class BaseBehavior : MonoBehaviour
{
    /// <summary>Not a public field, so a copy made by Instantiate starts without a controller.</summary>
    object mController;

    /// <summary>
    /// Creates the controller T (constructed with the object's LSharpBehavior) the first time and
    /// returns the same one after.
    /// </summary>
    public static T GetControllerObj<T>(GameObject go) where T : class
    {
        BaseBehavior behavior = go.AddComponentIfNull<LSharpBehavior>();
        if (behavior.mController == null)
        {
            behavior.mController = Activator.CreateInstance(typeof(T), new object[] { behavior });
        }
        return (T)behavior.mController;
    }
}

public class LSharpBehavior : BaseBehavior
{
    /// <summary>The object of that name in this object's tree, inactive ones included.</summary>
    public GameObject GetCtrl(string name)
    {
        Transform found = Find(transform, name);
        return found ? found.gameObject : null;
    }

    static Transform Find(Transform t, string name)
    {
        if (t.gameObject.name == name)
        {
            return t;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform found = Find(t.GetChild(i), name);
            if (found)
            {
                return found;
            }
        }
        return null;
    }

    public UILabel GetLabel(string name)
    {
        return GetCtrl(name).GetComponent<UILabel>();
    }

    public UISprite GetSprite(string name)
    {
        return GetCtrl(name).GetComponent<UISprite>();
    }

    public UIGrid GetGrid(string name)
    {
        return GetCtrl(name).GetComponent<UIGrid>();
    }
}
