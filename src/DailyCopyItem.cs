/*
 * Drives one selectable difficulty entry in a daily dungeon list. Init finds the child widgets and
 * hooks up the handlers. SetInfo fills in the stars and the lock state from config data and the
 * optional server record. OnStateChange pushes the selection into the daily-dungeon and copy
 * singletons. Init must run before SetInfo, and SetInfo must run before the toggle turns on,
 * because OnStateChange reads InfoVo and Index. For three activity keys, a team leader's selection
 * can also make the team change map.
 */
using System.Collections.Generic;
using com.game.data;
using PCustomDataType;
using com.game.module.test;
using com.game.module.Team;
using Com.Game.Module.Copy;
using UnityEngine;
using com.game.vo;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.Public.Message;
using com.game.manager;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class DailyCopyItem:MonoBehaviour
{

    private UIWidgetContainer mask; 
    private  UILabel openLvl;
    private List<UISprite>  Starlist = new List<UISprite>();
    private UISprite Level;
    private GameObject star;
    private UIToggle tog;

    private int Index;
    private uint MapID;
    SysDailyActivityDungeonVo InfoVo;
    PDungeonDailyInfo pdInfo;
    /// <summary>
    /// Eight localized difficulty names. SetInfo reads entry index - 1 to name the previous
    /// difficulty, so a locked entry's index must stay within 1 to 8 for that lookup.
    /// </summary>
    private string[] LevelGroup = new string[] { LanguageManager.GetWord("MaterialCopyView_200"), LanguageManager.GetWord("MaterialCopyView_300"), LanguageManager.GetWord("MaterialCopyView_400"), LanguageManager.GetWord("MaterialCopyView_500"), LanguageManager.GetWord("MaterialCopyView_600"), LanguageManager.GetWord("MaterialCopyView_700"), LanguageManager.GetWord("MaterialCopyView_800"), LanguageManager.GetWord("MaterialCopyView_900") };
    public void Init()
    {
        tog = NGUITools.FindInChild<UIToggle>(this.gameObject, null);
        mask = NGUITools.FindInChild<UIWidgetContainer>(this.gameObject, "Mask");
        Level = NGUITools.FindInChild<UISprite>(this.gameObject, "Level");
        openLvl = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_name");
        star = NGUITools.FindChild(this.gameObject, "starList");
        // Looks up exactly three star sprites by the child names "0", "1" and "2". SetStar
        // iterates this list, so its length caps the stars shown.
        for (int i = 0; i < 3; i++)
        {
            UISprite sp = NGUITools.FindInChild<UISprite>(star, i.ToString());
            Starlist.Add(sp);
        }
        tog.onStateChange = OnStateChange;
        mask.onClick = OnMaskClick;


    }
    /// <summary>
    /// 解锁按钮响应
    /// </summary>
    private void OnMaskClick(GameObject go)
    {
        MessageManager.Show(LanguageManager.GetWord("MaterialCopyView_100"));
    }
    public void OnStateChange(bool state)
    {
        if (state)
        {
            SysMapVo mapvo = BaseDataMgr.instance.GetMapVo(InfoVo.map_id[Index]);
            // Sends the map's memo1 to the daily-dungeon mode under code 8. The grade follows
            // under code 9 at the end, unless a team branch returns first.
            Singleton<DailyDungeonMode>.Instance.DataUpdateWithParam(8, mapvo.memo1);
            int grade = 0;
            if (pdInfo != null)
            {
                grade = pdInfo.grade;
            }
            else
            {
                grade = 0;
            }
            //记录选中时地图变量
            Singleton<CopyMode>.Instance.NowTeamToMap = InfoVo.map_id[Index];
            //判断是否为团队帮派本
            if (InfoVo.unikey == 137 || InfoVo.unikey == 321 || InfoVo.unikey==323)
            {
                if (Singleton<TeamMode>.Instance.MyTeamInfo != null && Singleton<TeamMode>.Instance.IsLeader())
                {
                    // If the team already targets this map, the method returns here and the grade
                    // update under code 9 is skipped.
                    if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId == mapvo.id)
                        return;
                    // While isChangeMap is false, the first selection only sets the flag and
                    // returns. A later selection then sends ChangeMap with the map id, its level
                    // and the team's max level. Nothing in this class resets the flag.
                    if (!Singleton<CopyMode>.Instance.isChangeMap)
                    {
                        Singleton<CopyMode>.Instance.isChangeMap = true;
                        return;
                    }
                    else
                    {
                        Singleton<TeamControl>.Instance.ChangeMap((uint)mapvo.id, (ushort)mapvo.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
                    }
                }
                
            }
            Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode>.Instance.DataUpdateWithParam(9, grade);

        }
    }
    public void SetInfo(int index, SysDailyActivityDungeonVo vo, bool isPassLast, PCustomDataType.PDungeonDailyInfo info = null)
    {


        Index = index;
        InfoVo = vo;
        if (info != null)
        {
            pdInfo = info;
        }
        else
        {
            pdInfo = null;
        }
        
         
        // Without a server record, MapID is zero and all stars are unlit. Otherwise MapID comes
        // from the config's map list at this index.
        if (info == null)
        {
            MapID = 0;
            SetStar(0);
        }
        else
        {
            MapID = vo.map_id[index];
            SetStar(info.grade);
        }
        // There are three outcomes. If the player's level is too low, red required-level text is
        // shown. If the level is met but the previous difficulty is not cleared, the mask and its
        // collider stay on, so clicks reach OnMaskClick. If both conditions are met, the mask and
        // collider are disabled. Index 0 keeps the generic text when locked.
        if (MeVo.instance.Level >= vo.need_lvl[index])
        {
            openLvl.color = Color.white;
            openLvl.text = LanguageManager.GetWord("MaterialCopyView_1000");
            if (isPassLast) // 上一难已通关
            {
                mask.SetActive(false);
                mask.gameObject.GetComponent<BoxCollider>().enabled = false;
                openLvl.text = LanguageManager.GetWord("MaterialCopyView_1100");
            }
            else
            {
                mask.SetActive(true);
                mask.gameObject.GetComponent<BoxCollider>().enabled = true;
                if (index != 0)
                    openLvl.text = LanguageManager.GetWord("MaterialCopyView_1200") + LevelGroup[index - 1] + LanguageManager.GetWord("MaterialCopyView_1300");
            }
        }
        else
        {
            mask.SetActive(true);
            mask.gameObject.GetComponent<BoxCollider>().enabled = true;
            openLvl.text = "[ee0001]" + Changelvl(vo.need_lvl[index])+ LanguageManager.GetWord("MaterialCopyView_1400");
        }
    }
    private void SetStar(int grade)
    {
        for (int i = 0; i < Starlist.Count; i++)
        {
            UISprite starsp = Starlist[i];
            // Worked example: grade 2 lights stars 0 and 1 with "star02" and leaves star 2 as
            // "star01". A grade above 3 lights all three.
            if (i < grade)
                starsp.spriteName = "star02";
            else
            {
                starsp.spriteName = "star01";
            }
        }
    }
    /// <summary>
    /// 计算等级的方法
    /// </summary>
    /// <param name="lvl"></param>
    public string Changelvl(int lvl)
    {
        // Levels above 100 split into q = lvl / 100 and c = lvl % 100. For example, 250 gives "2"
        // + word 1500 + "50" + word 1600. An exact multiple such as 300 gives "2" + word 1700,
        // using q - 1. Nonzero values up to 100 give the number plus word 1800. Zero returns an
        // empty string.
        int q = 0, c = 0;
        if (lvl != 0)
        {
            if (lvl > 100)
            {
                q = lvl / 100;
                c = lvl % 100;
                if (c != 0)
                {
                    return q.ToString() + LanguageManager.GetWord("MaterialCopyView_1500") + c.ToString() + LanguageManager.GetWord("MaterialCopyView_1600");
                }
                else
                {
                    int cc = q - 1;
                    return cc.ToString() + LanguageManager.GetWord("MaterialCopyView_1700");
                }
            }
            else if (lvl <= 100)
            {
                return lvl.ToString()+ LanguageManager.GetWord("MaterialCopyView_1800");
            }
        }
        return string.Empty;
    }
}
