/*
 * Shows a popup with a map's name, displayed level and fight capacity for a map id given by the
 * caller. OpenTheView stores the id and then opens the view, and HandleAfterOpenView fills the
 * labels from the map data, so the id has to be set before the view opens. The go button closes
 * the popup and, when MainCopyView is already open, switches it to its common copy type.
 */
using System;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using Random = UnityEngine.Random;

namespace Com.Game.Module.Copy
{
    public class CopyGuideTip : BaseView<CopyGuideTip>
    {
        private UILabel name;
        private UILabel lvl;
        private UILabel fightValue;
        /// <summary>
        /// Written only by OpenTheView and read by UpdateView.
        /// </summary>
        private uint mapId;
        public CopyGuideTip() { }

        public override bool IsCloseCantrol
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Copy/CopyGuideTip.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            name = FindInChild<UILabel>("Container/showMsg/name");
            lvl = FindInChild<UILabel>("Container/showMsg/lvl");
            fightValue = FindInChild<UILabel>("Container/showMsg/fightValue");
            
            FindInChild<Button>("btn_close").onClick = OnClose;
            FindInChild<Button>("Container/showMsg/btn_go").onClick = OnGo;
        }

        private void OnGo(GameObject go)
        {
            CloseView();
            // When MainCopyView is not open, the go button only closes this popup.
            if (Singleton<MainCopyView>.Instance.IsOpened)
            {
                Singleton<MainCopyView>.Instance.OpenView(MainCopyView.MainCopyType.common);
            }
        }

        private void OnClose(GameObject go)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateView();
        }

        private void UpdateView()
        {
            var mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            // The level shown is RoleRebornMode's text for the map's raw lvl, not the number
            // itself.
            string level = Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetShowLv(mapVo.lvl); 
            name.text = mapVo.name;
            lvl.text =  level;
            // A localized prefix word followed directly by the map's fight capacity.
            fightValue.text = LanguageManager.GetWord("CopyGuideTip_100")+ mapVo.fight_capacity;
        }

        public void OpenTheView(uint copyId)
        {
            mapId = copyId;
            OpenView();
        }
    }
}
