/*
 * Shows the first-kill record for a team dungeon. OpenView stores the message, sorts its killers
 * by fight value in descending order, then opens the view. Init caches four killer slots and three
 * reward slots and wires both close controls. HandleAfterOpenView reads the stored message, so it
 * must run after OpenView has set it. It fills either the "has" panel with the killers and kill
 * time, or the "none" panel with the map's first-kill rewards from config.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.RoleReborn;
using Proto;
using XLua;
using System;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using com.game.utils;

namespace Com.Game.Module.TeamCopy
{
	/// <summary>
	/// Marked for XLua hotfix.
	/// </summary>
	[Hotfix]
	public class TeamCopyFirstKillView : BaseView<TeamCopyFirstKillView>
    {
        public override string url
        {
            get
            {
                return "UI/TeamCopy/TeamCopyFirstKillView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }


        private UILabel labTime;
        private UILabel labTitle;

        /// <summary>
        /// Slot i in kills shows killerList[i] after sorting; rewards slot i shows the i-th
        /// id/count pair.
        /// </summary>
        private List<GameObject> kills;
        private Proto.TeamDungeonFirstKillerMsg_49_11 message;


        private GameObject has;
        private GameObject none;
        private List<ItemContainer> rewards;
        /// <summary>
        /// Slot counts are fixed by child names: item1 to item4 under "has" and item1 to item3
        /// under "none". Each head sprite gets the CommonIcon atlas once here, so later code only
        /// sets the sprite name.
        /// </summary>
        protected override void Init()
        {

            kills = new List<GameObject>();
            for (Int32 i = 1; i <= 4; i++)
            {
                GameObject item = this.FindChild("has/item" + i);
                var head = NGUITools.FindInChild<UISprite>(item, "juese/head");
                head.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                kills.Add(item);
            }

            // Clicking the mask or the close button both close the view.
            this.FindInChild<UIWidgetContainer>("mask").onClick = delegate (GameObject go)
            {
                CloseView();
            };

            labTime = this.FindInChild<UILabel>("has/killtime");
            labTitle = this.FindInChild<UILabel>("title");

            this.FindInChild<UIWidgetContainer>("btn_close").onClick = delegate (GameObject go)
            {
                CloseView();
            };
            has = FindChild("has");
            none = FindChild("none");

            rewards = new List<ItemContainer>();
            for (Int32 i = 1; i <= 3; i++)
            {
                GameObject item = NGUITools.FindChild(gameObject, "none/item" + i);
                var temp = NGUITools.AddMissingComponent<ItemContainer>(item);
                temp.initContainer();
                rewards.Add(temp);
            }
        }

        protected override void HandleAfterOpenView()
        {

            SysMapVo mapData = BaseDataMgr.instance.GetDataById<SysMapVo>(message.mapId);
            labTitle.text = mapData.name;
            // A null or empty killer list falls through to the reward panel.
            if (message.killerList != null && message.killerList.Count > 0)
            {
                has.SetActive(true);
                none.SetActive(false);
                labTime.text = LanguageManager.GetWord("TeamCopyFirstKillView_100") + com.game.utils.TimeUtil.GetTimeYyyymmdd2(message.unixtime);
                // Killers beyond the fourth are not shown, and slots with no killer are hidden.
                for (Int32 i = 0; i < kills.Count; i++)
                {
                    if (message.killerList.Count > i)
                    {
                        kills[i].SetActive(true);
                        NGUITools.FindInChild<UISprite>(kills[i], "juese/head").spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(message.killerList[i].job);
                        NGUITools.FindInChild<UILabel>(kills[i], "juese/level").text = Singleton<RoleRebornMode>.Instance.GetShowLv(message.killerList[i].lvl);
                        NGUITools.FindInChild<UILabel>(kills[i], "name").text = message.killerList[i].name;
                        NGUITools.FindInChild<UILabel>(kills[i], "fight").text = ColorConst.Color4Text(LanguageManager.GetWord("TeamCopyFirstKillView_200")) + ColorConst.Color1Text(message.killerList[i].fight.ToString());
                    }
                    else
                    {
                        kills[i].SetActive(false);
                    }
                }
            }
            else
            {
                has.SetActive(false);
                none.SetActive(true);
                SysTeamDungeonVo vo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(message.mapId);
                // first_reward is read as flat id/count pairs. For example, [7,2,9,1] fills two
                // slots and hides the third.
                Int32[] arrys = StringUtils.GetArrayStringToInt(vo.first_reward);
                for (Int32 i = 0; i < rewards.Count; i++)
                {
                    // Integer division drops an odd trailing element. A length of 5 gives 2
                    // rewards.
                    if (arrys.Length / 2 > i)
                    {
                        rewards[i].SetActive(true);
                        Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(rewards[i], (UInt32)arrys[i * 2], ItemType.BaseGoods, true);
                        rewards[i].setGoods((UInt32)arrys[i * 2], 0, true);
                        rewards[i].setItemCount((UInt32)arrys[i * 2 + 1], true, false, null);

                    }
                    else
                    {
                        rewards[i].SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// killerList must be non-null here, because Sort is called on it before the view opens.
        /// </summary>
        public void OpenView(Proto.TeamDungeonFirstKillerMsg_49_11 msg)
        {
            message = msg;
            message.killerList.Sort(SortKillList);
            base.OpenView();
        }



        /// <summary>
        /// Returns -1 when x has more fight, giving descending order; ties return 0.
        /// </summary>
        public Int32 SortKillList(PCustomDataType.PFirstKiller x, PCustomDataType.PFirstKiller y)
        {
            if (x.fight > y.fight)
                return -1;
            else if (x.fight < y.fight)
                return 1;

            return 0;
        }

    }
}
