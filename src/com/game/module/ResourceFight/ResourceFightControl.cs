/*
 * Connects the server's resource-rob messages to ResourceFightMode, ResourceFightView and
 * TreasureRobView. NetListener binds nine command codes on AppNet.main to Fun_80_* handlers; each
 * handler reads its message from the received stream, then passes fields to the mode or opens a
 * view. Outgoing requests are built by Module_80 and sent on AppNet.gameNet by GetInfo,
 * GetTreasureRobInfo, Draw and DrawOver. GetInfo, Draw and the open branch of GetTreasureRobInfo
 * show WaitingView first, and Fun_80_1 and Fun_80_2 close it when they run. Draw stores the draw
 * type in the mode before sending, so the mode already holds it when Fun_80_2 passes the result to
 * UpdateDraw.
 */
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.View;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using com.game.start;
using com.game.vo;
using com.game.utils;
using XLua;
namespace com.game.module.ResourceFight
{
	internal class ResourceFightControl : BaseControl<ResourceFightControl>
	{
		private static DelegateBridge _c__Hotfix0_ctor;

		private static DelegateBridge __Hotfix0_NetListener;

		private static DelegateBridge __Hotfix0_Fun_80_12;

		private static DelegateBridge __Hotfix0_Fun_80_6;

		private static DelegateBridge __Hotfix0_Fun_80_7;

		private static DelegateBridge __Hotfix0_Fun_80_5;

		private static DelegateBridge __Hotfix0_Fun_80_4;

		private static DelegateBridge __Hotfix0_Fun_80_10;

		private static DelegateBridge __Hotfix0_Fun_80_11;

		private static DelegateBridge __Hotfix0_Fun_80_1;

		private static DelegateBridge __Hotfix0_Fun_80_2;

		private static DelegateBridge __Hotfix0_GetInfo;

		private static DelegateBridge __Hotfix0_GetTreasureRobInfo;

		private static DelegateBridge __Hotfix0_Draw;

		private static DelegateBridge __Hotfix0_DrawOver;

		public ResourceFightControl()
		{
			DelegateBridge _c__Hotfix0_ctor_bridge = _c__Hotfix0_ctor;
			if (_c__Hotfix0_ctor_bridge != null)
			{
				_c__Hotfix0_ctor_bridge.__Gen_Delegate_Imp13(this);
				return;
			}
		}

		/// <summary>
		/// Each addCMD pairs a code with the handler whose name carries the same suffix. When a
		/// bridge is set, none of these registrations happen in C#.
		/// </summary>
		protected override void NetListener()
		{
			DelegateBridge _c__Hotfix0_NetListener = __Hotfix0_NetListener;
			if (_c__Hotfix0_NetListener != null)
			{
				_c__Hotfix0_NetListener.__Gen_Delegate_Imp13(this);
			}
			else
			{
				AppNet.main.addCMD(20481u, new NetMsgCallback(this.Fun_80_1));
				AppNet.main.addCMD(20482u, new NetMsgCallback(this.Fun_80_2));
				AppNet.main.addCMD(20484u, new NetMsgCallback(this.Fun_80_4));
				AppNet.main.addCMD(20485u, new NetMsgCallback(this.Fun_80_5));
				AppNet.main.addCMD(20486u, new NetMsgCallback(this.Fun_80_6));
				AppNet.main.addCMD(20487u, new NetMsgCallback(this.Fun_80_7));
				AppNet.main.addCMD(20490u, new NetMsgCallback(this.Fun_80_10));
				AppNet.main.addCMD(20491u, new NetMsgCallback(this.Fun_80_11));
				AppNet.main.addCMD(20492u, new NetMsgCallback(this.Fun_80_12));
			}
		}

		private void Fun_80_12(INetData receiveData)
		{
			DelegateBridge _c__Hotfix0_Fun_80_12 = __Hotfix0_Fun_80_12;
			if (_c__Hotfix0_Fun_80_12 != null)
			{
				_c__Hotfix0_Fun_80_12.__Gen_Delegate_Imp21(this, receiveData);
			}
			else
			{
				// The decoded state goes straight to UpdateSkyDropItem. No view is opened here.
				ResourceRobTreasureActivityMsg_80_12 msg = new ResourceRobTreasureActivityMsg_80_12();
				msg.read(receiveData.GetMemoryStream());
				Singleton<ResourceFightMode>.Instance.UpdateSkyDropItem(msg.state);
			}
		}

