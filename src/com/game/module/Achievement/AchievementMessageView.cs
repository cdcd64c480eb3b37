/*
 * Shows a temporary achievement popup with its name, condition, icon, attribute and reward, plus a
 * button to claim the reward. Show stores the display data and opens the view. After opening,
 * HandleAfterOpenView raises the panel depth, fills the labels, wires the claim button, slides and
 * fades the panel in, and starts a 10-second auto-close timer. Update rewrites the name, condition
 * and icon from the stored fields. CloseView slides the popup out, opens the most recent waiting
 * popup from AchievementMode's shared messageList, and closes for real once the 0.5-second tween
 * has played.
 */
namespace com.game.module.Achievement
{
    using com.game.data;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using Com.Game.Module.Manager;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class AchievementMessageView : BaseView<AchievementMessageView>
    {
        private UILabel _name;
        private UILabel _condition;
        private UISprite _icon;
        private UIPanel _panel;
        private UIButton _close;
        private SysAchievementVo vo;
        /// <summary>
        /// Static across all popups, so every open takes the next depth: the first gets 900001 and
        /// the next 900002, stacking newer popups on top.
        /// </summary>
        public static int Index = 900000;
        private Button btnGet;
        private UILabel attLabel;
        private UILabel rewardLabel;
        private UISprite attIcon;
        private UISprite rewardIcon;
        private string name;
        private string condition;
        private uint icon;
        /// <summary>
        /// This is the shown position; downPos, 250 units lower, is where the slide tweens start
        /// and end.
        /// </summary>
        private Vector3 upPos = new Vector3(25f, -150f, 0f);
        private Vector3 downPos = new Vector3(25f, -400f, 0f);
        /// <summary>
        /// Cleared by any manual or reward close, so the pending 10-second timer does not close the
        /// view again.
        /// </summary>
        private bool isAutoClose = true;
        /// <summary>
        /// Taken from AchievementMode when the instance is constructed, so all popups share that
        /// one list.
        /// </summary>
        private List<AchievementMessageView> messageList = Singleton<AchievementMode>.Instance.messageList;

        [Hotfix]
        public AchievementMessageView()
        {
        }

        [Hotfix]
        public override void CloseView()
        {
            // Cleared first so that the timer still running from HandleAfterOpenView becomes a
            // no-op.
            this.isAutoClose = false;
            try
            {
                if (base.IsOpened)
                {
                    TweenUtils.AddTweenPositionComponent(base.gameObject, this.upPos, this.downPos, 0.5f, true);
                    TweenUtils.AddTweenAlphaComponent(base.gameObject, 1f, 0f, 0.5f, true);
                    // The list works as a stack: the last entry opens next and is removed. With
                    // [A, B] waiting, B opens and A stays.
                    if (this.messageList.Count > 0)
                    {
                        this.messageList[this.messageList.Count - 1].OpenView();
                        this.messageList.RemoveAt(this.messageList.Count - 1);
                    }
                    // The real close is delayed by the same 0.5 seconds as the fade-out, so the
                    // tween can play.
                    vp_Timer.In(0.5f, new vp_Timer.Callback(base.CloseView), null);
                }
            }
            catch (Exception)
            {
                // If anything above throws, the view is closed at once without the tween.
                this.Hide();
            }
        }

        [Hotfix]
        private void GetReward(uint id)
        {
            this.isAutoClose = false;
            // The id is sent as a ushort. The popup closes and red tips refresh right away,
            // without waiting for a response.
            Singleton<AchievementControl>.Instance.GetReward((ushort) id);
            this.CloseView();
            Singleton<AchievementMode>.Instance.SetRedTips();
        }

        [Hotfix]
        private void SetDepth()
        {
            Index++;
            this._panel.depth = Index;
        }

        [Hotfix]
        protected override void HandleAfterOpenView()
        {
            this.SetDepth();
            // Copied to a local so the click delegate keeps this open's id even if vo is replaced
            // later.
            uint vid = (uint) this.vo.id;
            this.rewardLabel.text = string.Format("[FFFFFF]{0}[-]", LanguageManager.GetWord("AchievementMessageView_100") + this.vo.reward);
            // attr is read as a pair: attr[0] selects the attribute name via VoUtils and attr[1]
            // is the value shown after it, so vo.attr needs at least two entries.
            this.attLabel.text = string.Format("[FFFFFF]{0}[-]", VoUtils.GetRoleAttr((int) this.vo.attr[0]) + ":  ") + string.Format("[FFFFFF]{0}[-]", this.vo.attr[1]);
            this.attIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.btnGet.onClick = delegate (GameObject o) {
                this.GetReward(vid);
            };
            TweenUtils.AddTweenPositionComponent(base.gameObject, this.downPos, this.upPos, 0.5f, true);
            TweenUtils.AddTweenAlphaComponent(base.gameObject, 0f, 1f, 0.5f, true);
            // Fires once after 10 seconds; VpTimerCallBack closes the popup only if nothing has
            // already cleared isAutoClose.
            vp_Timer.In(10f, new vp_Timer.Callback(this.VpTimerCallBack), null);
        }

        [Hotfix]
        public void Hide()
        {
            // Skips the override's tween and queue handling and closes immediately.
            base.CloseView();
        }

        [Hotfix]
        protected override void Init()
        {
            this._name = base.FindInChild<UILabel>("name");
            this._condition = base.FindInChild<UILabel>("condition");
            this._icon = base.FindInChild<UISprite>("icon");
            base.FindInChild<Button>("close").onClick = delegate (GameObject o) {
                this.CloseView();
            };
            this._panel = base.gameObject.transform.GetComponent<UIPanel>();
            this.btnGet = base.FindInChild<Button>("btnGet");
            this.attLabel = base.FindInChild<UILabel>("att");
            this.rewardLabel = base.FindInChild<UILabel>("reward");
            this.attIcon = base.FindInChild<UISprite>("att/icon");
            this.rewardIcon = base.FindInChild<UISprite>("reward/icon");
        }

        [Hotfix]
        public void Show(string name, string condition, uint icon, SysAchievementVo vo)
        {
            // The fields are stored before OpenView because HandleAfterOpenView and Update read
            // them.
            this.name = name;
            this.condition = condition;
            this.icon = icon;
            this.vo = vo;
            base.OpenView();
        }

        [Hotfix]
        private void VpTimerCallBack()
        {
            if (this.isAutoClose)
            {
                this.CloseView();
            }
        }

        [Hotfix]
        public override void Update()
        {
            // Runs every frame, reapplying the name (with a color tag), the condition and the icon
            // from the fields set by Show.
            this._name.text = "[675446]" + this.name;
            this._condition.text = this.condition;
            this._icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this._icon.spriteName = this.icon.ToString();
        }

        public override string url
        {
            [Hotfix]
            get
            {
                // Path of the popup's asset bundle.
                return "UI/Achievement/AchievementMessageView.assetbundle";
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            [Hotfix]
            get
            {
                return com.game.module.test.ViewLayer.TopLayer;
            }
        }

        public override bool isDestroy
        {
            [Hotfix]
            get
            {
                return true;
            }
        }

        public SysAchievementVo Vo
        {
            [Hotfix]
            get
            {
                return this.vo;
            }
            [Hotfix]
            set
            {
                // Setting vo here has no visible effect until the next open, because the labels
                // that use it are filled only in HandleAfterOpenView.
                this.vo = value;
            }
        }
    }
}
