/*
 * Client-side handling for the fight-spirit feature over module 108. NetListener binds commands
 * 108_1 to 108_7 to handlers, and most handlers parse their proto and write the result into
 * FightAwakeMode lists or refresh FightAwakeView. The public methods build requests with
 * Proto.Module_108 and send them on AppNet.gameNet, and the replies come back through the matching
 * handler. SetWork is indirect: it plays a job voice, dismounts, sets isReayChange and shows a
 * body effect, and a timer from that effect sends the 108_3 request. Fun_108_3 clears isReayChange
 * when the reply carries an error.
 */
using Com.Game.Module.Waiting;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Message;
using com.game.sound;
using com.game.vo;
using com.net;
using com.net.interfaces;

namespace com.game.module.FightAwake
{
	internal class FightAwakeControl : BaseControl<FightAwakeControl>
	{
		/// <summary>
		/// Effect attached to the player. setEffect creates it once, and later calls reuse it by
		/// toggling it active.
		/// </summary>
		private UnityEngine.GameObject _bodyEffect;

		/// <summary>
		/// Seconds the effect stays visible. It remains 0 until the first successful creation sets
		/// it to 1.
		/// </summary>
		private float effectTime;

		/// <summary>
		/// Holds the most recent successful 108_3 reply, replaced in Fun_108_3.
		/// </summary>
		private Proto.FightSpiritWorkMsg_108_3 newmsg = new Proto.FightSpiritWorkMsg_108_3();

		protected override void NetListener()
		{
			// Each id is 108 × 256 plus the sub-command, e.g. 27651 = 27648 + 3, which matches the
			// handler it is bound to.
			AppNet.main.addCMD(27649u, new NetMsgCallback(Fun_108_1));
			AppNet.main.addCMD(27650u, new NetMsgCallback(Fun_108_2));
			AppNet.main.addCMD(27651u, new NetMsgCallback(Fun_108_3));
			AppNet.main.addCMD(27652u, new NetMsgCallback(Fun_108_4));
			AppNet.main.addCMD(27653u, new NetMsgCallback(Fun_108_5));
			AppNet.main.addCMD(27654u, new NetMsgCallback(Fun_108_6));
			AppNet.main.addCMD(27655u, new NetMsgCallback(Fun_108_7));
		}

		private void Fun_108_7(INetData data)
		{
			Proto.FightSpiritGenerateMsg_108_7 fightSpiritGenerateMsg_ = new Proto.FightSpiritGenerateMsg_108_7();
			fightSpiritGenerateMsg_.read(data.GetMemoryStream());
		}

		private void Fun_108_6(INetData data)
		{
			Proto.FightSpiritAdvanceMsg_108_6 fightSpiritAdvanceMsg_ = new Proto.FightSpiritAdvanceMsg_108_6();
			fightSpiritAdvanceMsg_.read(data.GetMemoryStream());
			// A non-zero code shows the error and returns before any local state changes.
			if (fightSpiritAdvanceMsg_.code != 0)
			{
				ErrorCodeManager.ShowError(fightSpiritAdvanceMsg_.code);
				return;
			}
			// The gain message appears only for a non-zero gain, but bless and level are still
			// synced below.
			if (fightSpiritAdvanceMsg_.addBless != 0)
			{
				Singleton<FightAwakeView>.Instance.ChangeMessage(2, fightSpiritAdvanceMsg_.multi, fightSpiritAdvanceMsg_.addBless);
			}
			foreach (PCustomDataType.PFightSpirit inf in Singleton<FightAwakeMode>.Instance.InfoList)
			{
				if (inf.fsId != fightSpiritAdvanceMsg_.fsId)
				{
					continue;
				}
				// The old level is captured before it is overwritten, so a level change can be
				// detected below.
				var oldLvl = inf.lvl;
				inf.bless = fightSpiritAdvanceMsg_.bless;
				inf.lvl = fightSpiritAdvanceMsg_.lvl;
				// The send flag is restored only after 0.2 s, while the break info is refreshed at
				// once.
				vp_Timer.In(0.2f, delegate
				{
					Singleton<FightAwakeView>.Instance.is_SendBreak = true;
				}, null);
				Singleton<FightAwakeMode>.Instance.UpdateBreakInfo();
				// A level change means the break phase is over, so the stars start again at 0,
				// the break panel closes and the train panel is refreshed for the new level.
				if (oldLvl != fightSpiritAdvanceMsg_.lvl)
				{
					inf.star = 0;
					Singleton<FightAwakeView>.Instance.CloseBreak();
					vp_Timer.In(0.2f, delegate
					{
						Singleton<FightAwakeView>.Instance.is_SendTrain = true;
					}, null);
					Singleton<FightAwakeMode>.Instance.UpdateTrainInfo();
				}
			}
		}

