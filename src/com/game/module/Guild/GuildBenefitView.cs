/*
 * Shows a scrolling grid of rows built from GuildMode's type-1 guild list. It reuses a template
 * row found under the grid and clones more rows when the data needs them. Init wraps the template
 * as the first row and hides it, and opening the view fills the rows. GuildMode dataUpdated events
 * then either rebuild every row or refresh a single row by id. Each grid reposition also resets
 * the scroll view through onReposition.
 */
namespace Com.Game.Module.Guild
{
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class GuildBenefitView : BaseView<GuildBenefitView>
    {
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Row wrappers in grid order. Index 0 wraps the template object itself, so the template is
        /// used as the first row rather than kept as a spare.
        /// </summary>
        private List<GuildBenefitItem> itemList;
        private GameObject itemObj;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            this.grid = this.FindInChild<UIGrid>("ScrolView/grid");
            this.scrollView = this.FindInChild<UIScrollView>("ScrolView");
            // Hooking ResetPosition to onReposition makes every grid.Reposition call also snap the
            // scroll view back, so each refresh returns the list to its start.
            this.grid.onReposition = new UIGrid.OnReposition(this.scrollView.ResetPosition);
            this.itemList = new List<GuildBenefitItem>();
            this.itemObj = this.grid.transform.Find("item").gameObject;
            GuildBenefitItem item = new GuildBenefitItem();
            item.Init(this.itemObj);
            this.itemList.Add(item);
            this.itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateBenefitItems();
        }

        public override void RegisterUpdateHandler()
        {
            // Unsubscribing with a new delegate still works because C# delegate equality compares
            // target and method, so this must stay paired with CancelUpdateHandler.
            Singleton<GuildMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateWeekBenefitHandle);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateWeekBenefitHandle);
        }

        /// <summary>
        /// Refreshes only the first row whose memberInfo.id equals Id and whose object is active.
        /// If no active row matches, nothing changes.
        /// </summary>
        private void UpdateBenefitItem(uint Id)
        {
            SysGuildListVo dataById = BaseDataMgr.instance.GetDataById<SysGuildListVo>(Id);
            int index = 0;
            while (index < this.itemList.Count)
            {
                if ((this.itemList[index].memberInfo.id == Id) && this.itemList[index].guildMemberGameObejct.activeSelf)
                {
                    this.itemList[index].SetInfo(dataById);
                    break;
                }
                index++;
            }
        }

        private void UpdateBenefitItems()
        {
            // A null list leaves the rows as they are.
            List<SysGuildListVo> guildListByType = Singleton<GuildMode>.Instance.GetGuildListByType(1);
            if (guildListByType != null)
            {
                int count = this.itemList.Count;
                int entryCount = guildListByType.Count;
                // Clones only the shortfall: with 5 entries and 1 row it makes 4 clones. When rows
                // already outnumber entries the loop runs zero times, and surplus rows are hidden
                // rather than destroyed.
                for (int i = 0; i < (entryCount - count); i++)
                {
                    GameObject clone = UnityEngine.Object.Instantiate<GameObject>(this.itemObj);
                    GuildBenefitItem item = new GuildBenefitItem();
                    item.Init(clone);
                    clone.gameObject.name = this.itemObj.gameObject.name;
                    // Parenting beside the template and resetting the local transform lets the
                    // grid place the clone. The layer is set so it matches the NGUI layer.
                    clone.transform.parent = this.itemObj.transform.parent.transform;
                    clone.transform.localPosition = UnityEngine.Vector3.zero;
                    clone.transform.localRotation = UnityEngine.Quaternion.identity;
                    clone.transform.localScale = UnityEngine.Vector3.one;
                    NGUITools.SetLayer(clone, LayerMask.NameToLayer("NGUI"));
                    this.itemList.Add(item);
                }
                // Rows with an index below entryCount get data and the rest are hidden. For
                // example, 3 entries across 5 rows hide rows 3 and 4.
                for (int j = 0; j < this.itemList.Count; j++)
                {
                    if (j < entryCount)
                    {
                        this.itemList[j].SetInfo(guildListByType[j]);
                    }
                    else
                    {
                        this.itemList[j].guildMemberGameObejct.SetActive(false);
                    }
                }
                this.grid.Reposition();
            }
        }

        /// <summary>
        /// Codes are compared in order and only the first match runs.
        /// </summary>
        private void UpdateWeekBenefitHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GIFT_INFO == type)
            {
                this.UpdateBenefitItems();
            }
            else if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS2 == type)
            {
                // Member-list changes refresh only the row whose id is 2.
                this.UpdateBenefitItem(2);
            }
            else if (Singleton<GuildMode>.Instance.UPDATE_GUILD_SKILL_LEARN == type)
            {
                // Skill-learn changes refresh only the row whose id is 4.
                this.UpdateBenefitItem(4);
            }
            else if (Singleton<GuildMode>.Instance.UPDATE_GIFT_INFO == type)
            {
                this.UpdateBenefitItem(1);
            }
        }
    }
}
