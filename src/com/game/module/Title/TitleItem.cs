/*
 * Fills one row of the title list from a SysTitleVo: the icon, the name tinted by its border
 * colour, the requirement text, a duration or spending line, a combat-power bonus and up to two
 * columns of attribute bonuses. SetData looks up the child widgets on its own GameObject each time
 * it is called, so it works on a component that was just added. It also stores the title and
 * sub-view type, which UpdateCosumeDiam and Update read later. Update rewrites the description
 * every half second while the title is in RoleMode's timed list, so a countdown replaces whatever
 * SetData wrote.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using System;
using com.game.vo;

namespace com.game.Module.Title
{
  public class TitleItem : MonoBehaviour
{
    private GameObject obj;
    private UISprite spTitle;
    private UILabel labTitle;
    private UILabel labNeed;
    private UILabel labDesc;
    private UILabel labValue1;
    private UILabel labValue2;
    private UILabel labZhanli;
    /// <summary>
    /// Matches SetData's default; UpdateCosumeDiam writes only while this is consume.
    /// </summary>
    private SubViewType subViewType = SubViewType.consume;
    /// <summary>
    /// Kept from the last non-null SetData call so that Update can match the title against
    /// RoleMode's timer list.
    /// </summary>
    private SysTitleVo curTitleVoNew;
    /// <summary>
    /// Time.time threshold that limits Update's refresh to once every 0.5 s.
    /// </summary>
    private float nextUpdateTime = 0.0f;

    private UISprite mask;
 
    /// <summary>
    /// Looks up the same named children as SetData, but under a given object rather than this
    /// component's own.
    /// </summary>
    public TitleItem(GameObject obj) {
        this.obj = obj;       

        this.spTitle = NGUITools.FindInChild<UISprite>(obj, "title");
        this.labTitle = NGUITools.FindInChild<UILabel>(obj, "name");
        this.labNeed = NGUITools.FindInChild<UILabel>(obj, "need");
        this.labDesc = NGUITools.FindInChild<UILabel>(obj, "time");
        this.labValue1 = NGUITools.FindInChild<UILabel>(obj, "value1");
        this.labValue2 = NGUITools.FindInChild<UILabel>(obj, "value2");
        this.labZhanli = NGUITools.FindInChild<UILabel>(obj, "zhanli");

        this.mask = NGUITools.FindInChild<UISprite>(obj, "mask");
    }

    public void SetData(SysTitleVo curTitleVo,SubViewType subViewType= SubViewType.consume)
    {
        obj = this.gameObject;

        spTitle = NGUITools.FindInChild<UISprite>(obj, "title");
        labTitle = NGUITools.FindInChild<UILabel>(obj, "name");
        labNeed = NGUITools.FindInChild<UILabel>(obj, "need");
        labDesc = NGUITools.FindInChild<UILabel>(obj, "time");
        labValue1 = NGUITools.FindInChild<UILabel>(obj, "value1");
        labValue2 = NGUITools.FindInChild<UILabel>(obj, "value2");
        labZhanli = NGUITools.FindInChild<UILabel>(obj, "zhanli");

        this.mask = NGUITools.FindInChild<UISprite>(obj, "mask");

        // A null title leaves the widgets looked up but unchanged, and the title stored by any
        // earlier call stays in place.
        if (curTitleVo==null)
        {
            return;
        }

        this.subViewType = subViewType;

        curTitleVoNew = curTitleVo;

        // The mask shows on titles the role does not own, that is, titles whose id is missing from
        // RoleMode.titleList.
        NGUITools.SetActive(mask, !Singleton<RoleMode>.Instance.titleList.Contains((uint)curTitleVo.id));

        spTitle.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
        spTitle.IsGray = false;
        spTitle.spriteName = curTitleVo.res_id.ToString();
        spTitle.MakePixelPerfect();
        labTitle.text = curTitleVo.name;
        // border_color is parsed into integers and each is divided by 256, so "128,64,0" gives
        // roughly (0.5, 0.25, 0); at least three values are indexed.
        int[] colors = StringUtils.GetArrayStringToInt(curTitleVo.border_color);
        labTitle.color = new Color(colors[0] / 256f, colors[1] / 256f, colors[2] / 256f, 254f / 256f);
       
        labNeed.text = string.Format("[5e4641]{0}[-]", curTitleVo.intro);
        labDesc.text = string.Empty;

        // 限时称号 剩余时间
        if (curTitleVo.last_time > 0)
        {
            // Timed titles that already have an entry in titleTimeInfo get no text here; Update
            // fills in their countdown instead.
            bool isFind = false;
            // 在时间列表里看有没有
            foreach (var item in Singleton<RoleMode>.Instance.titleTimeInfo)
            {
                if (item.key == curTitleVo.id)
                {
                    isFind = true;
                }
            }
            // 如果没找到 那就是没激活
            if (isFind == false)
            {
                labDesc.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("TitleView_300"));
                // 整天
                if (curTitleVo.last_time % 86400 == 0)
                {
                    // A duration that divides evenly by 86400 seconds is shown as whole days, so
                    // 172800 gives 2 in the TitleView_400 format; any other duration is formatted
                    // by TimeUtil.
                    labDesc.text += string.Format("[5e4641]{0}[-]", string.Format(LanguageManager.GetWord("TitleView_400"), curTitleVo.last_time / 86400));
                }
                else
                {
                    labDesc.text += string.Format("[5e4641]{0}[-]", TimeUtil.GetTimeDdHhmmss2(curTitleVo.last_time));
                }
            }

        }
        else if (subViewType == SubViewType.consume)
        {
            // Titles without a time limit show the total spending line in the consume view.
            UpdateCosumeDiam();
        }
        else
        {
            labDesc.text = string.Empty;
        }
    
        // A capacity of 0 hides the power label rather than showing +0.
        if (curTitleVo.capacity == 0)
        {
            NGUITools.SetActive(labZhanli, false);
        }
        else
        {
            NGUITools.SetActive(labZhanli, true);
            labZhanli.text = "+" + curTitleVo.capacity;
        }

        // Each attr entry is read as a triple: attribute id, kind flag and amount.
        int[][] values = StringUtils.GetArrayStringToInt2(curTitleVo.attr);
        labValue2.text = labValue1.text = string.Empty;

        for (int i = 0; i < values.Length; i++)
        {
            int[] pair = values[i];
            UILabel curLab;
            // The first two entries go to labValue1 and any further entries to labValue2, one per
            // line.
            if (i < 2)
            {
                curLab = labValue1;
            }
            else
            {
                curLab = labValue2;
            }

            curLab.text += string.Format("[5e4641]{0}[-]", VoUtils.GetRoleAttr(pair[0]));

            // Kind 0 is a flat amount; any other kind is hundredths of a percent, so 250 shows
            // +2.5%.
            if (pair[1] == 0)
            {
                curLab.text += string.Format("[1aba00]{0}[-]", "+" + pair[2] + "\n");
            }
            else
            {
                curLab.text += string.Format("[1aba00]{0}[-]", "+" + (pair[2]*1.0f) / 100f + "%\n");
            }
        }      
    }

    private void UpdateCosumeDiam()
    {
        if (subViewType == SubViewType.consume)
        {
            // Totals above 1,000,000 are divided by 10000 and followed by the TitleView_700 word,
            // so 2,500,000 shows 250; smaller totals are printed as they are.
            labDesc.text = string.Format("[5e4641]{0}[-]", string.Format(LanguageManager.GetWord("TitleView_600"), MeVo.instance.consumeDiam > 1000000.0f ? (MeVo.instance.consumeDiam / 10000) + LanguageManager.GetWord("TitleView_700") : MeVo.instance.consumeDiam.ToString()));
        }
    }

    public void Update()
    {
        if (Time.time >= nextUpdateTime)
        {

            // The next slot is set before the null check, so even with no data the check runs at
            // most once every 0.5 s.
            nextUpdateTime = Time.time + 0.5f;
            if (curTitleVoNew == null || gameObject == null || labDesc == null)
            {
                return;
            }
            // 找到正在限时的称号
            foreach (var item in Singleton<RoleMode>.Instance.titleTimeInfo)
            {
                // Only titles with a running timer are rewritten; item.val is cast to int for the
                // countdown.
                if (item.key == curTitleVoNew.id)
                {
                    labDesc.text = string.Format("[1aba00]{0}[-]", LanguageManager.GetWord("TitleView_500"));
                    labDesc.text += string.Format("[5e4641]{0}[-]", TimeUtil.GetTimeDdHhmmss((int)item.val));
                }
            }



        }
    }
}
}
