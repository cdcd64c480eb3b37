/*
 * Lists the player's guild members as rows cloned from a hidden template, each showing name,
 * position, head icon and level, plus a go button. Rows are filled only when the player belongs to
 * a guild, and the player's own row is hidden. Clicking go requests that member's robot info from
 * the climb tower module, raises GUILD_MENBER_HRLP in ClimbTowerMode, then closes this view. The
 * "no one" hint appears when the list has fewer than two entries, for example when it holds only
 * the player.
 */
using System.Collections.Generic;

using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using com.game.module.main;
using Com.Game.Module.Guild;
using com.game.utils;
using System;
using com.game.vo;
using com.game.module.SystemData;
using Com.Game.Module.ClimbTower;
using com.game.module.RoleReborn;
using Com.Game.Module.Manager;

namespace com.game.module.ICanDo
{
    class ICanDoView : BaseView<ICanDoView>
    {
        /// <summary>
        ///等级&爵位
        /// </summary>
        private GameObject lvlAndMoneyItem;

        /// <summary>
        /// Clones from the last fill; they are destroyed at the start of the next fill.
        /// </summary>
        private List<GameObject> lvlandGoldItems;

        private UIGrid grid;

        private UILabel lbl_title;

        private GameObject NoOne;
        override public string url { get { return "UI/ICanDo/ICanDo.assetbundle"; } }
        override public ViewLayer layerType { get { return ViewLayer.TopLayer;} }
        override public bool IsFullUI { get { return false; } }
        override public bool isDestroy { get { return true; } }
        override public ViewType viewType { get { return ViewType.CityView; } }

        /// <summary>
        /// The list is created here rather than in Init, so it exists before any fill.
        /// </summary>
        public ICanDoView()
        {
            lvlandGoldItems = new List<GameObject>();
        }
        protected override void Init()
        {
            // Hidden by default; ShowLvlAndGoldItem decides whether it shows.
            NoOne = FindChild("NoOne");
            NoOne.SetActive(false);
            (this.FindInChild<Button>("btn_close")).onClick = delegate(GameObject obj) { CloseView(); };
            grid = this.FindInChild<UIGrid>("Container/grid");
            lvlAndMoneyItem = FindChild("Container/grid/showMsg");
            lvlAndMoneyItem.SetActive(false);
            lbl_title = this.FindInChild<UILabel>("bg/biaoti/txt_label");
            lbl_title.text = LanguageManager.GetWord("ICanDoView_100");
        }
        /// <summary>
        /// With guildId 0 nothing is filled, so the grid stays empty and the hint stays hidden.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (MeVo.instance.guildId != 0)
            {
                ShowLvlAndGoldItem(Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId).list);
            }
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdatedWithParam += ModeDataUpdateWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdatedWithParam -= ModeDataUpdateWithParam;
        }
        /// <summary>
        /// Guild updates reach this handler while the view is registered, but they do not change
        /// the rows.
        /// </summary>
        public void ModeDataUpdateWithParam(object sender, int code, object param)
        {
        }

        private void ShowLvlAndGoldItem(List<PCustomDataType.PGuildMember> voList)
        {
            if (voList.Count >= 2)
            {
                NoOne.SetActive(false);
            }
            else
            {
                NoOne.SetActive(true);
            }
            // A null check is needed because a row may already have been destroyed along with its
            // parent.
            foreach (GameObject old in lvlandGoldItems)
            {
                if (old != null)
                {
                    NGUITools.Destroy(old);
                }
            }
            lvlandGoldItems.Clear();
            foreach (var item in voList)
            {
                // Each call adds new rows; rows from an earlier call are removed first, so showing
                // the list again does not duplicate entries.
                GameObject go = NGUITools.AddChild(grid.gameObject, lvlAndMoneyItem);
                // The row and its button both take the member id as their name; GoOnClick parses
                // the button name back with UInt64.Parse, so renaming either would break the
                // click.
                go.name = item.id.ToString();
                lvlandGoldItems.Add(go);

                go.SetActive(true);
                NGUITools.FindInChild<UILabel>(go, "name").text = LanguageManager.GetWord("ICanDoView_200") + item.name;
                NGUITools.FindInChild<UILabel>(go, "position").text = LanguageManager.GetWord("ICanDoView_300") + Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)item.position);
                UIAtlas iconAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                HeadSpriteIcon header = NGUITools.AddMissingComponent<HeadSpriteIcon>(Tools.find(go, "HeadIcon"));
                header.GetComponent<UISprite>().atlas = iconAtlas;
                header.SetInfo(item.id, item.job, String.Empty, true);
                NGUITools.FindInChild<UILabel>(go, "lvl").text = LanguageManager.GetWord("ICanDoView_400") + Singleton<RoleRebornMode>.Instance.GetShowLv(item.lvl);
                Button btn = NGUITools.FindInChild<Button>(go, "btn_go");
                btn.name = item.id.ToString();
                btn.onClick = GoOnClick;
                // The player's own row is still created and kept in the list, but it stays
                // inactive.
                if (item.id != MeVo.instance.Id)
                {
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }
            int t = voList.Count;
            int l = lvlandGoldItems.Count;
            for (int i = t, j = l; i < j; i++)
            {
                if (i >= t)
                {
                    lvlandGoldItems[i].SetActive(false);
                }
            }
            // Called after all rows are activated or hidden so the grid lays out only the active
            // ones.
            grid.Reposition();
        }

        private void GoOnClick(GameObject go)
        {
            // The request is sent before the event is raised and the view closed; the id comes
            // from the button name set when the row was built.
            Singleton<ClimbTowerControl>.Instance.GetRobortInfo(UInt64.Parse(go.name));
            Singleton<ClimbTowerMode>.Instance.DataUpdate(ClimbTowerMode.GUILD_MENBER_HRLP);
            CloseView();
        }
    }
}
