/*
 * Receives the three module-84 server pushes: fame points, upgrade results and title-level changes
 * for the local player or other players. Each handler decodes its message and writes the new value
 * into FameModel or a player record. It then raises FameModel data codes that FameView listens
 * for, and rechecks the red-tip flags.
 */
using Proto;
using com.game;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.interfaces;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.com.game.module.Role.Fame
{
    public class FameControl:BaseControl<FameControl>
    {
        protected override void  NetListener()
        {
            // Each command key puts Module_84.ID above the low byte and the sub-command (1, 2 or
            // 3) in the low byte, so the three handlers differ only by that low value.
            AppNet.main.addCMD((Module_84.ID * 256 + 1), Fun_84_1);
            AppNet.main.addCMD((Module_84.ID*256+2), Fun_84_2);
            AppNet.main.addCMD((Module_84.ID * 256 + 3), Fun_84_3);
        }
        public void Fun_84_1(INetData data)
        {
            FamePointMsg_84_1 msg = new FamePointMsg_84_1();
            msg.read(data.GetMemoryStream());
            Singleton<FameModel>.Instance.MyPoint = msg.point;
            Singleton<FameModel>.Instance.DataUpdate(1);
            // SetRedTips reads the old isShowFame before recomputing it, so the bubble effect
            // starts only when the player first becomes able to upgrade. The updateShowTips call
            // after it still runs when SetRedTips returns early on a locked panel.
            Singleton<FameModel>.Instance.SetRedTips();
            Singleton<FameModel>.Instance.updateShowTips();
        }
        public void Fun_84_2(INetData data)
        {
            FameUpgradeMsg_84_2 msg = new FameUpgradeMsg_84_2();
            msg.read(data.GetMemoryStream());
            // A nonzero code is shown as an error. Only success refreshes the tip and raises code
            // 2, which redraws the view's level section. Red tips are rechecked in both cases.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<FameModel>.Instance.updateShowTips();
                Singleton<FameModel>.Instance.DataUpdate(2);
            }
            Singleton<FameModel>.Instance.SetRedTips();
        }

        public void Fun_84_3(INetData data)
        {
            FameUpdateLvlMsg_84_3 msg = new FameUpdateLvlMsg_84_3();
            msg.read(data.GetMemoryStream());
            // The push can name any player. The local player gets codes 1 and 2 because a new
            // level changes both the progress target and the title icons. Other players are looked
            // up in PlayerMgr.
            if (msg.id == MeVo.instance.Id)
            {
                MeVo.instance.FameTitleId = msg.lvl;
                MeVo.instance.UpdateTitleInfo(false);
                Singleton<FameModel>.Instance.DataUpdate(1);
                Singleton<FameModel>.Instance.DataUpdate(2);
            }
            else
            {
                // PlayerMgr may not hold the player; such pushes are skipped.
                global::com.game.vo.PlayerVo vo = global::com.game.module.map.PlayerMgr.instance.getPlayer(msg.id);
                if (vo != null)
                {
                    vo.FameTitleId = msg.lvl;
                    vo.UpdateTitleInfo(false);
                }
            }
            Singleton<FameModel>.Instance.SetRedTips();
        }

    }
}
