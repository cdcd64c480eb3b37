/*
 * Draws one dungeon map entry from static map and dungeon-tree config plus the player's progress
 * from CopyPointMode, and starts a fight or a sweep for that map. InitItem must run first: it
 * binds the labels, buttons, toggle and three star sprites by fixed child paths, and wires their
 * handlers. SetMapId stores the id and redraws the whole panel. Whenever the toggle turns on, the
 * registered callback gets mapId. That happens on a user click, through SelectThisView, and inside
 * both button handlers. The fight button either asks for confirmation first or changes scene
 * directly.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.manager;
using com.game.module.map;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.vo;
using com.net.debug;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    public class CopyItem : MonoBehaviour
    {
        /// <summary>
        /// Set by AddClickCallBack and called with mapId only when the toggle turns on. While it is
        /// null, selecting the item does nothing.
        /// </summary>
        private CopyViewCommon.Callback call;

        private MonsterContainer monster;

        /// <summary>
        /// Stays 0 until SetMapId runs, and FihtOnClick ignores clicks while it is 0.
        /// </summary>
        private uint mapId;

        private UILabel copyName;

        private UILabel recommendFightValue;

        private UILabel condition;

        private UILabel remainTimes;

        private Button btn_fight;

        private Button btn_clear;

        private UIGrid grid;

        /// <summary>
        /// True only for a main-line dungeon with 3 or more stars. It decides whether the clear
        /// button or the fight button is shown.
        /// </summary>
        private bool canClear;

        private UIToggle tog;

        private GameObject sectionBg; // 章节背景

        /// <summary>
        /// Filled in order star1..star3, so index i drives sprite star(i+1).
        /// </summary>
        private List<UISprite> stars;

        private UISprite bg;   // 底板背景
        /// <summary>
        /// Must run before SetMapId or SelectThisView, because both use the fields found here.
        /// </summary>
        public void InitItem()
        {
            this.grid = NGUITools.FindInChild<UIGrid>(base.gameObject, "CopyDetail/Left/itemGrid2");
            // AddMissingComponent reuses a MonsterContainer already on that child or adds a new
            // one, and Init runs on it either way.
            this.monster = NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(base.gameObject, "CopyDetail/Left/monsterGrid/1")).Init();
            this.btn_fight = NGUITools.FindInChild<Button>(base.gameObject, "CopyDetail/Right/btn_fight");
            this.btn_clear = NGUITools.FindInChild<Button>(base.gameObject, "CopyDetail/Right/btn_clear");
            this.btn_fight.onClick = new UIWidgetContainer.VoidDelegate(this.FihtOnClick);
            this.btn_clear.onClick = new UIWidgetContainer.VoidDelegate(this.ClearOnClick);
            this.copyName = NGUITools.FindInChild<UILabel>(base.gameObject, "CopyDetail/top/section/name");
            this.recommendFightValue = NGUITools.FindInChild<UILabel>(base.gameObject, "CopyDetail/Right/fightValue/value");
            this.remainTimes = NGUITools.FindInChild<UILabel>(base.gameObject, "CopyDetail/Right/remain/value");
            this.condition = NGUITools.FindInChild<UILabel>(base.gameObject, "CopyDetail/Right/condition");
            this.bg = NGUITools.FindInChild<UISprite>(base.gameObject, "CopyDetail/Right/background");
            this.sectionBg = NGUITools.FindChild(base.gameObject, "CopyDetail/top/section/titleBg");
            this.tog = NGUITools.FindInChild<UIToggle>(base.gameObject, "toggle");
            // Every place that sets tog.value to true, the click handlers included, reaches
            // CallBack through this handler.
            this.tog.onStateChange = new UIToggle.OnStateChange(this.OnStateChange);


            stars = new List<UISprite>();
            UISprite star = null;
            for (int i = 1; i <= 3; i++)
            {
                star = NGUITools.FindInChild<UISprite>(base.gameObject, "CopyDetail/Right/stars/star" + i);
                stars.Add(star);                
            }
        }

        public void SelectThisView()
        {
            tog.value = true;
        }

        private void OnStateChange(bool state)
        {
            // Only the switch to on notifies the callback, so a toggle turning off reports
            // nothing.
            if (state)
            {
                CallBack();
            }
        }

        public void AddClickCallBack(CopyViewCommon.Callback callBack)
        {
            call = callBack;
        }

        private void CallBack()
        {
            if (call != null)
            {
                call(mapId);
            }
        }

        private void ClearOnClick(GameObject go)
        {
            // Sweeps only this map, passed as a one-element list, then selects the item.
            Singleton<CopyControl>.Instance.BatchClear(new List<uint>() { mapId });
            tog.value = true;
        }
        
        private void FihtOnClick(GameObject go)
        {
            if (mapId == 0) return;
            
            // Selects this item before leaving the scene, so the callback still sees mapId.
            tog.value = true;
            StatisLog.SendNewbieStep(10080);
            // The alert appears only when the level is 30 or below, the map is a copy map and its
            // fight_capacity exceeds FightPoint. For example, level 25, capacity 5000 and
            // FightPoint 4000 show it.
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
            // 此位置作为第二地图激活的强行指导
            if (MeVo.instance.Level <= 30 && CopyMode.isCopyMap(vo) && vo.fight_capacity > MeVo.instance.FightPoint)
            {
                // The first choice enters the map anyway. The second closes all views and opens UI
                // guide 107 instead. MainCopyView is not closed on this path.
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CopyDetailView_300"), "OK_CANCEL", delegate {
                    Singleton<MapMode>.Instance.changeScene(mapId);
                },
                    LanguageManager.GetWord("CopyDetailView_400"), delegate {
                    ViewManager.CloseAllView(false);
                    Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(107);
                }, LanguageManager.GetWord("CopyDetailView_500"));
            }
            else
            {
                // The direct path closes MainCopyView, if it is open, before changing scene.
                if (Singleton<MainCopyView>.Instance.IsOpened) Singleton<MainCopyView>.Instance.CloseView();
                Singleton<MapMode>.Instance.changeScene(mapId);
            }
            // Saved right after the alert is shown or the scene change is requested, before the
            // player picks an alert option.
            LocalVarManager.SetInt("last_fight_copyid", (int)mapId);
        }

        /// <summary>
        /// Public entry point: stores the id, then redraws.
        /// </summary>
        public void SetMapId(uint mapId)
        {
            this.mapId = mapId;
            ShowCopyDetailView(mapId);
        }

        private void ShowCopyDetailView(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            // An unknown map id leaves every label as it was.
            if (mapVo == null) return;
            // 推荐战力
            recommendFightValue.text = mapVo.fight_capacity.ToString();
            // 剩余次数 
            int enterCount = 0;
            // A null info means no entries are recorded, so the count stays 0.
            PDungeonMapInfo info = Singleton<CopyPointMode>.Instance.GetPointInfo(mapId);
            if (info != null)
            {
                enterCount = info.enterCount;
            }
            // Shows remaining over the limit, e.g. enter_count 5 with 2 entries gives "3/5".
            this.remainTimes.text = string.Format("{0}/{1}", mapVo.enter_count - enterCount, mapVo.enter_count);

            // is_main > 0 marks a main-line (chapter) dungeon. This drives the name colour,
            // background, toggle layout and clear rule.
            SysDungeonTreeVo vo = BaseDataMgr.instance.GetSysDungeonTree(mapId);
            bool isMainCopy = vo.is_main > 0;// 主线/章节副本

            if (isMainCopy)
            {
                this.copyName.color = ColorConst.WHITE_COLOR;
            }
            else
            {
                this.copyName.color = new Color(0x1E / 255f, 0x26 / 255f, 0x2F / 255f);  // 1E262F                
            }
            // 副本名字
            this.copyName.text = mapVo.name;
            // 怪物
            this.ShowMonsters(monster, vo);
            // 通关条件
            int result = Singleton<CopyPointMode>.Instance.GetOpenState(mapId);
            // 0 means open. Any other value hides the fight button and picks the lock text: 1 is a
            // level, 2 a prerequisite task, and anything else the first prerequisite map.
            if (result == 0)
            {
                this.condition.text = string.Empty;
                // Layout offsets used when no condition text is shown.
                this.condition.transform.localPosition = new Vector3(216, 27, 0);
                this.recommendFightValue.transform.parent.localPosition = new Vector3(253, -20, 0);
            }
            else
            {
                // Nothing later re-shows the fight button for a locked map, because the fight
                // branch below runs only when result is 0.
                btn_fight.SetActive(false);
                // 未开放
                string con = string.Empty;
                recommendFightValue.transform.parent.localPosition = new Vector3(253, 0, 0);
                if (result == 1)
                {
                    // 等级x开放
                    con = string.Format(LanguageManager.GetWord("CopyViewCommon_1000"), Singleton<RoleRebornMode>.Instance.GetShowLv(mapVo.lvl));
                }
                else if (result == 2)
                {
                    // The task's type picks the wording: type 1 uses CopyViewCommon_1100, any
                    // other type uses CopyViewCommon_1200.
                    SysTask task = BaseDataMgr.instance.GetDataById<SysTask>((uint)mapVo.pre_taskid);
                    string type = task.type == 1 ? LanguageManager.GetWord("CopyViewCommon_1100") : LanguageManager.GetWord("CopyViewCommon_1200");
                    // 完成{0}任务xxx
                    con = string.Format(LanguageManager.GetWord("CopyViewCommon_1300"), type, task.name);
                }
                else
                {
                    // 通关xx区域
                    SysMapVo needMap = BaseDataMgr.instance.GetMapVo(mapVo.pre_mapid[0]);                    
                    // Only the name of pre_mapid[0] is shown, even if more prerequisite maps are
                    // listed.
                    con = string.Format(LanguageManager.GetWord("CopyViewCommon_1400"), needMap.name);
                }
                this.condition.text = con;
                condition.transform.localPosition = new Vector3(216, 3, 0);
            }

            // 星级评定
            int starNum = Singleton<CopyPointMode>.Instance.GetStarNum(mapId);
            // A starNum above 3 still lights exactly the three sprites.
            for (int i = 0; i < stars.Count; i++)
            {
                // starNum 2 lights star1 and star2 and greys star3.
                if (starNum > i)
                {
                    stars[i].spriteName = "star80";
                }
                else
                {
                    stars[i].spriteName = "star80_2";                    
                }
            }
            bg.spriteName = isMainCopy ? "rzxy_diban_1" : "rzxy_diban_2";
            // MakePixelPerfect resizes the widget to the new sprite's native size.
            bg.MakePixelPerfect();
            // 设置章节标题栏显示
            sectionBg.SetActive(isMainCopy);
            if (isMainCopy)
            {
                // The main-line layout uses full scale; other dungeons use 0.94 scale and sit 8.5
                // units higher.
                tog.transform.localScale = Vector3.one;
                tog.transform.localPosition = new Vector3(-7.59f, 5.5f, 0);
            }
            else
            {
                tog.transform.localScale = Vector3.one * 0.94f;
                tog.transform.localPosition = new Vector3(-7.59f, 14f, 0);
            }
            // For example, a main-line map with 3 stars shows only the clear button, and a side
            // map with 3 stars never does.
            canClear = (starNum >= 3) && isMainCopy;
            if (canClear)
            {
                btn_clear.SetActive(true);
                // Disabled once all entries are used, e.g. enter_count 5 with 5 entries.
                btn_clear.isEnabled = mapVo.enter_count > enterCount;
                btn_fight.SetActive(false);
            }
            else
            {
                btn_clear.SetActive(false);
                // 是否开启
                if (result == 0)
                {
                    // An open map shows fight when it has no stars yet or is main-line. A side map
                    // with at least one star shows neither button.
                    if (starNum <= 0 || isMainCopy)
                    {
                        btn_fight.SetActive(true);
                        btn_fight.isEnabled = mapVo.enter_count > enterCount;
                    }
                    else
                    {
                        this.btn_fight.SetActive(false);
                    }
                }
            }
        }

        private void ShowMonsters(MonsterContainer mon, SysDungeonTreeVo dungeon)
        {
            // uint.Parse throws FormatException if dungeon.icon is not numeric.
            mon.setMonster(uint.Parse(dungeon.icon), ViewLayer.TopUILabyer);
            // Forces the monster icon to 80x80, whatever its source size.
            mon.SpriteIcon.SetDimensions(80, 80);
        }
    }
}
