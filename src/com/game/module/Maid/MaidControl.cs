/*
 * Connects the maid feature to the server: NetListener registers six command callbacks, each
 * reading a Proto message from the stream and writing the result into MaidMode and MaidView, while
 * the public methods build requests with Module_120 writers and send them on AppNet.gameNet. Every
 * handler except the info one checks a result code, and a nonzero code shows an error and skips
 * the state change. For star-up the error is shown only outside auto training, and star-up and
 * break failures are also passed to MaidMode.
 */
using System.IO;
using com.game;
using com.game.module.GetTrumpEffectView;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Maid
{
	public class MaidControl : BaseControl<MaidControl>
	{
		public MaidControl()
		{
		}

		protected override void NetListener()
		{
			AppNet.main.addCMD(30721u, new NetMsgCallback(this.Fun_120_1));
			AppNet.main.addCMD(30722u, new NetMsgCallback(this.Fun_120_2));
			AppNet.main.addCMD(30723u, new NetMsgCallback(this.Fun_120_3));
			AppNet.main.addCMD(30724u, new NetMsgCallback(this.Fun_120_4));
			AppNet.main.addCMD(30725u, new NetMsgCallback(this.Fun_120_5));
			AppNet.main.addCMD(30726u, new NetMsgCallback(this.Fun_120_6));
		}

		private void Fun_120_1(INetData data)
		{
			MaidInfoMsg_120_1 msg = new MaidInfoMsg_120_1();
			msg.read(data.GetMemoryStream());
			// The grade is compared with the stored info before it is replaced, so the reward view
			// appears only when the grade changed while the maid view is open and active.
			if (Singleton<MaidMode>.Instance.Infomaction.grade != msg.grade && Singleton<MaidView>.Instance.IsOpened && Singleton<MaidView>.Instance.gameObject.activeSelf)
			{
				Singleton<CommonGetTreasureView>.Instance.ShowMaid(msg.grade + 9999u, false, string.Empty, string.Empty, string.Empty, string.Empty);
			}
			// The whole info object is replaced, and the follow id and buy flag are copied out of
			// it before UpdateAllMaid redraws.
			Singleton<MaidMode>.Instance.Infomaction = msg;
			Singleton<MaidMode>.Instance.NowFollow = msg.id;
			Singleton<MaidMode>.Instance.buyFlag = msg.buyFlag;
			Singleton<MaidMode>.Instance.UpdateAllMaid();
		}

		private void Fun_120_2(INetData data)
		{
			MaidStarUpMsg_120_2 msg = new MaidStarUpMsg_120_2();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				// The error is hidden during auto training, but OnMaidStarUpFailed runs in both
				// cases.
				if (!Singleton<MaidView>.Instance.isAutoTrain)
				{
					ErrorCodeManager.ShowError(msg.code);
				}
				Singleton<MaidMode>.Instance.OnMaidStarUpFailed();
				return;
			}
			// Only these three fields of the stored info are updated in place.
			Singleton<MaidMode>.Instance.Infomaction.starExp = msg.starExp;
			Singleton<MaidMode>.Instance.Infomaction.grade = msg.grade;
			Singleton<MaidMode>.Instance.Infomaction.star = msg.star;
			// Below 10 stars the training panel refreshes and a nonzero multiplier shows a message
			// with the gained exp; at exactly 10 the break panel opens; above 10 only the fields
			// above change.
			if (msg.star < 10)
			{
				Singleton<MaidMode>.Instance.UpdateTrainInfo();
				if (msg.multi != 0)
				{
					Singleton<MaidView>.Instance.ChangeMessage(1, msg.multi, msg.addExp);
					return;
				}
			}
			else if (msg.star == 10)
			{
				Singleton<MaidView>.Instance.OpenBreak();
				Singleton<MaidMode>.Instance.UpdateBreakInfo();
			}
		}

		private void Fun_120_3(INetData data)
		{
			MaidGradeUpMsg_120_3 msg = new MaidGradeUpMsg_120_3();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				Singleton<MaidMode>.Instance.OnMaidBreakFailed();
				return;
			}
			Singleton<MaidMode>.Instance.Infomaction.grade = msg.grade;
			Singleton<MaidMode>.Instance.Infomaction.gradeExp = msg.gradeExp;
			Singleton<MaidMode>.Instance.UpdateBreakInfo();
			// Same multiplier message as star-up, but with the bless gained.
			if (msg.multi != 0)
			{
				Singleton<MaidView>.Instance.ChangeMessage(1, msg.multi, msg.addBless);
			}
		}

		private void Fun_120_4(INetData data)
		{
			MaidFollowMsg_120_4 msg = new MaidFollowMsg_120_4();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<MaidMode>.Instance.NowFollow = msg.id;
			Singleton<MaidView>.Instance.SetButton();
		}

		private void Fun_120_5(INetData data)
		{
			MaidBuyMsg_120_5 msg = new MaidBuyMsg_120_5();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// On success the buy flag is set locally instead of waiting for a new info reply.
			Singleton<MaidMode>.Instance.buyFlag = 1;
		}

		private void Fun_120_6(INetData data)
		{
			MaidOpenMsg_120_6 msg = new MaidOpenMsg_120_6();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				// Success makes no local state change here.
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		public void GetInfo()
		{
			// Each send method writes its arguments into a stream and sends it; the server's
			// replies are handled by the callbacks registered in NetListener.
			MemoryStream buf = Module_120.write_120_1();
			AppNet.gameNet.send(buf);
		}

		public void TrainUp(bool AutoBuy)
		{
			MemoryStream buf = Module_120.write_120_2(AutoBuy);
			AppNet.gameNet.send(buf);
		}

		public void Break(bool AutoBuy)
		{
			MemoryStream buf = Module_120.write_120_3(AutoBuy);
			AppNet.gameNet.send(buf);
		}

		public void Follow(uint id)
		{
			MemoryStream buf = Module_120.write_120_4(id);
			AppNet.gameNet.send(buf);
		}

		public void Buy()
		{
			MemoryStream buf = Module_120.write_120_5();
			AppNet.gameNet.send(buf);
		}

		public void Get()
		{
			MemoryStream buf = Module_120.write_120_6();
			AppNet.gameNet.send(buf);
		}
	}
}