		private void Fun_108_5(INetData data)
		{
			Proto.FightSpiritTrainMsg_108_5 fightSpiritTrainMsg_ = new Proto.FightSpiritTrainMsg_108_5();
			fightSpiritTrainMsg_.read(data.GetMemoryStream());
			// Unlike 108_6, this reply's code is not checked. The exp and star values are applied
			// directly.
			if (fightSpiritTrainMsg_.addExp != 0)
			{
				Singleton<FightAwakeView>.Instance.ChangeMessage(1, fightSpiritTrainMsg_.multi, fightSpiritTrainMsg_.addExp);
			}
			foreach (PCustomDataType.PFightSpirit inf in Singleton<FightAwakeMode>.Instance.InfoList)
			{
				if (inf.fsId != fightSpiritTrainMsg_.fsId)
				{
					continue;
				}
				inf.star = fightSpiritTrainMsg_.star;
				inf.exp = fightSpiritTrainMsg_.exp;
				// Below 10 stars training continues: e.g. star 9 refreshes the train panel. At 10
				// or more the train panel closes and the break phase begins.
				if (fightSpiritTrainMsg_.star < 10)
				{
					vp_Timer.In(0.2f, delegate
					{
						Singleton<FightAwakeView>.Instance.is_SendTrain = true;
					}, null);
					Singleton<FightAwakeMode>.Instance.UpdateTrainInfo();
					continue;
				}
				Singleton<FightAwakeView>.Instance.CloseTrain();
				vp_Timer.In(0.2f, delegate
				{
					Singleton<FightAwakeView>.Instance.is_SendBreak = true;
				}, null);
				Singleton<FightAwakeMode>.Instance.UpdateBreakInfo();
			}
		}

		private void Fun_108_4(INetData data)
		{
			Proto.FightSpiritChooseMsg_108_4 fightSpiritChooseMsg_ = new Proto.FightSpiritChooseMsg_108_4();
			// The waiting view is closed before parsing, so it goes away even when the reply is an
			// error.
			Singleton<WaitingView>.Instance.CloseView();
			fightSpiritChooseMsg_.read(data.GetMemoryStream());
			if (fightSpiritChooseMsg_.code != 0)
			{
				ErrorCodeManager.ShowError(fightSpiritChooseMsg_.code);
				return;
			}
			// The chosen spirit is marked state 1 and every other entry 0, then the list view is
			// redrawn.
			foreach (PCustomDataType.PFightSpirit item in Singleton<FightAwakeMode>.Instance.fightSpiritlist)
			{
				if (fightSpiritChooseMsg_.fsId == item.fsId)
				{
					item.state = 1;
				}
				else
				{
					item.state = 0;
				}
			}
			Singleton<FightAwakeView>.Instance.UpdateList(Singleton<FightAwakeMode>.Instance.fightSpiritlist);
		}

