/*
 * Builds a pop-up that compares the player's current medal with the next one, with a button that
 * opens another panel (id 19) if that panel's open check passes. Init wires both buttons and a
 * nine-sprite star row, then branches on MeVo.instance.medalID. With a medal, it shows the medal's
 * coloured name, stars and icon, and passes the current and next ids to SetTargetAtts. With none,
 * it hides the icon and stars and uses the first SysMedal in the table as the next target.
 * SetTargetAtts renders one SysMedal record into a label's text.
 */
namespace com.game.module.Role.Tips
{
    using Assets.Scripts.com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.ClimbTower;
    using System.Collections.Generic;
    using UnityEngine;

    internal class GotoTips_MedalView : BaseView<GotoTips_MedalView>
    {
        private const int StarCount = 9;

        private ItemAsynCreater StarList;
        private UILabel lab_name;
        private ItemContainer item;

        public override string url
        {
            get { return "UI/Role/GotoTips_MedalView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = go => CloseView();
            this.FindInChild<Button>("btn").onClick = OnOk;

            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            lab_name = this.FindInChild<UILabel>("title");
            StarList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("StarList"));
            // The child named star is the template that each Add clones. The nine clones must
            // exist before SetStar reads itemList, which is why this loop runs before the medal
            // branch.
            StarList.itemTemplete = NGUITools.FindChild(StarList.gameObject, "star");
            for (int i = 0; i < StarCount; i++)
            {
                StarList.Add<UISprite>();
            }
            StarList.Reposition();

            UITable table = this.FindInChild<UITable>("panel/Table");
            GameObject tableObject = table.gameObject;
            uint medalId = MeVo.instance.medalID;
            if (medalId > 0)
            {
                SysMedal medal = BaseDataMgr.instance.GetDataById<SysMedal>(medalId);
                lab_name.text = ColorUtils.GetEquipColor(medal.color, medal.name);
                SetStar(medal.star);
                item.setTipsActive(false);
                item.setGoods(medalId, 0, true);
                item.updateGoodsSprite(true);
                SetTargetAtts(medalId, NGUITools.FindInChild<UILabel>(tableObject, "attnow"), null);
                // The next medal's id comes from medal.next. Passing the next/sp label makes
                // SetTargetAtts write that medal's name there and leaves its condition line
                // uncoloured.
                SetTargetAtts((uint)medal.next, NGUITools.FindInChild<UILabel>(tableObject, "attnext"), NGUITools.FindInChild<UILabel>(tableObject, "next/sp"));
            }
            else
            {
                item.SetActive(false);
                StarList.gameObject.SetActive(false);
                // With no medal yet, element 0 of the SysMedal list is used as the first target.
                // The now label gets id 0; if that lookup finds no record, the label shows the
                // localized no-medal text.
                uint firstId = BaseDataMgr.instance.GetDataListByType<SysMedal>()[0].unikey;
                SetTargetAtts(0, NGUITools.FindInChild<UILabel>(tableObject, "attnow"), null);
                SetTargetAtts(firstId, NGUITools.FindInChild<UILabel>(tableObject, "attnext"), NGUITools.FindInChild<UILabel>(tableObject, "next/sp"));
            }
            table.Reposition();
        }

        /// <summary>
        /// Lights the leading stars: for star 3, indices 0 to 2 get star02 and 3 to 8 get star01. A
        /// value of 9 or more lights all of them, and 0 or less lights none.
        /// </summary>
        private void SetStar(int star)
        {
            for (int i = 0; i < StarCount; i++)
            {
                UISprite sprite = StarList.itemList[i].GetComponent<UISprite>();
                sprite.spriteName = i < star ? "star02" : "star01";
            }
        }

        private void OnOk(GameObject go)
        {
            openOtherView(19);
        }

        /// <summary>
        /// If the target panel passes the open-level check, every open view is closed before the
        /// guide opens it; otherwise only this tip closes.
        /// </summary>
        private void openOtherView(int panelId)
        {
            if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                ViewManager.CloseAllView(false, null);
                UIGuideConst.openByUIGuideID(panelId, null);
            }
            else
            {
                CloseView();
            }
        }

        private void SetTargetAtts(uint id, UILabel label, UILabel labName = null)
        {
            SysMedal medal = BaseDataMgr.instance.GetDataById<SysMedal>(id);
            if (medal == null)
            {
                label.text = LanguageManager.GetWord("GotoTips_MedalView_100");
                return;
            }

            SysThroughVo through = BaseDataMgr.instance.GetDataById<SysThroughVo>((uint)medal.through);
            string condition = string.Format(LanguageManager.GetWord("GotoTips_MedalView_200"), Singleton<ClimbTowerMode>.Instance.GetFullName(through));
            if (labName != null)
            {
                labName.text = medal.name;
            }
            else
            {
                condition = string.Format("[0ea4cf]{0}[-]", condition);
            }

            // All six range keys start at 0 so the checks below can read them even when the record
            // lacks a bound.
            Dictionary<PropertyConst, uint> ranges = new Dictionary<PropertyConst, uint>();
            ranges[PropertyConst.att_p_min] = 0;
            ranges[PropertyConst.att_p_max] = 0;
            ranges[PropertyConst.att_m_min] = 0;
            ranges[PropertyConst.att_m_max] = 0;
            ranges[PropertyConst.att_min] = 0;
            ranges[PropertyConst.att_max] = 0;

            string others = string.Empty;
            // Each attr entry is a [type, value] pair. Zero values are dropped, and min/max bounds
            // go into ranges, where a repeated type keeps the last value. Every other type becomes
            // its own formatted line.
            foreach (uint[] attr in medal.attr)
            {
                PropertyConst type = (PropertyConst)attr[0];
                if (attr[1] == 0)
                {
                    continue;
                }
                if (ranges.ContainsKey(type))
                {
                    ranges[type] = attr[1];
                }
                else
                {
                    others = others + VoUtils.RoleAttrFormat(type, attr[1], false, true, true, ":", string.Empty, string.Empty) + "\n";
                }
            }

            string range = string.Empty;
            // Only one range line is printed, chosen physical, then magic, then generic. For
            // example, att_p_min 100 and att_p_max 150 give the att_p_max name followed by
            // :100-150, and any magic bounds on the same medal are not printed.
            if (ranges[PropertyConst.att_p_max] != 0 || ranges[PropertyConst.att_p_min] != 0)
            {
                range = PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + ":" + ranges[PropertyConst.att_p_min] + "-" + ranges[PropertyConst.att_p_max] + "\n";
            }
            else if (ranges[PropertyConst.att_m_max] != 0 || ranges[PropertyConst.att_m_min] != 0)
            {
                range = PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + ":" + ranges[PropertyConst.att_m_min] + "-" + ranges[PropertyConst.att_m_max] + "\n";
            }
            else if (ranges[PropertyConst.att_max] != 0 || ranges[PropertyConst.att_min] != 0)
            {
                range = PlayerConst.getPropertyNameById(PropertyConst.att_max, true) + ":" + ranges[PropertyConst.att_min] + "-" + ranges[PropertyConst.att_max] + "\n";
            }

            label.text = condition + range + others;
        }
    }
}
