/*
 * Caches the community zone state delivered by the message handlers: the profile Info, the paged
 * moments feed, private messages, reply-comment tips and the follow list. After each change it
 * raises DataUpdateWithParam or DataUpdate with one of the byte codes below, so listeners know
 * which part to redraw. The GetNext methods advance a page counter and ask CommunityControl for
 * that page. The matching On handlers then overwrite the counters with the response's page and
 * pageSum, and either replace the cache on page 1 or append to it. Local actions such as likes,
 * deletes and new posts edit the cached lists in place and raise the same codes. SetSex,
 * SetBirthday, SetCity, OnNote, UpdateGift and OnFollow dereference Info directly, so OnInfo must
 * have run first.
 */
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using com.game.Public.Message;
using System;

namespace com.game.module.Community
{
    class CommunityMode : BaseMode<CommunityMode>
    {
        /// <summary>
        /// Event codes sent with DataUpdateWithParam or DataUpdate; each value is distinct so a
        /// listener can switch on it.
        /// </summary>
        public const byte UPDATE_INFO = 1;
        public const byte UPDATE_SEX = 2;
        public const byte UPDATE_BIRTHDAY = 3;
        public const byte UPDATE_CITY = 4;
        public const byte UPDATE_ZONEMOMENTS = 5;
        public const byte UPDATE_MESSAGE = 6;
        public const byte UPDATE_REPLY_COMMENT_TIPS = 7;
        public const byte UPDATE_NOTE = 8;
        public const byte UPDATE_ZONE_MOMENT_COMMENT_ONE = 9;
        public const byte UPDATE_HOT = 10;
        public const byte UPDATE_GIFT = 11;
        public const byte UPDATE_FOLLOW = 12;
        public const byte UPDATE_VIEW_AFTER_REPLY = 14;
        public const byte UPDATE_ALL_INFO_VIEW = 13;
        public byte IconState;
        public bool IsShowZoneMessageTip;
        public bool IsReplyCommentTips;
        public ZoneInfoMsg_76_1                         Info;
        SysPriceVo                                      priceVo;
        public ushort                                   momentsurPage;
        public ushort                                   momentsMaxPage;
        public ulong                                    NowShowTag;       //指定当前维度的数据  根据各种单挑点击   
        private ulong curTag;                        //请求数据不变的当前维度；
        /// <summary>
        /// Holds every moments page loaded so far for curTag; it stays null until the first moments
        /// response arrives.
        /// </summary>
        private ZoneMomentsMsg_76_21                    momentsMsg;
        public ulong                                    RoleId;           //为透视其他角色准备
        public ulong                                    OtherRoleID;       //点击侠客的ID
        private List<PZoneMessage>                      messagelist;
        public byte                                     messageCurPage;
        public byte                                     messageMaxPage;
        private ulong                                   curId;
        /// <summary>
        /// Ids of moments the local player liked through UpdateZoneLikeMoments; each id is stored
        /// at most once.
        /// </summary>
        public List<uint>                                ZoneMonmentList;
        public bool                                     isShowRedTips;
        public bool                                     isFirstShowRedTips;
        public List<PZoneMoment>                        zoneMomentCommentTips;
        public ushort                                   followPage;
        public ushort                                   followMaxPage;
        public List<PZoneMomentFollow> followInfo;
        public CommunityMode()
        {
            messagelist = new List<PZoneMessage>();
            ZoneMonmentList = new List<uint>();
            isFirstShowRedTips = true;
            zoneMomentCommentTips = new List<PZoneMoment>();
            followInfo = new List<PZoneMomentFollow>();
        }

        public uint GetGiftPrice()
        {
            // The price row is fetched on the first call and reused afterwards; its diam array
            // must have at least one entry.
            priceVo = priceVo ?? BaseDataMgr.instance.GetDataById<SysPriceVo>(4706u);
            return priceVo.diam[0];
        }
        
