/*
 * Shows a combined tooltip for a set of trumps given by id. It lists their attribute values summed
 * per property across two columns, followed by talent skill descriptions. ShowView stores the ids
 * and opens the view. Init finds the labels, wires the close button and calls show. Each id is
 * looked up through TrumpMode first; if that fails, a trump is built by TrumpLogic from
 * TrumpChoiceMode's rent list.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;


namespace Com.Game.Module.Trump
{
    public class TrumpTotalAttrTips : BaseView<TrumpTotalAttrTips>
    {

        override public string url { get { return "UI/Trump/TrumpTotalAttrTips.assetbundle"; } }
        override public ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        override public bool isDestroy { get { return true; } }

        UILabel txt1;
        UILabel txt2;
        UILabel lbTxtAttr1;
        UILabel lbTxtAttr2;
        UILabel lbTxtTianfu;
        UILabel fbTxtSill;

        /// <summary>
        /// Set by ShowView and read by show from Init.
        /// </summary>
        List<uint> ids;

        protected override void Init()
        {
            lbTxtAttr1 = FindInChild<UILabel>("content/lingbaoshuxing/txtAttr1");
            lbTxtAttr2 = FindInChild<UILabel>("content/lingbaoshuxing/txtAttr2");
            lbTxtTianfu = FindInChild<UILabel>("content/lingbaotianfu/txtAttr1");
            fbTxtSill = FindInChild<UILabel>("content/fabaotianfu/txtAttr1");
            UIWidgetContainer bg_close = this.FindInChild<Button>("btn_close");
            bg_close.onClick = onClick;

            // Uses the ids stored by ShowView, so ShowView must assign them before the view
            // initialises.
            show(ids);
        }

        public void ShowView(List<uint> ids)
        {
            this.ids = ids;
            base.OpenView();
        }

        void show(List<uint> ids)
        {
            // Per-property total across all given trumps; a property found in several trumps
            // accumulates their values.
            Dictionary<PropertyConst, uint> attrs =
                new Dictionary<PropertyConst, uint>();
            // Ends up holding the talent skill of the last trump with at least one attribute,
            // because it is assigned inside the attribute loop.
            uint talentSkill = 0;
            List<uint> talentSkills = new List<uint>();
            for (int i = 0; i < ids.Count; i++)
            {
                var vo = TrumpMode.Instance.GetTrumpById(ids[i]);
                if (vo == null)
                {
                    vo = TrumpLogic.CreateTrumpVo(TrumpChoiceMode.Instance.getPTrupFromRentList(ids[i]));
                }

                for (int k = 0; k < vo.AllAtts.Count; k++)
                {
                    var item = vo.AllAtts.ElementAt(k);
                    var key = item.Key;
                    if (attrs.ContainsKey(key))
                    {
                        attrs[key] += (uint)vo.AllAtts[key].Value;
                    }
                    else
                        attrs.Add(key, (uint)vo.AllAtts[key].Value);
                    talentSkill = vo.talentSkill;
                }
                talentSkills.Add(vo.talentSkill);
            }

            // Counts the positive totals and halves them, rounding up, to get the left column's
            // share. Five positive attributes put 3 on the left and 2 on the right.
            int count = 0;
            foreach (var item in attrs)
            {
                if (item.Value > 0)
                {
                    count++;
                }
            }
            count = Mathf.CeilToInt((count * 1.0f) / 2);


            string txt = string.Empty;
            // Both columns start with a newline, so their text begins one line down.
            string l = "\n";
            string r = "\n";
            int index = 0;
            foreach (var item in attrs)
            {
                if (item.Value > 0)
                {
                    // Each line holds the property's display name from VoUtils, a full-width colon
                    // and the summed value.
                    txt = (VoUtils.GetRoleAttr((int)item.Key)+"： "+item.Value+"\n");
                    if (index < count)
                    {
                        l += txt;
                    }
                    else
                    {
                        r += txt;
                    }
                    index++;
                }
            }
            lbTxtAttr1.text = l;
            lbTxtAttr2.text = r;
            txt = string.Empty;
            // If no trump has any attribute, talentSkill stays 0 and this label is left blank.
            if (talentSkill != 0)
            {
                var sys = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(talentSkill);
                // The skill name is bracketed and wrapped in an NGUI colour tag, then followed by
                // its description.
                txt = string.Format("[1aba00]{0}[-]", ("【" + sys.name + "】")) + sys.desc + "\n";
            }
            lbTxtTianfu.text = txt;
            txt = string.Empty;
            for (int i = 0; i < talentSkills.Count; i++)
            {
                // Every entry equal to the skill shown above is skipped, including repeats of it
                // from other trumps. Other repeated skills are listed once per trump.
                if (talentSkill != 0 && talentSkills[i] == talentSkill)
                {
                    continue;
                }
                var sys = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(talentSkills[i]);
                txt += string.Format("[1aba00]{0}[-]", ("【" + sys.name + "】")) + sys.desc + "\n";
            }
            // Holds the talent skills of the remaining trumps, one line each.
            fbTxtSill.text = txt;
        }

        void onClick(UnityEngine.GameObject go)
        {
            CloseView();
        }
    }
}
