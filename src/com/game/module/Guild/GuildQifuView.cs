/*
 * Builds and refreshes a guild pray panel. Init finds three reward slots and three pray options,
 * fills each option's cost labels from two price records and wires its button. Option 2 asks for
 * confirmation before sending, while the other options send at once. ConfirmPray sends the request
 * through GuildMode and passes the clicked button to WaitingView. UpdateInfo reads prayTimes,
 * maxPrayTimes and Pos from GuildMode to enable the buttons, show the remaining count and choose
 * the reward or empty block; it runs on open and on every UPDATE_QIFU data event.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildQifuView : BaseView<GuildQifuView>
    {
        private UILabel labLevel;
        private UILabel labGold;
        private UILabel labFund;
        private Button btnUpgrade;
        private Button btnClose;
        private GameObject qifuObj;
        private GameObject qifuNone;
        private GameObject qifuReward;
        private UILabel qifuNum;
        private UILabel qifuTip;
        private ItemContainer[] qifuRewardItems;
        /// <summary>
        /// Set by the latest option click and read by ConfirmPray; holds 1, 2 or 3, parsed from the
        /// clicked option's object name.
        /// </summary>
        private byte prayType;
        /// <summary>
        /// The button of the last clicked option, handed to WaitingView.DelayOpenView when the
        /// request goes out.
        /// </summary>
        private Button btnPray;
        /// <summary>
        /// Kept so UpdateInfo can enable or disable all three options together.
        /// </summary>
        private List<Button> prayButtons;

        public override string url
        {
            get { return "UI/Guild/GuildQifu.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            qifuNone = FindChild("down/none");
            qifuReward = FindChild("down/Reward");
            qifuNum = this.FindInChild<UILabel>("down/Reward/num");
            qifuTip = this.FindInChild<UILabel>("info/tip");
            // Three slots, matching child objects named "0" to "2" under down/Reward/items.
            qifuRewardItems = new ItemContainer[3];
            for (int i = 0; i < 3; i++)
            {
                qifuRewardItems[i] = FindChild("down/Reward/items/" + i).AddComponent<ItemContainer>().initContainer();
            }
            prayButtons = new List<Button>();
            // Runs from 1 to 3 because the option objects are named "1", "2" and "3"; the click
            // handler parses that same name back into prayType.
            for (int index = 1; index <= 3; index++)
            {
                GameObject item = FindChild("info/" + index);
                UILabel nameLabel = NGUITools.FindInChild<UILabel>(item, "name");
                UILabel numLabel = NGUITools.FindInChild<UILabel>(item, "num");
                UILabel contributeLabel = NGUITools.FindInChild<UILabel>(item, "contribute");
                Button button = NGUITools.FindInChild<Button>(item, "btn_ok");
                UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon1");
                GameObject itemObj = NGUITools.FindChild(item, "item");
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemObj);
                container.initContainer();
                // Every option's item slot shows the same fixed goods id.
                Singleton<ItemManager>.Instance.InitItem(container, 900013u, ItemType.BaseGoods, true);
                container.setGoods(900013u, 0u, true);
                // Each price record holds a per-option array, and index - 1 maps option 1 to
                // element 0. Both arrays therefore need at least three entries.
                SysPriceVo goldPrice = BaseDataMgr.instance.GetDataById<SysPriceVo>(4605u);
                SysPriceVo diamPrice = BaseDataMgr.instance.GetDataById<SysPriceVo>(4606u);
                numLabel.text = diamPrice.diam[index - 1].ToString();
                // The button label shows the gold price, and option 2's confirmation text reuses
                // this label, so it quotes the gold figure.
                button.label.text = goldPrice.gold[index - 1].ToString();
                if (index == 1)
                {
                    nameLabel.text = LanguageManager.GetWord("GuildView_200");
                    // Bracketed hex codes are NGUI color tags and "[-]" ends one, so the label
                    // reads a tinted caption followed by the diam amount in a second color.
                    contributeLabel.text = "[8b7560]" + LanguageManager.GetWord("GuildView_300") + "[-][5e4641]" + diamPrice.diam[index - 1] + "[-]";
                }
                else if (index == 2)
                {
                    nameLabel.text = LanguageManager.GetWord("GuildView_400");
                    contributeLabel.text = "[8b7560]" + LanguageManager.GetWord("GuildView_500") + "[-][5e4641]" + diamPrice.diam[index - 1] + "[-]";
                    // Options 2 and 3 replace the icon sprite; option 1 keeps the one set in the
                    // asset.
                    icon.spriteName = "icon_bz_1";
                }
                else
                {
                    nameLabel.text = LanguageManager.GetWord("GuildView_600");
                    contributeLabel.text = "[8b7560]" + LanguageManager.GetWord("GuildView_700") + "[-][5e4641]" + diamPrice.diam[index - 1] + "[-]";
                    icon.spriteName = "icon_ls_1";
                }
                prayButtons.Add(button);
                button.onClick = (GameObject btnObj) =>
                {
                    // The type comes from the parent object's name rather than the loop variable,
                    // so renaming those objects in the asset makes byte.Parse fail.
                    prayType = byte.Parse(btnObj.transform.parent.gameObject.name);
                    btnPray = btnObj.GetComponent<Button>();
                    if (prayType == 2)
                    {
                        // ConfirmPray runs only if the player confirms; cancelling sends nothing.
                        ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("GuildQifuView_100"), btnPray.label.text), "SHENSHOU_QIFU", ConfirmPray, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                    }
                    else
                    {
                        ConfirmPray();
                    }
                };
            }
            btnClose = this.FindInChild<Button>("info/btn_close");
            btnClose.onClick = (GameObject go) =>
            {
                CloseView();
            };
        }

        /// <summary>
        /// Relies on prayType and btnPray having been set by the click handler just before.
        /// </summary>
        private void ConfirmPray()
        {
            Singleton<GuildMode>.Instance.Pray(prayType);
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnPray });
        }

        protected override void HandleAfterOpenView()
        {
            // Flags GuildMode that this view is open and asks for fresh data. UpdateInfo then
            // draws at once from what GuildMode already holds, and redraws when the UPDATE_QIFU
            // event arrives.
            Singleton<GuildMode>.Instance.QiFuViewOpened = true;
            Singleton<GuildMode>.Instance.RequestPrayInfo();
            UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with the removal in CancelUpdateHandler, so the handler is attached only
            // while registered.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateQifuInfoHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateQifuInfoHandle;
        }

        private void UpdateQifuInfoHandle(object sender, int type)
        {
            // Events of any other type are ignored.
            if (Singleton<GuildMode>.Instance.UPDATE_QIFU == type)
            {
                UpdateInfo();
            }
        }

        private void UpdateInfo()
        {
            for (int i = 0; i < prayButtons.Count; i++)
            {
                // All options share one limit: with prayTimes 3 and maxPrayTimes 3, every button
                // is disabled.
                prayButtons[i].isEnabled = Singleton<GuildMode>.Instance.prayTimes < Singleton<GuildMode>.Instance.maxPrayTimes;
            }
            // Exactly one of the two blocks shows; a Pos of 0 or less shows the empty block.
            qifuNone.SetActive(Singleton<GuildMode>.Instance.Pos <= 0);
            qifuReward.SetActive(Singleton<GuildMode>.Instance.Pos > 0);
            // For example, maxPrayTimes 5 and prayTimes 2 give 3, displayed as "3/5".
            byte remainTimes = (byte)(Singleton<GuildMode>.Instance.maxPrayTimes - Singleton<GuildMode>.Instance.prayTimes);
            qifuTip.text = string.Format("[8b7560]" + LanguageManager.GetWord("GuildQifuView_200") + "[-][5e4641]{0}/{1}[-]", remainTimes, Singleton<GuildMode>.Instance.maxPrayTimes);
            if (Singleton<GuildMode>.Instance.Pos > 0)
            {
                // Pos is placed between two localized words.
                qifuNum.text = LanguageManager.GetWord("GuildView_3800") + Singleton<GuildMode>.Instance.Pos + LanguageManager.GetWord("GuildView_3900");
            }
        }
    }
}
