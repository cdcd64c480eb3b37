using System;
using com.game.module.test;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// The friend screens' requests: friend, recent, applicant, nearby and search lists, adding,
    /// answering and removing friends, the black list by pages and the revenge list.
    /// The relation protocol (its Module writer and reply messages) is not in src/: no caller
    /// names its module or cmd numbers, so these requests are not sent and FriendMode is only
    /// filled through its Update methods.
    /// </summary>
    public class FriendControl : BaseControl<FriendControl>
    {
        public static FriendControl GetInstance()
        {
            return Instance;
        }

        public void SendRequestForFriendInfoTwoWay()
        {
        }

        public void GetReFriendInfo()
        {
        }

        public void SendRequestForAskListInfo()
        {
        }

        public void SendRequestForNearByInfo()
        {
        }

        public void SendRequestForSearchRole(string nameOrId)
        {
        }

        public void SendFriendAskInfo(UInt64 roleId)
        {
        }

        public void ReplyFriendAskInfo(UInt64 roleId, bool agree)
        {
        }

        public void SendDeleteFriendInfo(UInt64 roleId)
        {
        }

        public void RequestBlockInfo(int page)
        {
        }

        public void RequestRevengeInfo()
        {
        }

        public void RequestDeleteRevenge(UInt64 roleId)
        {
        }
    }
}
