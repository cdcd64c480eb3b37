/*
 * Sends VIP requests to the game server and handles the three replies, keeping VIPModel, MeVo, the
 * mall limits and the automatic settings in step with the server's VIP tier and points.
 * getVipInfo, getReward and enjoyVIP each build a request with Module_32 and send it on the game
 * connection, and NetListener routes each reply command to its handler. Fun_32_1 compares the
 * incoming tier and points with the cached values before overwriting them, so the points message,
 * the mall refresh and the one-time enabling of auto features depend on that order. Fun_32_3 asks
 * for fresh info and decides whether to show the top-up tip.
 */
using com.game;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.game.sound;
using com.game.data;
using Com.Game.Module.SeventDayInvest;
using Com.Game.Module.Trump;
using com.game.module.main;
using Com.Game.Module.LuckDraw;
using com.net;
using com.net.interfaces;
using com.elrinia.bases.display.character;
using System;
using System.IO;
using Proto;
using com.game.module.Mall;
using Com.Game.Module.SystemSetting;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPControl : BaseControl<VIPControl>
    {
        public VIPControl()
        {
        }
        protected override void NetListener()
        {
            // The _1, _2 and _3 suffixes of the handlers match the Module_32 request writers used
            // below.
            AppNet.main.addCMD(8193, Fun_32_1);
            AppNet.main.addCMD(8194, Fun_32_2);
            AppNet.main.addCMD(8195, Fun_32_3);
        }
        public void getVipInfo()
        {
            MemoryStream msg = Module_32.write_32_1();
            AppNet.gameNet.send(msg);
        }
        public void enjoyVIP()
        {
            MemoryStream msg = Module_32.write_32_3();
            AppNet.gameNet.send(msg);
        }
        public void getReward(byte vipLevel)
        {
            // When the reply has code 0, Fun_32_2 adds the reply's vip value to awardState.
            MemoryStream msg = Module_32.write_32_2(vipLevel);
            AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// LocalVarManager keys holding 0/1 flags: they are set to 0 while the tier is too low and
        /// to 1 on the reply that first crosses a tier threshold.
        /// </summary>
        private const string autoDestroyWhitePercent = "autoDestroyWhitePercent";
        private const string autoDestroyGreenPercent = "autoDestroyGreenPercent";
        private const string autoDestroyBluePercent = "autoDestroyBluePercent";
        private const string autoDestroyPurplePercent = "autoDestroyPurplePercent";
        private const string autoBuyHpPercent = "autoBuyHpPercent";
        private const string autoBuyMpPercent = "autoBuyMpPercent";
        private void Fun_32_1(INetData data)
        {
            VipInfoMsg_32_1 cmd = new VipInfoMsg_32_1();
            cmd.read(data.GetMemoryStream());

			//是否有VIP特权提示
			if (VIPModel.Instance.exp > 0 && cmd.exp > VIPModel.Instance.exp)
			{
				// The check mode shows no points message; the tier, points and settings below
				// are updated all the same.
				if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
				{
					string msg = LanguageManager.GetWord("VIPControl_100");
					// This cannot wrap because the outer test requires cmd.exp to exceed the
					// cached points, e.g. cached 300 and reply 450 shows 150; a cached value of 0,
					// as before the first info reply, skips the message.
					uint diffeExp = cmd.exp - VIPModel.Instance.exp;
					MessageManager.Show(msg + diffeExp.ToString());	
				}
			}

			// This runs before the cache is overwritten, so only a reply whose tier differs from
			// the cached one triggers ApplyLimitInfo(2, true).
			if(VIPModel.Instance.vipLevel != cmd.vip)
			{
				MallMode.Instance.ApplyLimitInfo(2,true);
			}

            //更新玩家的vip等级，需要同步修改自动打怪的vip等级
            if (cmd.vip < 2)
            {
                // Below tier 2, auto-buy is switched off and its stored flags are cleared on every
                // info reply, whatever the player had chosen.
                SystemSettingMode.Instance.AutoBuyHp = false;
                SystemSettingMode.Instance.AutoBuyMp = false;
                LocalVarManager.SetInt(autoBuyHpPercent, 0);
                LocalVarManager.SetInt(autoBuyMpPercent, 0);
            }
            if (cmd.vip < 4)
            {
                // Below tier 4, the auto-destroy options and their stored flags are cleared the
                // same way.
                SystemSettingMode.Instance.sysAutoDestroyWhite = false;
                SystemSettingMode.Instance.sysAutoDestroyGreen = false;
                SystemSettingMode.Instance.sysAutoDestroyBlue = false;
                SystemSettingMode.Instance.sysAutoDestroyPurple = false;
                LocalVarManager.SetInt(autoDestroyWhitePercent, 0);
                LocalVarManager.SetInt(autoDestroyGreenPercent, 0);
                LocalVarManager.SetInt(autoDestroyBluePercent, 0);
                LocalVarManager.SetInt(autoDestroyPurplePercent, 0);
            }

            // MeVo still holds the previous tier at this point, so these branches fire only on the
            // reply that crosses a threshold; e.g. going from 1 to 5 turns on both groups, and
            // later replies at 5 leave the player's choices alone.
            if (MeVo.instance.vip < cmd.vip)
            {
                if (cmd.vip >= 2 && MeVo.instance.vip < 2)
                {
                    SystemSettingMode.Instance.AutoBuyHp = true;
                    SystemSettingMode.Instance.AutoBuyMp = true;
                    LocalVarManager.SetInt(autoBuyHpPercent, 1);
                    LocalVarManager.SetInt(autoBuyMpPercent, 1);
                }
                if (cmd.vip >= 4 && MeVo.instance.vip < 4)
                {
                    SystemSettingMode.Instance.sysAutoDestroyWhite = true;
                    SystemSettingMode.Instance.sysAutoDestroyGreen = true;
                    SystemSettingMode.Instance.sysAutoDestroyBlue = true;
                    LocalVarManager.SetInt(autoDestroyWhitePercent, 1);
                    LocalVarManager.SetInt(autoDestroyGreenPercent, 1);
                    LocalVarManager.SetInt(autoDestroyBluePercent, 1);
                }
            }

            // The caches are written only after every comparison above has used the old values.
            VIPModel.Instance.vipLevel = cmd.vip;
            VIPModel.Instance.exp = cmd.exp;
            MeVo.instance.vip = cmd.vip;
            SeventDayInvestMode.Instance.UpdateHHHD();
            // UpdateVIPRewardHHHD reads MeVo.instance.vip and awardState, so this refresh has to
            // come after the new tier is stored.
            VIPModel.Instance.UpdateVIPRewardHHHD();
            VIPModel.Instance.UpdateVipInfo();

			//更新购买限制吧
			MallMode.Instance.VipUp ();
        }
        private void Fun_32_2(INetData data)
        {
            VipGetRewardMsg_32_2 cmd = new VipGetRewardMsg_32_2();
            cmd.read(data.GetMemoryStream());
            // Code 0 is success; any other code goes to ErrorCodeManager and awardState is left
            // unchanged.
            if (cmd.code == 0)
            {
                // The guard keeps duplicates out of awardState, whose count CanBuy compares
                // against the tier.
                if (!VIPModel.Instance.awardState.Contains(cmd.vip))
                {
                    VIPModel.Instance.awardState.Add(cmd.vip);
                }
                VIPView.Instance.updateAwardState();
            }
            else
            {
                ErrorCodeManager.ShowError(cmd.code);
            }
        }
        private void Fun_32_3(INetData data)
        {
            VipGetEnjoyMsg_32_3 cmd = new VipGetEnjoyMsg_32_3();
            cmd.read(data.GetMemoryStream());
            // The fresh info reply is handled later by Fun_32_1, so the checks below still see the
            // cached points.
            getVipInfo();

            // enjoyVipRemainTime is unsigned, so this takes the reply's time only when the cached
            // value is exactly 0.
            if (VIPModel.Instance.enjoyVipRemainTime <= 0)
            {
                VIPModel.Instance.enjoyVipRemainTime = cmd.remianTime;
            }
            // The tier-3 entry from base data supplies the points threshold used by both checks
            // below.
            SysVipInfoVo vIPInfo = BaseDataMgr.instance.GetVIPInfoVo(3);

            if (cmd.code == 0)
            {
                // The tip opens only when the reply grants no time, the points are below the
                // tier-3 threshold, no remaining time is cached and the main view's VIP tip object
                // is active; it is skipped while the lucky-draw view is open, and the trump view
                // is closed first.
                if (cmd.remianTime == 0 && VIPModel.Instance.exp < vIPInfo.exp && VIPModel.Instance.enjoyVipRemainTime <= 0 && MainTopLeftView.Instance.VipTips.activeSelf)
                {
                    VIPModel.Instance.isShowSup = false;
                    if (!LuckDrawView.Instance.IsOpened)
                    {
                        if (TrumpView.Instance.IsOpened)
                        {
                            TrumpMode.Instance.DataUpdate(TrumpMode.CLOSE_TRUMP_MODEL);
                        }
                        Singleton<VIPSupTipView>.Instance.OpenView();
                    }
                }
            }
            // This check does not depend on the reply code: when time remains and the points are
            // below the threshold, the flag is set and UPDATE_VIPSUP_INFO is broadcast.
            if (cmd.remianTime > 0 && VIPModel.Instance.exp < vIPInfo.exp)
            {
                VIPModel.Instance.isShowSup = true;
                VIPModel.Instance.UpdateVipSupInfo();
            }
        }

        public void OpenVipConfirm(int needVip)
        {
            string[] param = new string[2] { MeVo.instance.DiamNeedForVigour.ToString(), "120" };
            // The prompt text puts needVip between two localized strings, and confirming it calls
            // vipConfirmCallBack.
            ConfirmMgr.Instance.ShowCommonAlert(
                LanguageManager.GetWord("VIPControl_200") + needVip + LanguageManager.GetWord("VIPControl_300"), "BUY_VIGOUR", vipConfirmCallBack, LanguageManager.GetWord("VIPControl_400"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void vipConfirmCallBack()
        {
            // Every open view is closed before the VIP view opens.
            ViewManager.CloseAllView();
            VIPView.Instance.OpenView();
        }
    }
}
