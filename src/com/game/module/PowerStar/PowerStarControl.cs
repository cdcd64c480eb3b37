/*
 * Links the client to the server's module 57 for power star data. It registers reply handlers for
 * commands 1 to 4 and sends the matching requests. StarHit and Refresh open the waiting view, and
 * their replies close it. Buy does not use the waiting view. A reply with a nonzero code shows the
 * error and returns, leaving the model unchanged. On success, each handler copies its fields into
 * PowerStarMode.info and sends the matching update code. The replies for 57_2 to 57_4 write into
 * that info object, so a 57_1 reply must have set it first.
 */
using static com.game.AppNet;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;

namespace com.game.module.PowerStar
{
	/// <summary>
	/// 力量星界控制类
	/// </summary>
	public class PowerStarControl : BaseControl<PowerStarControl>
	{
		#region Override IControl

		protected override void NetListener()
		{
			AppNet.main.addCMD(Module_57.CMD_57_1, Fun_57_1);
			AppNet.main.addCMD(Module_57.CMD_57_2, Fun_57_2);
			AppNet.main.addCMD(Module_57.CMD_57_3, Func_57_3);
			AppNet.main.addCMD(Module_57.CMD_57_4, Func_57_4);
		}

		private void Fun_57_1(INetData data)
		{
			var msg = new PowerStarInfoMsg_57_1();
			msg.read(data.GetMemoryStream());

			// The whole info object is replaced here, while the later replies only overwrite some
			// of its fields.
			Singleton<PowerStarMode>.Instance.info = msg;
			Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_INFO);
		}

		public void GetInfo()
		{
			var ms = Module_57.write_57_1();
			gameNet.send(ms);
		}

		private void Fun_57_2(INetData data)
		{
			var msg = new PowerStarHitMsg_57_2();
			msg.read(data.GetMemoryStream());

            // The waiting view is closed before the error check, so it also goes away when the
            // request fails.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			if (msg.code != 0)
			{
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
			}

			Singleton<PowerStarMode>.Instance.info.remTimes = msg.remTimes;
			Singleton<PowerStarMode>.Instance.info.showList = msg.showList;
			Singleton<PowerStarMode>.Instance.info.recoList = msg.recoList;
			Singleton<PowerStarMode>.Instance.info.recoIndex = msg.recoIndex;

			Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_HIT);
		}

		public void StarHit(int id)
		{
			// The id is cast to ushort for the request, so only values from 0 to 65535 go out
			// unchanged.
			var ms = Module_57.write_57_2((ushort)id);
			gameNet.send(ms);
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
		}

		private void Func_57_3(INetData data)
		{
			var msg = new PowerStarUpdateMsg_57_3();
			msg.read(data.GetMemoryStream());

            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			if (msg.code != 0)
			{
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
			}
			// A refresh changes only updateTimes and showList. remTimes and the recommendation
			// fields keep their earlier values.
			Singleton<PowerStarMode>.Instance.info.updateTimes = msg.updateTimes;
			Singleton<PowerStarMode>.Instance.info.showList = msg.showList;
			Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_REFRESH);
		}

		public void Refresh()
		{
			var ms = Module_57.write_57_3();
			gameNet.send(ms);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
		}

		private void Func_57_4(INetData data)
		{
			var msg = new PowerStarBuyMsg_57_4();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
			}
			Singleton<PowerStarMode>.Instance.info.remBuyTimes = msg.remBuyTimes;
			Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_BUY);
		}

		public void BuyStarMap()
		{
			var ms = Module_57.write_57_4();
			gameNet.send(ms);
		}
		#endregion
	}
}
