/*
 * Shows the cross-server boss panel. On open it walks the boss table to pick the entry that fits
 * the player's level, then fills in the boss name, a monster model, a level-range label and three
 * reward slots chosen by job. The CrossBossMode singleton says whether the event is running.
 * UpdateTime sets the go button and the idle text on open and whenever that mode reports code 1,
 * while Update redraws the entry countdown every frame during the event. The go button changes
 * scene to the picked entry's id, so HandleAfterOpenView must run before it is pressed.
 */
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.utils;
using System.Collections.Generic;
using com.game.vo;
using UnityEngine;

namespace com.game.module.CrossBoss
{
    class CrossBossView : BaseView<CrossBossView>
    {
        private MonsterContainer monsterContainer;
        private UILabel labLevel;
        private UILabel labTime;
        private UILabel labBossName;
        private UILabel labIntoTime;
        private List<ItemContainer> rewards;
        private Button btnGo;
        /// <summary>
        /// The boss entry picked in HandleAfterOpenView. Its id is also the map id, used both for
        /// the level lookup and for the scene change.
        /// </summary>
        private SysCrossServerBossVo myCsvo;
        public override string url
        {
            get
            {
                return "UI/CrossBoss/CrossBossView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 195;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = new UIWidgetContainer.VoidDelegate((GameObject o) =>
            {
               CloseView();
            });
            btnGo = FindInChild<Button>("btn_go");
            btnGo.onClick = OnBtnGo;
            monsterContainer = FindChild("monster").AddMissingComponent<MonsterContainer>().Init();
            labBossName = NGUITools.FindInChild<UILabel>(gameObject, "bossName");
            labLevel = FindInChild<UILabel>("level");
            labTime = FindInChild<UILabel>("time");
            labIntoTime = FindInChild<UILabel>("intoTime");
            rewards = new List<ItemContainer>();
            // The reward slots are found by the child names item1 to item3. HandleAfterOpenView
            // fills exactly this many slots.
            for (var i = 1; i <= 3; i++)
            {
                var itemGo = NGUITools.FindChild(gameObject, string.Concat("item", i));
                var itemContainer = itemGo.AddMissingComponent<ItemContainer>();
                itemContainer.initContainer();
                itemContainer.gameObject.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
                rewards.Add(itemContainer);
            }
            FindInChild<UIWidgetContainer>("rule").onClick = ((GameObject o) =>
            {
                RulesView.instance.ShowWindow(panelID);
            });
        }

        private void OnBtnGo(GameObject obj)
        {
            Singleton<MapMode>.Instance.changeScene(myCsvo.id);
        }

        protected override void HandleAfterOpenView()
        {
            var dataList = BaseDataMgr.instance.GetDataListByType<SysCrossServerBossVo>();
            myCsvo = null;
            SysMonsterVo csvoMonster = null;
            int curLv = 0, nextLv = 0;
            foreach (var item in dataList)
            {
                var map = BaseDataMgr.instance.GetDataById<SysMapVo>(item.id);
                if (map.lvl > MeVo.instance.Level && myCsvo != null)
                {
                    nextLv = map.lvl;
                    break;
                }
                myCsvo = item;
                curLv = map.lvl;
                csvoMonster = BaseDataMgr.instance.GetDataById<SysMonsterVo>(item.monster);
            }
            labBossName.text = csvoMonster.name;
            monsterContainer.setMonster(myCsvo.monster, ViewLayer.TopUILabyer, true);

            // nextLv stays 0 when the loop ran off the end. With 60 and 80 the label shows 60 to
            // 79; otherwise it shows only the current level.
            if (nextLv > curLv)
            {
                labLevel.text = string.Format(LanguageManager.GetWord("CrossBossView_100"),curLv,nextLv-1);
            }
            else
            {
                labLevel.text = string.Format(LanguageManager.GetWord("CrossBossView_200"),curLv);
            }

            // show_reward has one row per job, indexed from job 1. The loop below reads one item
            // per slot.
            var items = myCsvo.show_reward[MeVo.instance.job - 1];
            for (var i = 0; i < rewards.Count; i++)
            {
                rewards[i].setGoods(items[i]);
                rewards[i].updateGoodsSprite();
            }

            UpdateTime();
        }



        public override void RegisterUpdateHandler()
        {
            Singleton<CrossBossMode>.Instance.dataUpdated += dataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CrossBossMode>.Instance.dataUpdated -= dataUpdated;
        }

        private void dataUpdated(object sender, int code)
        {
            if (code == 1)
            {
                UpdateTime();
            }
        }

        public override void Update()
        {
            if(Singleton<CrossBossMode>.Instance.IsStart)
            {
                // EndTime is compared with Time.realtimeSinceStartup, so both count seconds since
                // startup. An end time that has passed shows zero rather than a negative time.
                var t = Singleton<CrossBossMode>.Instance.EndTime - Time.realtimeSinceStartup;
                if (t < 0) t = 0;
                labIntoTime.text = LanguageManager.GetWord("CrossBossView_300")+TimeUtil.GetTimeHhmmss3((int)t);
            }
        }

        private void UpdateTime()
        {
            // The button follows the event state. Once the event ends, Update stops writing the
            // countdown and this idle text replaces it.
            btnGo.isEnabled = Singleton<CrossBossMode>.Instance.IsStart;
            if(!Singleton<CrossBossMode>.Instance.IsStart)
            {
                labIntoTime.text = LanguageManager.GetWord("CrossBossView_400");
            }
        }
    }
}
