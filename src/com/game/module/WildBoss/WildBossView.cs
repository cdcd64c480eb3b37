/*
 * Runs the wild boss panel. Init builds one pooled WildBossItem for each SysWildBossVo config row.
 * Opening the view asks WildBossControl for boss states. The view listens to WildBossMode, and
 * UPDATE_BOSS_STATE redraws the items and the remaining-kill label. While the panel is open,
 * Update also redraws once per second of real time, and every Update call hides ExperienceView's
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Rules;

namespace com.game.module.WildBoss
{
	public class WildBossView : BaseView<WildBossView>
	{
		private UILabel lab_countDown;

		private ItemAsynCreater bossList;

		private List<SysWildBossVo> bossVOList;

		private float lastRequestInfoListTime;

		private float lastUpdateDownCountTime;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override int panelID
		{
			get
			{
				return 117;
			}
		}

		public WildBossView()
		{
			this.lastRequestInfoListTime = -5f;
			// Starts at -1 so that the one-second check in the first Update passes right away.
			this.lastUpdateDownCountTime = -1f;
		}

		protected override void Init()
		{
			this.FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject go)
			{
				RulesView.instance.ShowWindow(this.panelID, null);
			};
			this.lab_countDown = this.FindInChild<UILabel>("lab_countDown");
			this.bossList = NGUITools.AddMissingComponent<ItemAsynCreater>(this.FindChild("panel/grid"));
			this.bossList.itemTemplete = this.FindChild("panel/grid/item");
			this.bossVOList = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>();
			for (int i = 0; i < this.bossVOList.Count; i++)
			{
				SysWildBossVo vo = this.bossVOList[i];
				// Pool index i follows the order of the config list, so item i shows config row i.
				WildBossItem poolItem = this.bossList.GetPoolItem<WildBossItem>(i);
				poolItem.setInfo(vo, i);
			}
			this.bossList.Reposition();
		}
		protected override void HandleAfterOpenView()
		{
			Singleton<WildBossControl>.Instance.RequestBossStates();
			// Hides the experience panel while this one is up.
			if (Singleton<ExperienceView>.Instance.IsOpened)
			{
				Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
			}
		}
		public override void RegisterUpdateHandler()
		{
			Singleton<WildBossMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
		}
		public override void CancelUpdateHandler()
		{
			// Removing a new delegate for the same method works, because delegate equality
			// compares the target and the method.
			Singleton<WildBossMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}
		public override void OpenView()
		{
			base.OpenView();
		}
		public override void DataUpdated(object sender, int code)
		{
			// Ignores every code except UPDATE_BOSS_STATE.
			if (code != 1003)
			{
				return;
			}
			this.UpdateItem();
		}
		public void UpdateItem()
		{
			using (List<GameObject>.Enumerator enumerator = this.bossList.itemList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject itemGo = enumerator.Current;
					WildBossItem component = itemGo.GetComponent<WildBossItem>();
					// Calls SetState on every built item. The label then shows m_remainKillTimes.
					component.SetState(null);
				}
			}
			this.lab_countDown.text = Singleton<WildBossMode>.Instance.m_remainKillTimes.ToString();
		}
		public override void Update()
		{
			// This check comes before the IsOpened test, so it runs on every Update call whether
			// the panel is open or not.
			if (Singleton<ExperienceView>.Instance.IsOpened)
			{
				Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
			}
			if (!base.IsOpened)
			{
				return;
			}
			// Redraws at most once per second of realtimeSinceStartup, which does not follow
			// Time.timeScale.
			if (Time.realtimeSinceStartup - this.lastUpdateDownCountTime > 1f)
			{
				this.lastUpdateDownCountTime = Time.realtimeSinceStartup;
				this.UpdateItem();
			}
		}
	}
}
