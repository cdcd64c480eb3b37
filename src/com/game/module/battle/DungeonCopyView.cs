/*
 * Shows a dungeon counter label and pulses the view with a scale tween when the shown value
 * changes. SetInfo writes a single "type x value" line. SetInfo2 writes one line per reward entry.
 * Both share the stored value and the tween field, so a pulse starts only when the value differs
 * from the last one and no pulse is already running.
 */
using System;
using System.Collections.Generic;

using com.game;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;

using UnityEngine;
using Random = UnityEngine.Random;

namespace com.game.module.battle
{
	public class DungeonCopyView : SimpleView
	{


		private UILabel lab_value;
		private TweenScale tween;
		/// <summary>
		/// Holds the last value passed to either SetInfo method. It starts at 0, so a first call
		/// with value 0 plays no pulse.
		/// </summary>
		private uint value;
		protected override void Init()
		{
			lab_value = FindInChild<UILabel>("lab_value");
			NGUITools.SetActive(lab_value, true);
			lab_value.transform.localPosition = new Vector2(-30, 30);
		}
		public void SetInfo(StringPlus type, uint value)
		{
			lab_value.text = type + " x " + value;
			// The text is written before this check, so it refreshes even when the value is
			// unchanged.
			if (value == this.value)
			{
				return;
			}
			this.value = value;
			// The tween stays non-null while a pulse runs, and the onFinished handler clears it. A
			// value change during a pulse therefore updates the text but does not restart the
			// tween.
			if (tween == null)
			{
				tween = view.GetComponent<TweenScale>();
				tween.enabled =true;
                tween.ResetToBeginning();
				tween.from = Vector3.one;
				EventDelegate.Add(tween.onFinished, delegate
				{
					tween = null;
				});
			}
		}

		public void SetInfo2(Dictionary<uint, uint> itemid, uint value, int count)
		{
			string tmp = string.Empty;
			foreach (var item in itemid)
			{
				// Key 1 is shown with a localized word, and every other key uses its goods name.
				// For example, {1:50, 2001:3} produces two lines, each ending in "\n".
				if (item.Key == 1)
				{
					tmp += LanguageManager.GetWord ("DungeonCopyView_100") + "+" + item.Value + "\n";
				}
				else
				{
					tmp += BaseDataMgr.instance.getGoodsVo(item.Key).name + "+" + item.Value + "\n";
				}
				
			}
			lab_value.text = tmp;
			if (value == this.value)
			{
				return;
			}
			this.value = value;
			if (tween == null)
			{
				tween = view.GetComponent<TweenScale>();
				tween.enabled =true;
                tween.ResetToBeginning();
				tween.from = Vector3.one;
				EventDelegate.Add(tween.onFinished, delegate
				{
					tween = null;
				});
			}
		}
	}
}
