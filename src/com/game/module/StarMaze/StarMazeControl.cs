/*
 * Binds a fixed set of server command ids to reply handlers and sends the matching requests for
 * the star maze activity: entering a maze or portal, exchanging goods, listing and refreshing
 * exchanges, fetching activity info and sweeping. Request methods build their bytes through
 * Module_74 and send them on AppNet.gameNet. Several also open WaitingView, which the matching
 * reply handler closes before it reads its message. Reply handlers read the message from the
 * packet stream and show an error through ErrorCodeManager when a code is non-zero. Otherwise they
 * push the result into the StarMazeMode singleton, which holds the shared state, and NetListener
 * must have run for any reply to reach its handler.
 */
using System;
using Assets.Scripts.com.game.utils.Tile;
using static com.game.AppNet;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using Random = UnityEngine.Random;

namespace com.game.module.StarMaze
{
	public class StarMazeControl : BaseControl<StarMazeControl>
	{
		/// <summary>
		/// Set when a pass notice reports not passed. A later passed notice on map 97303 uses it to
		/// schedule an automatic quit, and it is cleared after any passed notice on a maze map.
		/// </summary>
		private bool isQuit;

		protected override void NetListener()
		{
			AppNet.main.addCMD(0x4a01, Fun_74_1);
			AppNet.main.addCMD(0x4a02, Fun_74_2);
			AppNet.main.addCMD(0x4a03, Fun_74_3);
			AppNet.main.addCMD(0x4a04, Fun_74_4);
			AppNet.main.addCMD(0x4a05, Fun_74_5);
			AppNet.main.addCMD(0x4a06, Fun_74_6);
			AppNet.main.addCMD(0x4a07, Fun_74_7);
			AppNet.main.addCMD(0x4a08, Fun_74_8);
			AppNet.main.addCMD(0x4a09, Fun_74_9);
			AppNet.main.addCMD(0x4a0a, Fun_74_10);
			AppNet.main.addCMD(0x4a0b, Fun_74_11);
			AppNet.main.addCMD(0x4a0c, Fun_74_12);
		}

		#region network

		private void Fun_74_12(INetData data)
		{
			var msg = new StarMazeMultiRewardTimesMsg_74_12();
			msg.read(data.GetMemoryStream());
			Singleton<StarMazeMode>.Instance.UpdateTime(msg.lastHitTimes, msg.joinTimes);
		}

