/*
 * Wraps one message row of the message board around an existing GameObject rather than being a
 * component. The constructor hides the row, caches its widgets and wires every click. SetData
 * later binds a PZoneMessage that the click handlers rely on. Delete works in two steps: btn
 * reveals btn_del, which confirms, and its background cancels. rm deletes directly once SetRm has
 * swapped it in for btn. Reply and delete requests go to the CommunityEvdevanYanView and
 * CommunityControl singletons using the stored message.
 */
using PCustomDataType;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Community
{
    class EvdevanYanItem
    {
        GameObject       image;
        UILabel          labName;
        UILabel          labAge;
        UILabel          labSex;
        UILabel          labDesc;
        UILabel          labTime;
        UISprite         spSex;
        public GameObject      gameObject;
        PZoneMessage     zone;
        Button           btn_del;
        Button           btn_rm;
        HeadSpriteIcon   headSprite;
        UIWidgetContainer btn;

        public EvdevanYanItem(GameObject obj)
        {
            gameObject       = obj;
            // Rows start hidden; the caller must activate the object to display it.
            obj.SetActive(false);
            labName          = NGUITools.FindInChild<UILabel>(obj, "name"           );
            labAge           = NGUITools.FindInChild<UILabel>(obj, "age"            );
            labSex           = NGUITools.FindInChild<UILabel>(obj, "sex"            );
            spSex            = NGUITools.FindInChild<UISprite>(obj, "sex/Sprite"    );
            labDesc          = NGUITools.FindInChild<UILabel>(obj, "desc"           );
            labTime          = NGUITools.FindInChild<UILabel>(obj, "time"           );
            btn_del          = NGUITools.FindInChild<Button> (obj, "btn_del"        );btn_del.onClick  = OnDeleteClick;
            btn              = NGUITools.FindInChild<UIWidgetContainer>(obj, "btn"   );btn.onClick      = OnShowDeleteClick;
            btn_rm           = NGUITools.FindInChild<Button> (obj, "rm"             );btn_rm.onClick   = OnRemoveClick;
            btn_rm.SetActive(false);
            NGUITools.FindInChild<UIWidgetContainer> (obj, "btn_del/bg"             ).onClick  = OnHideDeleteClick;
            // Requires a UIWidgetContainer on the row root itself; clicking anywhere on the row
            // starts a reply.
            obj.GetComponent<UIWidgetContainer>(           ).onClick  = OnReplyClick;
            headSprite       = NGUITools.AddMissingComponent<HeadSpriteIcon>(
                NGUITools.FindChild(obj, "it")
                );
        }

        /// <summary>
        /// Makes rm and btn mutually exclusive. SetData also sets btn, so whichever of the two runs
        /// last decides btn's visibility.
        /// </summary>
        public void SetRm(bool show)
        {
            btn_rm.SetActive(show);
            this.btn.SetActive(!show);
        }
        /// <summary>
        /// Must run before any click, because every handler reads zone.id or zone.
        /// </summary>
        public void        SetData(PZoneMessage zone, bool isMy)
        {
            this.zone         = zone;
            labName.text      = zone.name;
            // The age label is shown only for messages whose roleId is nonzero.
            NGUITools.SetActive(labAge,    zone.roleId != 0);
            CommunityView.SetBirthday(labAge, zone.birthday);
            labSex.text       = zone.sex == 1 ? "♂" : "♀";
            spSex.spriteName  = zone.sex == 1 ? "kj_ditu_2" : "kj_ditu_1";
            if (string.IsNullOrEmpty(zone.replyName))
            {
                labDesc.text  = zone.message;
            }
            else
            {
                // A non-empty replyName switches to a localized template that combines the
                // replied-to name with the message.
                labDesc.text  = string.Format(LanguageManager.GetWord("CommunityEvdevanYanView_400"), zone.replyName, zone.message);
            }
            // Runs after the text is assigned because it works from the label's processedText.
            Singleton<Com.Game.Module.Chat.ChatView>.Instance.ShowEmotion(labDesc, labDesc.processedText, false, 20);
            labTime.text      = com.game.utils.TimeUtil.GetTimeYyyymmddHhmm(zone.time);
            string icon       = Singleton<Com.Game.Module.Role.RoleMode>.Instance.HeadIconCheck(zone.customIcon);
            headSprite.SetInfo(zone.roleId, zone.job, icon, true);
            // Only rows marked as the player's own get the button that reveals delete.
            btn.SetActive(isMy);
        }

        void OnDeleteClick(GameObject o) // del
        {
            // Hides the confirm button before sending the request, so a second tap on the same row
            // cannot resend it.
            btn_del.SetActive(false);
            Singleton<CommunityControl>.Instance.DelMessage(zone.id);
        }
        void OnShowDeleteClick(GameObject o) // show del
        {
            btn_del.SetActive(true);
        }
        void OnRemoveClick(GameObject o) // rm
        {
            Singleton<CommunityControl>.Instance.DelMessage(zone.id);
        }
        void OnHideDeleteClick(GameObject o) // hide del
        {
            btn_del.SetActive(false);
        }
        void OnReplyClick(GameObject o) // reply
        {
            Singleton<CommunityEvdevanYanView>.Instance.OnReplyZone(zone);
        }
    }
}
