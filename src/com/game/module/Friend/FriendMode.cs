using System;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// The player's relations: friends (and which of them count the player back), recent chats,
    /// applicants, search and nearby results, the black list by pages, and the revenge list.
    /// Views listen to dataUpdated; the codes are the ones FriendView, BlackView and RevengeView
    /// switch on.
    /// </summary>
    public class FriendMode : BaseMode<FriendMode>
    {
        public const int UPDATE_FRIENDS = 1;
        public const int UPDATE_DELETE = 4;
        public const int UPDATE_SEARCH = 6;
        public const int UPDATE_REVENGE = 7;
        public const int UPDATE_REVENGE_ROWS = 8;
        public const int UPDATE_RECENT = 9;
        public const int UPDATE_FRIEND_INFO = 10;
        public const int UPDATE_NEARBY = 15;
        public const int UPDATE_BLOCK = 17;

        public List<PRelationInfo> friendsList = new List<PRelationInfo>();
        public List<ulong> friendsListTwoWay = new List<ulong>();
        public List<PRelationInfo> ReFriendList = new List<PRelationInfo>();
        public List<PRelationApply> askList = new List<PRelationApply>();
        public List<PRelationNear> searchResultList = new List<PRelationNear>();
        public List<PRelationNear> RockFriendList = new List<PRelationNear>();
        public List<PRelationBlack> BlockList = new List<PRelationBlack>();
        public List<PRelationRevenge> revengeList = new List<PRelationRevenge>();

        /// <summary>Ids picked in the nearby list and the apply list for the one-key buttons.</summary>
        public List<UInt64> RamdomFriendId = new List<UInt64>();
        public List<UInt64> AddFriendRoldId = new List<UInt64>();

        /// <summary>The guild helper row shown first among recent chats, when a guild talk asked for it.</summary>
        public PRelationInfo GuildChat;

        public bool isShowBubble_NewFriend;
        public bool GetNewMessage;
        public bool GetNewFriend;
        public bool NewFriend;
        public bool NewMessage;
        public bool HasBuildHeaperInFriend;
        public bool DeleteFriendFlag;

        public int BlockPage;
        public bool IsMaxBlockPage;

        public PRelationInfo findFriend(ulong roleId)
        {
            return friendsList.Find(f => f.roleId == roleId);
        }

        public PRelationInfo FindReFriend(ulong roleId)
        {
            return ReFriendList.Find(f => f.roleId == roleId);
        }

        public PRelationInfo findReFriend(ulong roleId)
        {
            return FindReFriend(roleId);
        }

        public PRelationApply findApplyList(ulong roleId)
        {
            return askList.Find(a => a.roleId == roleId);
        }

        public PRelationNear findSearchResult(ulong roleId)
        {
            return searchResultList.Find(n => n.roleId == roleId);
        }

        public bool isRevenge(ulong roleId)
        {
            return revengeList.Exists(r => r.roleId == roleId);
        }

        public void UpdateFriends(List<PRelationInfo> list)
        {
            friendsList = list;
            DataUpdate(UPDATE_FRIENDS);
        }

        public void UpdateFriendsTwoWay(List<ulong> list)
        {
            friendsListTwoWay = list;
        }

        public void UpdateReFriends(List<PRelationInfo> list)
        {
            ReFriendList = list;
            DataUpdate(UPDATE_RECENT);
        }

        /// <summary>A new applicant lights the friend bubble on the main screen.</summary>
        public void UpdateAskList(List<PRelationApply> list)
        {
            askList = list;
            GetNewFriend = NewFriend = list.Count > 0;
            isShowBubble_NewFriend = GetNewFriend;
            DataUpdate(UPDATE_FRIENDS);
        }

        public void UpdateSearchResult(List<PRelationNear> list)
        {
            searchResultList = list;
            DataUpdate(UPDATE_SEARCH);
        }

        public void UpdateNearby(List<PRelationNear> list)
        {
            RockFriendList = list;
            DataUpdate(UPDATE_NEARBY);
        }

        public void RemoveFriend(ulong roleId)
        {
            friendsList.RemoveAll(f => f.roleId == roleId);
            friendsListTwoWay.Remove(roleId);
            DataUpdate(UPDATE_DELETE);
        }

        /// <summary>Page 1 replaces the black list, later pages add to it; a short page is the last.</summary>
        public void UpdateBlockList(int page, List<PRelationBlack> list, bool isMax)
        {
            if (page == 1)
                BlockList.Clear();
            BlockList.AddRange(list);
            BlockPage = page;
            IsMaxBlockPage = isMax;
            DataUpdate(UPDATE_BLOCK);
        }

        public void AddBlock(PRelationBlack black)
        {
            BlockList.Add(black);
            DataUpdate(UPDATE_BLOCK);
        }

        public void RemoveBlock(ulong roleId)
        {
            BlockList.RemoveAll(b => b.roleId == roleId);
            DataUpdate(UPDATE_BLOCK);
        }

        public void RequestMoreBlock()
        {
            if (!IsMaxBlockPage)
                Singleton<FriendControl>.Instance.RequestBlockInfo(BlockPage + 1);
        }

        public void UpdateRevengeList(List<PRelationRevenge> list)
        {
            revengeList = list;
            DataUpdate(UPDATE_REVENGE);
        }

        public void RemoveRevenge(ulong roleId)
        {
            revengeList.RemoveAll(r => r.roleId == roleId);
            DataUpdate(UPDATE_REVENGE_ROWS);
        }

        /// <summary>Re-lights the main screen's friend bubble while applicants wait.</summary>
        public void UpdateFriendHhhd()
        {
            isShowBubble_NewFriend = askList.Count > 0;
        }
    }
}
