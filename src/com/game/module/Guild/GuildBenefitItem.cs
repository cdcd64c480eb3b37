/*
 * Fills one guild-benefit row prefab from a SysGuildListVo config row and handles its buttons.
 * Init caches the child widgets once and points both buttons at one shared click handler; SetInfo
 * is then called per row to pick which button shows by the row's id, fill the extra-info label
 * from GuildMode's GiftInfo counters, draw the reward icon and rename the GameObject. The button
 * label styling is applied twice: once deferred from initView and again at the end of each
 * SetInfo. A click opens a UI guide when the row has a direction; otherwise only id 1 acts, asking
 * for confirmation before requesting the guild gift.
 */
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using Proto;
using com.game.consts;
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;
using com.game.Public.UICommon;

namespace Com.Game.Module.Guild
{
    public class GuildBenefitItem
    {
        public GameObject guildMemberGameObejct;
        /// <summary>
        /// Holds the row last passed to SetInfo; SetItemIcon and ButtonOnClick read it, so SetInfo
        /// must run before either.
        /// </summary>
        public SysGuildListVo memberInfo;

        private GameObject item;
        private GameObject icon;
        private UILabel labName;
        private Button btnSee;
        private Button btnOpen;
        private UILabel labDesc;
        private UILabel labExt;
        /// <summary>
        /// Red-point sprite under btn_open; hhhd2 is the one under btn_see.
        /// </summary>
        private UISprite hhhd;
        private UISprite hhhd2;

        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        private void initView()
        {
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "name");
            labDesc = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "desc");
            labExt = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "ext");

            btnSee = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_see");
            btnOpen = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_open");

            hhhd = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "btn_open/hhhd");
            hhhd2 = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "btn_see/hhhd");
            item = NGUITools.FindChild(guildMemberGameObejct, "item");
            icon = NGUITools.FindChild(guildMemberGameObejct, "icon");

            btnSee.onClick = ButtonOnClick;
            btnOpen.onClick = ButtonOnClick;

            // Scheduled through vp_Timer with zero delay instead of being run inline, so the label
            // styling happens after Init has returned.
            vp_Timer.In(0, OnButtonFontSizeEvent);
        }

        private void OnButtonFontSizeEvent()
        {
            btnSee.label.fontSize = 20;
            btnSee.label.effectDistance = new Vector2(1.2f, 1.2f);

            btnOpen.label.fontSize = 20;
            btnOpen.label.effectDistance = new Vector2(1.2f, 1.2f);

            // Run after the font size change so each label's dimensions are recalculated for the
            // new size.
            btnSee.label.MakePixelPerfect();
            btnOpen.label.MakePixelPerfect();
        }

        public void SetInfo(SysGuildListVo info)
        {
            memberInfo = info;

            labName.text = info.name;
            labDesc.text = info.desc;
            // Hidden by default on every call; only the id 3 branch turns it back on.
            icon.SetActive(false);
            GuildWelfareMsg_31_45 gi = Singleton<GuildMode>.Instance.GiftInfo;

            if (info.id == 1)
            {
                btnOpen.SetActive(true);
                btnSee.SetActive(false);
                // The red point on the open button follows GuildMode's weekly-box flag.
                NGUITools.SetActive(hhhd, Singleton<GuildMode>.Instance.WeekBoxRedPoint);

                // When GiftInfo is null, labExt and the button keep whatever state they had before
                // this call.
                if (gi != null)
                {
                    // The caption and the count are wrapped in separate color tags, e.g. giftCount
                    // 2 and giftCountMax 5 give the caption followed by "2/5".
                    labExt.text = "[8b7560]" + LanguageManager.GetWord("GuildView_2700") + "[-][5e4641]"
                                  + gi.giftCount + "/" + gi.giftCountMax + "[-]";
                    if (gi.giftCount > 0)
                    {
                        // Only giftState 0 or 1 leaves the button clickable with the
                        // GuildBenefitItem_100 text; any other state disables it and shows
                        // GuildBenefitItem_200.
                        btnOpen.isEnabled = gi.giftState == 1 || gi.giftState == 0 ? true : false;
                        btnOpen.label.text = gi.giftState == 1 || gi.giftState == 0 ? LanguageManager.GetWord("GuildBenefitItem_100") : LanguageManager.GetWord("GuildBenefitItem_200");
                    }
                    else
                    {
                        // With no gifts left (giftCount 0 or less) the button is disabled whatever
                        // giftState holds.
                        btnOpen.isEnabled = false;
                        btnOpen.label.text = LanguageManager.GetWord("GuildBenefitItem_300");
                    }
                }
            } 
            else if(info.id == 4)
            {
                btnOpen.SetActive(true);
                btnSee.SetActive(false);
                NGUITools.SetActive(hhhd, Singleton<GuildMode>.Instance.isShowGuildSkillRedTips);
                btnOpen.label.text = LanguageManager.GetWord("GuildBenefitItem_400");
                // Id 4 shows no counter, so the extra label is hidden and its red point follows
                // the guild-skill flag instead.
                NGUITools.SetActive(labExt, false);
            }
            else
            {
                btnOpen.SetActive(false);
                btnSee.SetActive(true);

                btnSee.label.text = LanguageManager.GetWord("GuildBenefitItem_500");

                if (info.id == 2)
                {
                    NGUITools.SetActive(hhhd2, false);
                    if (gi != null)
                    {
                        // The localized format string decides the layout; its first argument
                        // prefixes boxCount with the tag that closes the caption color and opens
                        // the value color, and its second appends the closing tag after
                        // boxCountMax.
                        labExt.text = "[8b7560]" + string.Format(LanguageManager.GetWord("GuildBenefitItem_600"), "[-][5e4641]" + gi.boxCount, (gi.boxCountMax) + "[-]");
                    }
                }
                else if (info.id == 5)
                {
                    if (gi != null)
                    {
                        labExt.text = "[8b7560]" + string.Format(LanguageManager.GetWord("GuildBenefitItem_700"), "[-][5e4641]" + gi.stockCount, (gi.stockCountMax) + "[-]");
                    }
                }
                else if (info.id == 3)
                {
                    icon.SetActive(true);
                    if (gi != null)
                    {
                        // Id 3 shows a single value, the salary, so only one format argument is
                        // passed.
                        labExt.text = "[8b7560]" + string.Format(LanguageManager.GetWord("GuildBenefitItem_800"), "[-][5e4641]" + gi.salary + "[-]");
                    }
                }
            }

            OnButtonFontSizeEvent();
            SetItemIcon();
            // Zero-padding makes alphabetical name order match numeric reorder order, e.g. reorder
            // 7 and id 3 give "0007_3", which sorts before "0012_…" whereas "7" would sort after
            // "12"; PadLeft never shortens numbers with more than four digits.
            guildMemberGameObejct.name = memberInfo.reorder.ToString().PadLeft(4, '0') + "_" + memberInfo.id;
            guildMemberGameObejct.SetActive(true);
        }

        private void SetItemIcon()
        {
            // A positive goods id is drawn as a real item through ItemContainer; otherwise the
            // icon is drawn by hand from memberInfo.icon.
            if (memberInfo.goods > 0)
            {
                ItemContainer itemContainer = item.GetComponent<ItemContainer>();
                // The container is added and initialized only the first time, so a reused row
                // keeps its existing container.
                if (itemContainer == null)
                {
                    itemContainer = item.AddComponent<ItemContainer>();
                    itemContainer.initContainer();
                }
                itemContainer.setGoods((uint)memberInfo.goods, 0, true);
                itemContainer.updateGoodsSprite();
            }
            else
            {
                // A container left over from an earlier goods row is removed before the manual
                // sprites are set.
                if (item.GetComponent<ItemContainer>() != null)
                {
                    NGUITools.RemoveComponent<ItemContainer>(item);
                }
                // This local UISprite under "item" hides the GameObject field of the same name
                // inside this block.
                UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                // icon needs at least two entries here: element 0 is the sprite name in the
                // CommonIcon atlas and element 1 the color passed to the frame lookup.
                icon.spriteName = memberInfo.icon[0].ToString();
                UISprite pzk = NGUITools.FindInChild<UISprite>(item, "pzk");
                pzk.spriteName = UIUtils.getItemFrameNameByColor(memberInfo.icon[1]);
                UISprite effect_background = NGUITools.FindInChild<UISprite>(item, "effect_background");
                // The effect background uses the same frame name with "1" appended.
                effect_background.spriteName = UIUtils.getItemFrameNameByColor(memberInfo.icon[1]) + "1";
            }
        }

        private void ButtonOnClick(GameObject go)
        {
            // A positive direction sends the player to that UI guide and takes precedence over the
            // id check, even for id 1.
            if (memberInfo.direction > 0)
            {
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(memberInfo.direction);
            }
            else
            {
                // Rows with no direction and an id other than 1 do nothing on click.
                if (memberInfo.id == 1)
                {

                    ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GuildView_2400"), "SELECT_ONE",
                        ()=> {
                            // The request is sent only from the confirm callback, and the waiting
                            // view is opened right after it.
                            Singleton<GuildMode>.Instance.GetGuildGift();
                            Singleton<WaitingView>.Instance.OpenView();
                        }, LanguageManager.GetWord("GuildView_2500"), null, LanguageManager.GetWord("GuildView_2600"));
                }
            }
        }
    }
}