		private void setEffect()
		{
			// The effect is created asynchronously on first use, and the callback runs once the
			// object exists.
			Singleton<FightAwakeMode>.Instance.IsChangingMap = false;
			if (_bodyEffect == null)
			{
				EffectMgr.Instance.CreateMainEffect("20021", UnityEngine.Vector3.zero, true, null, true, 0f, 0f, delegate(UnityEngine.GameObject go)
				{
					// If the player, its controller or the controller's GameObject is missing, the
					// new effect is destroyed and isReayChange is cleared, so no work request is
					// sent.
					if (AppMap.Instance.me == null)
					{
						UnityEngine.Object.Destroy(go);
						Singleton<FightAwakeMode>.Instance.isReayChange = false;
					}
					else if (AppMap.Instance.me.Controller == null)
					{
						UnityEngine.Object.Destroy(go);
						Singleton<FightAwakeMode>.Instance.isReayChange = false;
					}
					else if (AppMap.Instance.me.Controller.gameObject == null)
					{
						UnityEngine.Object.Destroy(go);
						Singleton<FightAwakeMode>.Instance.isReayChange = false;
					}
					else
					{
						_bodyEffect = go;
						_bodyEffect.transform.parent = AppMap.Instance.me.Controller.gameObject.transform;
						_bodyEffect.transform.localPosition = UnityEngine.Vector3.zero;
						_bodyEffect.transform.localScale = UnityEngine.Vector3.one;
						_bodyEffect.transform.localRotation = UnityEngine.Quaternion.identity;
						if (effectTime == 0f)
						{
							effectTime = 1f;
						}
						// On first creation the request goes out immediately. The reuse path below
						// delays it by effectTime × 0.125, e.g. 0.125 s for 1 s.
						vp_Timer.In(effectTime, new global::vp_Timer.Callback(FightSpiritWorknew), null);
						fightwork();
					}
				}, false, true, true);
				return;
			}
			_bodyEffect.SetActive(true);
			vp_Timer.In(effectTime, new global::vp_Timer.Callback(FightSpiritWorknew), null);
			vp_Timer.In(effectTime * 0.125f, new global::vp_Timer.Callback(fightwork), null);
		}

		private void FightSpiritWorknew()
		{
			vp_Timer.CancelAll("FightSpiritWorknew");
			// The bool cast uses Unity's object check, so a destroyed effect is skipped as well as
			// a null one.
			if ((bool)_bodyEffect)
			{
				_bodyEffect.SetActive(false);
			}
		}

		private void fightwork()
		{
			vp_Timer.CancelAll("fightwork");
			// Sends the 108_3 work request with argument 1. The reply arrives in Fun_108_3.
			System.IO.MemoryStream memoryStream_ = Proto.Module_108.write_108_3(1);
			AppNet.gameNet.send(memoryStream_);
		}

		private void Fun_108_3(INetData data)
		{
			Proto.FightSpiritWorkMsg_108_3 fightSpiritWorkMsg_ = new Proto.FightSpiritWorkMsg_108_3();
			fightSpiritWorkMsg_.read(data.GetMemoryStream());
			if (fightSpiritWorkMsg_.code != 0)
			{
				// On an error, isReayChange (set by SetWork) is reset. On success the reply is
				// kept and handed to UpdateWork.
				Singleton<FightAwakeMode>.Instance.isReayChange = false;
				ErrorCodeManager.ShowError(fightSpiritWorkMsg_.code);
			}
			else
			{
				newmsg = fightSpiritWorkMsg_;
				Singleton<FightAwakeMode>.Instance.UpdateWork(fightSpiritWorkMsg_);
			}
		}

		private void Fun_108_2(INetData data)
		{
			Proto.FightSpiritAngerMsg_108_2 fightSpiritAngerMsg_ = new Proto.FightSpiritAngerMsg_108_2();
			fightSpiritAngerMsg_.read(data.GetMemoryStream());
			Singleton<FightAwakeMode>.Instance.UpdateSpiritAnger(fightSpiritAngerMsg_.value);
		}

