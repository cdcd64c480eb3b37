/*
 * Shows a one-time summary of a pending hook reward. OpenView takes the reward message from
 * SystemSettingMode and clears it there, and HandleAfterOpenView renders times, level, experience
 * and items from it into four labels. The close and acknowledge buttons only close the view, while
 * the settings button also opens SystemSettingNewView.
 */
using System;
using com.game.module.test;
using Proto;
using UnityEngine;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.module.RoleReborn;

namespace Com.Game.Module.SystemSetting
{
    public class HookRewardView : BaseView<HookRewardView>
    {
        public override string url { get { return "UI/SystemSetting/HookRewardView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool IsShowMoney { get { return false; } }
        public override bool isDestroy { get { return true; } }

        private UILabel lab_txt;
        private UILabel lab_lvl;
        private UILabel lab_exp;
        private UILabel lab_reward;
        /// <summary>
        /// Taken over from SystemSettingMode in OpenView; every label in HandleAfterOpenView is
        /// read from it.
        /// </summary>
        private RoleOffHookRewardMsg_3_57 m_msg;

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject o) => { CloseView(); };
            this.FindInChild<Button>("btn_know").onClick = (GameObject o) => { CloseView(); };
            this.FindInChild<Button>("btn_setting").onClick = (GameObject o) => 
            {
                CloseView();
                Singleton<SystemSettingNewView>.Instance.OpenView();
            };

            lab_txt = this.FindInChild<UILabel>("reward/lab_txt");
            lab_lvl = this.FindInChild<UILabel>("reward/lab_lvl");
            lab_exp = this.FindInChild<UILabel>("reward/lab_exp");
            lab_reward = this.FindInChild<UILabel>("reward/lab_reward");
        }

        public override void OpenView()
        {
            // With no pending reward the call does nothing. Nulling the shared field after taking
            // it means a second OpenView shows nothing until a new message is stored.
            if (Singleton<SystemSettingMode>.Instance.m_OnhookReward != null)
            {
                m_msg = Singleton<SystemSettingMode>.Instance.m_OnhookReward;
                Singleton<SystemSettingMode>.Instance.m_OnhookReward = null;
                base.OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Both durations go through TimeUtil.GetTimeHhmm2; the bracketed prefixes ending in
            // [-] are NGUI color markup.
            lab_txt.text = string.Format(LanguageManager.GetWord("HookRewardView_100"), String.Format("[8b7560]{0}[-]", LanguageManager.GetWord("HookRewardView_200")), String.Format("[5e4641]{0}[-]", TimeUtil.GetTimeHhmm2(m_msg.hookTime)), String.Format("[5e4641]{0}[-]", TimeUtil.GetTimeHhmm2(m_msg.remainTime)));
            lab_lvl.text = String.Format("{0}{1}", String.Format("[8b7560]{0}[-]", LanguageManager.GetWord("HookRewardView_300")), String.Format("[5e4641]{0}[-]", Singleton<RoleRebornMode>.Instance.GetRebornAndLv(m_msg.lvl)));
            lab_exp.text = String.Format("{0}{1}", String.Format("[8b7560]{0}[-]", LanguageManager.GetWord("HookRewardView_400")), String.Format("[5e4641]{0}[-]", m_msg.exp));
            string sname = string.Empty;
            // Each entry becomes its quality-colored name plus an xN count, joined by " , ", so
            // counts 3 and 1 give "Ax3 , Bx1"; empty goods leave only the heading.
            foreach (var v in m_msg.goods)
            {
                SysItemVo temp = BaseDataMgr.instance.getGoodsVo(v.key);
                if (sname.Length > 0)
                    sname += " , ";
                sname += ColorUtils.GetGoodsColorName(temp);
                sname += String.Format("[5e4641]{0}[-]", "x" + v.val);
            }
            lab_reward.text = String.Format("{0}{1}", String.Format("[8b7560]{0}[-]", LanguageManager.GetWord("HookRewardView_500")), sname);
        }

        protected override void HandleBeforeCloseView()
        {
        }
    }
}
