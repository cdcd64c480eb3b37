/*
 * Shows a popup that compares the current constellation reborn tier with the next one. Init makes
 * the close button and the mask close the view, then calls showRebornTips. showRebornTips reads
 * the reborn levels from ConstellationMode and, once there are 12 entries, takes the lowest as the
 * current tier. It then fills two labels with text built by GetAttr from each tier's
 * SysStarDavidsVo row. openOtherView moves to another panel only when that panel's level limit is
 * open; otherwise it just closes this popup.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Constellation;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class StarhunView : BaseView<StarhunView>
{
    public override string url
    {
        get
        {
            return "UI/Constellation/StarhunView.assetbundle";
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
        this.FindInChild<Button>("btn_close").onClick = delegate {
            this.CloseView();
        };
        this.FindInChild<Button>("mask").onClick = delegate {
            this.CloseView();
        };
        this.showRebornTips();
    }

    /// <summary>
    /// Builds the NGUI colored text for tier lv: a header naming the tier, an optional "(num/12)"
    /// progress count when num is 0 or more, then one attack-range line and one line per other
    /// nonzero attribute. When equipList has fewer than 12 entries, lv 0 returns a fixed localized
    /// message, and lv 1 is shown using the tier-0 row.
    /// </summary>
    private string GetAttr(uint lv, int num = -1, bool isFullEquip = true)
    {
        string headerText = "0";
        if ((lv == 0) && (Singleton<ConstellationMode>.Instance.equipList.Count != 12))
        {
            return LanguageManager.GetWord("StarhunView_100");
        }
        if ((lv == 1) && (Singleton<ConstellationMode>.Instance.equipList.Count != 12))
        {
            lv--;
        }
        BaseDataMgr instance = BaseDataMgr.instance;
        // When no row exists for lv, the method returns a fixed localized message instead of
        // attributes.
        SysStarDavidsVo dataById = instance.GetDataById<SysStarDavidsVo>(lv);
        // All six attack bounds start at 0, so the checks after the loop can index them even when
        // the row lacks some of them.
        Dictionary<PropertyConst, uint> attackRange = new Dictionary<PropertyConst, uint>();
        attackRange[PropertyConst.att_p_min] = 0;
        attackRange[PropertyConst.att_p_max] = 0;
        attackRange[PropertyConst.att_m_min] = 0;
        attackRange[PropertyConst.att_m_max] = 0;
        attackRange[PropertyConst.att_min] = 0;
        attackRange[PropertyConst.att_max] = 0;
        if (dataById == null)
        {
            return LanguageManager.GetWord("StarhunView_200");
        }
        if (lv == 0)
        {
            headerText = "[0ea4cf]" + LanguageManager.GetWord("StarhunView_300");
        }
        else
        {
            headerText = "[0ea4cf]" + string.Format(LanguageManager.GetWord("StarhunView_400"), lv);
        }
        if (num >= 0)
        {
            // Example: lv 3 with num 5 gives the tier-3 header followed by "(5/12)" with the 5 in
            // red, then a newline. With num -1 the header is only recolored.
            headerText = headerText + "[8b7560]" + string.Format("({0}/{1})", string.Format("[ee0001]{0}[-]", num), 12) + "\n";
        }
        else
        {
            headerText = string.Format("[8b7560]{0}[-]", headerText) + "\n";
        }
        string otherText = string.Empty;
        string attackText = string.Empty;
        // Each entry holds the property id at index 0 and its value at index 2, and entries whose
        // value is 0 are skipped. Attack bounds are collected into attackRange; every other
        // property becomes its own line through VoUtils.GetAttrStr.
        foreach (uint[] attr in dataById.attr)
        {
            PropertyConst key = (PropertyConst) ((int) attr[0]);
            if (attr[2] != 0)
            {
                if ((((key != PropertyConst.att_p_max) && (key != PropertyConst.att_p_min)) && ((key != PropertyConst.att_m_max) && (key != PropertyConst.att_m_min))) && ((key != PropertyConst.att_max) && (key != PropertyConst.att_min)))
                {
                    otherText = otherText + VoUtils.GetAttrStr(attr, false) + "\n";
                }
                else
                {
                    attackRange[key] = attr[2];
                }
            }
        }
        // Only one attack pair is printed, checked in the order att_p, att_m, then att, so a row
        // with both att_p and att_m bounds shows only att_p. The line takes the max key's name,
        // e.g. min 100 and max 200 give "name:100-200".
        if ((attackRange[PropertyConst.att_p_max] != 0) || (attackRange[PropertyConst.att_p_min] != 0))
        {
            PropertyConst rangeKey = PropertyConst.att_p_max;
            attackText = attackText + PlayerConst.getPropertyNameById(rangeKey, true) + ":" + (attackRange[PropertyConst.att_p_min]) + "-" + (attackRange[PropertyConst.att_p_max]) + "\n";
        }
        else if ((attackRange[PropertyConst.att_m_max] != 0) || (attackRange[PropertyConst.att_m_min] != 0))
        {
            PropertyConst rangeKey = PropertyConst.att_m_max;
            attackText = attackText + PlayerConst.getPropertyNameById(rangeKey, true) + ":" + (attackRange[PropertyConst.att_m_min]) + "-" + (attackRange[PropertyConst.att_m_max]) + "\n";
        }
        else if ((attackRange[PropertyConst.att_max] != 0) || (attackRange[PropertyConst.att_min] != 0))
        {
            PropertyConst rangeKey = PropertyConst.att_max;
            attackText = attackText + PlayerConst.getPropertyNameById(rangeKey, true) + ":" + (attackRange[PropertyConst.att_min]) + "-" + (attackRange[PropertyConst.att_max]) + "\n";
        }
        // When there is an attack line, it comes before the other attribute lines.
        return (headerText + (string.IsNullOrEmpty(attackText) ? otherText : (attackText + otherText)));
    }

    /// <summary>
    /// Fills "attnow" with the current tier and "attnext" with the next one, then calls Reposition
    /// so the table lays out the two labels again at their new heights.
    /// </summary>
    private void showRebornTips()
    {
        List<uint> list;
        UITable table = this.FindInChild<UITable>("panel/Table");
        Transform transform = table.transform;
        list = Singleton<ConstellationMode>.Instance.getRebornAllLIst(null);
        uint lv = 0;
        // The current tier is the lowest reborn level across all 12 entries, e.g. levels 3, 5, 2
        // and so on give 2. With fewer than 12 entries it stays 0.
        if (list.Count == 12)
        {
            list.Sort();
            lv = list[0];
        }
        NGUITools.FindInChild<UILabel>(transform.gameObject, "attnow").text = this.GetAttr(lv, -1, true);
        // The next tier is one above the current one. reachedCount counts how many pieces already meet it,
        // for the "(n/12)" progress display.
        lv += 1;
        int reachedCount = 0;
        using (List<uint>.Enumerator enumerator = list.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                uint rebornLevel = enumerator.Current;
                if (rebornLevel >= lv)
                {
                    reachedCount++;
                }
            }
        }
        // At tier 1 without a full equipList, progress shows how many pieces are equipped. This
        // matches GetAttr, which shows tier-0 data in the same case.
        if ((lv == 1) && (Singleton<ConstellationMode>.Instance.equipList.Count != 12))
        {
            reachedCount = Singleton<ConstellationMode>.Instance.equipList.Count;
        }
        NGUITools.FindInChild<UILabel>(transform.gameObject, "attnext").text = this.GetAttr(lv, reachedCount, true);
        table.Reposition();
    }

    private void OnOk(GameObject go)
    {
        this.openOtherView(0x7e);
    }

    /// <summary>
    /// Checks panelId's level limit with tips enabled. When the panel is open, it closes every view
    /// and opens the panel through UIGuideConst; otherwise it closes only this popup.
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
            this.CloseView();
        }
    }
}