        internal void OnInfo(ZoneInfoMsg_76_1 msg)
        {
            Info = msg;
            // Later setters mutate this same object, so a new OnInfo discards their earlier edits.
            DataUpdateWithParam(UPDATE_INFO, msg);
        }
        internal void SetSex(byte sex)
        {
            Info.sex = sex;
            DataUpdateWithParam(UPDATE_SEX, sex);
        }
        internal void SetBirthday(uint birthday)
        {
            Info.birthday = birthday;
            DataUpdateWithParam(UPDATE_BIRTHDAY, birthday);
        }
        internal void SetCity(uint city)
        {
            Info.city = city;
            DataUpdateWithParam(UPDATE_CITY, city);
        }
        
        public void ClearData()
        {
            momentsurPage = 0;
            momentsMaxPage = 0;
            curTag = 0;
            momentsMsg = null;
            messageCurPage = 0;
            messageMaxPage = 0;
            messagelist.Clear();
        }

        /// <summary>
        /// 下一页 朋友圈内容
        /// </summary>
        public void GetNextZoneMomentsPage(ulong tag)
        {
            // A tag of 0 means "continue the current dimension"; for example, curTag 3 at page 2
            // of 5 requests page 3 of tag 3.
            if (tag == 0)
            {
                tag = curTag;
                NowShowTag = curTag;
            }
            // Switching dimension restarts paging, so a call with tag 7 after tag 3 requests page
            // 1 of tag 7.
            if (curTag != tag)
            {
                momentsurPage = 0;
                curTag = tag;
                NowShowTag = tag;
            }
            // A momentsMaxPage of 0 means nothing has loaded yet, which lets the first request
            // through.
            if (momentsurPage < momentsMaxPage || momentsMaxPage == 0)
            {
                momentsurPage++;
                // Tags below 10 fit in a byte and go to GetZoneMoments; larger tags go to
                // MomentsGoto, whose response handler OnZoneMomentsGoto stores the returned roleId
                // as curTag.
                if (curTag < 10)
                {
                    Singleton<CommunityControl>.Instance.GetZoneMoments((byte)curTag, momentsurPage);
                }
                else
                {
                    Singleton<CommunityControl>.Instance.MomentsGoto(curTag, momentsurPage);
                }
            }
        }
        internal void OnZoneMoments(ZoneMomentsMsg_76_21 msg)
        {
            RoleId = MeVo.instance.Id;
            // The response's page and pageSum overwrite the counters that were advanced
            // optimistically when the request was sent.
            momentsurPage = msg.page;
            momentsMaxPage = msg.pageSum;
            if (momentsMsg == null || msg.page == 1)
            {
                // Page 1 replaces the cache with the response object itself; later pages are
                // appended to its list.
                momentsMsg = msg;
            }
            else
            {
                momentsMsg.list.AddRange(msg.list);
                momentsMsg.page = msg.page;
                momentsMsg.pageSum = msg.pageSum;
            }
            DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
        }
        internal void UpdateZoneMoments(List<PZoneMoment> list)
        {
            if (momentsMsg == null)
            {
                return;
            }
            // New moments are placed in front, so list ends up as [new..., cached...] and then
            // becomes the cache. When no feed is loaded, nothing is merged and the send box is not
            // cleared.
            list.AddRange(momentsMsg.list);
            momentsMsg.list = list;
            //发表成功后，清空发送框信息
            Singleton<CommunityDynamicsView>.Instance.CloseSend();
            DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
            //发表成功后，清空发送框信息
            Singleton<CommunityDynamicsView>.Instance.CloseSend();
        }
        internal void UpdateMessage(List<PZoneMessage> list)
        {
            // The same prepend pattern as UpdateZoneMoments: incoming messages go first, and the
            // caller's list becomes the cache.
            list.AddRange(messagelist);
            messagelist = list;
            DataUpdateWithParam(UPDATE_MESSAGE, messagelist);
        }

