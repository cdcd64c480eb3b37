/*
 * A battle-screen button that calls the player's lover through LoveControl. The button is shown
 * only while LoveMode reports that calling is usable. TryOpen opens the view only on maps of type
 * 4 where calling is usable, and closes it otherwise. While the view is open, data updates from
 * LoveMode and from the player's MeVo re-check the button's visibility.
 */
using Assets.Scripts.com.game.module.Love;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.battle
{
    public class CallLoverView : BaseView<CallLoverView>, BattleViewNode, IView
    {
        private Button btnCall;

        protected override void Init()
        {
            this.btnCall = this.FindInChild<Button>("btn_call");
            this.btnCall.onClick = new UIWidgetContainer.VoidDelegate(this.OnCallLoverClick);
            // The button starts active here, and HandleAfterOpenView then applies the real
            // condition through showCallBtn.
            this.btnCall.SetActive(true);
        }

        protected override void HandleAfterOpenView()
        {
            this.showCallBtn();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        private void OnCallLoverClick(GameObject go)
        {
            Singleton<LoveControl>.Instance.CallLover();
        }

        private void showCallBtn()
        {
            // The button is re-evaluated on every call rather than cached, so it follows
            // LoveMode's current state after each relevant update.
            this.btnCall.SetActive(Singleton<LoveMode>.Instance.CanUseCallLover());
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            MeVo.instance.DataUpdated += new MeDataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            // A new delegate built from the same target and method compares equal in C#, so this
            // removes the handlers added in RegisterUpdateHandler.
            Singleton<LoveMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            MeVo.instance.DataUpdated -= new MeDataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only these two LoveMode codes trigger a refresh, and any other code from LoveMode is
            // ignored.
            if (sender == Singleton<LoveMode>.Instance && ((code == 0x11) || (code == 12)))
            {
                this.showCallBtn();
            }
            if ((sender == MeVo.instance) && (code == MeVo.DataLoveStatusUpdata))
            {
                this.showCallBtn();
            }
        }

        public bool TryOpen(BattleView battle)
        {
            // Both conditions must hold. If either fails, CloseView runs, so a view opened by an
            // earlier check is closed once the conditions stop holding.
            if ((MapParser.Instance.MapVo.type == 4) && Singleton<LoveMode>.Instance.CanUseCallLover())
            {
                base.OpenView();
                return true;
            }
            base.CloseView();
            return false;
        }
    }
}
