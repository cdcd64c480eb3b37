/*
 * Sends three polish requests to the game server and handles their replies, each request built by
 * a Module_14 writer and sent over AppNet.gameNet. Request14_10 and Request14_12 open the waiting
 * overlay before sending, and every reply handler closes it and shows the error for a nonzero
 * code. Replies are passed on to the PolishMode singleton, and isSaving on that mode is held true
 * only while a save request is waiting for its reply.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
	internal class PolishControl : BaseControl<PolishControl>
	{
		/// <summary>
		/// Ties each reply command id to its handler on AppNet.main, so replies only reach this
		/// class after this listener has run.
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD(3594u, new NetMsgCallback(this.Fun_14_10));
			AppNet.main.addCMD(3595u, new NetMsgCallback(this.Fun_14_11));
			AppNet.main.addCMD(3596u, new NetMsgCallback(this.Fun_14_12));
		}

		public void Fun_14_10(INetData receiveData)
		{
			Debug.Log("Fun14-10");
			SmeltPolishUpgradeMsg_14_10 msg = new SmeltPolishUpgradeMsg_14_10();
			msg.read(receiveData.GetMemoryStream());
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<PolishMode>.Instance.UpdateSmeltPolishUpgrade();
		}

		public void Request14_10(byte pos, byte slot)
		{
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
			MemoryStream memoryStream = Module_14.write_14_10(pos, slot);
			AppNet.gameNet.send(memoryStream);
		}

		/// <summary>
		/// Unlike the other two requests, this one opens no waiting overlay, although its reply
		/// handler still closes it.
		/// </summary>
		public void Request14_11(byte pos, byte slot, bool isautobuy, List<uint> locks)
		{
			MemoryStream memoryStream = Module_14.write_14_11(pos, slot, isautobuy, locks);
			AppNet.gameNet.send(memoryStream);
		}

		public void Fun_14_11(INetData receiveData)
		{
			SmeltPolishMsg_14_11 msg = new SmeltPolishMsg_14_11();
			msg.read(receiveData.GetMemoryStream());
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				// A failed polish still refreshes the mode, with true instead of the false used on
				// success, so the mode can tell the two outcomes apart.
				Singleton<PolishMode>.Instance.UpdatePolish(true);
				return;
			}
			Singleton<PolishMode>.Instance.UpdatePolish(false);
		}

		public void Request14_12(byte pos, byte slot)
		{
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
			// The flag is raised before sending so the mode reports a save in progress for the
			// whole round trip.
			Singleton<PolishMode>.Instance.isSaving = true;
			MemoryStream memoryStream = Module_14.write_14_12(pos, slot);
			AppNet.gameNet.send(memoryStream);
		}

		public void Fun_14_12(INetData receiveData)
		{
			SmeltPolishSaveMsg_14_12 msg = new SmeltPolishSaveMsg_14_12();
			msg.read(receiveData.GetMemoryStream());
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			// Cleared before the error check, so a rejected save does not leave isSaving stuck at
			// true.
			Singleton<PolishMode>.Instance.isSaving = false;
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
		}
	}
}
