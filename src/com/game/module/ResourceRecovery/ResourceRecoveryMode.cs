/*
 * Holds client state for recovering missed rewards: two lists of recoverable entries (type 1 and
 * the other type), one-key cost info, and flags for a first-time popup and a red tip. The request
 * methods build a message with Module_116 and send it on gameNet. The controller's reply handlers
 * then call the update methods here, which change the lists or flags and raise DataUpdate events
 * for listeners. currentType, set by the last info request, decides which list the single and
 * one-key recovery replies change. It also builds confirm dialog text based on whether one entry
 * or all entries are recovered and on the payment kind.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using Proto;
using static com.game.AppNet;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.Public.Confirm;

namespace Com.Game.Module.ResourceRecovery{
public class ResourceRecoveryMode : BaseMode<ResourceRecoveryMode>
{
        /// <summary>
        /// Event ids for DataUpdate: UPDATE_INFO after a list changes, UPDATE_INFO_ONEKEY after
        /// cost info or a one-key recovery.
        /// </summary>
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_INFO_ONEKEY = 2;
        /// <summary>
        /// Event id raised after the red tip flag is recomputed.
        /// </summary>
        public static int CHECK_RED_TIPS_RESOURCE = 20;
        /// <summary>
        /// Type of the last info request. It starts at 1 and chooses the list that single and
        /// one-key replies update.
        /// </summary>
        private byte currentType = 1;

        public int bindCost;
        public int Cost;
        public List<PKeyValue> costInfo = new List<PKeyValue>();

        private List<PRewardFind> rewardFindListPlay = new List<PRewardFind>();

        public bool IsFirstOpen = true;
        /// <summary>
        /// Each flag is set by its list's setter. The first-time popup decision waits until both
        /// lists have arrived.
        /// </summary>
        bool intial1 = false;
        bool inital2 = false;
        /// <summary>
        /// Cleared once the popup decision is made, so that decision happens only once per
        /// instance.
        /// </summary>
        private bool isFirst = true;
        public List<PRewardFind> RewardFindListPlay
        {
            get
            {
                return this.rewardFindListPlay;
            }
            set
            {
                this.rewardFindListPlay = value;
                intial1 = true;
            }
        }

        private bool fgh;
        public bool NeedShowResourceRecovery
        {
            get { return fgh; }
            set { fgh = value; }
        }

        /// <summary>
        /// Clears the flag before opening the recovery tab of ExperienceView, so repeated calls do
        /// nothing until the flag is set again.
        /// </summary>
        public void CheckOpenResourceRecovery()
        {
            if (NeedShowResourceRecovery)
            {
                NeedShowResourceRecovery = false;
                Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RESOURCERECOVERY);
            }
        }

        private List<PRewardFind> rewardFindListCultivate = new List<PRewardFind>();
        public List<PRewardFind> RewardFindListCultivate
        {
            get
            {
                return this.rewardFindListCultivate;
            }
            set
            {
                this.rewardFindListCultivate = value;
                inital2 = true;
            }
        }

        public bool ShowRedTips = true;

        /// <summary>
        /// The request methods only send. Their results arrive later through the controller's
        /// handlers.
        /// </summary>
        public void GetResouceRecoveryRewardAll(byte moneyType)
        {
            System.IO.MemoryStream writeData = Module_116.write_116_4(moneyType);
            com.game.AppNet.gameNet.send(writeData);
        }

        public void GetResouceRecoveryRewardAllInfo()
        {
            System.IO.MemoryStream writeData = Module_116.write_116_3();
            com.game.AppNet.gameNet.send(writeData);
        }

        public void GetResouceRecoveryRewardOne(byte id, byte moneyType)
        {
            System.IO.MemoryStream writeData = Module_116.write_116_2(id, moneyType);
            com.game.AppNet.gameNet.send(writeData);
        }

        public void ApplyResourceRecoveryInfo(byte type)
        {
            // Stored before sending so that later single and one-key replies update the list of
            // this type.
            currentType = type;
            System.IO.MemoryStream writeData = Module_116.write_116_1(type);
            com.game.AppNet.gameNet.send(writeData);
        }

        public bool isShowResource;

        public void updateResourceRecoveryInfo(RewardFindTypeInfoMsg_116_1 msg)
        {
            // Any type other than 1 goes to the cultivate list.
            if (msg.type == 1)
            {
                RewardFindListPlay = msg.list;
            }
            else
            {
                RewardFindListCultivate = msg.list;
            }
            // Example: type 1 arrives first, so intial1 is true and inital2 false, and nothing is
            // decided. When the other type arrives, both are true, and the popup flag is set only
            // if either list has an unfound entry and the open check for 306 passes.
            if (isFirst && inital2&&intial1)
            {
                isFirst = false;
                NeedShowResourceRecovery = (HasItemCanFind(RewardFindListPlay) || HasItemCanFind(RewardFindListCultivate)) && OpenLevelLimitManager.CheckOpenState(306, false);
            }
            // Raised on every info reply, including those before both lists have arrived.
            DataUpdate(UPDATE_INFO);
        }

        private bool HasItemCanFind(List<PRewardFind> list)
        {
            // Returns true at the first entry not yet found, and false for an empty list.
            foreach (PRewardFind item in list)
            {
                if (item.isFind == false)
                {
                    return true;
                }
            }
            return false;
        }

        public void updateResourceRecoveryRewardOne(RewardFindSingleFindMsg_116_2 msg,bool isMag = true)
        {
            // ————领取成功
            if (isMag)
            {
                // The reward entries are queued one by one, and addComplete then finishes the
                // popup.
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }

            if (currentType == 1)
            {
                //更新单个产出物品状态
                rewardFindListPlay.Find(o => o.id == msg.id).isFind = true;
            }
            else
            {
                rewardFindListCultivate.Find(o => o.id == msg.id).isFind = true;
            }
            DataUpdate(UPDATE_INFO);
        }

        public void updateResourceRecoveryRewardAllInfo(RewardFindOneKeyInfoMsg_116_3 msg)
        {
            // The cost info is stored for listeners of UPDATE_INFO_ONEKEY and also drives the red
            // tip.
            costInfo = msg.costInfo;
            SetShowResourceRedTips(msg.costInfo);
            DataUpdate(UPDATE_INFO_ONEKEY);
        }

        public void SetShowResourceRedTips(List<PKeyValue> costInfo)
        {
            // If the open check fails, the tip is turned off and no CHECK_RED_TIPS_RESOURCE event
            // is raised.
            if (!OpenLevelLimitManager.CheckOpenState(306, false))
            {
                isShowResource = false;
                return;
            }

            // An empty list turns the tip off, skips the loop, and still raises the event.
            if (costInfo.Count == 0)
            {
                isShowResource = false;
            }

            foreach (PKeyValue value in costInfo)
            {
                // ShowRedTips is public and true by default, and setting it false keeps the tip
                // off even when a cost value is non-zero.
                if (value.val != 0 && ShowRedTips)
                {
                    isShowResource = true;
                }
                else
                {
                    isShowResource = false;
                }
            }

            DataUpdate(CHECK_RED_TIPS_RESOURCE);

        }

        public void updateResourceRecoveryRewardAll(RewardFindOneKeyFindMsg_116_4 msg,bool isMag = true)
        {
            if (isMag)
            {
                // ————领取成功
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }

            // The entries are marked found whether or not rewards were shown, since both the
            // success and the 501 paths call this method.
            if (currentType == 1)
            {
                foreach (PRewardFind item in rewardFindListPlay)
                {
                    item.isFind = true;
                }
            }
            else
            {
                foreach (PRewardFind item in rewardFindListCultivate)
                {
                    item.isFind = true;
                }
            }
            // Both events are raised, since a one-key recovery changes the list view and the
            // one-key state together.
            DataUpdate(UPDATE_INFO);
            DataUpdate(UPDATE_INFO_ONEKEY);
        }

        /// <summary>
        /// isAll chooses between the all-entries and single-entry wording, and useBindDiamond
        /// chooses the key pair. The price fills the text's format placeholder. The dialog gets
        /// localized OK and Cancel labels and passes on the three callbacks.
        /// </summary>
        public void ShowAutoBuyViewAndClose(bool isAll, string confirmCommand, uint price, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null, ClickCallback closeFun = null)
        {
            string msg = null;
            if (useBindDiamond)
            {
                if (isAll)
                {
                    msg = string.Format(LanguageManager.GetWord("ResourceRecoveryMode_400"), price);
                }
                else
                {
                    msg = string.Format(LanguageManager.GetWord("ResourceRecoveryMode_200"), price);
                }
            }
            else
            {
                if (isAll)
                {
                    msg = string.Format(LanguageManager.GetWord("ResourceRecoveryMode_300"), price);
                }
                else
                {
                    msg = string.Format(LanguageManager.GetWord("ResourceRecoveryMode_100"), price);
                }
            }
            ConfirmMgr.Instance.ShowCommonAlertAndClose(msg, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"), closeFun);
        }
        /// <summary>
        /// Builds the same dialog as above with its own pair of text keys, chosen only by isAll.
        /// </summary>
        public void ShowAutoBuyViewAndCloseByGold(bool isAll, string confirmCommand, uint price,  ClickCallback okFun, ClickCallback cancelFun = null, ClickCallback closeFun = null)
        {
            string msg = null;


            if (isAll)
            {
                msg = string.Format(LanguageManager.GetWord("ResourceRecoveryMode_500"), price);
            }
            else
            {
                msg = string.Format(LanguageManager.GetWord("ResourceRecoveryMode_600"), price);
            }


            ConfirmMgr.Instance.ShowCommonAlertAndClose(msg, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"), closeFun);
        }
        
    }
}
