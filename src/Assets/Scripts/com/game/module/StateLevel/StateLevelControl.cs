/*
 * Links the level-state feature to the server. NetListener registers handlers for three incoming
 * command numbers, and each handler reads its message and passes the fields to StateLevelModel.
 * The request methods build an outgoing stream with Module_43 and send it on AppNet.gameNet.
 */
using com.game;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;

namespace Assets.Scripts.com.game.module.StateLevel
{
	public class StateLevelControl : BaseControl<StateLevelControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(11009u, new NetMsgCallback(this.Fun_43_1));
			AppNet.main.addCMD(11010u, new NetMsgCallback(this.Fun_43_2));
			AppNet.main.addCMD(11011u, new NetMsgCallback(this.Fun_43_3));
		}

		public void requestLevelInfo()
		{
			MemoryStream bytes = Module_43.write_43_1();
			AppNet.gameNet.send(bytes);
		}

		public void requestGetReward(byte type)
		{
			MemoryStream bytes = Module_43.write_43_3(type);
			AppNet.gameNet.send(bytes);
		}

		private void Fun_43_1(INetData data)
		{
			LevelInfoMsg_43_1 msg = new LevelInfoMsg_43_1();
			msg.read(data.GetMemoryStream());
			Singleton<StateLevelModel>.Instance.updateLevelInfo(msg.id, msg.typeInfo);
		}

		private void Fun_43_2(INetData data)
		{
			LevelInfoUpdateMsg_43_2 msg = new LevelInfoUpdateMsg_43_2();
			msg.read(data.GetMemoryStream());
			// Unlike Fun_43_1, this reply passes no id, so it goes to the updateLevelInfo overload
			// that takes only the type info.
			Singleton<StateLevelModel>.Instance.updateLevelInfo(msg.typeInfo);
		}

		private void Fun_43_3(INetData data)
		{
			LevelGetRewardMsg_43_3 msg = new LevelGetRewardMsg_43_3();
			msg.read(data.GetMemoryStream());
			// A code of zero means the reward claim succeeded. Any other code is shown as an
			// error, and the model is left unchanged.
			if (msg.code == 0)
			{
				Singleton<StateLevelModel>.Instance.updateLevelReward(msg.state, msg.type);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		public void requestDujieSucced(uint mapId)
		{
			MemoryStream bytes = Module_43.write_43_4(mapId);
			AppNet.gameNet.send(bytes);
		}
	}
}
