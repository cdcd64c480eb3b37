/*
 * Shows one community moment in full and lets the player like, forward, report, delete, comment on
 * it or reply to one of its comments. SetPZoneMoment rebuilds every label, picture slot, the quote
 * and the like and comment link text from a PZoneMoment, using the widget references that Init
 * looks up. DataUpdatedWithParam calls SetPZoneMoment again when the mode raises code 9 for the
 * moment on screen. The replyId field links SetReply, OnEvdevanYan and OnReply: zero posts a
 * comment on the moment, and a nonzero value replies to the comment with that id. BackToDynamics
 * hides this view and picks which community view to show next.
 */
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using System;
using UnityEngine;


namespace com.game.module.Community
{
    class CommunityReplyView : BaseView<CommunityReplyView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        GameObject top_reply;
        UIInput inputReply;
        UILabel labName;
        UILabel labAge, labSex;
        UILabel labDesc;
        UISprite spSex;
        UILabel labTime;

        UILabel labComment;
        UILabel labNames;
        UILabel labXinCount, labLiuyanCount, labZhuanCount;

        UITexture[] items;
        UIWidgetContainer[] wcItems;

        UIVerticalLayout layout;
        public GameObject objItem;
        UIWidgetContainer btnXin, btnLiuyan, btnZhuan;
        PCustomDataType.PZoneMoment zoneMoment;
        UIWidgetContainer btnReport, btnDel;
        com.game.module.test.IView from;
        main.HeadSpriteIcon headSprite;
        QuoteItem quoteItem;
        uint replyId;

        public void SetPZoneMoment(PCustomDataType.PZoneMoment zone, IView from)
        {
            // A first moment or a moment with a different id drops the reply target, because
            // replyId holds a comment id that belongs to the previous moment.
            if (zoneMoment == null || zoneMoment.id != zone.id)
            {
                replyId = 0;
            }
            zoneMoment = zone;
            this.from = from;
            gameObject.SetActive(true);

            inputReply.defaultText = LanguageManager.GetWord("CommunityReplyView_100");
            // Clearing the text does not clear replyId, so on a refresh of the same moment a reply
            // target chosen earlier stays in force until OnEvdevanYan or SetReply resets it.
            inputReply.value = null;

            // Report is offered only for a moment by another role with a nonzero id, and delete
            // only for the player's own moments.
            btnReport.SetActive(zoneMoment.roleId != 0 && zoneMoment.roleId != MeVo.instance.Id);
            btnDel.SetActive(zoneMoment.roleId == MeVo.instance.Id);

            if (zoneMoment.roleId == 0)
            {
                labName.text = LanguageManager.GetWord("CommunityDynamicsView_300");
            }
            else
            {
                labName.text = "[5e4641]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneMoment.name, zoneMoment.servId);
            }
            NGUITools.SetActive(labAge, zoneMoment.roleId != 0);
            CommunityView.SetBirthday(labAge, zoneMoment.birthday);
            // A sex value of 1 gives the first symbol and sprite, and any other value gives the
            // second.
            labSex.text = zoneMoment.sex == 1 ? "♂" : "♀";
            spSex.spriteName = zoneMoment.sex == 1 ? "kj_ditu_2" : "kj_ditu_1";
            labDesc.text = "[5e4641]" + zoneMoment.content;
            Singleton<ChatView>.Instance.ShowEmotion(labDesc, labDesc.processedText);
            labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zoneMoment.time);

            

            labXinCount.text = zoneMoment.likeNum.ToString();
            labLiuyanCount.text = zoneMoment.commentNum.ToString();
            labZhuanCount.text = zoneMoment.forwardNum.ToString();

            labNames.text = "[5e4641]";

