/*
 * Shows the storm-day activities from StormDayMode as a left column of tabs. Tab "0" is an
 * overview page listing every activity, and each other tab opens a detail page of unclaimed reward
 * tiers for one activity. Opening the view requests the list from the server. The mode's
 * UPDATE_INFO event then rebuilds the tabs, and UPDATE_REWARD redraws the selected page. m_CurID
 * holds the selected activity id, with 0 meaning the overview, and m_info holds the entry it
 * resolved to, which also drives the once-per-second countdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.module.test;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;
using com.game.module.SystemData;
using com.game.utils;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.StormDay
{
    public class StormDayView : BaseView<StormDayView>
    {
        #region UI

        /// <summary>
        /// Page shown when m_CurID is 0; m_twoObj is the per-activity detail page, and UpdateSelect
        /// keeps only one of the two active.
        /// </summary>
        private GameObject m_OneObj;
        private GameObject m_twoObj;

        // 未完成
        private UILabel lab_desc;
        private UILabel lab_num;

        // 已完成
        private UILabel lab_Rdesc;          
        private UILabel lab_Rtime;
        private UILabel lab_Rtxt;

        private Button btn_go1;
        private Button btn_go2;

        // 大页签
        private UIGrid m_LeftGrid;
        private UIGrid m_RightGrid;
        /// <summary>
        /// Child "0" of each grid is both the first cell and the template cloned by
        /// NGUITools.AddChild when more cells are needed.
        /// </summary>
        private GameObject m_LeftGridObj; 
        private GameObject m_RightGridObj;

        #endregion

        /// <summary>
        /// Set from the toggled tab's name, which UpdateInfo sets to the activity id; 0 selects the
        /// overview page.
        /// </summary>
        private int m_CurID;

        /// <summary>
        /// Entry for m_CurID looked up by UpdateSelect; it stays null until a detail page is shown,
        /// which keeps UpdateTime from writing.
        /// </summary>
        private PCustomDataType.PStormDay m_info;


        public override string url
        {
            get
            {
                return "UI/StormDay/StormDayView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 370;
            }
        }

        protected override void Init()
        {
            // 关闭
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };

            m_OneObj = FindChild("one");
            m_twoObj = FindChild("two");

            lab_Rdesc = NGUITools.FindInChild<UILabel>(m_twoObj, "top/labdesc");
            lab_Rtime = NGUITools.FindInChild<UILabel>(m_twoObj, "top/labtime");
            lab_Rtxt = NGUITools.FindInChild<UILabel>(m_twoObj, "top/labtxt");
            // Clicking the activity name on the detail page jumps to the feature for the shown
            // entry's type and closes this view.
            NGUITools.FindInChild<UIWidgetContainer>(m_twoObj, "top/labtxt").onClick = (o) => { OnOpenID(m_info.type); };
            m_RightGrid = NGUITools.FindInChild<UIGrid>(m_twoObj, "right/grid");
            m_RightGridObj = m_RightGrid.FindChild("0");

            lab_desc = FindInChild<UILabel>("one/info/labdesc");
            lab_num = FindInChild<UILabel>("one/info/labnum");
            btn_go1 = FindInChild<Button>("one/btn_go1");
            btn_go2 = FindInChild<Button>("one/btn_go2");
            m_LeftGrid = FindInChild<UIGrid>("left/grid");
            m_LeftGridObj = m_LeftGrid.FindChild("0");
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // The reply arrives later through UPDATE_INFO; meanwhile UpdateSelect shows the page
            // for whatever m_CurID currently holds.
            Singleton<StormDayControl>.Instance.Send29_93();
            UpdateSelect();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<StormDayMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<StormDayMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// UPDATE_REWARD is raised both for a claimed reward and for a progress change, so either
        /// one redraws the selected page.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == StormDayMode.UPDATE_INFO)
            {
                UpdateInfo();
            }

            if (code == StormDayMode.UPDATE_REWARD)
            {
                UpdateSelect();
            }
        }

        /// <summary>
        /// Rebuilds the tab column and the overview page from the mode's list; it returns without
        /// touching the UI when the list is null, which the mode also stores for an empty list.
        /// </summary>
        private void UpdateInfo()
        {
            // m_LeftGrid  大页签
            if (Singleton<StormDayMode>.Instance.m_InfoList == null)
            {
                return;
            }

            // Right
            btn_go1.gameObject.SetActive(false);
            btn_go2.gameObject.SetActive(false);

            // Left
            NGUITools.FindInChild<UIToggle>(m_LeftGridObj, null).onStateChange = (o) => {
                m_CurID = 0;
                m_OneObj.SetActive(true);
                m_twoObj.SetActive(false);
            };

            List<PCustomDataType.PStormDay> infoList = Singleton<StormDayMode>.Instance.m_InfoList;

            // j indexes grid children and starts at 1 because child 0 is the overview tab, so
            // entry i goes to child i+1, reusing an existing child or cloning the template.
            int j = 1;
            string descText = string.Empty;
            for (int i = 0; i < infoList.Count; i++)
            {
                PCustomDataType.PStormDay stinfo = infoList[i];

                GameObject tab = null;

                if (j >= m_LeftGrid.transform.childCount)
                {
                    tab = NGUITools.AddChild(m_LeftGrid.gameObject, m_LeftGridObj);
                }
                else
                {
                    tab = m_LeftGrid.transform.GetChild(j).gameObject;
                }

                tab.SetActive(true);
                tab.name = stinfo.id.ToString();

                NGUITools.FindInChild<UILabel>(tab, "hightlight/name").text = stinfo.name;
                NGUITools.FindInChild<UILabel>(tab, "background/name").text = stinfo.name;

                // Prepending builds the names in reverse order, each followed by a space: entries
                // A then B give "B A ".
                descText = stinfo.name + " " + descText;

                // On activation each toggle reads the tab name: "0" maps back to the overview, and
                // any other name is parsed as the activity id, so the name set above must stay
                // numeric.
                NGUITools.FindInChild<UIToggle>(tab, null).onStateChange = (o) =>
                {
                    if (o)
                    {
                        if (string.Compare(UIToggle.current.name, "0") == 0)
                        {
                            m_CurID = 0;
                        }
                        else
                        {
                            m_CurID = int.Parse(UIToggle.current.name);
                        }
                        UpdateSelect();
                    }
                };

                // right
                if (i == 0)
                {
                    btn_go1.gameObject.SetActive(true);
                    btn_go1.FindInChild<UILabel>("label").text = stinfo.name;
                    btn_go1.onClick = (o) => { OnOpenID(stinfo.type); };
                }
                else
                {
                    btn_go2.gameObject.SetActive(true);
                    btn_go2.FindInChild<UILabel>("label").text = stinfo.name;
                    btn_go2.onClick = (o) => { OnOpenID(stinfo.type); };
                }

                ++j;
            }

            // Leftover tabs from a longer earlier list are hidden rather than destroyed, so they
            // can be reused later.
            for (; j < m_LeftGrid.transform.childCount; j++)
            {
                m_LeftGrid.transform.GetChild(j).gameObject.SetActive(false);
            }

            m_LeftGrid.Reposition();

            // Strips two localized words from the joined names before they are shown.
            descText = descText.Replace(LanguageManager.GetWord("StormDayView_100"), string.Empty);
            descText = descText.Replace(LanguageManager.GetWord("StormDayView_200"), string.Empty);

            lab_desc.text = descText;
            // Shows the first entry's value divided by 100 as the percentage; infoList is
            // non-empty here because the mode never stores an empty list.
            lab_num.text = string.Format("{0}%", infoList[0].value / 100);

            // Selecting the overview tab makes the overview the starting page after every rebuild.
            NGUITools.FindInChild<UIToggle>(m_LeftGridObj,null).value = true;
        }

        /// <summary>
        /// Shows the overview page when m_CurID is 0; otherwise fills the detail page with the
        /// unclaimed tiers of the selected activity.
        /// </summary>
        private void UpdateSelect()
        {
            // 根据当前ID来
            if (m_CurID == 0)
            {
                m_OneObj.SetActive(true);
                m_twoObj.SetActive(false);
            }
            else
            {
                m_twoObj.SetActive(true);
                m_OneObj.SetActive(false);
                
                m_info = GetStormDayByID(m_CurID);
                if (m_info == null)
                {
                    // An id no longer in the list falls back to the overview; the recursive call
                    // takes the 0 branch, so it cannot recurse again.
                    m_CurID = 0;
                    UpdateSelect();
                    return;
                }

                lab_Rtxt.text = string.Format("[u]{0}[-]", m_info.name);
                // n is the activity's current progress, which is used below to decide which tiers
                // can be claimed.
                lab_Rdesc.text = string.Format(LanguageManager.GetWord("StormDayView_300"), m_info.n);
                UpdateTime();

                List<PCustomDataType.PStormDayIndex> indexList = m_info.indexList;

                // j counts visible rows and advances only for tiers not yet in rewardIndexList, so
                // claimed tiers drop out and later rows shift up.
                int j = 0;
                for (int i = 0; i < indexList.Count; i++)
                {
                    if (m_info.rewardIndexList.Contains(indexList[i].index))
                        continue;

                    PCustomDataType.PStormDayIndex infoItem = indexList[i];

                    GameObject row = null;
                    if (j < m_RightGrid.transform.childCount)
                    {
                        row = m_RightGrid.transform.GetChild(j).gameObject;
                    }
                    else
                    {
                        row = NGUITools.AddChild(m_RightGrid.gameObject, m_RightGridObj);
                    }

                    row.SetActive(true);
                    row.name = infoItem.value.ToString();

                    NGUITools.FindInChild<UILabel>(row, "labname").text = string.Format(LanguageManager.GetWord("StormDayView_400"), m_info.name, infoItem.value);

                    Button btnGet = NGUITools.FindInChild<Button>(row, "btn_get");
                    // A tier can be claimed once progress reaches its threshold: with n = 50,
                    // tiers with value 30 and 50 are enabled and the tier with value 80 stays
                    // disabled.
                    if (m_info.n >= indexList[i].value)
                    {
                        btnGet.isEnabled = true;
                        // The waiting view opened here is closed by StormDayControl when the 29_94
                        // reply arrives, whether or not the reply carries an error.
                        btnGet.onClick = (o) => {
                            Singleton<StormDayControl>.Instance.Send29_94(m_info.id, infoItem.index);
                            Singleton<WaitingView>.Instance.OpenView();
                        };
                    }
                    else
                    {
                        btnGet.isEnabled = false;
                    }

                    int k = 0;
                    // Each row has four fixed item slots named items/0 to items/3; rewards beyond
                    // four are not shown, and the next loop hides unused slots.
                    for (; k < 4 && k < infoItem.reward.Count; k++)
                    {
                        GameObject item = NGUITools.FindChild(row, "items/" + k);
                        item.SetActive(true);
                        ItemContainer con = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                        con.setGoods(infoItem.reward[k].id);
                        con.setItemCount(infoItem.reward[k].count, true);
                        con.updateGoodsSprite();
                    }

                    for (; k < 4; k++)
                    {
                        NGUITools.FindChild(row, "items/" + k).SetActive(false);
                    }

                    ++j;
                }

                for (; j < m_RightGrid.transform.childCount; j++)
                {
                    m_RightGrid.transform.GetChild(j).gameObject.SetActive(false);
                }

                m_RightGrid.Reposition();
            }
        }

        /// <summary>
        /// Linear search of the mode's list by id; it returns the first match, or null when the
        /// list is null or holds no such id.
        /// </summary>
        private PCustomDataType.PStormDay GetStormDayByID(int id)
        {
            if (Singleton<StormDayMode>.Instance.m_InfoList == null)
            {
                return null;
            }
            foreach (var item in Singleton<StormDayMode>.Instance.m_InfoList)
            {
                if (item.id == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Next Time.time at which the countdown refreshes; Update moves it one second ahead each
        /// time it fires, which limits UpdateTime to about once per second.
        /// </summary>
        private float lastTime = 0;
        public override void Update()
        {
            base.Update();

            if (Time.time > lastTime)
            {
                lastTime = Time.time + 1f;
                UpdateTime();
            }
        }

        /// <summary>
        /// Writes the ended text once the server timestamp reaches endTime; otherwise writes the
        /// remaining seconds as formatted by TimeUtil.GetTimeDdHhmmss.
        /// </summary>
        private void UpdateTime()
        {
            if (m_info != null)
            {
                if (ServerTime.Instance.Timestamp >= m_info.endTime)
                {
                    lab_Rtime.text = string.Format(LanguageManager.GetWord("StormDayView_500"));
                }
                else
                {
                    lab_Rtime.text = string.Format(LanguageManager.GetWord("StormDayView_600"),TimeUtil.GetTimeDdHhmmss(((int)m_info.endTime) - ServerTime.Instance.Timestamp));
                }
            }
        }

        /// <summary>
        /// Maps an activity type code to a guide id through a fixed table, opens that feature and
        /// closes this view. A type outside 1 to 9 leaves the id at 0, and types 7 and 8 share one
        /// target.
        /// </summary>
        private void OnOpenID(byte t)
        {
            int id = 0;
            switch (t)
            {
                case 1:
                    id = 325;
                    break;
                case 2:
                    id = 234;
                    break;
                case 3:
                    id = 314;
                    break;
                case 4:
                    id = 293;
                    break;
                case 5:
                    id = 363;
                    break;
                case 6:
                    id = 125;
                    break;
                case 7:
                    id = 134;
                    break;
                case 8:
                    id = 134;
                    break;
                case 9:
                    id = 65;
                    break;
            }
            UIGuideConst.openByUIGuideID2(id);

            CloseView();
        }
    }
}
