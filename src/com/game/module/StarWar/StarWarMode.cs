/*
 * Holds the client-side state of a timed activity. OnState turns a remaining-seconds count into an
 * end time on the realtime clock; IsStart and ShowIcon are derived from that end time, and OnState
 * also refreshes the activity button. OnTask and UpdateTask keep the task list sorted by taskId
 * and broadcast it with code 2, and OnShowMessage broadcasts a text with code 3 to subscribed
 * views.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace com.game.module.StarWar
{
	internal class StarWarMode : BaseMode<StarWarMode>
	{
		public const byte UPDATE_START = 1;

		public const byte UPDATE_TASK = 2;

		public const byte UPDATE_MESSAGE = 3;

		private float endTime;

		private bool HasOpen;

		private List<PStarWarTask> tasks;

		public bool IsStart
		{
			get
			{
				// Until OnState is first called, endTime is 0, so this is false.
				return this.EndTime > Time.realtimeSinceStartup;
			}
		}

		public bool ShowIcon
		{
			get
			{
				return this.IsStart && OpenLevelLimitManager.CheckOpenState(279, false);
			}
		}

		public float EndTime
		{
			get
			{
				return this.endTime;
			}
			private set
			{
				this.endTime = value;
			}
		}

		public void OnState(ushort time)
		{
			// For example, a time of 600 received when realtimeSinceStartup is 100 gives an
			// EndTime of 700.
			this.EndTime = Time.realtimeSinceStartup + time;
			if (this.ShowIcon)
			{
				SysDailyActivityVo dataById = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(279u);
				if (!Singleton<ExperienceMode>.Instance.isFirstSignInShow)
				{
					Singleton<ExperienceMode>.Instance.SetActivityShow(dataById);
				}
				else
				{
					// HasOpen is only ever set to true here, so this path opens the hint view at
					// most once.
					if (!Singleton<ActivityOpenHintView>.Instance.IsOpened && !this.HasOpen)
					{
						Singleton<ActivityOpenHintView>.Instance.OpenTheView(dataById);
						this.HasOpen = true;
					}
				}
			}
			Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(279, this.ShowIcon));
			Singleton<ExperienceMode>.Instance.UpdateActBtn(279, this.ShowIcon);
			base.DataUpdateWithParam(1, null);
		}

		public List<PStarWarTask> Tasks
		{
			get
			{
				return this.tasks;
			}
			private set
			{
				this.tasks = value;
			}
		}

		public void OnTask(List<PStarWarTask> list)
		{
			this.Tasks = list;
			this.Tasks.Sort((PStarWarTask l, PStarWarTask r) => l.taskId.CompareTo(r.taskId));
			base.DataUpdateWithParam(2, this.Tasks);
		}

		public void UpdateTask(List<PStarWarTask> list)
		{
			if (this.Tasks == null)
			{
				// With no earlier list, the incoming one is taken as it is. Otherwise each
				// incoming task replaces every entry with the same taskId, so duplicates do not
				// build up.
				this.Tasks = list;
			}
			else
			{
				foreach (PStarWarTask sw in list)
				{
					this.Tasks.RemoveAll((PStarWarTask e) => e.taskId == sw.taskId);
					this.Tasks.Add(sw);
				}
			}
			this.Tasks.Sort((PStarWarTask l, PStarWarTask r) => l.taskId.CompareTo(r.taskId));
			base.DataUpdateWithParam(2, this.Tasks);
		}

		public void OnShowMessage(string msg)
		{
			base.DataUpdateWithParam(3, msg);
		}
	}
}
