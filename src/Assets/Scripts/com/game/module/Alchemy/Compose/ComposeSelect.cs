/*
 * Shows a confirmation dialog for a list of goods, with one toggle and one attribute label per
 * entry, and sends a compose request carrying the chosen toggle's number. The caller passes the
 * goods through OpenView, which stores them before the base open so HandleAfterOpenView can fill
 * the labels from them. Confirming reads the toggles, closes the dialog, then builds the request
 * from the stored list.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    using global::com.game.consts;
    using global::com.game.Public.Message;
    using global::com.game.module.test;
    using Com.Game.Module.Role;
    using Com.Game.Utils;
    using PCustomDataType;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public class ComposeSelect : BaseView<ComposeSelect>
    {
        private UIToggle tog1;
        private UIToggle tog2;
        private UIToggle tog3;

        private Button cancel;
        private Button sure;
        private Button close;

        /// <summary>
        /// Labels follow the toggle order; UpdateEquipList writes goods entry i into label i, so
        /// the list can hold at most three entries.
        /// </summary>
        private List<UILabel> attrs;

        /// <summary>
        /// 1, 2 or 3 for the first checked toggle; 0 means none is checked and blocks the request.
        /// </summary>
        private int selectIndex;

        private List<PGoods> list;

        public override string url
        {
            get
            {
                return "UI/Alchemy/Compose/ComposeSelect.assetbundle";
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

        public void OpenView(List<PGoods> list)
        {
            // The list must be set before base.OpenView, since opening runs HandleAfterOpenView,
            // which reads it.
            this.list = list;
            base.OpenView();
        }

        protected override void Init()
        {
            tog1 = FindInChild<UIToggle>("1");
            tog2 = FindInChild<UIToggle>("2");
            tog3 = FindInChild<UIToggle>("3");

            attrs = new List<UILabel>();
            attrs.Add(FindInChild<UILabel>("1/attr"));
            attrs.Add(FindInChild<UILabel>("2/attr"));
            attrs.Add(FindInChild<UILabel>("3/attr"));

            cancel = FindInChild<Button>("btn_cancel");
            sure = FindInChild<Button>("btn_sure");
            close = FindInChild<Button>("btn_close");

            cancel.onClick = close.onClick = delegate
            {
                CloseView();
            };
            sure.onClick = OnCompose;


        }

        private void OnCompose(GameObject go)
        {
            // Toggles are tested in order 1, 2, 3, so the lowest checked one wins; e.g. only tog2
            // on gives 2.
            selectIndex = tog1.value ? 1 : (tog2.value ? 2 : (tog3.value ? 3 : 0));
            if (selectIndex == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeSelect_100"));
                return;
            }
            CloseView();
            RequestCompose();
        }

        private void RequestCompose()
        {
            var glist = new List<PKeyValue>();
            foreach (var item in list)
            {
                var vo = new PKeyValue();
                // The key is 1 when RoleMode.getEquipById finds nothing for this id and 2 when it
                // finds an equip; the value is the id itself.
                vo.key =(uint)( Singleton<RoleMode>.Instance.getEquipById(item.id)==null?1:2);
                vo.val = item.id;
                glist.Add(vo);
            }
            Singleton<ComposeControl>.Instance.RequestCompose(glist, (byte)selectIndex);
        }

        public void UpdateEquipList()
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Only the first entry of each goods' equip array is read; a null appraise list
                // leaves the label empty.
                var appraiseList = list[i].equip[0].appraiseAttr;
                attrs[i].text = appraiseList == null ? string.Empty : GoodsConst.getEquipAttrStr(appraiseList);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateEquipList();
        }
    }

}