            // Only the first forwarded moment is shown in the quote, even when the list holds
            // more.
            quoteItem.gameObject.SetActive(zoneMoment.forwardMoment.Count > 0);
            if (zone.forwardMoment.Count > 0)
            {
                quoteItem.SetData(zoneMoment.forwardMoment[0]);
            }
            foreach (var item in zoneMoment.like)
            {
                // Each liker becomes a link whose url is "0_" plus "0_id_servId", in the shape
                // SetReply splits. For example, liker 42 on server 7 gives "0_0_42_7", which
                // SetReply reads as cid 0, uid 42 and serverid 7.
                labNames.text += string.Format("[[url=0_{0}]{1}[/url]]",
                   "0_" + item.id + "_" + item.servId,
                   string.Format("[4958c5]{0}[-]", item.name));
            }
            NGUITools.AddMissingComponent<CommunityURLOnClick>(labNames.gameObject);
            NGUITools.SetActive(labNames, zoneMoment.like.Count > 0);
            // Every slot's texture is cleared first, so slots past the picture count don't keep an
            // image from an earlier moment.
            for (int i = 0; i < items.Length; i++)
            {
                items[i].mainTexture = null;
                if (i < zone.pictures.Count)
                {
                    // The path is copied into a loop-local variable so each slot's click closure
                    // opens its own picture.
                    string img = zone.pictures[i];
                    DownImageHelp.Instance.ReqDowloadAvatar(img, items[i]);
                    wcItems[i].onClick = (GameObject o) => { Singleton<CommunityShowTextureView>.Instance.OpenView(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(img)); };
                }
            }

