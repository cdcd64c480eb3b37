/*
 * Confirm dialog on the top UI layer that offers a retry into a wild boss map. OpenView(errorCode,
 * mapId) stores both values before opening, so HandleAfterOpenView can pick the message and the
 * retry button can reuse mapId.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.map;
using com.game;
using Assets.Scripts.com.game.utils.Tile;

namespace com.game.module.WildBoss
{
    class WildBossRetryView : BaseView<WildBossRetryView>
    {

        ushort errorCode = 0;
        uint mapId = 0;
        Button btnCancel, btnClose, btnRetry;

        UILabel txtLabel;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override string url
        {
            get
            {
                return "UI/Confirm/ConfirmView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            btnCancel = this.FindInChild<Button>("tanchuang1/btn_quxiao");
            btnClose = this.FindInChild<Button>("tanchuang1/btn_close");
            btnRetry = this.FindInChild<Button>("tanchuang1/btn_queding");
            txtLabel = this.FindInChild<UILabel>("tanchuang1/tip");

            btnCancel.label.text = LanguageManager.GetWord("WildBossRetryView_100");
            btnRetry.label.text = LanguageManager.GetWord("WildBossRetryView_200");

            btnCancel.onClick = delegate(GameObject go)
            {
                CloseView();
            };

            btnClose.onClick = btnCancel.onClick;

            btnRetry.onClick = delegate(GameObject e)
            {
                // The button is disabled for half a second to block repeated clicks; the timer
                // re-enables it only if the view is still open and its gameObject still exists,
                // since the dialog may have closed meanwhile.
                NGUITools.SetButtonEnabled(btnRetry, false);
                vp_Timer.In(0.5f, delegate()
                {
                    if (this.IsOpened && gameObject != null)
                    {
                        NGUITools.SetButtonEnabled(btnRetry, true);
                    }
                });


                MapTransferVo mapPoint = AppMap.Instance.GetMapPointByMapid(mapId);
                // When the map has a transfer point, the scene change gets that point's target
                // tile coordinates; without one, changeScene is called with the map id alone.
                if (mapPoint != null)
                {
                    Singleton<MapMode>.Instance.changeScene(mapId, false, mapPoint.tar_tx, mapPoint.tar_ty);
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(mapId);
                }

            };
        }

        public void OpenView(ushort _errorCode, uint _mapId)
        {
            errorCode = _errorCode;
            mapId = _mapId;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Error code 5800 selects one lead-in text and any other code selects the other; both
            // are followed by the same suffix.
            txtLabel.text = (errorCode == 5800  ? LanguageManager.GetWord("WildBossRetryView_300") : LanguageManager.GetWord("WildBossRetryView_400")) + LanguageManager.GetWord("WildBossRetryView_500");
        }
    }
}
