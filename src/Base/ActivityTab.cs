/*
 * Builds and updates one tab button in the activity menu. ActivityTabInfo turns either activity
 * event data or a navigation page id into a tab id, a text key and a red-dot flag.
 * ActivityTab.Create clones a prefab under a parent, gets its controller, stores the click
 * callback and calls Refresh to fill labels, icon and red dot from that info. Select plays or
 * stops the slide tweens on the tab content, and a click on the tab passes the tab's root game
 * object to the stored callback.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Base
{
    /// <summary>
    /// 活动的子菜单项数据
    /// </summary>
    public class ActivityTabInfo
    {
        /// <summary>
        /// Text key for the group-buy discount tab; the constructor puts it in tabName, and Refresh
        /// looks it up in LanguageManager.
        /// </summary>
        const string DISCOUNT_GROUP_TAB_NAME = "activity_discount_tab_name";
        public int tabId;
        public string tabName;
        public bool isNotif;
        ActivityType mActivityType;

        public bool isSummerAct;
        public ActivityTabInfo(ActivityEventData data)
        {
            // Group-buy discount events all get the same fixed tab id and this shared text key
            // instead of their own event id and name; any other event uses its own id and name.
            if (data.receiveType == (int)DiscountRewardType.GROUP_BUY)
            {
                tabName = DISCOUNT_GROUP_TAB_NAME;
                tabId = 314159;
            }
            else
            {
                tabName = data.eventName;
                tabId = data.eventId;
            }
            // The red dot is on when at least one reward of the event can be received when the
            // info is built; SetNotif can change it later.
            isNotif = data.IsAtLeastOneCanReceive();
            mActivityType = data.type;
        }

        /// <summary>
        /// Builds a tab for a navigation page: the text key is "nav_page_" plus the id, so id 3
        /// gives "nav_page_3"; mActivityType keeps its default here.
        /// </summary>
        public ActivityTabInfo(int navigationId,bool notif)
        {
            tabId = navigationId;
            tabName = "nav_page_"+navigationId;
            isNotif = notif;
        }
    }

    /// <summary>
    /// 活动的子菜单项
    /// </summary>
    public class ActivityTab 
	{
        LSharpBehavior mBehavior;
        UILabel mSelectLabel;
        UILabel mUnSelectLabel;
        public SystemDelegate.GoDelegate btnActDel;
        public ActivityTabInfo mData;
        GameObject mNotif;
        UISprite mSelectSprite;
        UISprite mUnSelectSprite;
        /// <summary>
        /// Every TweenPosition on the tab content object, collected once in the constructor and
        /// driven by Select.
        /// </summary>
        List<TweenPosition> tween = new List<TweenPosition>();
        private const string mComIconName = "tab_com";
        GameObject mContent;
        bool mLastIsSelect = false;

        public ActivityTab(LSharpBehavior behaviour)
        {
            mBehavior = behaviour;
            mSelectLabel = mBehavior.GetLabel("activityBase_tabLabel");
            mUnSelectLabel = mBehavior.GetLabel("activityBase_tabUnLabel");
            mNotif = mBehavior.GetCtrl("activityBase_tab_notif");
            mContent = mBehavior.GetCtrl("tab_content");
            mSelectSprite = mBehavior.GetSprite("s_icon");
            mUnSelectSprite = mBehavior.GetSprite("uns_icon");
            TweenPosition[] t = mContent .GetComponents<TweenPosition>();
            for (int i = 0; i < t.Length; i++)
            {
                tween.Add(t[i]);
            }
            // A click anywhere on the tab's root object goes to OnClick, which forwards it to
            // btnActDel.
            UIEventListener.Get(mBehavior.gameObject).onClick = OnClick;
        }

        /// <summary>
        /// Init has to run before the tab is usable, since it stores the callback and fills the
        /// first data.
        /// </summary>
        public static ActivityTab Create(ActivityTabInfo data, GameObject preGO, GameObject parent, SystemDelegate.GoDelegate clickCallBack)
        {
            GameObject go = NGUITools.AddChild(parent, preGO);
            go.transform.parent = parent.transform;
            go.SetActive(true);
            ActivityTab ctr = BaseBehavior.GetControllerObj<ActivityTab>(go);
            ctr.Init(data, clickCallBack);
            return ctr;
        }

        private void Init(ActivityTabInfo data, SystemDelegate.GoDelegate clickCallBack)
        {
            btnActDel = clickCallBack;
            Refresh(data);
        }

        /// <summary>
        /// Can be called again with new data, overwriting the name, texts, icon and red dot each
        /// time; the game object is renamed from the id, so tab 12 becomes "tab_12".
        /// </summary>
        public void Refresh(ActivityTabInfo data)
        {
            mData = data;
            mBehavior.gameObject.name = "tab_" + data.tabId;
            mSelectLabel.text = LanguageManager.GetInstance().GetText(data.tabName);
            mUnSelectLabel.text = LanguageManager.GetInstance().GetText(data.tabName);
            string iconName = "tab_" + data.tabId;
            // Summer activity tabs replace both label texts with a key ending in the tab id, and
            // tab ids 2 and 4 reuse the tab_1 icon.
            if (data.isSummerAct)
            {
                mSelectLabel.text = LanguageManager.GetInstance().GetText("other_act_tab_name_summerAct" + data.tabId);
                mUnSelectLabel.text = LanguageManager.GetInstance().GetText("other_act_tab_name_summerAct" + data.tabId);
                if(data.tabId==2 || data.tabId ==4)
                {
                    iconName = "tab_1";
                }
                
            }
            // When the select sprite's atlas has no sprite named iconName, the shared tab_com icon
            // is used; both sprites get this name but only the select sprite's atlas is checked.
            if (mSelectSprite.atlas.GetListOfSprites().IndexOf(iconName)<0)
            {
                iconName = mComIconName;
            }
            mSelectSprite.spriteName = iconName;
            mSelectSprite.MakePixelPerfect();
            mUnSelectSprite.spriteName = iconName;
            mUnSelectSprite.MakePixelPerfect();
            // Icons taller or wider than 125 pixels are scaled by the ratio of the larger side so
            // the aspect ratio is kept. For example, 100x250 becomes 50x125 and 300x100 becomes 125x41.
            if (mSelectSprite.height > 125 || mSelectSprite.width > 125)
            {
                float scale = 125f / System.Math.Max(mSelectSprite.height, mSelectSprite.width);
                mSelectSprite.height = (int)(mSelectSprite.height * scale);
                mSelectSprite.width = (int)(mSelectSprite.width * scale);
                mUnSelectSprite.height = (int)(mUnSelectSprite.height * scale);
                mUnSelectSprite.width = (int)(mUnSelectSprite.width * scale);
            }
            // The shop tab's icons are then moved to another atlas and sprite, replacing the icon
            // set above.
            if (data.tabId == (int)FactionActivityType.SHOP_TAB_ID)//碎片商店特殊处理
            {
                NGUIUtility.SetAtlas("knapsack_small_icons_atlas", mSelectSprite.gameObject.transform, "1004");
                NGUIUtility.SetAtlas("knapsack_small_icons_atlas", mUnSelectSprite.gameObject.transform, "1004");
            }
            mNotif.SetActive(data.isNotif);
        }

        /// <summary>
        /// 是否被选中
        /// </summary>
        /// <param name="select"></param>
        public void Select(bool select)
        {
            // Each running tween is stopped first. Selecting restarts it from its start and plays
            // it forward; deselecting moves the content to x = 0 at once, keeping y and z. With no
            // tweens on the content, the loop body never runs and the position is left as it is.
            for (int i = 0;i< tween.Count;i++)
            {
                if (tween[i].enabled)
                {
                    tween[i].enabled = false;
                }
                if (select)
                {
                    tween[i].ResetToBeginning();
                    tween[i].enabled = true;
                    tween[i].PlayForward();
                }
                else
                {
                    mContent.transform.localPosition = new Vector3((select ? 72f : 0f), mContent.transform.localPosition.y, mContent.transform.localPosition.z);
                }
            }
            mLastIsSelect = select;
        }

        public void OnClick(GameObject go)
        {
            // The tab's root object is passed, not the clicked object; with no callback set, the
            // click does nothing.
            if (btnActDel != null)
            {
                btnActDel(GetGameObject());
            }
        }

        /// <summary>
        /// 设置小红点状态
        /// </summary>
        /// <param name="isNotif"></param>
        public void SetNotif(bool isNotif)
        {
            if (mNotif != null)
            {
                mNotif.SetActive(isNotif);
            }
        }

        public GameObject GetGameObject()
        {
            return mBehavior.gameObject;
        }

    }
}
