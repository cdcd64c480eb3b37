/*
 * A panel for redeeming a typed code for rewards. Init looks up its widgets, sets the input hint
 * and a 100-character limit, and hides the tip and go button. A non-empty entry opens the waiting
 * view and sends the code to LoginAwardMode. When that mode raises its success update, the input
 * is cleared and the gift goods are shown in the new-items alert.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.LoginAward
{
	public class CdKeyView : BaseView<CdKeyView>
	{
		private UIInput inputLabel;

		private Button btn_receive;

		private Button btn_cancel;

		private Button btn_close;

		private Button btn_go;

		private UILabel tip;

		public override string url
		{
			get
			{
				return "UI/LoginAward/CdKeyView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			// initView must run first, because initClick assigns handlers to the buttons that
			// initView looks up.
			initView();
			initClick();
		}

		public override void Destroy()
		{
			base.Destroy();
			inputLabel = null;
			btn_receive = null;
		}

		private void initView()
		{
			inputLabel = NGUITools.FindInChild<UIInput>(gameObject, "inp_cdkey");
			btn_receive = NGUITools.FindInChild<Button>(gameObject, "btn_queding");
			tip = NGUITools.FindInChild<UILabel>(gameObject, "tip");
            if (GameConst.IsIdPlayTw())
            {
                tip.text = LanguageManager.GetWord("CdKeyView_300");
            }
			btn_go = FindInChild<Button>("btn_go");
			btn_close = FindInChild<Button>("btn_close");
			NGUITools.SetActive(tip, false);
			inputLabel.defaultText = LanguageManager.GetWord("CdKeyView_100");
			inputLabel.characterLimit = 100;
			btn_go.SetActive(false);
		}

		private void initClick()
		{
			btn_receive.onClick = getCodeReceiveOnClick;
			btn_close.onClick = onCloseClick;
		}

		private void GoToNpc(GameObject go)
		{
			Singleton<Com.Game.Module.Activity.ActivityView>.Instance.CloseView();
			autoroad.AutoRoad.intance.MoveToNpc(100116u, false);
		}

		public override void RegisterUpdateHandler()
		{
			// CancelUpdateHandler removes this same handler, so the two calls should stay paired.
			Singleton<LoginAwardMode>.Instance.dataUpdated += updateGetCodeHandler;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<LoginAwardMode>.Instance.dataUpdated -= updateGetCodeHandler;
		}

		private void updateGetCodeHandler(object sender, int code)
		{
			// Events from other senders, and any code other than UPDATE_CODE_SUCCESS, leave the
			// input and alert untouched.
			if (sender == Singleton<LoginAwardMode>.Instance)
			{
				if (code == Singleton<LoginAwardMode>.Instance.UPDATE_CODE_SUCCESS)
				{
					inputLabel.value = string.Empty;
                    List<PGoodsSimple> breedList = Singleton<LoginAwardMode>.Instance.MediaGiftGoodsList;
                    // Each goods entry is queued into the alert first, and addComplete(0) is
                    // called once after the loop.
                    foreach (var goods in breedList)
                    {
                        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(goods.id, goods.count, goods.bind);
                    }
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
				}
			}
		}

		private void getCodeReceiveOnClick(GameObject go)
		{
			// An empty entry sends no request and opens no waiting view. Whitespace-only text
			// still counts as non-empty and is sent.
			if (!(inputLabel.value == string.Empty))
			{
				Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
				Singleton<LoginAwardMode>.Instance.ApplyActivationCode(1, inputLabel.value);
			}
		}

		public void onCloseClick(GameObject go)
		{
			CloseView();
		}
	}
}
