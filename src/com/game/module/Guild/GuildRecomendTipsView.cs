/*
 * Shows a guild recommendation popup built from a GuildRecomendMsg_31_23. Callers open it through
 * the overload that takes the message, which stores the message before the base open.
 * HandleAfterOpenView writes the guild name into the tip and moves the view onto the TopUI layer.
 * The go button sets the static flag, closes the view and asks GuildMode to join the recommended
 * guild; both close buttons only close.
 */
using com.game.consts;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildRecomendTipsView : BaseView<GuildRecomendTipsView>
    {
        private UILabel tip;
        private GuildRecomendMsg_31_23 GuildRecomend;

        /// <summary>
        /// Static, so it survives the view being destroyed; this file only ever sets it to true.
        /// </summary>
        public static bool GuildReconmendb = false;

        public override string url
        {
            get { return "UI/Guild/GuildRecomendTip.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public void OpenView(GuildRecomendMsg_31_23 GuildRecomend)
        {
            this.GuildRecomend = GuildRecomend;
            base.OpenView();
        }

        protected override void Init()
        {
            tip = this.FindInChild<UILabel>("container/tip");
            this.FindInChild<Button>("container/btn_go").onClick = OnGoClick;
            Button closeButton = this.FindInChild<Button>("container/btn_close");
            UIWidgetContainer.VoidDelegate close = (GameObject o) =>
            {
                CloseView();
            };
            this.FindInChild<Button>("container/btn_close2").onClick = close;
            closeButton.onClick = close;
        }

        private void OnGoClick(GameObject obj)
        {
            GuildReconmendb = true;
            // The view closes before the join request, which uses recomendId from the stored
            // message.
            base.CloseView();
            Singleton<GuildMode>.Instance.JoinGuild(GuildRecomend.recomendId);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The guild name is colored separately and inserted into the colored localized
            // template.
            tip.text = string.Format(ColorConst.Color9Text(LanguageManager.GetWord("GuildRecomendTipsView_100")), ColorConst.BlueText3(GuildRecomend.guildName));
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
        }
    }
}