		private void Fun_80_6(INetData receiveData)
		{
			DelegateBridge _c__Hotfix0_Fun_80_6 = __Hotfix0_Fun_80_6;
			if (_c__Hotfix0_Fun_80_6 != null)
			{
				_c__Hotfix0_Fun_80_6.__Gen_Delegate_Imp21(this, receiveData);
			}
			else
			{
				ResourceRobCrystalCountMsg_80_6 msg = new ResourceRobCrystalCountMsg_80_6();
				msg.read(receiveData.GetMemoryStream());
				// The whole crystal-count message is passed to the mode, which reads the fields it
				// needs.
				Singleton<ResourceFightMode>.Instance.OnCrystal(msg);
			}
		}

		private void Fun_80_7(INetData receiveData)
		{
			DelegateBridge _c__Hotfix0_Fun_80_7 = __Hotfix0_Fun_80_7;
			if (_c__Hotfix0_Fun_80_7 != null)
			{
				_c__Hotfix0_Fun_80_7.__Gen_Delegate_Imp21(this, receiveData);
			}
			else
			{
				ResourceRobCrystalDoubleMsg_80_7 msg = new ResourceRobCrystalDoubleMsg_80_7();
				msg.read(receiveData.GetMemoryStream());
				Singleton<ResourceFightMode>.Instance.OnCrystalOpen(msg);
			}
		}

		private void Fun_80_5(INetData receiveData)
		{
			DelegateBridge _c__Hotfix0_Fun_80_5 = __Hotfix0_Fun_80_5;
			if (_c__Hotfix0_Fun_80_5 != null)
			{
				_c__Hotfix0_Fun_80_5.__Gen_Delegate_Imp21(this, receiveData);
			}
			else
			{
				ResourceRobMapInfoMsg_80_5 msg = new ResourceRobMapInfoMsg_80_5();
				msg.read(receiveData.GetMemoryStream());
				// Opens TreasureRobView with 174 and the map id from the message.
				// GetTreasureRobInfo's other branch opens the same view with map id 0 instead.
				Singleton<TreasureRobView>.Instance.OpenView(174u, msg.mapid);
			}
		}

		private void Fun_80_4(INetData receiveData)
		{
			DelegateBridge _c__Hotfix0_Fun_80_4 = __Hotfix0_Fun_80_4;
			if (_c__Hotfix0_Fun_80_4 != null)
			{
				_c__Hotfix0_Fun_80_4.__Gen_Delegate_Imp21(this, receiveData);
			}
			else
			{
				ResourceRobItemStateMsg_80_4 msg = new ResourceRobItemStateMsg_80_4();
				msg.read(receiveData.GetMemoryStream());
				// Like the other mode-bound handlers, this passes the whole decoded message on and
				// leaves interpretation to ResourceFightMode.
				Singleton<ResourceFightMode>.Instance.OnResourceRobItemState(msg);
			}
		}

		private void Fun_80_10(INetData receiveData)
		{
			DelegateBridge _c__Hotfix0_Fun_80_10 = __Hotfix0_Fun_80_10;
			if (_c__Hotfix0_Fun_80_10 != null)
			{
				_c__Hotfix0_Fun_80_10.__Gen_Delegate_Imp21(this, receiveData);
			}
			else
			{
				ResourceRobStartMsg_80_10 msg = new ResourceRobStartMsg_80_10();
				msg.read(receiveData.GetMemoryStream());
				// Start and stop notices both go to ResourceFightMode, as separate calls.
				Singleton<ResourceFightMode>.Instance.OnResourceRobStart(msg);
			}
		}

		private void Fun_80_11(INetData receiveData)
		{
			DelegateBridge _c__Hotfix0_Fun_80_11 = __Hotfix0_Fun_80_11;
			if (_c__Hotfix0_Fun_80_11 != null)
			{
				_c__Hotfix0_Fun_80_11.__Gen_Delegate_Imp21(this, receiveData);
			}
			else
			{
				ResourceRobStopMsg_80_11 msg = new ResourceRobStopMsg_80_11();
				msg.read(receiveData.GetMemoryStream());
				Singleton<ResourceFightMode>.Instance.OnResourceRobStop(msg);
			}
		}

