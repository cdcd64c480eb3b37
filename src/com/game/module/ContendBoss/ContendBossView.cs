/*
 * Shows the contended-boss list panel with the remaining draw and kill counts. Init asks the
 * control for data, wires up the rules button and builds eight row objects from a template.
 * HandleAfterOpenView and each mode update fill those rows from ContendBossMode.BossInfo and
 * refresh the counts. While the panel is open, Update hides the experience view every frame.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.game.consts;
using com.game.module.ContendBoss;
using com.game.module.Experience;
using com.game.module.Mall;
using com.game.module.RoleReborn;
using UnityEngine;
using Random = UnityEngine.Random;
using com.game.Public.Rules;

namespace com.game.module.ContendBoss
{
    class ContendBossView : BaseView<ContendBossView>
    {

        GameObject template;

        UIGrid grid;

        UIScrollView scrollView;

        UILabel killRemain;

        UILabel drawRemain;

        private float lastUpdateDownCountTime = -1;

        public bool isReposition = true;

        private float nextTime;

        public override string url
        {
            get { return "UI/ContendBoss/ContendBossView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get { return 288; }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Paired with the removal in CancelUpdateHandler, so the mode's event keeps at most
            // the one subscription added here.
            Singleton<ContendBossMode>.Instance.dataUpdated += UpdateContendBossView;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ContendBossMode>.Instance.dataUpdated -= UpdateContendBossView;
        }

        public void UpdateContendBossView(object sender, int code)
        {
            // The refresh depends on the mode's ContendTask field, not on the code passed in.
            // ContendTask starts at 4, the value of UPDATE_BOSSINFO, so while it keeps that value
            // every mode update rebuilds the rows and counts.
            if (Singleton<ContendBossMode>.Instance.ContendTask == ContendBossMode.UPDATE_BOSSINFO)
            {
                initItems(Singleton<ContendBossMode>.Instance.BossInfo);
                SetLastTime();
            }
        }

        private void updateMyAreaInfo()
        {
            ContendBossMode dragonGateMode = Singleton<ContendBossMode>.Instance;
        }

        protected override void Init()
        {
            Singleton<ContendBossControl>.Instance.ShowInfo();
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject e)
            {
                RulesView.instance.ShowWindow(panelID);
            };
            template = FindChild("reward/panel/grid/0");
            grid = FindInChild<UIGrid>("reward/panel/grid");
            scrollView = FindInChild<UIScrollView>("reward/panel");
            drawRemain = FindInChild<UILabel>("drawDesc");
            killRemain = FindInChild<UILabel>("killDesc");
            grid.onReposition = scrollView.ResetPosition;


            var parent = template.transform.parent.gameObject;
            // The template is row 0 and gets the ContendBossInfoItem component before the seven
            // copies are made. Each AddChild instantiates the template, so every copy carries that
            // component too.
            for (int i = 0; i < 8; i++)
            {
                if (i == 0)
                {
                    NGUITools.AddMissingComponent<ContendBossInfoItem>(template);
                }
                else
                {
                    NGUITools.AddChild(parent, template);
                }

            }
        }

        private void OnIn(uint mapId)
        {
            Singleton<MapMode>.Instance.changeScene(mapId);
            Singleton<AllBossView>.Instance.CloseView();
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        /// <summary>
        /// A null argument falls back to the mode's list. Row i is the grid's i-th child, so
        /// GetChild needs more than i children; Init builds eight. Each row gets its data and
        /// countdown and is shown. Repositioning the grid then also resets the scroll view through
        /// onReposition.
        /// </summary>
        public void initItems(List<PCustomDataType.PBossContend> swlist)
        {
            if (swlist == null)
            {
                swlist = Singleton<ContendBossMode>.Instance.BossInfo;
            }
            for (int i = 0; i < swlist.Count; i++)
            {
                SysBossresource sys = BaseDataMgr.instance.GetBossContendInfo(swlist[i].mapId, Singleton<RoleRebornMode>.Instance.GetReborn(MeVo.instance.Level));
                var BossName = BaseDataMgr.instance.getSysMonsterVo(sys.boss_id);
                Transform parent = FindChild("reward/panel/grid").transform;
                Transform child = parent.GetChild(i);
                child.GetComponent<ContendBossInfoItem>().SetVo(swlist[i], BossName, sys, i);
                child.GetComponent<ContendBossInfoItem>().SetTime(swlist[i]);
                child.gameObject.SetActive(true);
            }

            grid.Reposition();

        }

        private void OnCloseClick(GameObject obj)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Fills the rows and counts as soon as the view opens, without waiting for a mode
            // update.
            if (Singleton<ContendBossMode>.Instance.BossInfo != null)
            {
                initItems(Singleton<ContendBossMode>.Instance.BossInfo);
            }
            SetLastTime();
        }

        private void SetLastTime()
        {
            drawRemain.text = Singleton<ContendBossMode>.Instance.drawRemainTimes.ToString();
            killRemain.text = Singleton<ContendBossMode>.Instance.killRemainTimes.ToString();
        }

        public override void Update()
        {
            // Runs every frame and deactivates the experience view whenever it is open.
            if (Singleton<ExperienceView>.Instance.gameObject != null && Singleton<ExperienceView>.Instance.IsOpened)
            {
                Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
            }
        }
    }
}
