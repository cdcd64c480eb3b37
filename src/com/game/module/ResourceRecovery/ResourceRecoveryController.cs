/*
 * Registers handlers for four server replies of the resource recovery group and, during setup,
 * sends two requests through the ResourceRecoveryMode singleton: the type 1 recovery list and the
 * one-key cost info. Each handler creates a message object and fills it by reading the reply's
 * memory stream. Most handlers then check the result code: zero passes the message to the mode,
 * and other codes show an error. The mode holds all the state, so requests leave from there and
 * their replies come back here before updating it.
 */
using Proto;
using com.net.interfaces;
using com.game.module.test;
using static com.game.AppNet;
using com.game;
using com.game.Public.Message;


namespace Com.Game.Module.ResourceRecovery{
	public class ResourceRecoveryController : BaseControl<ResourceRecoveryController>
	{
        public ResourceRecoveryController()
        {
        }

        /// <summary>
        /// Handlers are registered before the requests below are sent, so they are in place when
        /// the replies arrive.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(29697, Fun_116_1);
            AppNet.main.addCMD(29698, Fun_116_2);
            AppNet.main.addCMD(29699, Fun_116_3);
            AppNet.main.addCMD(29700, Fun_116_4);
            //————请求信息
            Singleton<ResourceRecoveryMode>.Instance.ApplyResourceRecoveryInfo(1);
            // Following the type 1 info request, this asks for the one-key cost info, whose reply
            // goes to Fun_116_3 and drives the red tip check.
            Singleton<ResourceRecoveryMode>.Instance.GetResouceRecoveryRewardAllInfo();
        }

        //———查询找回信息返回协议
        private void Fun_116_1(INetData receiveData)
        {
            RewardFindTypeInfoMsg_116_1 rewardFindTypeInfoMsg_116_1 = new RewardFindTypeInfoMsg_116_1();
            rewardFindTypeInfoMsg_116_1.read(receiveData.GetMemoryStream());

            // On success the reply's list replaces the stored list for the type named in the
            // reply, not necessarily the type last requested.
            if (rewardFindTypeInfoMsg_116_1.code == 0)
            {
                Singleton<ResourceRecoveryMode>.Instance.updateResourceRecoveryInfo(rewardFindTypeInfoMsg_116_1);

            }
            else
            {
                ErrorCodeManager.ShowError(rewardFindTypeInfoMsg_116_1.code);
            }
        }
        //——单个找回信息返回协议
        private void Fun_116_2(INetData receiveData)
        {
            RewardFindSingleFindMsg_116_2 rewardFindSingleFindMsg_116_2 = new RewardFindSingleFindMsg_116_2();
            rewardFindSingleFindMsg_116_2.read(receiveData.GetMemoryStream());

            if (rewardFindSingleFindMsg_116_2.code == 0)
            {
                // Shows the rewards and marks the entry with the reply's id as found, in the list
                // chosen by the mode's current type.
                Singleton<ResourceRecoveryMode>.Instance.updateResourceRecoveryRewardOne(rewardFindSingleFindMsg_116_2);
            }
            else if (rewardFindSingleFindMsg_116_2.code == 501)//—————资源不足
            {
                MessageManager.Show(LanguageManager.GetWord("ResourceRecoveryController_100"));
                // Passing false skips the reward popup, but the entry is still marked found in the
                // mode's list.
                Singleton<ResourceRecoveryMode>.Instance.updateResourceRecoveryRewardOne(rewardFindSingleFindMsg_116_2, false);
            }
            else
            {
                ErrorCodeManager.ShowError(rewardFindSingleFindMsg_116_2.code);
            }
        }
        //—————一键找回数据更新返回协议
        private void Fun_116_3(INetData receiveData)
        {
            RewardFindOneKeyInfoMsg_116_3 rewardFindOneKeyInfoMsg_116_3 = new RewardFindOneKeyInfoMsg_116_3();
            rewardFindOneKeyInfoMsg_116_3.read(receiveData.GetMemoryStream());
            // Unlike the other replies, no result code is checked here; the cost info is handed on
            // exactly as read.
            Singleton<ResourceRecoveryMode>.Instance.updateResourceRecoveryRewardAllInfo(rewardFindOneKeyInfoMsg_116_3);
        }
        //——一键找回返回协议
        private void Fun_116_4(INetData receiveData)
        {
            RewardFindOneKeyFindMsg_116_4 rewardFindOneKeyFindMsg_116_4 = new RewardFindOneKeyFindMsg_116_4();
            rewardFindOneKeyFindMsg_116_4.read(receiveData.GetMemoryStream());

            if (rewardFindOneKeyFindMsg_116_4.code == 0)
            {
                // Shows the rewards and marks every entry of the current type's list as found.
                Singleton<ResourceRecoveryMode>.Instance.updateResourceRecoveryRewardAll(rewardFindOneKeyFindMsg_116_4);
            }
            else if (rewardFindOneKeyFindMsg_116_4.code == 501)//—————资源不足
            {
                MessageManager.Show(LanguageManager.GetWord("ResourceRecoveryController_200"));
                // As with a single recovery, false skips the rewards, but every entry of the
                // current list is still marked found.
                Singleton<ResourceRecoveryMode>.Instance.updateResourceRecoveryRewardAll(rewardFindOneKeyFindMsg_116_4, false);
            }
            else
            {
                ErrorCodeManager.ShowError(rewardFindOneKeyFindMsg_116_4.code);
            }
        }

        private void Fun_116_5(INetData receiveData)
        {
            RewardFindCanFindMsg_116_5 rewardFindCanFindMsg_116_5 = new RewardFindCanFindMsg_116_5();
            rewardFindCanFindMsg_116_5.read(receiveData.GetMemoryStream());
        }
        
    }
    
}
