/*
 * Drives one profile card in the community view. Init must run first: it caches the card's child
 * widgets, wires their clicks and shows the placeholder head. SetInfo then fills those widgets
 * from a ZoneInfoMsg_76_1 and passes the same message to UpdateAvatar to pick between placeholder
 * and custom avatar. The click handlers only open other singleton views or show a message, and the
 * avatar picker is gated on the player's own level and VIP.
 */
using Proto;
using System;
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;

namespace com.game.module.Community
{
    public class CommunityInfomationItem : MonoBehaviour
    {
        /// <summary>
        /// Declared but not read or written by any code in this class.
        /// </summary>
        private bool IsMine;

        private com.game.module.main.HeadSpriteIcon roleAvatarImg;

        private GameObject noneHead;

        private GameObject objDescTip;

        private UIWidgetContainer addImage;

        private UIWidgetContainer address;

        private UIWidgetContainer sex;

        private UIWidgetContainer wcDesc;

        private UILabel lab_lvl;

        private UILabel lab_guild;

        private UILabel lab_constellation;

        private UILabel lab_age;

        private UILabel lab_desc;

        private UILabel lab_sex;

        private UILabel lab_name;

        private Button btn_setting;

        private UISprite sp_sex;

        /// <summary>
        /// Finds children by path under this GameObject, so the prefab hierarchy must match these
        /// names. The desc, address and sex containers are wired for every viewer, while
        /// btn_setting is shown only on the viewer's own card.
        /// </summary>
        public void Init(ulong ID)
        {
            this.objDescTip = NGUITools.FindChild(base.gameObject, "desc/tip");
            this.wcDesc = NGUITools.FindInChild<UIWidgetContainer>(base.gameObject, "desc");
            this.wcDesc.onClick = new UIWidgetContainer.VoidDelegate(this.OnSetDesc);
            this.lab_desc = NGUITools.FindInChild<UILabel>(base.gameObject, "desc");
            this.btn_setting = NGUITools.FindInChild<Button>(base.gameObject, "btn_setting");
            this.btn_setting.onClick = new UIWidgetContainer.VoidDelegate(this.OnSetting);
            this.address = NGUITools.FindInChild<UIWidgetContainer>(base.gameObject, "address");
            this.address.onClick = new UIWidgetContainer.VoidDelegate(this.OnSetting);
            this.sex = NGUITools.FindInChild<UIWidgetContainer>(base.gameObject, "sex");
            this.sex.onClick = new UIWidgetContainer.VoidDelegate(this.OnSetting);
            this.roleAvatarImg = NGUITools.AddMissingComponent<com.game.module.main.HeadSpriteIcon>(NGUITools.FindChild(base.gameObject, "head/RoleAvatarImg"));
            this.roleAvatarImg.gameObject.SetActive(false);
            // Starts in placeholder state so the card shows no stale avatar before UpdateAvatar
            // runs.
            this.noneHead = NGUITools.FindChild(base.gameObject, "head/none");
            this.noneHead.SetActive(true);
            this.addImage = NGUITools.FindInChild<UIWidgetContainer>(base.gameObject, "addImage");
            this.addImage.onClick = new UIWidgetContainer.VoidDelegate(this.OnAvatarOptionClick);
            this.lab_lvl = NGUITools.FindInChild<UILabel>(base.gameObject, "lvl");
            this.lab_guild = NGUITools.FindInChild<UILabel>(base.gameObject, "guild");
            this.lab_constellation = NGUITools.FindInChild<UILabel>(base.gameObject, "constellation");
            this.lab_age = NGUITools.FindInChild<UILabel>(base.gameObject, "age");
            this.lab_sex = NGUITools.FindInChild<UILabel>(base.gameObject, "sex");
            this.lab_name = NGUITools.FindInChild<UILabel>(base.gameObject, "name");
            // Found under the same "sex" node whose label lab_sex holds the symbol.
            this.sp_sex = NGUITools.FindInChild<UISprite>(base.gameObject, "sex/Sprite");
            if (ID == MeVo.instance.Id)
            {
                this.btn_setting.SetActive(true);
            }
            else
            {
                this.btn_setting.SetActive(false);
            }
        }

        /// <summary>
        /// Depends on the fields cached by Init. Sex value 1 picks the male symbol and sprite; any
        /// other value, including 0, falls back to the female ones.
        /// </summary>
        public void SetInfo(ZoneInfoMsg_76_1 msg)
        {
            this.UpdateAvatar(msg);
            this.lab_desc.text = msg.note;
            // The hint under desc is visible only while the note is null or empty.
            this.objDescTip.SetActive(string.IsNullOrEmpty(msg.note));
            this.lab_name.text = msg.name;
            this.lab_guild.text = msg.guildName;
            this.lab_lvl.text = msg.lvl.ToString();
            this.lab_sex.text = ((msg.sex == 1) ? "♂" : "♀");
            this.sp_sex.spriteName = ((msg.sex == 1) ? "kj_ditu_2" : "kj_ditu_1");
        }

        /// <summary>
        /// Returns early on null and leaves the widgets unchanged. An empty customIcon, "1" or "2"
        /// all keep the placeholder. Any other string, for example "15", is passed as the icon id
        /// and shows the real avatar.
        /// </summary>
        private void UpdateAvatar(ZoneInfoMsg_76_1 msg)
        {
            if (msg == null)
            {
                return;
            }
            bool active = false;
            string id = string.Empty;
            if (msg.customIcon == string.Empty)
            {
                active = false;
                id = string.Empty;
            }
            else if (msg.customIcon == "1")
            {
                active = false;
                id = string.Empty;
            }
            else if (msg.customIcon == "2")
            {
                active = false;
                id = string.Empty;
            }
            else
            {
                active = true;
                id = msg.customIcon;
            }
            this.noneHead.SetActive(!active);
            this.roleAvatarImg.gameObject.SetActive(active);
            if (active)
            {
                this.roleAvatarImg.SetInfo(msg.roleId, msg.job, id, true);
            }
        }

        /// <summary>
        /// Subtracts the years, then takes one off if this year's birthday is not reached yet. For
        /// example, born on month 5 day 10 and checked 24 years later on month 5 day 9 gives 24 - 1
        /// = 23. A birth date after now is clamped to 0.
        /// </summary>
        private static int CalculateAgeCorrect(DateTime birthDate, DateTime now)
        {
            int age = now.Year - birthDate.Year;
            if (now.Month < birthDate.Month || (now.Month == birthDate.Month && now.Day < birthDate.Day))
            {
                age--;
            }
            if (age < 0)
            {
                age = 0;
            }
            return age;
        }

        private void OnSetDesc(GameObject go)
        {
            // Hands over the label's current text so the edit view opens with the existing note.
            Singleton<CommunitySetDescView>.Instance.OpenView(this.lab_desc.text);
        }

        private void OnSetting(GameObject go)
        {
            Singleton<CommunitySettingView>.Instance.OpenView();
        }

        private void OnAvatarOptionClick(GameObject obj)
        {
            // Either condition is enough. A level 45 player with VIP 2 passes, while level 59 with
            // VIP 1 gets the message instead.
            if (MeVo.instance.Level >= 60 || MeVo.instance.vip >= 2)
            {
                Singleton<AvatarSelectView>.Instance.OpenView();
            }
            else
            {
                // The arguments 2 and 60 fill the placeholders of the localized text and match the
                // thresholds checked above.
                MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 60), MessageManager.ShowType.NORMAL, 0, null, null);
            }
        }
    }
}
