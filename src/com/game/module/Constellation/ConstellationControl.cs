/*
 * Routes server messages on four command ids to ConstellationMode and sends the constellation
 * action request. NetListener registers one handler per id with AppNet. The goods info and delete
 * handlers act only on messages whose repos is 9. SetGoods opens WaitingView before sending, and
 * the action reply handler closes it before checking the result code. A nonzero code shows an
 * error, and success triggers two DataUpdate calls.
 */
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;
namespace com.game.module.Constellation
{
	internal class ConstellationControl : BaseControl<ConstellationControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(1281u, new NetMsgCallback(this.Fun_5_1));
			AppNet.main.addCMD(1282u, new NetMsgCallback(this.Fun_5_2));
			AppNet.main.addCMD(1300u, new NetMsgCallback(this.Fun_5_20));
			AppNet.main.addCMD(1304u, new NetMsgCallback(this.Fun_5_24));
		}
		private void Fun_5_24(INetData receiveData)
		{
			GoodsConstellationExtraCountMsg_5_24 goodsConstellationExtraCountMsg_5_ = new GoodsConstellationExtraCountMsg_5_24();
			goodsConstellationExtraCountMsg_5_.read(receiveData.GetMemoryStream());
			Singleton<ConstellationMode>.Instance.UpdateExtraCount(goodsConstellationExtraCountMsg_5_.count);
		}
		private void Fun_5_2(INetData data)
		{
			GoodsDeleteMsg_5_2 goodsDeleteMsg_5_ = new GoodsDeleteMsg_5_2();
			goodsDeleteMsg_5_.read(data.GetMemoryStream());
			// Deletes for any other repos value are ignored here.
			if (goodsDeleteMsg_5_.repos == 9)
			{
				Singleton<ConstellationMode>.Instance.RemoveEquips(goodsDeleteMsg_5_.id);
			}
		}
		private void Fun_5_1(INetData data)
		{
			GoodsInfoMsg_5_1 goodsInfoMsg_5_ = new GoodsInfoMsg_5_1();
			goodsInfoMsg_5_.read(data.GetMemoryStream());
			if (goodsInfoMsg_5_.repos == 9)
			{
				Singleton<ConstellationMode>.Instance.UpdateEquipsInfo(goodsInfoMsg_5_.goodsInfo);
			}
		}
		private void Fun_5_20(INetData data)
		{
			// The waiting view is closed before the code is checked, so it goes away on failure as
			// well as on success.
			Singleton<WaitingView>.Instance.CloseView();
			GoodsConstellationActionMsg_5_20 goodsConstellationActionMsg_5_ = new GoodsConstellationActionMsg_5_20();
			goodsConstellationActionMsg_5_.read(data.GetMemoryStream());
			if (goodsConstellationActionMsg_5_.code != 0)
			{
				ErrorCodeManager.ShowError(goodsConstellationActionMsg_5_.code);
				return;
			}
			Singleton<ConstellationMode>.Instance.DataUpdate(1);
			Singleton<ConstellationMode>.Instance.DataUpdate(2);
		}
		public void SetGoods(byte actionType, uint id, byte pos)
		{
			// Shown before sending; Fun_5_20 closes it when the reply arrives.
			Singleton<WaitingView>.Instance.OpenView();
			MemoryStream buff = Module_5.write_5_20(actionType, id, pos);
			AppNet.gameNet.send(buff);
		}
	}
}