        /// <summary>
        /// 下一页私信
        /// </summary>
        public void GetNextMessagePage(ulong roleId)
        {
            // Changing the conversation partner resets the page, so the next request asks for page
            // 1.
            if (curId != roleId)
            {
                messageCurPage = 0;
                curId          = roleId;
            }
            if (messageCurPage < messageMaxPage || messageMaxPage == 0)
            {
                // The pre-increment sends the new page number; from page 0 the request is for page
                // 1.
                Singleton<CommunityControl>.Instance.GetMsg(roleId, ++messageCurPage);
            }
        }
        internal void OnMessage(ZoneMessageMsg_76_2 msg)
        {
            messageCurPage = msg.page;
            messageMaxPage = msg.pageSum;
            // The first page clears the list, so a new role's messages are not mixed with the
            // previously cached ones.
            if (messageCurPage <= 1)
            {
                messagelist.Clear();
            }
            messagelist.AddRange(msg.message);
            DataUpdateWithParam(UPDATE_MESSAGE, messagelist);
        }

        //朋友圈点赞
        internal void UpdateZoneLikeMoments(uint momentId)
        {
            if (momentsMsg == null)
            {
                return;
            }
            PZoneMoment moments = null;
            // The loop has no break, so if ids repeat, the last matching moment is used.
            for (int i = 0; i < momentsMsg.list.Count; i++)
            {
                if (momentsMsg.list[i].id == momentId)
                {
                    moments = momentsMsg.list[i];
                }
            }
            if ((moments != null)&&(!ZoneMonmentList.Contains(moments.id)))
            {
                ZoneMonmentList.Add(moments.id);
            }
            if (moments != null)
            {
                // The like is added only when the player is not already in the like list, so
                // repeated likes do not inflate likeNum and the tip appears once.
                if (moments.like.Find(l => l.id == MeVo.instance.Id) == null)
                {
                    PZoneMomentRole role = new PZoneMomentRole();
                    role.id       = MeVo.instance.Id;
                    role.name     = MeVo.instance.Name;
                    role.servId   = (ushort)MeVo.instance.servId;
                    moments.like.Add(role);
                    moments.likeNum++;
                    DataUpdateWithParam(UPDATE_ZONE_MOMENT_COMMENT_ONE, moments);
                    MessageManager.Show(LanguageManager.GetWord("CommunityMode_100"));
                }
            }
            // Raised even when the moment is not in the cache, so the feed view refreshes either
            // way.
            DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
        }

        internal void OnReplyCommentTips(List<PZoneMoment> tips)
        {
            if (zoneMomentCommentTips == null)
            {
                zoneMomentCommentTips = tips;
            }
            else
            {
                // Incoming tips replace older entries with the same id and go first. For example,
                // old [A,B] and new [B',C] give [B',C,A].
                for (int i = 0; i < tips.Count; i++)
                {
                    PZoneMoment zoneMoment = zoneMomentCommentTips.Find(pz => pz.id == tips[i].id);
                    if (zoneMoment != null)
                    {
                        zoneMomentCommentTips.Remove(zoneMoment);
                    }
                }
                tips.AddRange(zoneMomentCommentTips);
            }
            zoneMomentCommentTips = tips;
            // The red-tip flag is raised only while the community view is closed.
            if (!Singleton<CommunityView>.Instance.IsOpened)
            {
                isShowRedTips = true;
            }
            DataUpdate(UPDATE_REPLY_COMMENT_TIPS);
        }

        //个性签名
        internal void OnNote(string note)
        {
            Info.note = note;
            DataUpdateWithParam(UPDATE_NOTE, note);
        }
        internal void OnReplyComment(uint cId, List<PZoneMomentComment> list)
        {
            // Requires momentsMsg to be loaded. A reply to a moment that is not in the cache
            // changes nothing and raises no event.
            PZoneMoment zoneMoment = momentsMsg.list.Find(z => z.id == cId);
            if (zoneMoment != null)
            {
                zoneMoment.comments.AddRange(list);
                if (zoneMomentCommentTips != null)
                {
                    for (int i = 0; i < zoneMomentCommentTips.Count; i++)
                    {
                        if (zoneMomentCommentTips[i].id == cId)
                        {
                            // The matching tip entry is pointed at the cached moment, so both
                            // lists share the object that now holds the new comments.
                            zoneMomentCommentTips[i] = zoneMoment;
                        }
                    }
                }
                
                DataUpdateWithParam(UPDATE_ZONE_MOMENT_COMMENT_ONE, zoneMoment);
            }
        }

