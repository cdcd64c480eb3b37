/*
 * Sends mark requests to the game server and handles its replies by writing results into the
 * TrumpMarkMode singleton. NetListener registers one callback per command id on AppNet.main, and
 * each callback reads its message from the data's memory stream before acting on it. The public
 * request methods only send a packet through AppNet.gameNet and return nothing, so their results
 * arrive only through these callbacks. In the reply handlers, a nonzero code shows an error
 * through ErrorCodeManager and stops without touching the model.
 */
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.Trump
{
	class TrumpMarkControl : BaseControl<TrumpMarkControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(9760u,new NetMsgCallback(this.Fun_38_32));
			AppNet.main.addCMD(9755u,new NetMsgCallback(this.Fun_38_27));
			AppNet.main.addCMD(9756u,new NetMsgCallback(this.Fun_38_28));
			AppNet.main.addCMD(9759u,new NetMsgCallback(this.Fun_38_31));
			AppNet.main.addCMD(9761u,new NetMsgCallback(this.Fun_38_33));
		}

		public void request28(uint id)
		{
			AppNet.gameNet.send(Module_38.write_38_28(id));
		}
		
		public void request33(uint id)
		{
			AppNet.gameNet.send(Module_38.write_38_33(id));
		}

		public void RecycleMark(uint id)
		{
			AppNet.gameNet.send(Module_38.write_38_29(id));
		}
		
		public void ReplaceMark(uint id,byte pos)
		{
			AppNet.gameNet.send(Module_38.write_38_30(id, pos));
		}
		
		public void UpMark(uint id, byte pos)
		{
			AppNet.gameNet.send(Module_38.write_38_31(id, pos));
		}

		/// <summary>
		/// Stores the value through setWakanValue, which also raises UPDATE_WAKAN for observers.
		/// </summary>
		private void Fun_38_32(INetData data)
		{
			TrumpSoulMsg_38_32 tm = new TrumpSoulMsg_38_32();
			tm.read(data.GetMemoryStream());
			TrumpMarkMode.Instance.setWakanValue(tm.soul);
		}

		/// <summary>
		/// Writes remainTime and price straight into the model and raises no DataUpdate.
		/// </summary>
		private void Fun_38_27(INetData data)
		{
			TrumpMarksInfoMsg_38_27 msg = new TrumpMarksInfoMsg_38_27();
			msg.read(data.GetMemoryStream());
			TrumpMarkMode.Instance.remainTime = msg.remainTime;
			TrumpMarkMode.Instance.price = msg.price;
		}

		/// <summary>
		/// The waiting view is closed before the code check, so it closes on failure as well as
		/// success.
		/// </summary>
		private void Fun_38_28(INetData data)
		{
			TrumpCallMarkMsg_38_28 msg = new TrumpCallMarkMsg_38_28();
			msg.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			TrumpMarkMode.Instance.summomMarkSucced(msg.id, msg.markId);
		}

		/// <summary>
		/// Unlike the two summon handlers, this one leaves the WaitingView untouched.
		/// </summary>
		private void Fun_38_31(INetData data)
		{
			TrumpUpgradeMarkMsg_38_31 msg = new TrumpUpgradeMarkMsg_38_31();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			TrumpMarkMode.Instance.markUpSucced();
		}

		/// <summary>
		/// Handled the same way as Fun_38_28, with the same model call.
		/// </summary>
		private void Fun_38_33(INetData data)
		{
			TrumpCallMarkTenMsg_38_33 msg = new TrumpCallMarkTenMsg_38_33();
			msg.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			TrumpMarkMode.Instance.summomMarkSucced(msg.id, msg.markId);
		}
	}
}