		private void Fun_80_1(INetData receiveData)
		{
			DelegateBridge _c__Hotfix0_Fun_80_1 = __Hotfix0_Fun_80_1;
			if (_c__Hotfix0_Fun_80_1 != null)
			{
				_c__Hotfix0_Fun_80_1.__Gen_Delegate_Imp21(this, receiveData);
				return;
			}
			// The waiting overlay is closed before decoding, so it is dismissed even when no view
			// is opened afterwards.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			ResourceRobInfoMsg_80_1 msg = new ResourceRobInfoMsg_80_1();
			msg.read(receiveData.GetMemoryStream());
			Singleton<ResourceFightMode>.Instance.UpdateInfo(msg.list);
			// The view is opened only when it is not already open, so later info messages refresh
			// the mode's data without reopening the panel.
			if (!Singleton<ResourceFightView>.Instance.IsOpened)
			{
				Singleton<ResourceFightView>.Instance.OpenView();
			}
		}

		private void Fun_80_2(INetData receiveData)
		{
			DelegateBridge _c__Hotfix0_Fun_80_2 = __Hotfix0_Fun_80_2;
			if (_c__Hotfix0_Fun_80_2 != null)
			{
				_c__Hotfix0_Fun_80_2.__Gen_Delegate_Imp21(this, receiveData);
				return;
			}
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			ResourceRobDrawMsg_80_2 msg = new ResourceRobDrawMsg_80_2();
			msg.read(receiveData.GetMemoryStream());
			// Code 0 passes the reward and count to the mode. Any other code is handed to
			// ErrorCodeManager, and the mode is not updated.
			if (msg.code == 0)
			{
				Singleton<ResourceFightMode>.Instance.UpdateDraw(msg.reward, msg.count);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		internal void GetInfo()
		{
			DelegateBridge _c__Hotfix0_GetInfo = __Hotfix0_GetInfo;
			if (_c__Hotfix0_GetInfo != null)
			{
				_c__Hotfix0_GetInfo.__Gen_Delegate_Imp13(this);
				return;
			}
			// The waiting overlay opened here is closed by Fun_80_1.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
			MemoryStream stream = Module_80.write_80_1();
			AppNet.gameNet.send(stream);
		}

		internal void GetTreasureRobInfo()
		{
			DelegateBridge _c__Hotfix0_GetTreasureRobInfo = __Hotfix0_GetTreasureRobInfo;
			if (_c__Hotfix0_GetTreasureRobInfo != null)
			{
				_c__Hotfix0_GetTreasureRobInfo.__Gen_Delegate_Imp13(this);
			}
			else
			{
				// When the treasure-rob activity is open, the server is asked for it using the
				// mode's TreasureRobID. Otherwise the view opens locally with map id 0, and
				// nothing is sent.
				if (Singleton<ResourceFightMode>.Instance.IsTreasureRobOpen)
				{
					Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
					MemoryStream stream = Module_80.write_80_5(Singleton<ResourceFightMode>.Instance.TreasureRobID);
					AppNet.gameNet.send(stream);
				}
				else
				{
					Singleton<TreasureRobView>.Instance.OpenView(174u, 0u);
				}
			}
		}

		internal void Draw(byte id, ResourceFightMode.DrawType type)
		{
			DelegateBridge _c__Hotfix0_Draw = __Hotfix0_Draw;
			if (_c__Hotfix0_Draw != null)
			{
				// Byte and enum parameters go through XLua's session-style call. The session
				// pushes this, id and type in order, invokes with zero return values, then ends.
				_c__Hotfix0_Draw.InvokeSessionStart();
				_c__Hotfix0_Draw.InParam<ResourceFightControl>(this);
				_c__Hotfix0_Draw.InParam<byte>(id);
				_c__Hotfix0_Draw.InParam<ResourceFightMode.DrawType>(type);
				_c__Hotfix0_Draw.Invoke(0);
				_c__Hotfix0_Draw.InvokeSessionEnd();
			}
			else
			{
				Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
				// The type is stored before sending, so the mode holds it before any reply can
				// arrive.
				Singleton<ResourceFightMode>.Instance.drawType = type;
				// The type is narrowed to a byte for the message. A DrawType value above 255 would
				// keep only its low eight bits, for example 300 becoming 44.
				MemoryStream stream = Module_80.write_80_2(id, (byte)type);
				AppNet.gameNet.send(stream);
			}
		}

		/// <summary>
		/// Unlike the other requests, this sends without opening the waiting overlay.
		/// </summary>
		public void DrawOver()
		{
			DelegateBridge _c__Hotfix0_DrawOver = __Hotfix0_DrawOver;
			if (_c__Hotfix0_DrawOver != null)
			{
				_c__Hotfix0_DrawOver.__Gen_Delegate_Imp13(this);
				return;
			}
			MemoryStream stream = Module_80.write_80_3();
			AppNet.gameNet.send(stream);
		}
	}
}