        internal void DelMoments(uint momentId)
        {
            // Requires momentsMsg to be loaded; every moment with this id is removed.
            momentsMsg.list.RemoveAll(z => z.id == momentId);
            DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
        }
        internal void OnZoneMomentsGoto(ZoneMomentsGotoMsg_76_28 msg)
        {
            momentsurPage = msg.page;
            momentsMaxPage = msg.pageSum;
            // Storing the roleId as curTag means a later GetNextZoneMomentsPage(0) keeps paging
            // this same dimension.
            RoleId  = curTag = msg.roleId;                      //可改变的随时更新显示的维度按钮的类别
            // Page 1 puts a fresh container in the cache, so results from the previous dimension
            // are never mixed in. Later pages are appended.
            if (momentsMsg == null || msg.page == 1)
            {
                momentsMsg = new ZoneMomentsMsg_76_21();
                momentsMsg.list = msg.list;
            }
            else
            {
                momentsMsg.list.AddRange(msg.list);
            }
            // The counters are copied in both branches, because the fresh container in the page 1
            // branch starts without them.
            momentsMsg.page = msg.page;
            momentsMsg.pageSum = msg.pageSum;
            DataUpdateWithParam(UPDATE_ZONEMOMENTS, momentsMsg);
        }
        internal void DelMessage(uint mId)
        {
            messagelist.RemoveAll(m => m.id == mId);
            DataUpdateWithParam(UPDATE_MESSAGE, messagelist);
        }

        internal void UpdateZoneLike(ZoneLikeMsg_76_5 msg)
        {
            // Unlike the other Info setters, this one tolerates like data arriving before the
            // profile.
            if (Info == null)
            {
                return;
            }
            Info.hot = msg.hot;
            Info.giftNum = msg.giftNum;
            DataUpdateWithParam(UPDATE_HOT, Info);
        }
        internal void UpdateGift(uint gift)
        {
            Info.giftNum = gift;
            Debug.Log(gift);
            DataUpdateWithParam(UPDATE_GIFT, gift);
        }
        /// <summary>
        /// 获取相应role的名字
        /// </summary>
        public string GetPZoneMomentRoleName(PZoneMomentRole role)
        {
            return GetPZoneMomentRoleName(role.name, role.servId);
        }

        /// <summary>
        /// 获取角色名字
        /// </summary>
        public string GetPZoneMomentRoleName(string roleName, uint servId)
        {
            // A role from another server is tagged with that server: name "Abc" with servId 3,
            // seen from server 5, gives "Abc(S3)", while the same server gives plain "Abc".
            return roleName + (servId == MeVo.instance.servId ? string.Empty : "(S" + servId + ")");
        }

        public void UpdateFollowInfo(ZoneFollowInfoMsg_76_33 msg)
        {
            followPage = msg.page;
            followMaxPage = msg.pageSum;
            // The list is replaced on page 1 or when it is empty, and appended otherwise. No
            // update event is raised here, so callers must refresh the view themselves.
            if (followInfo.Count == 0 || msg.page == 1)
            {
                followInfo = msg.list;
            }
            else
            {
                followInfo.AddRange(msg.list);
            }
        }

        public void GetNextFollowInfo()
        {
            // With both counters at 0 nothing is requested, so page 1 must arrive through
            // UpdateFollowInfo from a separate request.
            if (followPage < followMaxPage)
            {
                followPage++;
                Singleton<CommunityControl>.Instance.GetFollowInfo(followPage);
            }
        }
        static Predicate<PZoneMomentRole> clz;

        public void OnFollow(ulong roleId)
        {
            // The toggle applies only to the profile on display; an isFollow of 1 becomes 0, and
            // any other value becomes 1.
            if (roleId == Info.roleId)
            {
                Info.isFollow = (byte)(Info.isFollow == 1 ? 0 : 1);
                DataUpdateWithParam(UPDATE_FOLLOW, Info);
            }
        }
    }
}