            // The comment text is rebuilt from empty: the first comment starts with the colour
            // prefix and each later one starts on a new line.
            labComment.text = null;
            foreach (var item in zoneMoment.comments)
            {
                if (string.IsNullOrEmpty(labComment.text))
                {
                    labComment.text = "[5e4641]";
                }
                else
                {
                    labComment.text += "\n";
                }
                // Two roleName entries mean a reply from the first role to the second, formatted
                // by a localized template with a link for each. One entry means a plain comment,
                // with a "0_" link on the name and a "1_" link on the content. For example,
                // comment 5 by role 42 on server 7 gives "0_5_42_7" and "1_5_42_7".
                if (item.roleName.Count > 1)
                {
                    labComment.text += string.Format(LanguageManager.GetWord("CommunityReplyView_200"), item.id + "_" + item.roleName[0].id + "_" + item.roleName[0].servId,
                         string.Format("[4958c5]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(item.roleName[0])), item.id + "_" + item.roleName[1].id + "_" + item.roleName[1].servId,
                         string.Format("[4958c5]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(item.roleName[1])), item.content);
                }
                else
                {
                    labComment.text += string.Format("[[url=0_{0}]{1}[/url]][url=1_{0}]{2}[/url]",
                       item.id + "_" + item.roleName[0].id + "_" + item.roleName[0].servId, string.Format("[4958c5]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(item.roleName[0])), item.content);
                }
            }
            // Emotions are applied once, after all comments are joined, to the processed text.
            Singleton<ChatView>.Instance.ShowEmotion(labComment, labComment.processedText);
            NGUITools.AddMissingComponent<CommunityURLOnClick>(labComment.gameObject);
            NGUITools.SetActive(labComment, zoneMoment.comments.Count > 0);

            objItem.SetActive(zoneMoment.pictures.Count > 0);

            var icon = Singleton<RoleMode>.Instance.HeadIconCheck(zoneMoment.customIcon);
            headSprite.SetInfo(zoneMoment.roleId, zoneMoment.job, icon);
            // Reposition runs after every visibility change above, and its callback set in Init
            // also resets the scroll view.
            layout.Reposition();
        }

        protected override void Init()
        {
            top_reply = FindChild("top_reply");
            inputReply = NGUITools.FindInChild<UIInput>(top_reply, "desc");

            NGUITools.FindInChild<Button>(top_reply, "btn_biaoqing").onClick = (go) => { Singleton<CommunityView>.Instance.OpenEmotions(inputReply); };
            NGUITools.FindInChild<Button>(top_reply, "btn_back").onClick = OnDynamics;
            NGUITools.FindInChild<Button>(top_reply, "btn_reply").onClick = OnReply;

            var dynamic = FindChild("dynamic/0");
            layout = dynamic.GetComponent<UIVerticalLayout>();
            // Each layout reposition also resets the scroll view, so content that has grown or
            // shrunk starts from the top position.
            layout.onReposition = FindInChild<UIScrollView>("dynamic").ResetPosition;
            labName = NGUITools.FindInChild<UILabel>(dynamic, "base/name");
            labAge = NGUITools.FindInChild<UILabel>(dynamic, "base/age");
            labSex = NGUITools.FindInChild<UILabel>(dynamic, "base/age/sex");
            spSex = NGUITools.FindInChild<UISprite>(dynamic, "base/age/Sprite");
            labDesc = NGUITools.FindInChild<UILabel>(dynamic, "base/desc");
            labTime = NGUITools.FindInChild<UILabel>(dynamic, "base/time");

            // The head icon component is added if it is missing, so repeated Init calls reuse one
            // component.
            headSprite = NGUITools.FindChild(dynamic, "base/head").AddMissingComponent<main.HeadSpriteIcon>();
            labComment = NGUITools.FindInChild<UILabel>(dynamic, "comment");
            labComment.text = null;
            labNames = NGUITools.FindInChild<UILabel>(dynamic, "names");

            labXinCount = NGUITools.FindInChild<UILabel>(dynamic, "body/xin/count");
            labLiuyanCount = NGUITools.FindInChild<UILabel>(dynamic, "body/liuyan/count");
            labZhuanCount = NGUITools.FindInChild<UILabel>(dynamic, "body/zhuan/count");
            btnXin = NGUITools.FindInChild<UIWidgetContainer>(dynamic, "body/xin");
            btnXin.onClick = OnXin;
            btnLiuyan = NGUITools.FindInChild<UIWidgetContainer>(dynamic, "body/liuyan");
            btnLiuyan.onClick = OnEvdevanYan;
            btnZhuan = NGUITools.FindInChild<UIWidgetContainer>(dynamic, "body/zhuan");
            btnZhuan.onClick = OnZhuan;
            btnReport = NGUITools.FindInChild<UIWidgetContainer>(dynamic, "body/report");
            btnReport.onClick = OnReport;
            btnDel = NGUITools.FindInChild<UIWidgetContainer>(dynamic, "body/del");
            btnDel.onClick = OnDel;
            quoteItem = new QuoteItem(NGUITools.FindChild(dynamic, "quote"));
            objItem = NGUITools.FindChild(dynamic, "item");
            // The number of picture slots is the number of children under "item", so
            // SetPZoneMoment shows at most that many pictures.
            items = new UITexture[objItem.transform.childCount];
            wcItems = new UIWidgetContainer[objItem.transform.childCount];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UITexture>();
                wcItems[i] = objItem.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
            }
        }

        void OnZhuan(GameObject go)
        {
            Singleton<CommunityForwardView>.Instance.OpenView(zoneMoment);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only code 9 is handled, and param is cast to PZoneMoment. The view refreshes only
            // while it is visible and showing the same moment id, and it keeps the earlier from
            // view.
            if (code == 9)
            {
                PCustomDataType.PZoneMoment repInfo = (PCustomDataType.PZoneMoment)param;
                if (this.gameObject.activeSelf && zoneMoment != null && repInfo.id == zoneMoment.id)
                {
                    SetPZoneMoment(repInfo, from);
                }
            }
        }

        void OnReport(GameObject go)
        {
            Singleton<CommunityReportView>.Instance.OpenView(zoneMoment);
        }

        void OnDel(GameObject go)
        {
            // The delete request is sent only if the player confirms the alert.
            Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CommunityReplyView_400"), "OK_CANCEL", () =>
                {
                    Singleton<CommunityControl>.Instance.DelMoments(zoneMoment.id);
                }, string.Empty, null, string.Empty);
        }

        void OnEvdevanYan(GameObject go)
        {
            // Commenting on the moment itself clears any comment chosen through SetReply and
            // focuses the input.
            this.replyId = 0;
            inputReply.isSelected = true;
        }


        void OnXin(GameObject go)
        {
            Singleton<CommunityControl>.Instance.Like(zoneMoment.id);
        }

        void OnReply(GameObject go)
        {
            // Empty input sends nothing. This method does not clear the input; it is cleared only
            // when SetPZoneMoment runs again.
            if (string.IsNullOrEmpty(inputReply.value))
                return;
            if (replyId == 0)
            {
                Singleton<CommunityControl>.Instance.RepZoneComment(zoneMoment.id, inputReply.value);
            }
            else
            {
                Singleton<CommunityControl>.Instance.RepZoneRepComment(replyId, inputReply.value);
            }
        }

        void OnDynamics(GameObject go)
        {
            this.BackToDynamics();
        }

        public void BackToDynamics()
        {
            // A destroyed Unity object compares as false, so nothing is done once the view's
            // object is gone.
            if (!this.gameObject)
            {
                return;
            }
            this.gameObject.SetActive(false);

            // The checks run in priority order: the hot list if it is open, then the default
            // dynamics tab if that toggle is on, then the tips view if it opened this one, and
            // otherwise the dynamics layout.
            if (Singleton<CommunityDynamicsView>.Instance.top_hot.gameObject.activeSelf)
            {
                Singleton<CommunityDynamicsView>.Instance.ReturnHot();
            }
            else if (Singleton<CommunityView>.Instance.ckb_dongtai.value)
            {
                Singleton<CommunityDynamicsView>.Instance.SetDef();
            }
            else if (this.from == Singleton<CommunityTipsView>.Instance)
            {
                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(true);
                Singleton<CommunityTipsView>.Instance.UpdateTips();
            }
            else
            {
                Singleton<CommunityDynamicsView>.Instance.LayoutRepositionAndSetActive(true);
            }
        }

        public void SetReply(string replyRole)
        {
            if (string.IsNullOrEmpty(replyRole))
                return;
            // replyId is cleared before parsing, so every early return below leaves a moment-level
            // comment as the target.
            replyId = 0;
            // The string must split into at least four parts: cid at index 1, uid at 2 and
            // serverid at 3. A non-numeric part makes Parse throw.
            string[] arrs = replyRole.Split('_');
            uint cid = uint.Parse(arrs[1]);
            ulong uid = ulong.Parse(arrs[2]);
            ushort serverid = ushort.Parse(arrs[3]);
            if (uid == MeVo.instance.Id || uid == 0) // 不等回复自己和匿名人
                return;
            if (cid == 0) //回复动态
            {
                // A cid of 0 comes from a liker link, so the name is looked up among the likes.
                string name = zoneMoment.like.Find((l) =>
                {
                    return l.id == uid;
                }).name;
                Singleton<CommunityInteractiveView>.Instance.SetData(uid, name, serverid);
                Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
            }
            else
            {
                PCustomDataType.PZoneMomentComment comment = zoneMoment.comments.Find((c) => { return c.id == cid; });
                string name = Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName.Find((r) => { return r.id == uid; }));
                // A "1_" link, the comment content, sets replyId so OnReply replies to that
                // comment. A "0_" link, a name, opens the interaction view with that role and the
                // comment text.
                if (replyRole.StartsWith("1_"))
                {
                    replyId = cid;
                    inputReply.defaultText = LanguageManager.GetWord("CommunityReplyView_300") + name;
                    inputReply.isSelected = true;
                }
                else
                {
                    Singleton<CommunityInteractiveView>.Instance.SetData(uid, name, serverid, comment.content);
                    Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            return;
        }
    }
}
