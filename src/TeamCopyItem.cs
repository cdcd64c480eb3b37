/*
 * Drives one entry in a team dungeon list. Init looks up the child widgets once and wires the
 * click handlers, then Set fills them from a PTeamDungeon record plus the map and dungeon tables.
 * Set decides IsOpen from two TeamCopyMode checks. That flag chooses between a live layout showing
 * fight capacity and remaining runs, and a greyed layout showing the failure tip. Clicks reuse
 * this state: an open entry passes itself to TeamCopyMode with update code 21, and a closed one
 * shows the stored tip. Selected toggles the highlight and, for a team leader, may ask TeamControl
 * to move the team to this map.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.map;
using com.game.consts;
using com.game.utils;
using XLua;
using PCustomDataType;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Manager;
using Com.Game.Module.Copy;
using com.game.module.Team;


[Hotfix(HotfixFlag.Stateless)]
public class TeamCopyItem : MonoBehaviour
{
    private Camera uiCamera;

    private SysTeamDungeonVo _TeamCopyVo;
    private Button btnFirstKill;
    private UILabel labMapName;
    private UILabel labCondition;
    private UILabel labFight;
    private UILabel labTime;
    private List<ItemContainer> rewards;
    private List<MonsterContainer> monsters;
    private UISprite sprSelect;
    private Button btnCopy;

    private bool _IsOpen;

    /// <summary>
    /// Set overwrites this with the map's fight_capacity, so the 100 only stands until Set has run.
    /// </summary>
    public int NeedFight = 100;
    private bool isInit = false;
    public uint MapID;
    /// <summary>
    /// Holds the message from the last open check that ran in Set; CopyItemOnClick shows it when
    /// the entry is closed.
    /// </summary>
    private string tip = string.Empty;


    //所有属性设置－获取
    
    public SysTeamDungeonVo TeamCopyVo
    {
        get { return _TeamCopyVo; }
        set { _TeamCopyVo = value; }
    }
    
    public bool IsOpen
    {
        get { return _IsOpen; }
        set { _IsOpen = value; }
    }
    
    public void Init()
    {
        // After the first full run every call lands here, so Set can call Init each time without
        // finding widgets or adding containers again; only IsOpen is reset.
        if (isInit)
        {
            isInit = true;
            IsOpen = false;
            return;
        }

        uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
        btnFirstKill = NGUITools.FindInChild<Button>(gameObject, "firstkill");
        btnFirstKill.onClick = FirstKillOnClick;
        btnCopy = gameObject.GetComponent<Button>();
        btnCopy.onClick = CopyItemOnClick;
        labMapName = NGUITools.FindInChild<UILabel>(gameObject, "mapname");
        labCondition = NGUITools.FindInChild<UILabel>(gameObject, "condition");
        labFight = NGUITools.FindInChild<UILabel>(gameObject, "fight");
        labTime = NGUITools.FindInChild<UILabel>(gameObject, "time");
        sprSelect = NGUITools.FindInChild<UISprite>(gameObject, "selected");
        NGUITools.SetActive(sprSelect, false);

        this.rewards = new List<ItemContainer>();
        this.monsters = new List<MonsterContainer>();

        // Slots are numbered 1 to 3 in the prefab ("monster1/touxiang", "item1" and so on), so
        // each list ends up with three entries in slot order.
        for (int i = 1; i <= 3; i++)
        {
            var m = NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(gameObject, "monster" + i + "/touxiang"));
            m.Init();
            monsters.Add(m);

            var go = NGUITools.FindChild(gameObject, "item" + i);
            var reward = NGUITools.AddMissingComponent<ItemContainer>(go);
            reward.initContainer();
            rewards.Add(reward);
        }
        isInit = true;
        IsOpen = false;
    }

    public void Set(PCustomDataType.PTeamDungeon info)
    {
        // Widgets must exist before anything below touches them; past the first call this only
        // resets IsOpen.
        Init();

        gameObject.SetActive(true);

        MapID = info.id;
        SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(info.id);
        TeamCopyVo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(info.id);

        NeedFight = mapVo.fight_capacity;

        tip = string.Empty;
        IsOpen = false;
        // Both checks write tip. Because && short-circuits, a level failure keeps the level
        // message, and the second check runs and overwrites tip only when the level check passes.
        if (Singleton<TeamCopyMode>.Instance.lvEnough(info.id, out tip)
            && Singleton<TeamCopyMode>.Instance.preMapFinished(info.id, out tip))
        {
            IsOpen = true;
        }

        labMapName.text = mapVo.name;

        // reward_show is parsed into ids; with two ids and three slots, slots 0 and 1 get those
        // goods and slot 2 gets the empty icon.
        int[] rewardsId = StringUtils.GetArrayStringToInt(TeamCopyVo.reward_show);

        for (int i = 0; i < rewards.Count; i++)
        {

            if (rewardsId.Length > i)
            {
                Singleton<ItemManager>.Instance.InitItem(rewards[i], (uint)rewardsId[i], ItemType.BaseGoods, true);
                rewards[i].setGoods((uint)rewardsId[i], 0, true);
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(rewards[i], Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods, true);
            }
        }

        int[] monsterID = StringUtils.GetArrayStringToInt(TeamCopyVo.mon);

        // Monster slots past the parsed ids are hidden rather than blanked, e.g. one id shows the
        // first monster and hides the other two.
        for (int i = 0; i < monsters.Count; i++)
        {
            if (monsterID.Length > i)
            {
                monsters[i].SetActive(true);
                monsters[i].setMonster((uint)monsterID[i], ViewLayer.TopUILabyer, true);
            }
            else
            {
                monsters[i].SetActive(false);
            }
        }

        if (IsOpen)
        {
            ShowSpriteGray(false);
            NGUITools.SetActive(labCondition, false);
            NGUITools.SetActive(labFight, true);
            labFight.text = ColorConst.Color4Text(LanguageManager.GetWord("TeamCopyItem_100")) + ColorConst.Color1Text(NeedFight.ToString());
            NGUITools.SetActive(labTime, true);
            // Shows remaining runs over the total: totalTimes 3 and useTimes 1 gives "2/3".
            labTime.text = ColorConst.Color4Text(LanguageManager.GetWord("TeamCopyItem_200")) + ColorConst.Color1Text((info.totalTimes - info.useTimes) + "/" + info.totalTimes);
        }
        else
        {
            ShowSpriteGray(true);
            NGUITools.SetActive(labCondition, true);
            labCondition.text = ColorConst.Color4Text(tip);
            NGUITools.SetActive(labFight, false);
            NGUITools.SetActive(labTime, false);
        }
    }

    /// <summary>
    /// Greys (true) or restores (false) the icon sprites under the reward and monster slots; any
    /// child sprite that is not found is skipped.
    /// </summary>
    private void ShowSpriteGray(bool value)
    {

        for (int i = 0; i < rewards.Count; i++)
        {
            UISprite sp = NGUITools.FindInChild<UISprite>(rewards[i].gameObject, "icon");
            UISprite bg = NGUITools.FindInChild<UISprite>(rewards[i].gameObject, "effect_background");

            if (sp != null)
            {
                NGUITools.SetSpriteGray(sp, value);
            }
            if (bg != null)
            {
                NGUITools.SetSpriteGray(bg, value);
            }
        }

        for (int i = 0; i < monsters.Count; i++)
        {
            UISprite sp = NGUITools.FindInChild<UISprite>(monsters[i].gameObject, "icon");
            UISprite bg = NGUITools.FindInChild<UISprite>(rewards[i].gameObject, "effect_background");

            if (sp != null)
            {
                NGUITools.SetSpriteGray(sp, value);
            }
            if (bg != null)
            {
                NGUITools.SetSpriteGray(bg, value);
            }
        }
    }

    /// <summary>
    /// Only a team leader with team info can trigger a map change, and nothing is sent when the
    /// team is already on this map. The first qualifying call only raises CopyMode.isChangeMap;
    /// later calls send ChangeMap with the map's level and the team's maxLvl.
    /// </summary>
    public void Selected(bool value)
    {
        NGUITools.SetActive(sprSelect, value);
        if (Singleton<TeamMode>.Instance.MyTeamInfo != null && Singleton<TeamMode>.Instance.IsLeader())
        {
            SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(MapID);

            if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId == MapID) { return; }
            if (!Singleton<CopyMode>.Instance.isChangeMap)
            {
                Singleton<CopyMode>.Instance.isChangeMap = true;
            }
            else
            {
                Singleton<TeamControl>.Instance.ChangeMap(MapID, (ushort)vo.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
            }
        }
    }
    
    /// <summary>
    /// Requests first-kill info by the dungeon table id, so Set must have run first to fill
    /// TeamCopyVo.
    /// </summary>
    private void FirstKillOnClick(GameObject go)
    {
        Singleton<TeamCopyMode>.Instance.FirstKillerInfo((uint)TeamCopyVo.id);
    }

    /// <summary>
    /// Relies on IsOpen and tip as the last Set left them.
    /// </summary>
    private void CopyItemOnClick(UnityEngine.GameObject go)
    {
        if (IsOpen)
        {
            Singleton<TeamCopyMode>.Instance.DataUpdateWithParam(21, this);
        }
        else
        {
            MessageManager.ShowError(this.tip);
        }
    }
    
    void Update()
    {
    }
}
