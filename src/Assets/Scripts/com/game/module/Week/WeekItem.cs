/*
 * Fills one row of a weekly schedule grid: Init wraps each child of the row object as an Item, and
 * SetInfo sends eight cells to those Items, a time cell followed by Monday through Sunday. The
 * server clock is read only once, into static fields that every row shares. A row counts as
 * current when its start time has passed and the next row's start time has not.
 */
using com.game.data;
using com.game.utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Week
{
	internal class WeekItem
	{
		private GameObject go;

		private List<Item> list;

		/// <summary>
		/// Holds DateTime.MinValue until the first SetInfo call, which reads the server time once.
		/// </summary>
		public static DateTime dt = DateTime.MinValue;

		private static int time = 0;

		private static DayOfWeek day = DayOfWeek.Monday;

		public WeekItem()
		{
			this.list = new List<Item>();
		}

		public void Init(GameObject go)
		{
			this.go = go;
			this.list.Clear();
			foreach (Transform transform in go.transform)
			{
				Item item = new Item();
				item.Init(transform.gameObject);
				this.list.Add(item);
			}
		}
		public void SetInfo(SysWeekActivityVo vo, byte index, SysWeekActivityVo nextVo)
		{
			if (WeekItem.dt == DateTime.MinValue)
			{
				WeekItem.dt = TimeUtil.GetTime(global::com.game.module.SystemData.ServerTime.Instance.Timestamp);
				WeekItem.day = WeekItem.dt.DayOfWeek;
				// Seconds since midnight. For example, 14:30:05 gives 14*3600 + 30*60 + 5 = 52205.
				WeekItem.time = WeekItem.dt.Hour * 3600 + WeekItem.dt.Minute * 60 + WeekItem.dt.Second;
			}
			bool isCurrent = false;
			// A null nextVo marks the last row, which stays current until the day ends.
			if ((long)((ulong)vo.time) <= WeekItem.time && (nextVo == null || nextVo != null && (long)((ulong)nextVo.time) > WeekItem.time))
			{
				isCurrent = true;
			}
			string[] cont = new string[]
			{
				TimeUtil.GetTimeDdHhmm((int)vo.time),
				vo.monday,
				vo.tuesday,
				vo.wednesday,
				vo.thursday,
				vo.friday,
				vo.saturday,
				vo.sunday
			};
			string[] point = new string[]
			{
				string.Empty,
				vo.monday1.ToString(),
				vo.tuesday1.ToString(),
				vo.wednesday1.ToString(),
				vo.thursday1.ToString(),
				vo.friday1.ToString(),
				vo.saturday1.ToString(),
				vo.sunday1.ToString()
			};
			// Entry 0 is a placeholder that lines up with the time cell. The i != 0 test keeps it
			// from matching Monday.
			DayOfWeek[] all = new DayOfWeek[]
			{
				DayOfWeek.Monday,
				DayOfWeek.Monday,
				DayOfWeek.Tuesday,
				DayOfWeek.Wednesday,
				DayOfWeek.Thursday,
				DayOfWeek.Friday,
				DayOfWeek.Saturday,
				DayOfWeek.Sunday
			};
			// Needs the row to have at least eight children, because Init created one Item per
			// child.
			for (int i = 0; i < cont.Length; i++)
			{
				this.list[i].SetInfo(cont[i], point[i], index, i != 0 && all[i] == WeekItem.day, isCurrent);
			}
		}
		public void SetActive(bool value)
		{
			if (this.go != null)
			{
				this.go.SetActive(value);
			}
		}
	}
}
