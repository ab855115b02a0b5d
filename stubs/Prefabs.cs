// Stand-in for the engine's prefab and atlas assets, served by Resources.Load: plain object trees with
// just the names and components the scripts look up, and blank atlases (sprite names and sizes only).
using UnityEngine;

internal static class Prefabs
{
    public static Object Build(string path)
    {
        switch (path)
        {
            case "activity_tab_atlas":
                return Atlas("tab_com", 100, 100, "tab_1", 120, 120, "tab_3", 300, 100, "tab_7", 100, 250);
            case "knapsack_small_icons_atlas":
                return Atlas("1004", 80, 80);
            case "ActivityTab":
                return ActivityTab();
        }
        return null;
    }

    static UIAtlas Atlas(params object[] sprites)
    {
        UIAtlas atlas = new UIAtlas();
        for (int i = 0; i < sprites.Length; i += 3)
        {
            atlas.sprites[(string)sprites[i]] = new Vector3((int)sprites[i + 1], (int)sprites[i + 2], 0);
        }
        return atlas;
    }

    static GameObject Node(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent ? parent.transform : null;
        go.SetActive(active);
        return go;
    }

    static T Node<T>(GameObject parent, string name) where T : Component, new()
    {
        return Node(parent, name).AddComponent<T>();
    }

    static GameObject ActivityTab()
    {
        GameObject tab = Node(null, "ActivityTab", false);
        Node<UILabel>(tab, "activityBase_tabLabel");
        Node<UILabel>(tab, "activityBase_tabUnLabel");
        Node(tab, "activityBase_tab_notif");
        GameObject content = Node(tab, "tab_content");
        TweenPosition tween = content.AddComponent<TweenPosition>();
        tween.to = new Vector3(72, 0, 0);
        tween.duration = 0.2f;
        tween.enabled = false;
        UIAtlas atlas = Resources.Load<UIAtlas>("activity_tab_atlas");
        Node<UISprite>(content, "s_icon").atlas = atlas;
        Node<UISprite>(content, "uns_icon").atlas = atlas;
        return tab;
    }
}
