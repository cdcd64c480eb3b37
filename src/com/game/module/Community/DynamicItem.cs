/*
 * Displays one post in the community feed (DynamicItem) and the post it quotes (QuoteItem). Each
 * constructor caches its widgets by child path, hides its object and sizes its picture slots to
 * the children of "item". SetData then fills the labels, head icon, pictures, likes and counts,
 * and re-runs the vertical layout. DynamicItem passes the quoted post, or null, to its QuoteItem.
 * Its buttons hand the stored post to other community views, or to CommunityControl for liking and
 * deleting.
 */
using com.game.utils;
using com.net;
using UnityEngine;
using com.game.Public.Confirm;
using System;
using com.game.manager;
using com.game.data;
using com.elrinia.bases.display.character;
using com.game.Public.Message;
using com.game.module.map;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Community
{
    class DynamicItem
    {
        UILabel labName;
        UILabel labAge;
        UILabel labSex;
        UILabel labDesc;
        UILabel labTime;
        UILabel labComment;
        UILabel labNames;
        UILabel labXinCount;
        UILabel labLiuyanCount;
        UILabel labZhuanCount;
        UISprite spSex;
        /// <summary>
        /// One texture and one click target per child of "item", sharing indexes. A post with more
        /// pictures than slots shows only the first ones.
        /// </summary>
        UITexture[] items;
        UIWidgetContainer[] wcItems;
        UIVerticalLayout layout;


        public GameObject gameObject;
        public GameObject objItem;
        UIWidgetContainer btnXin;
        UIWidgetContainer btnLiuyan;
        UIWidgetContainer btnZhuan;
        /// <summary>
        /// Post last given to SetData. Every click handler reads it, so they rely on SetData having
        /// run first.
        /// </summary>
        public PCustomDataType.PZoneMoment zoneMoment;
        /// <summary>
        /// Id of this post, saved when the reply area is opened from it.
        /// </summary>
        public uint id;
        UIWidgetContainer btnReport;
        UIWidgetContainer btnDel;

        HeadSpriteIcon headSprite;
        QuoteItem quoteItem;
        UISprite bgDesc;


        /// <summary>
        /// onReposition is handed to this item's layout, so the caller is notified whenever the
        /// layout repositions.
        /// </summary>
        public DynamicItem(GameObject obj, UIVerticalLayout.OnReposition onReposition)
        {
            gameObject = obj;
            obj.SetActive(false);
            layout = obj.GetComponent<UIVerticalLayout>();

            labName = obj.FindInChild<UILabel>("base/name");
            labAge = obj.FindInChild<UILabel>("base/age");
            labSex = obj.FindInChild<UILabel>("base/age/sex");
            spSex = obj.FindInChild<UISprite>("base/age/Sprite");
            labDesc = obj.FindInChild<UILabel>("base/desc");
            labTime = obj.FindInChild<UILabel>("base/time");
            bgDesc = obj.FindInChild<UISprite>("base/desc/bg");
            // Adds a HeadSpriteIcon only when the head node lacks one, so an existing component is
            // reused.
            headSprite = obj.FindChild("base/head").AddMissingComponent<HeadSpriteIcon>();
            obj.FindInChild<Button>("base/head/bg").onClick = OnShowInteractive;
            obj.FindInChild<UIWidgetContainer>("base/name").onClick = OnShowInteractive;
            labComment = obj.FindInChild<UILabel>("comment");
            labComment.text = null;
            labNames = obj.FindInChild<UILabel>("names");

            labXinCount = obj.FindInChild<UILabel>("body/xin/count");
            labLiuyanCount = obj.FindInChild<UILabel>("body/liuyan/count");
            labZhuanCount = obj.FindInChild<UILabel>("body/zhuan/count");

            btnXin = obj.FindInChild<UIWidgetContainer>("body/xin");
            btnXin.onClick = OnXin;
            btnLiuyan = obj.FindInChild<UIWidgetContainer>("body/liuyan");
            btnLiuyan.onClick = OnEvdevanYan;
            btnZhuan = obj.FindInChild<UIWidgetContainer>("body/zhuan");
            btnZhuan.onClick = OnZhuan;

            // The liker line and the comment background open the reply area, just as the comment
            // button does.
            obj.FindInChild<UIWidgetContainer>("names/Sprite").onClick = OnEvdevanYan;
            obj.FindInChild<UIWidgetContainer>("comment/bg").onClick = OnEvdevanYan;
            btnReport = obj.FindInChild<UIWidgetContainer>("body/report");
            btnReport.onClick = OnReport;
            btnDel = obj.FindInChild<UIWidgetContainer>("body/del");
            btnDel.onClick = OnDel;

            quoteItem = new QuoteItem(obj.FindChild("quote"));
            objItem = obj.FindChild("item");
            items = new UITexture[objItem.transform.childCount];
            wcItems = new UIWidgetContainer[objItem.transform.childCount];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UITexture>();
                wcItems[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
            }
            layout.onReposition = onReposition;
        }
        public void RestPosition()
        {
            layout.Reposition();
        }
        void OnZhuan(GameObject go)
        {
            Singleton<CommunityForwardView>.Instance.OpenView(this.zoneMoment);
        }
        /// <summary>
        /// Tapping your own head or name does nothing. For other players it fills and shows the
        /// interactive panel.
        /// </summary>
        void OnShowInteractive(GameObject go)
        {
            if (zoneMoment.roleId == MeVo.instance.Id)
            {
                return;
            }
            Singleton<CommunityInteractiveView>.Instance.SetData(zoneMoment.roleId, zoneMoment.name, zoneMoment.servId, zoneMoment.content);
            Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
        }
        void OnShowTexture(string fileName)
        {
            Singleton<CommunityShowTextureView>.Instance.OpenView(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(fileName));
        }
        void OnReport(GameObject go)
        {
            Singleton<CommunityReportView>.Instance.OpenView(zoneMoment);
        }
        /// <summary>
        /// The delete request is sent only after the player confirms the dialog.
        /// </summary>
        void OnDel(GameObject go)
        {
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CommunityDynamicsView_500"), "OK_CANCEL", () =>
             {
                 Singleton<CommunityControl>.Instance.DelMoments(zoneMoment.id);
             }, string.Empty, null, string.Empty);
        }
        /// <summary>
        /// Saves this post's id in the public id field. It then switches the feed into reply mode
        /// and gives the reply view this post together with the feed view.
        /// </summary>
        void OnEvdevanYan(GameObject go)
        {
            id = zoneMoment.id;
            Singleton<CommunityDynamicsView>.Instance.SetReply();
            Singleton<CommunityReplyView>.Instance.SetPZoneMoment(zoneMoment, Singleton<CommunityDynamicsView>.Instance);
        }
        void OnXin(GameObject go)
        {
            Singleton<CommunityControl>.Instance.Like(zoneMoment.id);
        }
        public void SetData(PCustomDataType.PZoneMoment zone)
        {
            zoneMoment = zone;
            if(!gameObject.activeSelf)
                gameObject.SetActive(true);

            if (zoneMoment.roleId == 0)//官方
            {
                labName.text = LanguageManager.GetWord("CommunityDynamicsView_300");
            }
            else
            {
                labName.text = "[5e4641]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneMoment.name, zoneMoment.servId);
            }
            // Age is hidden for roleId 0 posts, which show a fixed name text instead of a player
            // name.
            labAge.gameObject.SetActive(zoneMoment.roleId != 0);
            CommunityView.SetBirthday(labAge, zoneMoment.birthday);
            // A sex of 1 picks the male symbol and sprite. Any other value picks the female ones.
            labSex.text = zoneMoment.sex == 1 ? "♂" : "♀";
            spSex.spriteName = zoneMoment.sex == 1 ? "kj_ditu_2" : "kj_ditu_1";
            if (bgDesc != null)
                bgDesc.spriteName = "kj_ditu_3";
            labDesc.text = "[5e4641]" + zoneMoment.content;
            // ShowEmotion works from processedText, so labDesc.text has to be set before it.
            Singleton<Com.Game.Module.Chat.ChatView>.Instance.ShowEmotion(labDesc, labDesc.processedText, false, 20);
            labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zoneMoment.time);

            string headUrl = Singleton<RoleMode>.Instance.HeadIconCheck(zoneMoment.customIcon);
            headSprite.SetInfo(zoneMoment.roleId, zoneMoment.job, headUrl, true);
            // The picture row is hidden entirely when the post has no pictures.
            objItem.SetActive(zoneMoment.pictures.Count > 0);
            for (int i = 0; i < items.Length; i++)
            {
                if (i < zoneMoment.pictures.Count)
                {
                    // fileName is declared inside the loop, so each click handler keeps its own
                    // picture. Each filled slot starts its own download, and slots past the
                    // picture count are blanked so no image from an earlier post stays.
                    var fileName = zoneMoment.pictures[i];
                    DownImageHelp.Instance.ReqDowloadAvatar(fileName, items[i]);
                    wcItems[i].onClick = (o) => { OnShowTexture(fileName); };
                }
                else
                    items[i].mainTexture = null;
            }

            // Builds the liker line: a coloured count text followed by the names joined with 、.
            // With likers A, B and C, the names read A、B、C and the count text gets 3. From 30
            // likers on, the count shown stays 30, but every name is still listed.
            if (zoneMoment.giveLike.Count > 0)
            {
                string s = "[884502]";
                string like = "[5a524f] " + LanguageManager.GetWord("CommunityDynamicsView_100");
                for (int i = 0; i < zoneMoment.giveLike.Count; i++)
                {
                    like += Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneMoment.giveLike[i].name, zoneMoment.giveLike[i].servId);
                    if (i < zoneMoment.giveLike.Count - 1)
                    {
                        like += "、";
                    }
                }
                if (zoneMoment.giveLike.Count >= 30)
                {
                    s += LanguageManager.GetWord("CommunityDynamicsView_200", "30");
                }
                else
                {
                    s += LanguageManager.GetWord("CommunityDynamicsView_200", "" + zoneMoment.giveLike.Count);
                }

                labNames.text = NGUIText.EscapeEmoji(s + like + "[-]");
            }
            else
                labNames.gameObject.SetActive(false);

            labXinCount.text = zoneMoment.likeCount.ToString();
            labLiuyanCount.text = zoneMoment.commentCount.ToString();
            labZhuanCount.text = zoneMoment.forwardCount.ToString();
            // Only the first forwarded entry is quoted. Passing null hides the quote.
            quoteItem.SetData(zoneMoment.forwardMoment.Count > 0 ? zoneMoment.forwardMoment[0] : null);

            // Reposition runs last, once every child's content and visibility is final.
            layout.Reposition();
        }


    }
    /// <summary>
    /// Same layout as the top part of DynamicItem without counts or action buttons, bound to a
    /// forwarded post instead of a full post.
    /// </summary>
    public class QuoteItem
    {
        UILabel labName;
        UILabel labAge;
        UILabel labSex;
        UILabel labDesc;
        UILabel labTime;

        UISprite spSex;
        UISprite bgDesc;
        UITexture[] items;
        UIWidgetContainer[] wcItems;
        UIVerticalLayout layout;

        public GameObject gameObject;
        public GameObject objItem;
        public PCustomDataType.PZoneMomentForwardInfo zoneMoment;

        HeadSpriteIcon headSprite;

        public QuoteItem(GameObject obj)
        {
            gameObject = obj;
            obj.SetActive(false);
            layout = obj.GetComponent<UIVerticalLayout>();

            labName = obj.FindInChild<UILabel>("base/name");
            labAge = obj.FindInChild<UILabel>("base/age");
            labSex = obj.FindInChild<UILabel>("base/age/sex");
            spSex = obj.FindInChild<UISprite>("base/age/Sprite");
            labDesc = obj.FindInChild<UILabel>("base/desc");
            labTime = obj.FindInChild<UILabel>("base/time");
            bgDesc = obj.FindInChild<UISprite>("base/desc/bg");
            headSprite = obj.FindChild("base/head").AddMissingComponent<HeadSpriteIcon>();
            obj.FindInChild<Button>("base/head/bg").onClick = OnShowInteractive;
            obj.FindInChild<UIWidgetContainer>("base/name").onClick = OnShowInteractive;

            objItem = obj.FindChild("item");
            items = new UITexture[objItem.transform.childCount];
            wcItems = new UIWidgetContainer[objItem.transform.childCount];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UITexture>();
                wcItems[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
            }
        }
        void OnShowInteractive(GameObject go)
        {
            if (zoneMoment.roleId == MeVo.instance.Id)
            {
                return;
            }
            Singleton<CommunityInteractiveView>.Instance.SetData(zoneMoment.roleId, zoneMoment.name, zoneMoment.servId, zoneMoment.content);
            Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
        }
        void OnShowTexture(string fileName)
        {
            Singleton<CommunityShowTextureView>.Instance.OpenView(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(fileName));
        }

        public void SetData(PCustomDataType.PZoneMomentForwardInfo zone)
        {
            // isSame is taken before the field is overwritten. When the same object is passed
            // again, labels and downloads are skipped and only visibility and layout are
            // refreshed. Changes to that object's fields therefore appear only when a different
            // object is passed.
            bool isSame = zoneMoment != null && zoneMoment == zone;
            zoneMoment = zone;
            // A post that forwards nothing passes null: its quote is hidden.
            if (zone == null)
            {
                gameObject.SetActive(false);
                return;
            }
            if (!isSame)
            {
                if (zone.roleId == 0)
                {
                    labName.text = LanguageManager.GetWord("CommunityDynamicsView_300");
                }
                else
                    labName.text = "[5e4641]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zone.name, zone.servId);
                NGUITools.SetActive(labAge, zone.roleId != 0);
                CommunityView.SetBirthday(labAge, zone.birthday);
                labSex.text = zone.sex == 1 ? "♂" : "♀";
                spSex.spriteName = zone.sex == 1 ? "kj_ditu_2" : "kj_ditu_1";
                if (bgDesc != null)
                    bgDesc.spriteName = "kj_ditu_3";
                labDesc.text = "[5e4641]" + zone.content;
                Singleton<Com.Game.Module.Chat.ChatView>.Instance.ShowEmotion(labDesc, labDesc.processedText, false, 20);
                labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zone.time);

                string headUrl = Singleton<RoleMode>.Instance.HeadIconCheck(zone.customIcon);
                headSprite.SetInfo(zone.roleId, zone.job, headUrl, true);
                objItem.SetActive(zone.pictures.Count > 0);
                for (int i = 0; i < items.Length; i++)
                {
                    if (i < zone.pictures.Count)
                    {
                        var fileName = zone.pictures[i];
                        DownImageHelp.Instance.ReqDowloadAvatar(fileName, items[i]);
                        wcItems[i].onClick = (o) => { OnShowTexture(fileName); };
                    }
                    else
                        items[i].mainTexture = null;
                }
            }
            gameObject.SetActive(true);
            // The quote root may have no UIVerticalLayout, and then no reposition happens.
            if (layout != null)
                layout.Reposition();
        }
    }
}
