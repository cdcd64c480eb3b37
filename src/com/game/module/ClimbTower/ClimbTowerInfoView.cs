/*
 * Shows the details of one tower floor in a top-layer panel and lets the player start it. Init
 * must run first: it wires the buttons and collects the monster slots under the monsters child.
 * ShowItem then fills in the name, level, description and monster slots from the floor's map data.
 * The fight button opens pet selection before loading that map.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.map;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Trump;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerInfoView : BaseView<ClimbTowerInfoView>
    {
        private Button btnClose;
        public Button btnOpenFight;
        private UILabel fb_name;
        private UILabel labDesc;
        private UILabel labLvl;

        private ClimbTowerItem item;

        private List<MonsterContainer> monsterContainerList;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }


        public void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (GameObject obj) =>
            {
                this.CloseView();
            };

            btnOpenFight = FindInChild<Button>("btn_fight");
            btnOpenFight.onClick = OpenFight;


            labDesc = FindInChild<UILabel>("desc");
            fb_name = FindInChild<UILabel>("fb_name");

            labLvl = FindInChild<UILabel>("fb_lvl");
            monsterContainerList = new List<MonsterContainer>();
            var t = FindChild("monsters");
            for (int i = 0; i < t.transform.childCount; i++)
            {
                var monster = t.transform.GetChild(i).gameObject.AddMissingComponent<MonsterContainer>();
                monster.Init();
                monster.SetActive(false);
                monsterContainerList.Add(monster);
            }

            // Sorting by world x makes slot order follow the screen from left to right, so the
            // first monster shown fills the leftmost slot.
            monsterContainerList.Sort((MonsterContainer a, MonsterContainer b) =>
            {
                return a.transform.position.x.CompareTo(b.transform.position.x);
            });
        }

        public void ShowItem(ClimbTowerItem item)
        {
            OpenView();

            this.item = item;
            fb_name.text = Singleton<ClimbTowerMode>.Instance.GetFullName(item.ThroughVo);
            var fb = BaseDataMgr.instance.GetMapVo((uint)item.ThroughVo.map_id);
            labLvl.text = LanguageManager.GetWord("ClimbTowerInfoView_100") + fb.lvl.ToString();
            labDesc.text = fb.desc;
            var monsterIdList = BaseDataMgr.instance.GetMapMonList((uint)item.ThroughVo.map_id, true);
            List<SysMonsterVo> temp = new List<SysMonsterVo>();
            int pos = 0;
            // Every slot is hidden first, so slots filled for a previous floor do not stay
            // visible.
            foreach (var container in monsterContainerList)
                container.SetActive(false);
            foreach (var id in monsterIdList)
            {
                var monsterInfo = BaseDataMgr.instance.getSysMonsterVo(id);
                if (!MonsterConst.IsFilteredMonster(monsterInfo))
                    temp.Add(monsterInfo);
            }
            // Puts quality 3 monsters ahead of the rest. List.Sort is not stable, so the order
            // among the other monsters is not kept.
            temp.Sort((SysMonsterVo l, SysMonsterVo r) =>
            {
                if (l.quality == 3)
                    return -1;
                else if (r.quality == 3)
                    return 1;
                else
                    return 0;
            });

            // Fills slots from the left in sorted order; the filtered list must not be longer than
            // the slot list.
            foreach (var monsterInfo in temp)
            {
                monsterContainerList[pos].setMonster((uint)monsterInfo.id, ViewLayer.TopUILabyer, false);
                monsterContainerList[pos].SetActive(true);
                pos++;
            }
        }

        private void OpenFight(GameObject obj)
        {
            // Only fight maps start anything; otherwise the click does nothing.
            if (item.IsFightMap)
            {
                Singleton<TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.Temp, () =>
                    {
                        // Runs after a pet group is chosen: the floor's layer is stored before the
                        // scene change, and the tower views close afterwards.
                        Singleton<ClimbTowerMode>.Instance.Layer = (item.ThroughVo.layer);
                        Singleton<MapMode>.Instance.changeScene((uint)item.ThroughVo.map_id, true);
                        Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();
                    });
            }
        }
    }
}
