/*
 * Turns text shown over a character's head, such as damage, element, gold or experience values,
 * into strings with a color prefix on each character, and hands them to pooled HeadInfoItem
 * objects. Crit and lucky hits are shown at once. Other entries go into a static queue that Update
 * releases at most two per call, so Update must be called regularly. GetColorPrefix picks the
 * prefix from the entry type, the sign, and whether the target is a player or the local one;
 * ConvertToColorStr applies it.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using UnityEngine;

namespace com.game.Public.Hud
{
	public class HeadInfoItemManager
	{
		public enum NumColor
		{
			Color_gray,
			Color_Green,
			Color_Red,
			Color_purple,
			Color_blue,
			Color_yellow
		}

		public const int frameShowNum = 2;

		/// <summary>
		/// Shared instance; the queue below is static, so all callers feed the same queue.
		/// </summary>
		public static HeadInfoItemManager Instance = new HeadInfoItemManager();

		public static Queue<HeadInfoItemVO> itemQueue = new Queue<HeadInfoItemVO>();

		/// <summary>
		/// Indexed by the NumColor value, so this array and the enum must keep the same order and
		/// count.
		/// </summary>
		public string[] ColorPrefix = new string[6]
		{
			"1_",
			"2_",
			"3_",
			"4_",
			"5_",
			"6_"
		};

		public string GetColor(NumColor color)
		{
			return ColorPrefix[(int)color];
		}

		public void ShowHeadInfo(string value, Color color, Vector3 startPosition, int dir, HeadInfoItemType type, float totalShowTime = 1.4f, int labelSize = 32)
		{
		}

		public void ShowHeadInfoByTarget(ActionDisplay target, HeadInfoItemType type, string val, int signBit = 1, int dir = 4, float totalShowTime = 1f, float yRatio = 1f, int labelSize = 32, bool isMe = false, bool split = false, long cutHp = 0L, bool isCrit = false, bool isLuckAtt = false)
		{
			Vector3 tPos = target.Controller.transform.position;
			// Raises the position by the collider height times yRatio, plus a random jitter of up
			// to 0.2; with height 2 and yRatio 1 the offset lies between 1.6 and 2.4.
			tPos.y += target.BoxCollider.size.y * (yRatio + UnityEngine.Random.Range(-0.2f, 0.2f));
			string colorPrefix = GetColorPrefix(target, type, signBit, isMe);
			StringPlus strVal = ConvertToColorStr(val, colorPrefix);
			// Crit and lucky hits skip the queue and take a pool item immediately.
			if (isCrit || isLuckAtt)
			{
				HeadInfoItem infoItem = HeadInfoItemPool.Instance.GetInfoItem();
				HeadInfoItemVO value = new HeadInfoItemVO(strVal, tPos, dir, type, totalShowTime, labelSize, isCrit, isLuckAtt);
				infoItem.SetValue(value);
				return;
			}
			HeadInfoItemVO value2 = new HeadInfoItemVO(strVal, tPos, dir, type, totalShowTime, labelSize, isCrit, isLuckAtt);
			itemQueue.Enqueue(value2);
		}

		public void ShowElemHeadInfoByTarget(ActionDisplay target, PropertyConst elemType, string val, float totalShowTime = 1f, float yRatio = 1f, bool isMe = false)
		{
			ShowTextByTarget(target, HeadInfoItemType.Elem, "e_" + (int)elemType, val, totalShowTime, yRatio, isMe);
		}

		private void ShowTextByTarget(ActionDisplay target, HeadInfoItemType type, string prefix, string val, float totalShowTime = 1f, float yRatio = 1f, bool isMe = false, uint rate = 0u)
		{
			// Skips targets whose Controller is missing or destroyed, since its transform is read
			// next.
			if (target.Controller)
			{
				Vector3 position = target.Controller.transform.position;
				position.y += target.BoxCollider.size.y * yRatio;
				string colorPrefix = GetColorPrefix(target, type, -1, isMe);
				StringPlus val2 = ConvertToColorStr(val, colorPrefix, rate);
				// Unlike ShowHeadInfoByTarget, the prefix is prepended without color prefixes and
				// no vertical jitter is added.
				HeadInfoItemVO value = new HeadInfoItemVO(prefix + val2, position, 101, type, totalShowTime, 32, false);
				itemQueue.Enqueue(value);
			}
		}

		public void Update()
		{
			if (itemQueue.Count == 0)
			{
				return;
			}
			// Caps the release at two per call, or fewer if the queue is shorter.
			int releaseCount = Math.Min(2, itemQueue.Count);
			// Pre-decrement with "> -1" runs the body exactly releaseCount times: for releaseCount = 2 it
			// runs with 1, then 0.
			while (--releaseCount > -1)
			{
				HeadInfoItem infoItem = HeadInfoItemPool.Instance.GetInfoItem();
				HeadInfoItemVO data = itemQueue.Dequeue();
				infoItem.SetValue(data);
			}
		}

		public void ShowDropTextByTarget(ActionDisplay target, HeadInfoItemType type, string val, bool isMe = true, uint rate = 0u)
		{
			string prefix = string.Empty;
			switch (type)
			{
			case HeadInfoItemType.Exp:
				prefix = "t_2";
				break;
			case HeadInfoItemType.Gold:
				prefix = "t_1";
				break;
			}
			// Rounds a rate ending in 9 up by one; for example, 19 becomes 20 and shows as (+20%).
			if (rate % 10 == 9)
			{
				rate++;
			}
			// Drop text uses a fixed show time of 0.75 and a yRatio of 1.
			ShowTextByTarget(target, type, prefix, val, 0.75f, 1f, isMe, rate);
		}

		private StringPlus ConvertToColorStr(string val, string colorPrefix, uint rate = 0u)
		{
			StringPlus strVal = (StringPlus)string.Empty;
			// Each non-space character gets its own copy of the prefix: val "12" with prefix "1_"
			// gives "1_11_2".
			for (int i = 0; i < val.Length; i++)
			{
				char c = val[i];
				if (!c.Equals(' '))
				{
					strVal += colorPrefix;
					strVal += c;
				}
			}
			// A non-zero rate appends "(+rate%)", with the same prefix on each character.
			if (rate != 0)
			{
				string rateText = "(+" + rate + "%)";
				for (int j = 0; j < rateText.Length; j++)
				{
					char c2 = rateText[j];
					if (!c2.Equals(' '))
					{
						strVal += colorPrefix;
						strVal += c2;
					}
				}
			}
			return strVal;
		}

		private string GetColorPrefix(ActionDisplay target, HeadInfoItemType type, int signBit, bool isMe = false)
		{
			bool isPlayer = target is PlayerDisplay;
			string result = string.Empty;
			switch (type)
			{
			case HeadInfoItemType.HP:
				if (isMe)
				{
					// A signBit of zero or below counts as a loss; only positive values get the
					// green prefix.
					result = ((signBit <= 0) ? GetColor(NumColor.Color_gray) : GetColor(NumColor.Color_Green));
				}
				else if (isPlayer)
				{
					result = ((signBit <= 0) ? GetColor(NumColor.Color_Red) : GetColor(NumColor.Color_Green));
				}
				else
				{
					result = ((signBit <= 0) ? GetColor(NumColor.Color_gray) : GetColor(NumColor.Color_Green));
				}
				break;
			case HeadInfoItemType.MP:
				result = GetColor(NumColor.Color_blue);
				break;
			case HeadInfoItemType.Attr:
				if (isPlayer)
				{
					if (signBit > 0)
					{
						result = GetColor(NumColor.Color_Green);
						break;
					}
					if (signBit < 0)
					{
						result = GetColor(NumColor.Color_Red);
						break;
					}
				}
				else
				{
					if (signBit > 0)
					{
						result = GetColor(NumColor.Color_purple);
						break;
					}
					if (signBit < 0)
					{
						result = GetColor(NumColor.Color_gray);
						break;
					}
				}
				// Attr with a signBit of 0 ends with an empty prefix, as does any type not listed
				// in the switch.
				break;
			case HeadInfoItemType.Luck:
				result = GetColor(NumColor.Color_purple);
				break;
			case HeadInfoItemType.Crit:
				if (isMe)
				{
					result = GetColor(NumColor.Color_yellow);
				}
				else if (isPlayer)
				{
					result = GetColor(NumColor.Color_Red);
				}
				else
				{
					result = GetColor(NumColor.Color_gray);
				}
				break;
			case HeadInfoItemType.Elem:
				if (isMe)
				{
					result = GetColor(NumColor.Color_gray);
				}
				else if (isPlayer)
				{
					result = GetColor(NumColor.Color_Red);
				}
				else
				{
					result = GetColor(NumColor.Color_gray);
				}
				break;
			case HeadInfoItemType.Gold:
				result = GetColor(NumColor.Color_yellow);
				break;
			case HeadInfoItemType.Exp:
				result = GetColor(NumColor.Color_Green);
				break;
			case HeadInfoItemType.Miss:
				result = GetColor(NumColor.Color_gray);
				break;
			case HeadInfoItemType.Shield:
				if (isPlayer)
				{
					result = GetColor(NumColor.Color_Green);
				}
				else
				{
					result = GetColor(NumColor.Color_purple);
				}
				break;
			}
			return result;
		}

		public void Clear()
		{
			// Only queued entries are dropped; items already taken from the pool are not touched.
			itemQueue.Clear();
		}
	}
}
