/*
 * Drives one row of the daily activity list from its SysDailyActivityVo. The constructor hides the
 * row, finds its child widgets, registers tips, wires the join button to
 * ExperienceView.ItemOnClick, fills the reward icon and the level or time label, and then shows
 * the row again. UpdateLiveness redraws the count labels and the gou marker from
 * ExperienceMode.Infos and DailyDungeonMode, and stores DoubleTimeState and
 * isDailyCopyCanShowRedTips. Update refreshes the gou marker, button caption, over sprite and
 * timer text each time it is called. It does nothing for rows whose level requirement was unmet at
 * construction.
 */
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.game.data;
using com.game.module.RoleReborn;
using Com.Game.Module.Arena;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.net;
using static com.game.AppNet;
using Assets.Scripts.com.game.module.MapView;
using Com.Game.Module.SummonBoss;
using com.game.module.Experience;
using Com.Game.Module.ActivitySystem;
using com.game.Public.UICommon;
using Com.Game.Module.Copy;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.ZiFu;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using Com.Game.Utils;
using com.game.sound;
using com.game.consts;
using Com.Game.Module.Tips;


[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ExperienceItem
{
    /// <summary>
    /// The same "gou" child that UpdateLiveness and SetRemain look up by name; Update toggles it
    /// through this field.
    /// </summary>
    public GameObject gou;

    private UILabel timeLab;

    public int id;

    private SysDailyActivityVo vo;

    /// <summary>
    /// Computed once in the constructor, so a level gained later does not re-enable Update for this
    /// row.
    /// </summary>
    bool isNoLvl;

    public GameObject item;

    public Button btnUc;

    public GameObject m_xianshi;

    public UISprite btn_hhhd;

    private UISprite over;
    private bool isDailyCopyCanShowRedTips;
    private UIWidgetContainer bg;

    /// <summary>
    /// Set by UpdateLiveness for ids 181 and 178 and combined with ExperienceMode.CheckIsOpen in
    /// Update to show gou.
    /// </summary>
    private bool DoubleTimeState;

    /// <summary>
    /// Public countdown value; this class only decrements it, one step per showTime call.
    /// </summary>
    public int time_end;

    string startStr = LanguageManager.GetWord("ExperienceItem_1000");

    string str2 = LanguageManager.GetWord("ExperienceItem_1100");

    /// <summary>
    /// Selects the countdown prefix: 0 uses str2, and any other value uses startStr.
    /// </summary>
    public byte curState;

    public ExperienceItem(SysDailyActivityVo vo, GameObject titem)
    {
        // The row stays hidden while it is filled in and is shown again at the end of the
        // constructor.
        titem.SetActive(false);
        this.vo = vo;
        this.id = vo.id;
        this.item = titem;

        bg = NGUITools.FindInChild<UIWidgetContainer>(titem, "bg");

        Singleton<TipsManager>.Instance.regiestActivityTips(vo, bg);

        m_xianshi = NGUITools.FindChild(titem, "xianshi");
        m_xianshi.SetActive(false);

        btnUc = NGUITools.FindInChild<Button>(titem, "join");
        btnUc.onClick = (GameObject obj) =>
        {
            Singleton<ExperienceView>.Instance.ItemOnClick(this);

        };

        // The v0 count label is hidden only for id 330.
        NGUITools.SetActive(NGUITools.FindInChild<UILabel>(titem, "v0"), vo.id != 330);

        btn_hhhd = NGUITools.FindInChild<UISprite>(btnUc.gameObject, "hhhd");
        NGUITools.SetActive(btn_hhhd, false);

        over = NGUITools.FindInChild<UISprite>(titem, "over");
        NGUITools.SetActive(over, false);

        btnUc.gameObject.SetActive(true);

        // Must stay after btnUc, btn_hhhd, over and m_xianshi are found, because UpdateLiveness
        // and SetRemain use them. gou and timeLab are not needed yet, since those methods find gou
        // by name.
        UpdateLiveness();

        // This local hides the item field and refers to the reward slot "item/0" inside the row.
        GameObject item = NGUITools.FindChild(titem, "item/0");
        ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
        container.setTipsActive(false);
        container.setGoods((uint)vo.icon, 0, true);
        container.updateGoodsSprite(true);
        item.SetActive(true);

        this.gou = NGUITools.FindChild(titem, "gou");

        timeLab = NGUITools.FindInChild<UILabel>(titem, "time");

        // Example: an open level of 120 with the player at 110 sets isNoLvl, and the time label
        // turns red with the required level text instead of vo.info.
        int needLevel = OpenLevelLimitManager.GetOpenLevel(id);
        isNoLvl = MeVo.instance.Level < needLevel;
        NGUITools.SetActive(timeLab, true);
        if (isNoLvl)
        {
            timeLab.color = ColorConst.RED_COLOR;
            timeLab.text = Singleton<RoleRebornMode>.Instance.GetShowLv(needLevel) + LanguageManager.GetWord("ExperienceItem_1400");
        }
        else
        {
            timeLab.color = ColorConst.Color4_color;
            timeLab.text = vo.info;
            // An info value of "0" is replaced by a localized word rather than shown as is.
            if (vo.info == "0")
            {
                timeLab.text = LanguageManager.GetWord("ExperienceItem_1500");
            }
        }
        titem.SetActive(true);
    }

    /// <summary>
    /// Returns true only for a fixed set of ten activity ids, whose values id 330 adds into its own
    /// progress.
    /// </summary>
    bool checkIsMaterialCopy(PCustomDataType.PLiveness vo)
    {
        if (vo.id == 53 || vo.id == 320 || vo.id == 322 || vo.id == 318 || vo.id == 326 || vo.id == 319 || vo.id == 137 || vo.id == 321 || vo.id == 324 || vo.id == 323)
        {
            return true;
        }

        return false;
    }

    public void UpdateLiveness()
    {
        // Count and value default to 0 when ExperienceMode has no entry for this id.
        int count = 0;
        int tempCount = 0;
        if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
        {
            PCustomDataType.PLiveness info = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
            count = info.count;
            tempCount = info.value;
        }

        // Example: with its own value 1 and entries 53 (value 2) and 320 (value 3), tempCount
        // becomes 6 and v1 shows 6/max.
        if (vo.id == 330)
        {
            foreach (var item in Singleton<ExperienceMode>.Instance.Infos.Values)
            {
                if (checkIsMaterialCopy(item))
                {
                    tempCount += item.value;
                }
            }
        }

        NGUITools.SetActive(btn_hhhd, false);
        if (vo.id == 108)
        {
            NGUITools.SetActive(btn_hhhd, Singleton<ZiFuMode>.Instance.ShowFinishHHHD());
        }
        NGUITools.FindChild(item, "gou").SetActive(false);
        NGUITools.FindInChild<UILabel>(item, "title").text = vo.name;
        m_xianshi.SetActive(vo.is_limit != 0);
        // Shows tempCount/max when max is above 0, otherwise a localized word; the bracketed tags
        // are NGUI color markup, and [-] ends a color.
        NGUITools.FindInChild<UILabel>(item, "v1").text = "[8b7560]" + LanguageManager.GetWord("ExperienceItem_400") +
            (vo.max > 0 ? string.Format("[5e4641]{0}[-]", tempCount + "/" + vo.max) : LanguageManager.GetWord("ExperienceItem_500"));

        // The branches are checked in order: experience dungeon, gold dungeon, other daily
        // dungeon, then everything else. The first two take their counts from DailyDungeonMode's
        // remaining values instead of count.
        if (Singleton<DailyDungeonMode>.Instance.IsExpDungeon(vo.id))
        {
            SetRemain(Singleton<DailyDungeonMode>.Instance.remainExp);
        }
        else if (Singleton<DailyDungeonMode>.Instance.IsGoldDungeon(vo.id))
        {
            SetRemain(Singleton<DailyDungeonMode>.Instance.remainGold);
        }
        else if (Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(vo.id))
        {

            // Example: with limit 3 and count 2 on an unlocked activity, gou is shown; at count 3
            // it is hidden.
            if (vo.limit > count && OpenLevelLimitManager.CheckOpenState(vo.id))
            {
                isDailyCopyCanShowRedTips = true;
            }
            else
            {
                isDailyCopyCanShowRedTips = false;
            }
            if (Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(vo.id))
                NGUITools.FindChild(item, "gou").SetActive(isDailyCopyCanShowRedTips);
            NGUITools.FindInChild<UILabel>(item, "v0").text = "[8b7560]" + vo.times + ": " + (vo.limit > 0 ? string.Format("[5e4641]{0}[-]", count + "/" + vo.limit) : LanguageManager.GetWord("ExperienceItem_300"));

            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                PCustomDataType.PLiveness curVO = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                // The row is marked over and its button hidden only when count equals limit
                // exactly and DailyDungeonMode asks for it.
                if (vo.limit > 0 && curVO.count == vo.limit && Singleton<DailyDungeonMode>.Instance.IsNeedShowOver(vo.id))
                {
                    NGUITools.SetActive(over, true);
                    btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
                    btnUc.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Id 62 sets gou here and also needs ExperienceMode.CheckIsOpen. Ids 181 and 178 only
            // store DoubleTimeState, which Update later combines with the open check.
            if (id == 62 || id == 181 || id == 178)
            {
                if (id == 62)
                {
                    if (vo.limit > count && OpenLevelLimitManager.CheckOpenState(id) && ExperienceMode.CheckIsOpen(62))
                    {
                        NGUITools.FindChild(item, "gou").SetActive(true);
                    }
                    else
                    {
                        NGUITools.FindChild(item, "gou").SetActive(false);
                    }
                }
                else
                {
                    if (vo.limit > count && OpenLevelLimitManager.CheckOpenState(id))
                    {
                        DoubleTimeState = true;
                    }
                    else
                    {
                        DoubleTimeState = false;
                    }
                }
            }

            NGUITools.FindInChild<UILabel>(item, "v0").text = "[8b7560]" + vo.times + ": " + (vo.limit > 0 ? string.Format("[5e4641]{0}[-]", count + "/" + vo.limit) : LanguageManager.GetWord("ExperienceItem_300"));
        }
    }


    public void Update()
    {
        if (isNoLvl)
        {
            return;
        }

        // Rows that are not daily dungeons get over hidden and the button shown on every call; the
        // completion check at the end may hide them again in the same call.
        if (!Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(vo.id))
        {
            NGUITools.SetActive(over, false);
            btnUc.gameObject.SetActive(true);
        }

        // Ids 18 and 280 take their gou state from other modes; every other id depends on
        // ExperienceMode.CheckIsOpen, with extra conditions for 181, 178 and 365.
        if (id != 18 && id != 280)
        {
            if (id == 181 || id == 178)
            {
                gou.SetActive(ExperienceMode.CheckIsOpen(id) && DoubleTimeState);
            }
            else if (id == 365)
            {
                gou.SetActive(ExperienceMode.CheckIsOpen(id) && !Singleton<MemoryStreamMode>.Instance._IsMemoryPass);

            }
            else
            {
                gou.SetActive(ExperienceMode.CheckIsOpen(id));
            }
        }
        else if (id == 18)
        {
            // The arena row shows gou if any one of the three arena flags is set.
            gou.SetActive(Singleton<ArenaMode>.Instance.isShowHistoryRed || Singleton<ArenaMode>.Instance.CanGet || Singleton<ArenaMode>.Instance.IsChallengVal);
        }
        else if (id == 280)
        {
            gou.SetActive(Singleton<CopyPointMode>.Instance.ShowTips || Singleton<RoleRebornMode>.Instance.ShowCollegeReborn);
        }

        // Limited-time rows show the _600 caption unless the activity is open now. Id 74 shows the
        // next boss time, and id 189 runs the countdown.
        if (vo.is_limit == 1)
        {
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
            if (ExperienceMode.CheckIsOpen(id))
            {
                btnUc.label.text = LanguageManager.GetWord("ExperienceItem_700");
            }
            NGUITools.SetActive(timeLab, true);
            if (vo.id == 74)
            {
                timeLab.text = Singleton<ExperienceMode>.Instance.NextOpenTime_Random_BOSS;
            }
            else if (vo.id == 189)
            {
                showTime();
            }
        }
        else
        {
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_700");
        }

        // Only ids 10003, 10004, 10006 and 10007 are marked over here, and only when count equals
        // a positive limit; id 280 is left as it is.
        if (!Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(vo.id) && Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
        {
            var curVO = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
            if (id == 280)
            {
                return;
            }
            if (vo.limit > 0 && curVO.count == vo.limit)
            {
                if (vo.id == 10003 || vo.id == 10004 || vo.id == 10007 || vo.id == 10006)
                {
                    NGUITools.SetActive(over, true);
                    btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
                    btnUc.gameObject.SetActive(false);
                }

            }
        }
    }

    /// <summary>
    /// Here remain is the number of uses left, and the shown count is the used amount. Example:
    /// limit 5 and remain 2 show 3/5. gou needs a nonzero remain and the open level to be reached.
    /// </summary>
    internal void SetRemain(uint remain)
    {
        if (remain != 0 && OpenLevelLimitManager.GetOpenLevel(vo.id) <= MeVo.instance.Level)
        {
            NGUITools.FindChild(item, "gou").SetActive(true);
        }
        else
        {
            NGUITools.FindChild(item, "gou").SetActive(false);
        }
        NGUITools.FindInChild<UILabel>(item, "v0").text = "[8b7560]" + vo.times + ": " + (vo.limit > 0 ? string.Format("[5e4641]{0}[-]", ((vo.limit - remain) + "/" + vo.limit)) : LanguageManager.GetWord("ExperienceItem_300"));

        // When nothing remains and a limit exists, the row is marked over and the button hidden.
        // Otherwise the button is restored, so the row recovers when remain rises.
        if (vo.limit > 0 && remain == 0)
        {
            NGUITools.SetActive(over, true);
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
            btnUc.gameObject.SetActive(false);
        }
        else
        {
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_700");
            NGUITools.SetActive(over, false);
            btnUc.gameObject.SetActive(true);
        }
    }

    private void showTime()
    {
        // Decrements before checking. Example: time_end 1 becomes 0 and shows "00:00:00"; at 2 it
        // becomes 1 and shows the prefix plus the formatted time.
        time_end--;

        if (time_end <= 0)
        {
            timeLab.text = "00:00:00";
            return;
        }
        string prefix = curState == 0 ? str2 : startStr;

        timeLab.text = prefix + com.game.utils.TimeUtil.GetTimeDdHhmmNew(time_end);
    }
}

namespace com.game.module.Experience
{
    /// <summary>
    /// Pairs an int type with a bool state; the constructor only stores the two values.
    /// </summary>
    public class ExperienceActBtnUpdateEvent
    {
        public int type;
        public bool state;
        public ExperienceActBtnUpdateEvent(int type, bool state)
        {
            this.type = type;
            this.state = state;
        }
    }
}
