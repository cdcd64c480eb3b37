/*
 * Sends the relation requests and receives their replies. Each reply handler parses its message
 * and hands the result to FriendMode, which holds the lists. Replies with a result code show the
 * error when it is nonzero and stop there, so FriendMode changes only on success. Ask and answer
 * replies update nothing here and only report errors. List replies replace FriendMode data
 * whatever their contents, and removals pass the role id of the entry to drop.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// Relation protocol, module 2 (cmd 2*256 + sub): the friend list both ways (1), recent
    /// contacts (2), applicants (3), nearby roles (4), a search (5), asking (6), answering (7) and
    /// removing (8) a friend, the black list by pages (9), the revenge list (10) and removing one
    /// from it (11), blocking (12) and unblocking (13) a role (ChatMode sends both). The replies fill
    /// FriendMode.
    /// </summary>
    public class FriendControl : BaseControl<FriendControl>
    {
        /// <summary>
        /// Returns the same Instance the base class holds, for callers that use a method instead of
        /// the property.
        /// </summary>
        public static FriendControl GetInstance()
        {
            return Instance;
        }

        protected override void NetListener()
        {
            // Ids follow 2*256 + sub: 513 is sub 1, and 525 is sub 13.
            AppNet.main.addCMD(513, Fun_2_1);
            AppNet.main.addCMD(514, Fun_2_2);
            AppNet.main.addCMD(515, Fun_2_3);
            AppNet.main.addCMD(516, Fun_2_4);
            AppNet.main.addCMD(517, Fun_2_5);
            AppNet.main.addCMD(518, Fun_2_6);
            AppNet.main.addCMD(519, Fun_2_7);
            AppNet.main.addCMD(520, Fun_2_8);
            AppNet.main.addCMD(521, Fun_2_9);
            AppNet.main.addCMD(522, Fun_2_10);
            AppNet.main.addCMD(523, Fun_2_11);
            AppNet.main.addCMD(524, Fun_2_12);
            AppNet.main.addCMD(525, Fun_2_13);
        }

        void Fun_2_1(INetData data)
        {
            RelationFriendListMsg_2_1 msg = new RelationFriendListMsg_2_1();
            msg.read(data.GetMemoryStream());
            // One reply carries both lists; the two-way list is stored first, then the full list,
            // each as its own FriendMode update.
            Singleton<FriendMode>.Instance.UpdateFriendsTwoWay(msg.twoWayList);
            Singleton<FriendMode>.Instance.UpdateFriends(msg.list);
        }

        void Fun_2_2(INetData data)
        {
            RelationRecentListMsg_2_2 msg = new RelationRecentListMsg_2_2();
            msg.read(data.GetMemoryStream());
            // Recent contacts replace the stored recent list.
            Singleton<FriendMode>.Instance.UpdateReFriends(msg.list);
        }

        void Fun_2_3(INetData data)
        {
            RelationApplyListMsg_2_3 msg = new RelationApplyListMsg_2_3();
            msg.read(data.GetMemoryStream());
            // Applicants replace the stored ask list.
            Singleton<FriendMode>.Instance.UpdateAskList(msg.list);
        }

        void Fun_2_4(INetData data)
        {
            RelationNearListMsg_2_4 msg = new RelationNearListMsg_2_4();
            msg.read(data.GetMemoryStream());
            // Nearby roles replace the stored nearby list.
            Singleton<FriendMode>.Instance.UpdateNearby(msg.list);
        }

        void Fun_2_5(INetData data)
        {
            RelationSearchMsg_2_5 msg = new RelationSearchMsg_2_5();
            msg.read(data.GetMemoryStream());
            // The search result is stored for the view; an empty list is passed on as well.
            Singleton<FriendMode>.Instance.UpdateSearchResult(msg.list);
        }

        void Fun_2_6(INetData data)
        {
            RelationAskMsg_2_6 msg = new RelationAskMsg_2_6();
            msg.read(data.GetMemoryStream());
            // Success needs no action here; the request has no local state to update.
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }

        void Fun_2_7(INetData data)
        {
            RelationAnswerMsg_2_7 msg = new RelationAnswerMsg_2_7();
            msg.read(data.GetMemoryStream());
            // Like the ask reply, only a failure is shown, and a success changes nothing here.
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }

        void Fun_2_8(INetData data)
        {
            RelationDeleteMsg_2_8 msg = new RelationDeleteMsg_2_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The friend is dropped locally only after the server confirms; the id is the one in
            // the reply, not the one requested.
            Singleton<FriendMode>.Instance.RemoveFriend(msg.roleId);
        }

        void Fun_2_9(INetData data)
        {
            RelationBlackListMsg_2_9 msg = new RelationBlackListMsg_2_9();
            msg.read(data.GetMemoryStream());
            // The page number and isMax flag are passed with each page, so FriendMode can place
            // the page and know when no more pages remain.
            Singleton<FriendMode>.Instance.UpdateBlockList(msg.page, msg.list, msg.isMax);
        }

        void Fun_2_10(INetData data)
        {
            RelationRevengeListMsg_2_10 msg = new RelationRevengeListMsg_2_10();
            msg.read(data.GetMemoryStream());
            // The revenge list replaces the stored one.
            Singleton<FriendMode>.Instance.UpdateRevengeList(msg.list);
        }

        void Fun_2_11(INetData data)
        {
            RelationRevengeDeleteMsg_2_11 msg = new RelationRevengeDeleteMsg_2_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Removes the entry named in the reply, only on success.
            Singleton<FriendMode>.Instance.RemoveRevenge(msg.roleId);
        }

        void Fun_2_12(INetData data)
        {
            RelationBlackAddMsg_2_12 msg = new RelationBlackAddMsg_2_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The reply carries the whole blocked role record, which FriendMode adds to its block
            // list.
            Singleton<FriendMode>.Instance.AddBlock(msg.black);
        }

        void Fun_2_13(INetData data)
        {
            RelationBlackDeleteMsg_2_13 msg = new RelationBlackDeleteMsg_2_13();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Unblocking removes the role by the id in the reply, only on success.
            Singleton<FriendMode>.Instance.RemoveBlock(msg.roleId);
        }

        public void SendRequestForFriendInfoTwoWay()
        {
            // The reply (2_1) fills both the two-way and the full friend lists.
            AppNet.gameNet.send(Module_2.write_2_1());
        }

        public void GetReFriendInfo()
        {
            AppNet.gameNet.send(Module_2.write_2_2());
        }

        public void SendRequestForAskListInfo()
        {
            AppNet.gameNet.send(Module_2.write_2_3());
        }

        public void SendRequestForNearByInfo()
        {
            AppNet.gameNet.send(Module_2.write_2_4());
        }

        /// <summary>
        /// The same text is sent whether it is a name or an id; the server decides how to match it.
        /// </summary>
        public void SendRequestForSearchRole(string nameOrId)
        {
            AppNet.gameNet.send(Module_2.write_2_5(nameOrId));
        }

        public void SendFriendAskInfo(UInt64 roleId)
        {
            AppNet.gameNet.send(Module_2.write_2_6(roleId));
        }

        /// <summary>
        /// agree says whether the role is accepted; the reply (2_7) only reports errors.
        /// </summary>
        public void ReplyFriendAskInfo(UInt64 roleId, bool agree)
        {
            AppNet.gameNet.send(Module_2.write_2_7(roleId, agree));
        }

        /// <summary>
        /// Nothing is removed locally until the 2_8 reply succeeds.
        /// </summary>
        public void SendDeleteFriendInfo(UInt64 roleId)
        {
            AppNet.gameNet.send(Module_2.write_2_8(roleId));
        }

        public void RequestBlockInfo(int page)
        {
            // The page is narrowed to ushort, the type write_2_9 takes; its reply goes to
            // UpdateBlockList.
            AppNet.gameNet.send(Module_2.write_2_9((ushort)page));
        }

        public void RequestRevengeInfo()
        {
            AppNet.gameNet.send(Module_2.write_2_10());
        }

        /// <summary>
        /// The entry is removed only when the 2_11 reply reports success.
        /// </summary>
        public void RequestDeleteRevenge(UInt64 roleId)
        {
            AppNet.gameNet.send(Module_2.write_2_11(roleId));
        }
    }
}
