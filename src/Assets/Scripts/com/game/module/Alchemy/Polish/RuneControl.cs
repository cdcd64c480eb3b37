using System.Collections.Generic;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
	/// <summary>
	/// Gem requests: set a bag gem into an item (14_21), take a set gem off (14_22), upgrade a set
	/// gem (14_23), and the one-key set, take off and merge (14_24); every success makes RuneMode
	/// check again and rebuild the gem screen.
	/// </summary>
	public class RuneControl : BaseControl<RuneControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(3605u, new NetMsgCallback(this.Fun_14_21));
			AppNet.main.addCMD(3606u, new NetMsgCallback(this.Fun_14_22));
			AppNet.main.addCMD(3607u, new NetMsgCallback(this.Fun_14_23));
			AppNet.main.addCMD(3608u, new NetMsgCallback(this.Fun_14_24));
		}

		public void request14_21(uint equipId, uint gemId)
		{
			AppNet.gameNet.send(Module_14.write_14_21(equipId, gemId));
		}

		public void request14_22(uint equipId, uint gemGoodsId)
		{
			AppNet.gameNet.send(Module_14.write_14_22(equipId, gemGoodsId));
		}

		public void request14_23(uint equipId, uint gemGoodsId, uint targetGoodsId)
		{
			AppNet.gameNet.send(Module_14.write_14_23(equipId, gemGoodsId, targetGoodsId));
		}

		/// <summary>
		/// opt: 1 sets gems, 2 takes them off, 3 merges the given list.
		/// </summary>
		public void OnOneKey(uint equipId, byte opt, List<POneKeyGemUpgrade> list)
		{
			AppNet.gameNet.send(Module_14.write_14_24(equipId, opt, list));
		}

		private void Fun_14_21(INetData receiveData)
		{
			SmeltInlayMsg_14_21 msg = new SmeltInlayMsg_14_21();
			msg.read(receiveData.GetMemoryStream());
			ShowResult(msg.code);
		}

		private void Fun_14_22(INetData receiveData)
		{
			SmeltRemoveMsg_14_22 msg = new SmeltRemoveMsg_14_22();
			msg.read(receiveData.GetMemoryStream());
			ShowResult(msg.code);
		}

		private void Fun_14_23(INetData receiveData)
		{
			SmeltGemUpgradeMsg_14_23 msg = new SmeltGemUpgradeMsg_14_23();
			msg.read(receiveData.GetMemoryStream());
			ShowResult(msg.code);
		}

		private void Fun_14_24(INetData receiveData)
		{
			SmeltOneKeyGemMsg_14_24 msg = new SmeltOneKeyGemMsg_14_24();
			msg.read(receiveData.GetMemoryStream());
			ShowResult(msg.code);
		}

		private void ShowResult(ushort code)
		{
			if (code != 0)
			{
				ErrorCodeManager.ShowError(code);
				return;
			}
			Singleton<RuneMode>.Instance.runeUpSuccse();
		}
	}
}