		private void Fun_108_1(INetData data)
		{
			Proto.FightSpiritInfoMsg_108_1 fightSpiritInfoMsg_ = new Proto.FightSpiritInfoMsg_108_1();
			fightSpiritInfoMsg_.read(data.GetMemoryStream());
			Singleton<FightAwakeMode>.Instance.UpdateFightSpiritList(fightSpiritInfoMsg_.list);
			Singleton<ImpressMode>.Instance.UpdateFightIdList(fightSpiritInfoMsg_.list);
			// On the first info reply, InfoList becomes the received list itself and FightIdList
			// is filled with its ids.
			if (Singleton<FightAwakeMode>.Instance.InfoList == null)
			{
				Singleton<FightAwakeMode>.Instance.InfoList = fightSpiritInfoMsg_.list;
				foreach (PCustomDataType.PFightSpirit inf in fightSpiritInfoMsg_.list)
				{
					Singleton<FightAwakeMode>.Instance.FightIdList.Add(inf.fsId);
				}
			}
			// The merge into InfoList and the panel rebuild only happen while the view is open.
			if (!Singleton<FightAwakeView>.Instance.IsOpened)
			{
				return;
			}
			for (int i = 0; i < fightSpiritInfoMsg_.list.Count; i++)
			{
				// Unknown ids are appended and recorded. A known id has its entry (found through
				// GetPFight) removed, and the new entry is added at the end.
				if (!Singleton<FightAwakeMode>.Instance.FightIdList.Contains(fightSpiritInfoMsg_.list[i].fsId))
				{
					Singleton<FightAwakeMode>.Instance.InfoList.Add(fightSpiritInfoMsg_.list[i]);
					Singleton<FightAwakeMode>.Instance.FightIdList.Add(fightSpiritInfoMsg_.list[i].fsId);
					continue;
				}
				Singleton<FightAwakeMode>.Instance.InfoList.Remove(Singleton<FightAwakeMode>.Instance.GetPFight(fightSpiritInfoMsg_.list[i].fsId));
				Singleton<FightAwakeMode>.Instance.InfoList.Add(fightSpiritInfoMsg_.list[i]);
			}
			Singleton<FightAwakeView>.Instance.InitPanel(null);
		}

		public void GetInfo()
		{
			System.IO.MemoryStream memoryStream_ = Proto.Module_108.write_108_1();
			AppNet.gameNet.send(memoryStream_);
		}

		public void SpiritChoose(uint fsId)
		{
			System.IO.MemoryStream memoryStream_ = Proto.Module_108.write_108_4(fsId);
			AppNet.gameNet.send(memoryStream_);
		}

		public void SetWork(byte opt)
		{
			// Jobs 1–3 each play their own voice clip. Any other job plays none.
			byte job = MeVo.instance.job;
			if (job == 1)
			{
				SoundMgr.Instance.PlaySpeakAudio("11001", 0f, false, false);
			}
			else if (job == 2)
			{
				SoundMgr.Instance.PlaySpeakAudio("11002", 0f, false, false);
			}
			else if (job == 3)
			{
				SoundMgr.Instance.PlaySpeakAudio("11003", 0f, false, false);
			}
			Singleton<MountMode>.Instance.MountDown(false);
			Singleton<FightAwakeMode>.Instance.isReayChange = true;
			setEffect();
		}

		public void Train(uint fsid, bool isAutoBuy, uint times)
		{
			System.IO.MemoryStream memoryStream_ = Proto.Module_108.write_108_5(fsid, isAutoBuy, times);
			AppNet.gameNet.send(memoryStream_);
		}

		public void Train_Up(uint fsid, bool isAutoBuy, uint times)
		{
			System.IO.MemoryStream memoryStream_ = Proto.Module_108.write_108_6(fsid, isAutoBuy, times);
			AppNet.gameNet.send(memoryStream_);
		}

		public void Relive(uint fsid)
		{
			System.IO.MemoryStream memoryStream_ = Proto.Module_108.write_108_7(fsid);
			AppNet.gameNet.send(memoryStream_);
		}
	}
}
