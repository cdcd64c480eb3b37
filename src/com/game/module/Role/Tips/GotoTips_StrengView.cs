/*
 * Shows a strengthening tip built from the strength level of each equipped slot in RoleMode. Init
 * wires the buttons and calls GetAtt, which picks the bonus row reached by the lowest slot and the
 * next row above it. GetTargetAtts turns each row into colored NGUI text for the two labels. The
 * confirm button jumps to panel 2 through openOtherView.
 */
using Com.Game.Module.Role;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System;

   
namespace com.game.module.Role.Tips
{
	/// <summary>
	/// 强化提示
	/// </summary>
	class GotoTips_StrengView : BaseView<GotoTips_StrengView>{

        public override string url
        {
            get
            {
                return "UI/Role/GotoTips_StrengView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
            FindInChild<Button>("btn").onClick = OnOk;
            string nowAtt;
            string nextAtt;
            GetAtt(out nowAtt, out nextAtt);
            var table = FindInChild<UITable>("panel/Table");
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnow").text = nowAtt;
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnext").text = nextAtt;
            // Runs after both texts are set, so the table lays out its rows with the new label
            // sizes.
            table.Reposition();
        }

        private void OnOk(GameObject go)
        {
            openOtherView(2);
        }
         
        // Open另一个界面并关掉所有界面，直接打开打开新界面
        private void openOtherView(int panelId)
        {
            // If the check fails, only this tip closes. If it passes, every view is closed first
            // and the target is opened by its guide id.
            if (OpenLevelLimitManager.CheckOpenState(panelId))
            {
                ViewManager.CloseAllView();
                UIGuideConst.openByUIGuideID(panelId);
            }
            else
            {
                CloseView();
            }
        }
        //取得当前属性和下一阶属性
        private void GetAtt(out string nowAtt, out string nextAtt)
        {
            var posList = RoleMode.Instance.equipPos;
            // Starting at uint.MaxValue lets the loop keep the smallest stren. With no slots, it
            // stays at that value.
            var lvl = uint.MaxValue;
            foreach (var item in posList)
            {
                if (item.stren < lvl)
                    lvl = item.stren;
            }
            SysStrenthVo vo = null;
            // Walks down to the nearest row whose att is not empty, or stops on a missing row.
            // Example: the lowest stren is 5, row 5 is empty and row 4 is filled, so vo is row 4
            // and lvl ends at 3.
            do
            {
                vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(lvl);
                lvl--;
            } while (vo != null && vo.att.Length == 0);
            nowAtt = GetTargetAtts(vo);
            // lvl went one step past the row used, so lvl + 1 is that row's level (4 in the
            // example). The next loop increments before it reads, so the search starts one level
            // above.
            var nextLvl = lvl + 1;//当前属性对应的强化等级
            do
            {
                nextLvl++;
                vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(nextLvl);
            } while (vo != null && vo.att.Length == 0);

            // Counts slots already at or above the next bonus level, for the progress count.
            int lowCount = 0;
            foreach (var item in posList)
            {
                if (item.stren >= nextLvl)
                    ++lowCount;
            }
            nextAtt = GetTargetAtts(vo,lowCount);
        }

        //获得属性文本
        private string GetTargetAtts(SysStrenthVo vo,int num = -1)
        {
            // A null row or an empty att gives the fallback word, so both labels always get text.
            if (vo == null || vo.att.Length == 0)
                return LanguageManager.GetWord("GotoTips_StrengView_100");
            int[][] att = vo.att;
            string msg = "[0ea4cf]" + string.Format(LanguageManager.GetWord("GotoTips_StrengView_200"),vo.strenlvl);
            // num is -1 for the current bonus, which gets no count. The next bonus shows
            // (num/total) with num in red.
            if (num >= 0)
                msg += "[8b7560]" + string.Format("({0}/{1})", string.Format("[ee0001]{0}[-]", num), RoleMode.Instance.equipPos.Count) + "\n";
            else
                msg = string.Format("[8b7560]{0}[-]", msg) + "\n";

            // The damage keys are preset to 0 so the lookups below cannot miss. For a repeated
            // key, the last value wins.
            Dictionary<PropertyConst, int> keyValues = new Dictionary<PropertyConst, int>();
            keyValues[PropertyConst.att_p_min] = 0;
            keyValues[PropertyConst.att_p_max] = 0;
            keyValues[PropertyConst.att_m_min] = 0;
            keyValues[PropertyConst.att_m_max] = 0;
            keyValues[PropertyConst.att_min] = 0;
            keyValues[PropertyConst.att_max] = 0;
            string tempAttr = string.Empty;
            foreach (int[] item in att)
            {
                PropertyConst key = (PropertyConst)item[0];
                if (item[1] == 0) continue;
                if (key == PropertyConst.att_p_max || key == PropertyConst.att_p_min || key == PropertyConst.att_m_max ||
                    key == PropertyConst.att_m_min || key == PropertyConst.att_max || key == PropertyConst.att_min)
                {
                    keyValues[key] = item[1];
                }
                else
                {
                    tempAttr += VoUtils.RoleAttrFormat(key, (uint)item[1], false, true, true, ":", string.Empty, string.Empty) + "\n";
                }
            }
            // Only the first non-zero pair is shown, checked in the order physical, magic, then
            // generic, as name:min-max under the max key's name.
            string tempHurt = string.Empty;
            //近战和法术强度要写在一起
            if (keyValues[PropertyConst.att_p_max] != 0 || keyValues[PropertyConst.att_p_min] != 0)
            {
                tempHurt = PlayerConst.getPropertyNameById(PropertyConst.att_p_max) + ":" + keyValues[PropertyConst.att_p_min] + "-" + keyValues[PropertyConst.att_p_max] + "\n";
            }
            else if (keyValues[PropertyConst.att_m_max] != 0 || keyValues[PropertyConst.att_m_min] != 0)
            {
                tempHurt = PlayerConst.getPropertyNameById(PropertyConst.att_m_max) + ":" + keyValues[PropertyConst.att_m_min] + "-" + keyValues[PropertyConst.att_m_max] + "\n";
            }
            else if (keyValues[PropertyConst.att_max] != 0 || keyValues[PropertyConst.att_min] != 0)
            {
                tempHurt = PlayerConst.getPropertyNameById(PropertyConst.att_max) + ":" + keyValues[PropertyConst.att_min] + "-" + keyValues[PropertyConst.att_max] + "\n";
            }
            return msg + tempHurt + tempAttr;
        }
	}
}
