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
            case "BattlePowerRankAct":
                return BattlePowerRankAct();
            case "StoryMapSelect":
                return Node(null, "StoryMapSelect");
            case "WeakTip":
                return Node<UILabel>(null, "WeakTip").gameObject;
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

    static void Nodes(GameObject parent, params string[] names)
    {
        foreach (string name in names) Node(parent, name);
    }

    static void Labels(GameObject parent, params string[] names)
    {
        foreach (string name in names) Node<UILabel>(parent, name);
    }

    static void List(GameObject parent, string name)
    {
        UIScrollView scrollView = Node<UIScrollView>(parent, name + "Scroll");
        Node<UIEndlessList>(scrollView.gameObject, name).scrollView = scrollView;
    }

    /// <summary>A row template with the reward icon template and the grid its copies go to.</summary>
    static GameObject Row(GameObject parent, string name, string grid)
    {
        GameObject row = Node(parent, name);
        GameObject item = Node(row, "actComKnapsackItem", false);
        Node<UISprite>(item, "icon");
        Labels(item, "num");
        Node<UIGrid>(row, grid);
        return row;
    }

    static GameObject BattlePowerRankAct()
    {
        GameObject root = Node(null, "BattlePowerRankAct");
        root.AddComponent<UIComponent>();
        Node(root, "notify_icon", false);
        Labels(root, "remainLabel", "dayLabel", "holiday_act_part_day_time", "holiday_act_part_time1");
        Nodes(root, "battle_power_rank_reward_tab", "battle_power_reward_tab", "battle_power_rank_tab", "battle_power_activity_explain_tab", "TryPlayBtn");
        List(Node(root, "rank_reward_obj"), "RankRewardObj");
        List(Node(root, "battle_power_reward_obj", false), "BattlePowerObj");
        GameObject rank = Node(root, "battle_power_rank_obj", false);
        GameObject gate = Node(rank, "levelLimitObj", false);
        Labels(gate, "tip_lab");
        Nodes(gate, "GoBattleBtn");
        List(rank, "RankObj");
        Labels(Node(root, "battle_power_activity_explain_obj", false), "battle_power_activity_explain_lab");

        GameObject templates = Node(root, "templates", false);
        GameObject rankReward = Row(templates, "rankRewardItem", "rankRewardItemRewardGrid");
        Node<UISprite>(rankReward, "TopThreeSprite");
        Labels(rankReward, "rankOtherLab");
        GameObject milestone = Row(templates, "BattlePowerObjItem", "battlePowerItemRewardGrid");
        Labels(milestone, "battlePowerLab", "battlePowerValue");
        Labels(Node(milestone, "activityContentItemBtnAble"), "activityContentItemBtnLabel");
        Labels(Node(milestone, "activityContentItemBtnUnDone"), "activityContentItemBtnUnDoneGrayLabel");
        Labels(Node(milestone, "activityContentItemBtnDone"), "activityContentItemBtnDoneLabel");
        Labels(Node(templates, "level_rank_tab_item"), "rank_num", "rank_name", "rank_value");
        return root;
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
