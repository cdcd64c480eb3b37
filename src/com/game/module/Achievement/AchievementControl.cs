/*
 * Connects achievement network messages to AchievementMode. NetListener binds each incoming
 * command id to a handler on AppNet.main. Each handler decodes its message from the packet's
 * memory stream, pushes the data into the AchievementMode singleton and then recomputes red tips.
 * The public methods build request streams with Module_37 writers and send them on AppNet.gameNet
 * without waiting for any reply.
 */
using System.IO;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using Proto;
using com.game.module.map;
using System.Collections.Generic;
using com.game.vo;
using XLua;

namespace com.game.module.Achievement
{
    [Hotfix]
    class AchievementControl : BaseControl<AchievementControl>
    {
        [Hotfix]
        public AchievementControl()
        {
        }

        [Hotfix]
        protected override void NetListener()
        {
            // Incoming ids are registered on AppNet.main, while the requests below go out through
            // AppNet.gameNet.
            AppNet.main.addCMD(9473u, Fun_37_1);
            AppNet.main.addCMD(9474u, Fun_37_2);
            AppNet.main.addCMD(9475u, Fun_37_3);
            AppNet.main.addCMD(9476u, Fun_37_4);
            AppNet.main.addCMD(9482u, Fun_37_10);
            AppNet.main.addCMD(9483u, Fun_37_11);
            AppNet.main.addCMD(9484u, Fun_37_12);
        }

        [Hotfix]
        void Fun_37_4(INetData data)
        {
            AchieveBatchGetRewardMsg_37_4 msg = new AchieveBatchGetRewardMsg_37_4();
            msg.read(data.GetMemoryStream());
            // Hands the whole list of claimed achievements to the mode in one call, then refreshes
            // red tips like the other handlers.
            Singleton<AchievementMode>.Instance.OnGetRewardAll(msg.list);

            Singleton<AchievementMode>.Instance.SetRedTips();
        }

        [Hotfix]
        void Fun_37_12(INetData data)
        {
            AchieveUpdateTitleMsg_37_12 msg = new AchieveUpdateTitleMsg_37_12();
            msg.read(data.GetMemoryStream());
            // A title update may concern any role. The local player's level goes to
            // AchievementMode. Another player's level is written onto their PlayerVo and their
            // title display is refreshed. A player unknown to PlayerMgr is skipped, but red tips
            // still refresh.
            if (msg.roleId == MeVo.instance.Id)
            {
                Singleton<AchievementMode>.Instance.UpdateLvl(msg.lvl);
            }
            else
            {
                PlayerVo player = PlayerMgr.instance.getPlayer(msg.roleId);
                if (player != null)
                {
                    player.AchieveLvl = msg.lvl;
                    player.UpdateTitleInfo(false);
                }
            }

            Singleton<AchievementMode>.Instance.SetRedTips();
        }

        [Hotfix]
        void Fun_37_11(INetData data)
        {
            AchieveUpgradeTitleMsg_37_11 msg = new AchieveUpgradeTitleMsg_37_11();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the error and returns early, so red tips are not recomputed for
            // a failed upgrade.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<AchievementMode>.Instance.SetRedTips();
        }

        [Hotfix]
        void Fun_37_10(INetData data)
        {
            AchievePointMsg_37_10 msg = new AchievePointMsg_37_10();
            msg.read(data.GetMemoryStream());
            Singleton<AchievementMode>.Instance.UpdatePoint(msg.point);

            Singleton<AchievementMode>.Instance.SetRedTips();
        }

        [Hotfix]
        void Fun_37_3(INetData data)
        {
            AchieveUpdateMsg_37_3 msg = new AchieveUpdateMsg_37_3();
            msg.read(data.GetMemoryStream());
            // The stored achievement is updated first, then the popup is driven from the same
            // message.
            Singleton<AchievementMode>.Instance.UpdateAchieve(msg);
            Singleton<AchievementMode>.Instance.OpenMessageView(msg);

            Singleton<AchievementMode>.Instance.SetRedTips();
        }

        [Hotfix]
        void Fun_37_2(INetData data)
        {
            AchieveGetRewardMsg_37_2 msg = new AchieveGetRewardMsg_37_2();
            msg.read(data.GetMemoryStream());
            // On a nonzero code the reward is not passed to OnGetReward and red tips stay as they
            // were.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<AchievementMode>.Instance.OnGetReward(msg.id);

            Singleton<AchievementMode>.Instance.SetRedTips();
        }

        [Hotfix]
        void Fun_37_1(INetData data)
        {
            AchieveAchieveMsg_37_1 msg = new AchieveAchieveMsg_37_1();
            msg.read(data.GetMemoryStream());
            // The full info message feeds both the stored achievement data and the popup message
            // data.
            Singleton<AchievementMode>.Instance.UpdateInfo(msg);
            Singleton<AchievementMode>.Instance.UpdateMessageAchieve(msg);

            Singleton<AchievementMode>.Instance.SetRedTips();
        }

        [Hotfix]
        public void GetInfo()
        {
            // The method returns as soon as the stream is handed to gameNet; any state change
            // happens only in the handlers above.
            MemoryStream ms = Module_37.write_37_1();
            AppNet.gameNet.send(ms);
        }

        [Hotfix]
        public void GetReward(ushort id)
        {
            // The id is a ushort, so callers holding wider ids must narrow them first, as
            // AchievementMessageView.GetReward does.
            MemoryStream ms = Module_37.write_37_2(id);
            AppNet.gameNet.send(ms);
        }

        [Hotfix]
        public void GetRewardAll(List<ushort> list)
        {
            // All ids go out in one request rather than one GetReward call per id.
            MemoryStream ms = Module_37.write_37_4(list);
            AppNet.gameNet.send(ms);
        }

        [Hotfix]
        public void CallLvlUp()
        {
            // The upgrade request carries no arguments.
            MemoryStream ms = Module_37.write_37_11();
            AppNet.gameNet.send(ms);
        }
    }
}
