using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Trump
{
	class TrumpMarkControl : BaseControl<TrumpMarkControl>
	{
		protected override void NetListener()
		{
			// Incoming command 9760 is routed to Fun_38_32, which pushes the reported balance into
			// TrumpMarkMode.
			AppNet.main.addCMD(9760u,new NetMsgCallback(this.Fun_38_32));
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

		private void Fun_38_32(INetData data)
		{
			TrumpSoulMsg_38_32 tm = new TrumpSoulMsg_38_32();
			// The message must be read from the stream before soul is used; the balance is taken
			// as the server sends it.
			tm.read(data.GetMemoryStream());
			TrumpMarkMode.Instance.setWakanValue(tm.soul);
		}
	}
}