		private void Fun_74_11(INetData data)
		{
			var msg = new StarMazeRightPosMsg_74_11();
			msg.read(data.GetMemoryStream());
			// The position is stored even when it is zero, but only a positive value prunes the
			// map's transfer points.
			Singleton<StarMazeMode>.Instance.Pos = msg.pos;
			if (msg.pos > 0)
			{
				MapDataVo mapDataVo = MapParser.Instance.mapDataVo;
				foreach (MapTransferVo mtv in mapDataVo.transfers)
				{
					
					var mapTransPosVo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)mtv.id);
					if (mapTransPosVo != null)
					{
						// Only transfer config entries of type 4 are considered, and each of those
						// whose sub_type differs from the stored position has its map point
						// disposed, so only the matching one stays.
						if(mapTransPosVo.type!= 4) continue;
						if(mapTransPosVo.sub_type!= Singleton<StarMazeMode>.Instance.Pos)
						{
							var point = AppMap.Instance.GetMapPoint(mtv.id.ToString());
							if (point != null)
							{
								point.Dispose();
							}
						}
						
					}
					
				}
            }

		}

		/// <param name="lvl">副本等级</param>
		public void ReqStarMazeEnter(uint lvl)
		{
			var bytes = Module_74.write_74_1(lvl);
			AppNet.gameNet.send(bytes);
		}

		private void Fun_74_1(INetData data)
		{
			var msg = new StarMazeEnterMsg_74_1();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Clearing the last map id means that, if the next map is a star maze, StarMazeMode
			// records it without showing a comparison message.
			Singleton<StarMazeMode>.Instance.lastStarMazeMapID = 0;
            Singleton<StarMazeMode>.Instance.StarMaze();
		}

		public void ReqStarMazeEnterPortal(int pos)
		{
			// Does nothing unless the latest pass notice set CanEnter. The position is cast to a
			// byte for the wire, so it must lie in 0 to 255.
			if(!Singleton<StarMazeMode>.Instance.CanEnter) return;
			var bytes = Module_74.write_74_2((byte)pos);
			AppNet.gameNet.send(bytes);
			// Arms the map-change listener right after sending, without waiting for the reply.
			Singleton<StarMazeMode>.Instance.StarMaze();
		}

		private void Fun_74_2(INetData data)
		{
			var msg = new StarMazeEnterPortalMsg_74_2();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
		}

		/// <summary>
		/// 快速兑换
		/// </summary>
		public void ReqExchange()
		{
			var bytes = Module_74.write_74_3();
			AppNet.gameNet.send(bytes);
			Singleton<WaitingView>.Instance.OpenView();
		}

		private void Fun_74_3(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();

			var msg = new StarMazeExchangeMsg_74_3();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Each rewarded item is queued into the new-items alert, then addComplete(0) closes
			// the batch. An empty reward list still reaches addComplete.
			for (int i = 0; i < msg.reward.Count; i++)
			{
				Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
			}
			Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
		}

		/// <summary>
		/// 兑换列表
		/// </summary>
		public void ReqExchangeList()
		{
			var bytes = Module_74.write_74_4();
			AppNet.gameNet.send(bytes);
			Singleton<WaitingView>.Instance.OpenView();
		}

		private void Fun_74_4(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();

			var msg = new StarMazeExchangeInfoMsg_74_4();
			msg.read(data.GetMemoryStream());
			// Replaces the whole exchange list with the server's and notifies listeners with
			// ExchangeGoodsListUpdate. Unlike the refresh reply, no code is checked here.
			Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
			Singleton<StarMazeMode>.Instance.DataUpdate(StarMazeMode.ExchangeGoodsListUpdate);
		}

		/// <summary>
		/// 刷新
		/// </summary>
		public void ReqRefreshExchange()
		{
			var bytes = Module_74.write_74_5();
			AppNet.gameNet.send(bytes);
			Singleton<WaitingView>.Instance.OpenView();
		}

		private void Fun_74_5(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();

			var msg = new StarMazeRefreshExchangeMsg_74_5();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
			Singleton<StarMazeMode>.Instance.DataUpdate(StarMazeMode.ExchangeGoodsListUpdate);
		}

		private void Fun_74_6(INetData data)
		{
			var msg = new StarMazeIsPassMsg_74_6();
			msg.read(data.GetMemoryStream());
			// A non-zero info means passed, so map points are recreated and CanEnter is set. Zero
			// sets isQuit and blocks ReqStarMazeEnterPortal.
			if (msg.info != 0)
			{
				Singleton<MapControl>.Instance.CreateMapPoint(MapParser.Instance.MapId);
				//精英测试关通知 只在副本地图时候显示tips
				if (MapParser.Instance.isMazeMap)
				{
					if (MapParser.Instance.MapId == 97303)
					{
						if (isQuit)
						{
							// After 15 seconds the quit is applied only if the player is still on
							// that maze map and no scene change is in progress.
							vp_Timer.In(15f, () =>
							{
								//结算时
								if (!Singleton<MapMode>.Instance.IsChangingScene && MapParser.Instance.isMazeMap && MapParser.Instance.MapId == 97303)
								{
									Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
								}
							}, null);
						}
					}
					else
					{
						Singleton<StarMapPassTipsView>.Instance.OpenView();
					}
					isQuit = false;
				}
				Singleton<StarMazeMode>.Instance.CanEnter = true;
			}
			else
			{
				isQuit = true;
				Singleton<StarMazeMode>.Instance.CanEnter = false;
			}
		}
		
		private void Fun_74_7(INetData data)
		{
			var msg = new StarMazeIsInActivityMsg_74_7();
			msg.read(data.GetMemoryStream());
			// ShowTips follows msg.info only while open state 158 passes and is forced false
			// otherwise. Setting it also refreshes the activity button through StarMazeMode.
			if (OpenLevelLimitManager.CheckOpenState(158, false))
			{
				Singleton<StarMazeMode>.Instance.ShowTips = msg.info == 0 ? false : true;
			}
			else
			{
				Singleton<StarMazeMode>.Instance.ShowTips = false;
			}
		}

		public void GetMazeInfo()
		{
			var bytes = Module_74.write_74_8();
			AppNet.gameNet.send(bytes);
			Singleton<WaitingView>.Instance.OpenView();
		}

		private void Fun_74_8(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			var msg = new StarMazeActivityInfoMsg_74_8();
			msg.read(data.GetMemoryStream());
			Singleton<StarMazeMode>.Instance.OnUpdateMazeInfo(msg);
		}

		private void Fun_74_9(INetData data)
		{
			var msg = new StarMazeTodayPassMsg_74_9();
			msg.read(data.GetMemoryStream());
			// Any non-zero state counts as passed today.
			Singleton<StarMazeMode>.Instance.TodayPass = !(msg.state == 0);
		}
		

		public void RequestSaoDang()
		{
			// Counts item 100296 in the bag. With none, a tip is shown and nothing is sent.
			int onHandCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100296u, -1);
			//1 先判断当前是否有 “快速扫荡令” 如果没有 则弹出提示框 
			if( onHandCount <=0 ) {
				MessageManager.Show(LanguageManager.GetWord("StarMazeControl_100"));
				return;
			}
			
			// 然后直接把当前拥有的扫荡令发出去
			var times = Math.Min(255, onHandCount);
			RequestSaoDang((byte)times);
		}

		/// <summary>
		/// Sends a sweep for the given count without checking the bag. The reply handler only
		/// reports errors.
		/// </summary>
		public void RequestSaoDang(byte times)
		{
			var bytes = Module_74.write_74_10(times);
			AppNet.gameNet.send(bytes);
		}
		
		private void Fun_74_10(INetData data)
		{
			var msg = new StarMazeMopUpMsg_74_10();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
		}
		#endregion
	}
}
