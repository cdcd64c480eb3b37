/*
 * Battle overlay for wild boss, crystal and cross boss maps. BattleView calls TryOpen, which opens
 * this view on those maps unless a convoy is running, keeps the BattleView and takes over from its
 * timer bar. While the view is open, one handler receives updates from both WildBossMode and
 * ResourceFightMode and tells them apart by sender, updating the reward rate, resource rob
 * progress and crystal count. Update drives two countdowns that tick once per second: the cross
 * boss end time while that event runs, and the crystal revive started by Revive, which calls
 * RoleMode.ReLife when it reaches zero.
 */
using System;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.Convoy;
using com.game.module.CrossBoss;
using com.game.module.ResourceFight;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.WaBao;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.WildBoss.view
{
    public class WildBossBattleView : BaseView<WildBossBattleView>, BattleViewNode
    {
        private BattleView battle;

        private UILabel lab_roleNum;
        private UILabel lab_rewardRate;

        private Button btn_Wabao;

        private UILabel[] resourceLabs;

        private UILabel resourceTitle;

        private UILabel crystalCount;

        private UILabel crossBossTime;
        private GameObject crossBossGo;

        private UILabel labRevive;

        /// <summary>
        /// Time.time after which Update next refreshes the cross boss panel; it starts at zero and
        /// advances by one per refresh.
        /// </summary>
        private float nextShowTipsTime = 0;

        public WildBossBattleView()
        {
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");

            lab_roleNum = FindInChild<UILabel>("lab_roleNum");
            lab_roleNum.text = LanguageManager.GetWord("WildBossBattleView_500");
            lab_rewardRate = FindInChild<UILabel>("lab_rewardRate");
            btn_Wabao = FindInChild<Button>("WabaoTips");
            btn_Wabao.SetActive(false);

            // Four fixed slots named resources/0 to resources/3, matching the four entries the
            // resource handler writes for type 1.
            resourceLabs = new UILabel[4];
            for (int i = 0; i < 4; i++)
            {
                resourceLabs[i] = FindInChild<UILabel>("resources/" + i);
            }
            resourceTitle = FindInChild<UILabel>("resources/title");
            crystalCount = FindInChild<UILabel>("crystal/count");

            crossBossTime = FindInChild<UILabel>("crossBoss/Label");

            crossBossGo = FindChild("crossBoss");
        }

        protected override void HandleAfterOpenView()
        {
            labRevive.SetActive(false);
            crossBossGo.SetActive(false);

            // The crystal counter appears only on crystal maps, where the player count label is
            // hidden instead.
            FindChild("crystal").SetActive(MapParser.Instance.IsCrystal);

            lab_roleNum.SetActive(!MapParser.Instance.IsCrystal);

            // Feeds the current bossTargetName through the update handler with code 1006, so the
            // reward rate label is filled when the view opens rather than at the next event.
            OnDataUpdatedWithParam(Singleton<WildBossMode>.Instance, 1006, Singleton<WildBossMode>.Instance.bossTargetName);
            for (int i = 0; i < 4; i++)
            {
                resourceLabs[i].text = null;
            }
            resourceTitle.text = null;
        }

        public override void RegisterUpdateHandler()
        {
            // Both models feed the same handler; CancelUpdateHandler removes exactly these two
            // subscriptions.
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam += OnDataUpdatedWithParam;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam += OnDataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam -= OnDataUpdatedWithParam;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam -= OnDataUpdatedWithParam;
        }

        void OnDataUpdatedWithParam(System.Object sender, int code, System.Object param)
        {
            if (sender == Singleton<WildBossMode>.Instance)
            {
                switch (code)
                {
                    case 1006:
                        lab_rewardRate.text = ColorConst.RedText(param.ToString());
                        break;
                }
            }
            else if (sender == Singleton<ResourceFightMode>.Instance)
            {
                if (code == 2)
                {
                    // For code 2 the param is a PResourceRobItemState. Type 1 lists name and
                    // cur/sum for the first four entries; any other type shows only what remains
                    // of the first entry, so sum 10 and cur 3 shows 7.
                    PResourceRobItemState state = (PResourceRobItemState)param;
                    if (state.type == 1)
                    {
                        resourceTitle.text = LanguageManager.GetWord("WildBossBattleView_600");
                        for (int i = 0; i < 4; i++)
                        {
                            PResourceRobItemStateInfo stateInfo = state.state[i];
                            SysTrapVo vo = BaseDataMgr.instance.GetDataById<SysTrapVo>(stateInfo.id);
                            resourceLabs[i].text = vo.name + ":" + stateInfo.cur + "/" + stateInfo.sum;
                        }
                    }
                    else
                    {
                        resourceTitle.text = LanguageManager.GetWord("WildBossBattleView_700") + (state.state[0].sum - state.state[0].cur);
                    }
                }
                else if (code == 3)
                {
                    crystalCount.text = LanguageManager.GetWord("WildBossBattleView_800") + param.ToString();
                }
            }
        }

        public bool TryOpen(BattleView battle)
        {
            // While a convoy runs, the method returns false without closing the view.
            if (Singleton<ConvoyMode>.Instance.IsConvoying)
            {
                return false;
            }
            if (MapParser.Instance.IsWildBoss || MapParser.Instance.IsCrystal || MapParser.Instance.IsCrossBoss)
            {
                this.battle = battle;

                battle.OpenTopView();

                OpenView();
                // On wild boss and crystal maps the battle timer is stopped and its bar disabled
                // right away. On a cross boss map this happens only once CrossBossMode has
                // started, and Update restores both after the event stops.
                if (!MapParser.Instance.IsCrossBoss||Singleton<CrossBossMode>.Instance.IsStart)
                {
                    battle.StopLeftTime();
                    battle.timeBarView.setEnble(false);
                }
                return true;
            }
            CloseView();
            return false;
        }

        private void WabaoClick(GameObject go)
        {
            Singleton<DiggerModle>.Instance.Request67_2();
        }

        public override void Update()
        {
            if (MapParser.Instance.IsCrossBoss)
            {
                if (Singleton<CrossBossMode>.Instance.IsStart)
                {
                    if (Time.time > nextShowTipsTime)
                    {
                        crossBossGo.SetActive(true);
                        nextShowTipsTime++;

                        // Remaining seconds are CrossBossMode.EndTime minus realtimeSinceStartup,
                        // clamped at zero and then truncated, so EndTime 500 at 440.7 shows 59.
                        float time = Singleton<CrossBossMode>.Instance.EndTime - Time.realtimeSinceStartup;
                        if (time < 0)
                        {
                            time = 0;
                        }
                        crossBossTime.text= LanguageManager.GetWord("WildBossBattleView_900") + TimeUtil.GetTimeHhmmss3((int)time);
                    }
                }
                else
                {
                    // When the event is not running and the panel is still showing, this undoes
                    // TryOpen's takeover once: the panel hides, the battle's left time is updated
                    // and its bar is re-enabled.
                    if (crossBossGo.activeSelf)
                    {
                        crossBossGo.SetActive(false);
                        battle.UpdateLeftTime();
                        battle.timeBarView.setEnble(true);
                    }
                }
            }
            else if (MapParser.Instance.IsCrystal)
            {
                // Ticks once per second of Time.time while a revive countdown is running;
                // reviveTime moves only when a tick fires.
                if (cyrstleReviveTime > 0 && Time.time > reviveTime)
                {
                    reviveTime = Time.time + 1;
                    ShowReviveTime();
                }
            }
        }
        float reviveTime = 0;
        int cyrstleReviveTime = 0;
        void ShowReviveTime()
        {
            // Decrements before display, so Revive's 11 shows 10 down to 1 over ten ticks; the
            // eleventh tick reaches zero, hides the label and calls ReLife(4).
            cyrstleReviveTime--;
            labRevive.SetActive(true);

            labRevive.text = cyrstleReviveTime + LanguageManager.GetWord("WildBossBattleView_1000");
            if (cyrstleReviveTime==0)
            {
                labRevive.SetActive(false);
                Singleton<RoleMode>.Instance.ReLife(4);
            }
        }

        /// <summary>
        /// 水晶复活
        /// </summary>
        public void Revive()
        {
            // Starts the crystal revive countdown that Update ticks down; calling it again
            // restarts it from 11.
            cyrstleReviveTime = 11;
        }
    }
}
