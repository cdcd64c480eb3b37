namespace com.game.module.GuildSlay
{
	using System.Collections.Generic;
	using com.game.data;
	using com.game.manager;
	using com.game.module.test;
	using Com.Game.Module.Manager;
	using PCustomDataType;
	using UnityEngine;

	/// <summary>
	/// The element board of the guild slay fights (guild 98 and personal 121): the cells under
	/// "skills" (in child order) show the board the server sends; clicking cells of one
	/// element kind links them (a click on a linked cell unlinks it), "link" shows while any cell
	/// is linked, and each change calls back with the hurt of the link: the kind's hurt times the
	/// number of linked cells. GetLink gives the linked cells (key: cell index, val: element id)
	/// for the attack request. DoHelp shows "help" until it is clicked.
	/// </summary>
	public class GuildSlaySkillLogic
	{
		public delegate void OnCallbackValue(uint value);

		private GameObject skills;
		private GameObject link;
		private GameObject help;
		private OnCallbackValue callback;
		private List<PGuildSlayElem> map = new List<PGuildSlayElem>();
		private List<int> linked = new List<int>();

		public GuildSlaySkillLogic(GameObject skills, GameObject link, GameObject help, OnCallbackValue callback)
		{
			this.skills = skills;
			this.link = link;
			this.help = help;
			this.callback = callback;
			for (int i = 0; i < skills.transform.childCount; i++)
			{
				UIEventListener.Get(skills.transform.GetChild(i).gameObject).onClick = OnCellClick;
			}
			UIEventListener.Get(help).onClick = delegate(GameObject go)
			{
				help.SetActive(false);
			};
			help.SetActive(false);
			link.SetActive(false);
		}

		public void SetData(List<PGuildSlayElem> map)
		{
			this.map = map;
			linked.Clear();
			for (int i = 0; i < skills.transform.childCount; i++)
			{
				GameObject cell = skills.transform.GetChild(i).gameObject;
				cell.SetActive(i < map.Count);
				if (i < map.Count)
				{
					UISprite icon = NGUITools.FindInChild<UISprite>(cell, "icon");
					icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
					icon.spriteName = BaseDataMgr.instance.GetDataById<SysGuildSlayElemVo>(map[i].id).icon.ToString();
				}
			}
			UpdateLink();
		}

		public List<PKeyValue> GetLink()
		{
			List<PKeyValue> list = new List<PKeyValue>();
			for (int i = 0; i < linked.Count; i++)
			{
				PKeyValue kv = new PKeyValue();
				kv.key = (uint)linked[i];
				kv.val = map[linked[i]].id;
				list.Add(kv);
			}
			return list;
		}

		public void DoHelp()
		{
			help.SetActive(true);
		}

		private void OnCellClick(GameObject go)
		{
			// The cell's place under "skills": the guild board names its cells 0-8, the personal
			// board by row and column (11-33).
			int index = 0;
			while (index < skills.transform.childCount && skills.transform.GetChild(index).gameObject != go)
			{
				index++;
			}
			if (index >= map.Count)
			{
				return;
			}
			if (linked.Contains(index))
			{
				linked.Remove(index);
			}
			else
			{
				// A cell of another kind starts a new link.
				if (linked.Count > 0 && map[linked[0]].id != map[index].id)
				{
					linked.Clear();
				}
				linked.Add(index);
			}
			UpdateLink();
		}

		private void UpdateLink()
		{
			for (int i = 0; i < skills.transform.childCount; i++)
			{
				NGUITools.SetActive(NGUITools.FindChild(skills.transform.GetChild(i).gameObject, "select"), linked.Contains(i));
			}
			link.SetActive(linked.Count > 0);
			uint hurt = 0;
			if (linked.Count > 0)
			{
				hurt = BaseDataMgr.instance.GetDataById<SysGuildSlayElemVo>(map[linked[0]].id).hurt * (uint)linked.Count;
			}
			callback(hurt);
		}
	}
}
