/*
 * Receives the role's server messages and sends its requests. NetListener binds each command id to
 * a handler. Each handler reads its message from the stream, writes the result into MeVo or
 * RoleMode, and raises the matching RoleMode update code; error codes go to ErrorCodeManager. Some
 * replies also close the WaitingView that was opened for the request. Looking at another role
 * takes two steps: RequestOtherInfo sets RoleMode.isOpenOtherInfo before asking, and the 3_3 reply
 * opens OtherInfoView only when that flag was set.
 */
using System.IO;
using Assets.Scripts.com.game.module.Tips;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Revive;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Bag;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Network side of the role: its money, level-ups, the worn equipment and the body slots, titles,
    /// another role's look, revive, college level, worship statues and the weapon's luck.
    /// </summary>
    public class RoleControl : BaseControl<RoleControl>
    {
        /// <summary>
        /// Each id is module * 256 + sub and matches the handler name: 1281 = 5*256+1 for Fun_5_1,
        /// 10753 = 42*256+1 for Fun_42_1, and 3633 = 14*256+49 for Fun_14_49.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(1281u, Fun_5_1);   //身上装备
            AppNet.main.addCMD(769u, Fun_3_1);    //财富
            AppNet.main.addCMD(771u, Fun_3_3);    //查看他人
            AppNet.main.addCMD(779u, Fun_3_11);   //升级
            AppNet.main.addCMD(782u, Fun_3_14);   //PK模式
            AppNet.main.addCMD(788u, Fun_3_20);   //复活
            AppNet.main.addCMD(822u, Fun_3_54);   //学院等级
            AppNet.main.addCMD(830u, Fun_3_62);   //膜拜信息
            AppNet.main.addCMD(10753u, Fun_42_1); //称号列表
            AppNet.main.addCMD(10754u, Fun_42_2); //佩戴称号
            AppNet.main.addCMD(10755u, Fun_42_3); //卸下称号
            AppNet.main.addCMD(3586u, Fun_14_2);  //装备位信息
            AppNet.main.addCMD(3609u, Fun_14_25); //幸运值变化
            AppNet.main.addCMD(3633u, Fun_14_49); //提升幸运
        }

        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            // Messages for any other repos are ignored here.
            if (msg.repos == (int)BagType.EQUIP)
            {
                Singleton<RoleMode>.Instance.UpdateEquipList(msg.goodsInfo);
            }
        }

        private void Fun_3_1(INetData data)
        {
            RoleFortuneMsg_3_1 msg = new RoleFortuneMsg_3_1();
            msg.read(data.GetMemoryStream());
            // All three amounts are overwritten together before the single UPDATE_FORTUNE notice.
            MeVo.instance.gold = msg.gold;
            MeVo.instance.diamond = msg.diamond;
            MeVo.instance.bindingDiamond = msg.bindingDiamond;
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_FORTUNE);
        }

        private void Fun_3_3(INetData data)
        {
            RoleInfoOtherMsg_3_3 msg = new RoleInfoOtherMsg_3_3();
            msg.read(data.GetMemoryStream());
            // Closed before the code check, so the waiting screen also goes away on failure.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The flag is read before UpdateOtherInfo runs. The screen opens only when the flag
            // was set; otherwise the data is just stored.
            bool openInfo = Singleton<RoleMode>.Instance.isOpenOtherInfo;
            Singleton<RoleMode>.Instance.UpdateOtherInfo(msg);
            if (openInfo)
            {
                Singleton<OtherInfoView>.Instance.OpenView();
            }
        }

        private void Fun_3_11(INetData data)
        {
            RoleUpgradeMsg_3_11 msg = new RoleUpgradeMsg_3_11();
            msg.read(data.GetMemoryStream());
            // Level, exp and expFull are replaced as sent, and then PLAYER_UPGRADE_INFO is raised.
            MeVo.instance.Level = msg.lvl;
            MeVo.instance.exp = msg.exp;
            MeVo.instance.expFull = msg.expFull;
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO);
        }

        /// <summary>
        /// The role's pk mode in force: pushed on entering, and the answer to a change (3_14).
        /// </summary>
        private void Fun_3_14(INetData data)
        {
            RolePkModeMsg_3_14 msg = new RolePkModeMsg_3_14();
            msg.read(data.GetMemoryStream());
            // Stored the same way whether pushed or answering a change, since the message carries
            // no code.
            MeVo.instance.pkMode = msg.pkMode;
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_PK_MODE);
        }

        private void Fun_3_20(INetData data)
        {
            RoleReviveMsg_3_20 msg = new RoleReviveMsg_3_20();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                // Only the failure path closes the waiting screen here.
                Singleton<WaitingView>.Instance.CloseView();
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // the role that lives again is this player: the revive screen goes and the figure stands
            // up on the spot the server gives
            if (msg.id == MeVo.instance.Id)
            {
                Singleton<ReviveView>.Instance.CloseView();
                // The server sends coordinates in hundredths, so x = 1250 places the role at 12.5.
                // The map's Y goes into the vector's z, with height 0.
                MeVo.instance.X = msg.x / 100f;
                MeVo.instance.Y = msg.y / 100f;
                AppMap.Instance.me.GoBase.transform.position = new Vector3(MeVo.instance.X, 0, MeVo.instance.Y);
                AppMap.Instance.me.Relive();
            }
            // Raised for any revived role, not only for this player.
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_ROLE_RELIFE);
        }

        private void Fun_3_54(INetData data)
        {
            RoleUpgradeCollegeLvlMsg_3_54 msg = new RoleUpgradeCollegeLvlMsg_3_54();
            msg.read(data.GetMemoryStream());
            // A nonzero code is dropped without any message.
            if (msg.code == 0)
            {
                Singleton<RoleMode>.Instance.UpdateCollegeLv(msg.collegeLvl);
            }
        }

        private void Fun_3_62(INetData data)
        {
            RoleWorshipInfoMsg_3_62 msg = new RoleWorshipInfoMsg_3_62();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<RoleMode>.Instance.UpdateWorshipInfo(msg);
        }

        private void Fun_42_1(INetData data)
        {
            TitleInfoMsg_42_1 msg = new TitleInfoMsg_42_1();
            msg.read(data.GetMemoryStream());
            Singleton<RoleMode>.Instance.UpdateTitleList(msg.titleList, msg.timeInfo);
        }

        /// <summary>
        /// The worn titles are the role's own (MeVo.titleList), shown over its head.
        /// </summary>
        private void Fun_42_2(INetData data)
        {
            TitlePutOnMsg_42_2 msg = new TitlePutOnMsg_42_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The Contains check keeps a title that is worn twice from being listed twice.
            if (!MeVo.instance.titleList.Contains(msg.titleId))
            {
                MeVo.instance.titleList.Add(msg.titleId);
            }
            MeVo.instance.UpdateTitleInfo(false);
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_TITLE);
        }

        private void Fun_42_3(INetData data)
        {
            TitlePutOffMsg_42_3 msg = new TitlePutOffMsg_42_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Removing an id that is not in the list changes nothing, yet the titles are still
            // refreshed.
            MeVo.instance.titleList.Remove(msg.titleId);
            MeVo.instance.UpdateTitleInfo(false);
            Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_TITLE);
        }

        private void Fun_14_2(INetData data)
        {
            SmeltGetEquipInfoMsg_14_2 msg = new SmeltGetEquipInfoMsg_14_2();
            msg.read(data.GetMemoryStream());
            Singleton<RoleMode>.Instance.UpdateEquipPos(msg.info);
        }

        private void Fun_14_25(INetData data)
        {
            SmeltLuckExpChangeMsg_14_25 msg = new SmeltLuckExpChangeMsg_14_25();
            msg.read(data.GetMemoryStream());
            // Both luck values are handed to RoleMode together, as sent.
            Singleton<RoleMode>.Instance.UpdateWeaponLuck(msg.luck, msg.luckExp);
        }

        private void Fun_14_49(INetData data)
        {
            SmeltUpLuckMsg_14_49 msg = new SmeltUpLuckMsg_14_49();
            msg.read(data.GetMemoryStream());
            // Only failures are handled; a success code shows nothing here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Asks for another role's look; the reply opens the other player's screen.
        /// </summary>
        public void RequestOtherInfo(ulong roleId)
        {
            // Set before the request so that the 3_3 reply finds it and opens the screen.
            Singleton<RoleMode>.Instance.isOpenOtherInfo = true;
            Singleton<RoleMode>.Instance.RequestOtherRoleInfo(roleId);
        }

        /// <summary>
        /// Uses a blessing oil on the weapon; autoBuy buys one first when the bag has none.
        /// </summary>
        public void Request14_49(bool autoBuy)
        {
            AppNet.gameNet.send(Module_14.write_14_49(autoBuy));
        }

        public void Request3_54()
        {
            AppNet.gameNet.send(Module_3.write_3_54());
        }

        public void Request3_62()
        {
            AppNet.gameNet.send(Module_3.write_3_62());
        }

        /// <summary>
        /// Worships statue index (1..3) in the way type (1..3).
        /// </summary>
        public void Request3_63(byte index, byte type)
        {
            AppNet.gameNet.send(Module_3.write_3_63(index, type));
        }

        public void OpenDescView(GameObject go)
        {
            // The tip is anchored at go's world x and y with the LEFTUP rule; OpenFivePropView
            // below does the same with its own text.
            Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("RoleControl_Desc"), PopupRule.LEFTUP, go.transform.position.x, go.transform.position.y);
        }

        public void OpenFivePropView(GameObject go)
        {
            Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("RoleControl_FiveProp"), PopupRule.LEFTUP, go.transform.position.x, go.transform.position.y);
        }
    }
}
