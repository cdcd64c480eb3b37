/*
 * Builds a scrollable row of team hook maps from TeamDungeonModel, each row with a loaded monster
 * model, and lets the player pick one and enter it alone, with a team, or through matchmaking.
 * Init wires the buttons and builds the rows through UpdateItem. HandleAfterOpenView fills the
 * item icon and the run counter and, once the grid repositions, scrolls to the highest unlocked
 * map and selects it. m_Maps, m_SelectIndex and m_GridItems are shared state: every button handler
 * indexes m_Maps with m_SelectIndex, and row i in m_GridItems draws m_Maps[i]. Counter updates
 * arrive through the registered model events, and CloseView disposes the models that Update shows
 * or hides each frame.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.TeamDungeon;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.module.RoleReborn;
using com.game.module.Team;
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.module.map;
using com.game.module.TeamDungeon;
using com.game.utils;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.game.manager;
using PCustomDataType;
using UnityEngine;

/// <summary>
/// 组队挂机界面
/// </summary>
namespace Com.Game.Module.TeamCopy
{
	public class TeamDungeonHookView : BaseView<TeamDungeonHookView>
	{
		public override string url
		{
			get
			{
				return "UI/TeamCopy/TeamDungeonHookView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		UILabel lab_time;

		GameObject m_matching;
		Button btn_MatchCancel;

		UIScrollView m_scrollview;
		UIGrid m_grid;
		GameObject m_GridItem;
		/// <summary>
		/// One entry for each row ever created; later UpdateItem calls reuse rows by index and
		/// never remove them.
		/// </summary>
		List<TeamHookItem> m_GridItems;

		ItemContainer m_ic;

		/// <summary>
		/// Also passed to RulesView by btn_rule, so the rules shown are keyed to this panel.
		/// </summary>
		public override int panelID
		{
			get
			{
				return 332;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;

			}
		}

		/// <summary>
		/// m_MaxIndex ends as the highest row index whose map level the player meets; m_SelectIndex
		/// starts at 0 and changes only through row clicks or the onReposition handler.
		/// </summary>
		int m_MaxIndex;
		int m_SelectIndex;
		List<SysMapVo> m_Maps;
		/// <summary>
		/// Set in HandleAfterOpenView; Update does nothing while it is null.
		/// </summary>
		Camera uiCamera;

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
			{
				CloseView();
			};
			FindInChild<Button>("btn_rule").onClick = (o) =>
			{
				RulesView.instance.ShowWindow(panelID);
			};

			m_matching = FindChild("matching");
			m_matching.SetActive(false);
			btn_MatchCancel = NGUITools.FindInChild<Button>(m_matching, "btn_cel");
			// Asks TeamCopyMode to cancel and hides the matching panel at once, without waiting
			// for any update.
			btn_MatchCancel.onClick = delegate (GameObject o)
			{
				Singleton<TeamCopyMode>.Instance.CancelMatch();
				m_matching.SetActive(false);
			};
			lab_time = FindInChild<UILabel>("lab_time");

			m_ic = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();


			m_scrollview = FindInChild<UIScrollView>("scrollview");
			m_grid = FindInChild<UIGrid>("scrollview/grid");
			m_GridItem = FindChild("scrollview/grid/item");
			m_GridItem.SetActive(false);
			m_GridItems = new List<TeamHookItem>();
			// Rows are built during Init, so m_Maps is filled before any button handler can index
			// it with m_SelectIndex.
			UpdateItem();
			FindInChild<Button>("btn_go").onClick = delegate (GameObject o)
			{
				// Blocks solo entry once times reaches sum; UpdateInfo shows sum minus times as
				// the runs left.
				if (Singleton<TeamDungeonModel>.Instance.m_HookTime.sum <= Singleton<TeamDungeonModel>.Instance.m_HookTime.times)
				{
					ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("TeamDungeonHookView_100"), LanguageManager.GetWord("TeamDungeonHookView_200"), delegate()
					{
						
					});
					return;
				}

				// Entry from this button is solo only: a player already in a team gets a message
				// and no enter request is sent.
				if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
				{
					MessageManager.Show(LanguageManager.GetWord("TeamDungeonHookView_300"));
				}
				else
				{
					Singleton<TeamDungeonControl>.Instance.RequestEnterMap((uint)m_Maps[m_SelectIndex].id);
					// Closes every view, this one included, right after the enter request.
					ViewManager.CloseAllView();
				}
			};

			FindInChild<Button>("btn_team").onClick = delegate (GameObject o)
			{
				// Without a team, hands the selected map id to TeamView so a team can be formed
				// for that map.
				if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
				{
					CloseView();
					Singleton<TeamView>.Instance.OpenView((uint)m_Maps[m_SelectIndex].id, true);
				}
				else
				{
					// Only the leader may start. A team of two or more must first pass
					// CheckTeamOk, which shows its own failure message. Other members get a
					// message instead.
					if (Singleton<TeamMode>.Instance.IsLeader())
					{
						//队伍小于2个
						if (Singleton<TeamMode>.Instance.MyTeamInfo.list.Count <= 1)
						{
							ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("TeamDungeonHookView_600"), LanguageManager.GetWord("TeamDungeonHookView_700"), delegate ()
							{
								//切换地图队长要先发
								if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId != (uint)m_Maps[m_SelectIndex].id)
								{
									Singleton<TeamControl>.Instance.ChangeMap((uint)m_Maps[m_SelectIndex].id, (ushort)m_Maps[m_SelectIndex].lvl, (ushort)MeVo.instance.Level);
								}
								Singleton<TeamDungeonControl>.Instance.RequestEnterMap((uint)m_Maps[m_SelectIndex].id);
								ViewManager.CloseAllView();
							});
						}
						else if (CheckTeamOk())
						{		
							//切换地图队长要先发
							if (Singleton<TeamMode>.Instance.MyTeamInfo.mapId != (uint)m_Maps[m_SelectIndex].id)
							{
								Singleton<TeamControl>.Instance.ChangeMap((uint)m_Maps[m_SelectIndex].id, (ushort)m_Maps[m_SelectIndex].lvl, (ushort)MeVo.instance.Level);
							}
							Singleton<TeamDungeonControl>.Instance.RequestEnterMap((uint)m_Maps[m_SelectIndex].id);
							ViewManager.CloseAllView();
						}
					}
					else
					{
						MessageManager.Show(LanguageManager.GetWord("TeamDungeonHookView_800"));
					}
				}
			};

			FindInChild<Button>("btn_about").onClick = delegate (GameObject o)
			{
				// Match gets 1 when the player has no team and 2 when in one, together with the
				// selected map id.
				if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
				{
					Singleton<TeamCopyMode>.Instance.Match(1, (uint)m_Maps[m_SelectIndex].id);
				}
				else
				{
					Singleton<TeamCopyMode>.Instance.Match(2, (uint)m_Maps[m_SelectIndex].id);
				}
			};
		}

		/// <summary>
		/// Returns false with no team; otherwise walks members in list order and stops at the first
		/// whose level is below the selected map's level, showing that member's name. For example,
		/// with map level 60 and members at 65 and 58, the check fails on the second member.
		/// </summary>
		public bool CheckTeamOk()
		{
			if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
			{
				return false;
			}
			foreach (PTeamMember item in Singleton<TeamMode>.Instance.MyTeamInfo.list)
			{
				if (item.lvl < m_Maps[m_SelectIndex].lvl)
				{
					MessageManager.Show(string.Format(LanguageManager.GetWord("TeamDungeonHookView_1100"), item.name));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Pairs a grid row with the monster display created for it; m_Model is null after
		/// DestoryModel.
		/// </summary>
		class TeamHookItem
		{
			public GameObject m_GameObject;
			public BaseDisplay m_Model;
		}

		void UpdateItem()
		{
			m_Maps = Singleton<TeamDungeonModel>.Instance.GetTeamHookCopy();
			for (int i = 0; i < m_Maps.Count; i++)
			{
				// Copied so each closure below keeps its own row index rather than the loop
				// variable.
				int index = i;
				// Captured by ModelLoadCallBack and read when that callback runs, to pick a grey,
				// partly transparent tint instead of white.
				bool isgray = false;
				TeamHookItem item;
				if (i < m_GridItems.Count)
				{
					item = m_GridItems[i];
				}
				else
				{
					item = new TeamHookItem();
					item.m_GameObject = NGUITools.AddChild(m_grid.gameObject, m_GridItem);
					m_GridItems.Add(item);
				}
				item.m_GameObject.SetActive(true);

				NGUITools.FindInChild<UILabel>(item.m_GameObject, "lab_name").text = m_Maps[i].name;

				MonsterVo vo = new MonsterVo();
				vo.Type = 101;
				vo.isFast = true;
				// Uses the first integer parsed from the map's memo, falling back to a fixed id
				// when memo is empty.
				vo.monsterId = (uint)(m_Maps[i].memo.Length > 0 ? StringUtils.GetArrayStringToInt(m_Maps[i].memo)[0] : 930100);

				vo.Name = "monster";
				vo.CurHp = 100000;
				vo.ModelLoadCallBack = (dp) =>
				{
					// Tint and collider changes apply only while the view is open;
					// LoadMonsterCallback then disposes the display if the view has closed.
					if (IsOpened)
					{
						Color color = Color.white;
						if (isgray)
						{
							color = Color.gray;
							color.a = 0.8f;
						}
						ActionDisplay a_m = dp.GetMeByType<ActionDisplay>();
						if (a_m != null && a_m.BoxCollider != null) a_m.BoxCollider.enabled = false;
						if (dp.GoCloth != null)
						{
							dp.GoCloth.GetComponent<BoxCollider>().enabled = false;
						}
						ModelEffectManager.ShowSpriteColorEffect(dp.GoCloth, color);
					}
					LoadMonsterCallback(dp, vo.MonsterVO.model_radio, index);
				};

				item.m_Model = MonsterDisplay.CreateMonster(vo);
				item.m_Model.GoBase.transform.parent = NGUITools.FindChild(item.m_GameObject, "modelpost").transform;

				// Maps above the player's level are greyed, show lab_txt and lose their click
				// handler, so they cannot become the selection by clicking.
				if (m_Maps[i].lvl > MeVo.instance.Level)
				{
					isgray = true;
					NGUITools.FindInChild<UILabel>(item.m_GameObject, "lab_lvl").text =  string.Format(LanguageManager.GetWord("TeamDungeonHookView_1200"),"[ee0001]", Singleton<RoleRebornMode>.Instance.GetRebornAndLv(m_Maps[i].lvl));
					NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item.m_GameObject, "lab_txt"), true);
					NGUITools.FindInChild<Button>(item.m_GameObject).onClick = null;
				}
				else
				{
					isgray = false;
					// Overwritten by each unlocked row, so it ends at the last unlocked index.
					m_MaxIndex = index;
					NGUITools.FindInChild<UILabel>(item.m_GameObject, "lab_lvl").text = string.Format(LanguageManager.GetWord("TeamDungeonHookView_1300"), "[8b7560]", Singleton<RoleRebornMode>.Instance.GetRebornAndLv(m_Maps[i].lvl));
					NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item.m_GameObject, "lab_txt"), false);
					NGUITools.FindInChild<Button>(item.m_GameObject).onClick = (o) =>
					{
						m_SelectIndex = index;
						UpdateSelect();
					};
				}
			}

			// Highlights row m_SelectIndex, which is 0 on the first build.
			UpdateSelect();
		}

		/// <summary>
		/// Reparents, layers and sizes a loaded model. Scale is 130 × model_radio × 0.01 per axis,
		/// so model_radio 100 gives 130 and 50 gives 65. The model is turned 180 degrees about Y.
		/// </summary>
		void LoadMonsterCallback(BaseDisplay display, int model_radio, int index)
		{
			if (!IsOpened)
			{
				// A model that finishes loading after the view has closed is disposed instead of
				// being attached.
				display.Dispose();
				return;
			}
			display.GoBase.transform.parent = NGUITools.FindChild(m_GridItems[index].m_GameObject, "modelpost").transform;
			NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
			float scale = 130f;
			display.GoBase.transform.localScale = new Vector3(scale, scale, scale) * model_radio * 0.01f;
			display.GoBase.transform.localPosition = Vector3.zero;
			display.GoBase.transform.localRotation = Quaternion.Euler(0, 180, 0);
		}

		/// <summary>
		/// Called from CloseView; disposing and nulling each m_Model keeps Update from touching
		/// released models.
		/// </summary>
		void DestoryModel()
		{
			foreach (TeamHookItem item in m_GridItems)
			{
				if (item.m_Model != null)
				{
					item.m_Model.Dispose();
				}
				item.m_Model = null;
			}
		}

		/// <summary>
		/// Repaints every row, so the previous selection is cleared without being tracked.
		/// </summary>
		void UpdateSelect()
		{
			for (int i = 0; i < m_GridItems.Count; i++)
			{
				if (i == m_SelectIndex)
				{
					NGUITools.FindInChild<UISprite>(m_GridItems[i].m_GameObject, "bg").spriteName = "diban07";
				}
				else
				{
					NGUITools.FindInChild<UISprite>(m_GridItems[i].m_GameObject, "bg").spriteName = "diban06";
				}
			}
		}

		void UpdateInfo()
		{
			if (Singleton<TeamDungeonModel>.Instance.m_HookTime != null)
			{
				// Shows runs left over the total using NGUI color tags; for example, sum 5 and
				// times 2 gives "[1ABA00]3[-][5e4641]/5". The label is left unchanged while
				// m_HookTime is null.
				lab_time.text = string.Format("[1ABA00]{0}[-]{2}/{1}", Singleton<TeamDungeonModel>.Instance.m_HookTime.sum -  Singleton<TeamDungeonModel>.Instance.m_HookTime.times,
				    Singleton<TeamDungeonModel>.Instance.m_HookTime.sum,"[5e4641]");
			}
		}

		/// <summary>
		/// Must stay paired with CancelUpdateHandler so the same three subscriptions are removed.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<TeamDungeonModel>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
			Singleton<TeamDungeonModel>.Instance.dataUpdated += Instance_dataUpdated;

			Singleton<TeamCopyMode>.Instance.dataUpdated += Instance_dataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<TeamDungeonModel>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
			Singleton<TeamDungeonModel>.Instance.dataUpdated -= Instance_dataUpdated;

			Singleton<TeamCopyMode>.Instance.dataUpdated -= Instance_dataUpdated;
		}

		void Instance_dataUpdated(object sender, int code)
		{
			// TeamCopyMode also raises this event, but only notifications from TeamDungeonModel
			// are acted on.
			if (sender == Singleton<TeamDungeonModel>.Instance)
			{
				switch (code)
				{
					//更新界面挂机信息
					case 30:
						UpdateInfo();
						break;
				}
			}
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{

		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			m_ic.setGoods(900000, 0, true);
			m_ic.updateGoodsSprite(true);
			uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
			UpdateInfo();
			m_grid.onReposition = delegate ()
			{
				// Runs after the grid lays out. When the highest unlocked row is index 2 or more,
				// the view slides by minus the x of the row before it, is clamped to its bounds,
				// and that highest row becomes selected. For example, m_MaxIndex 4 moves by minus
				// item 3's x and selects row 4.
				if (m_MaxIndex > 1)
				{
					m_scrollview.MoveRelative(new Vector3(m_GridItems[m_MaxIndex - 1].m_GameObject.transform.localPosition.x * -1, 0, 0));
					m_scrollview.RestrictWithinBounds(false, true, false);
					m_SelectIndex = m_MaxIndex;
					UpdateSelect();
				}
			};
		}

		public override void CloseView()
		{
			// Models are disposed after the base close.
			base.CloseView();
			DestoryModel();
		}

		public override void Update()
		{
			if (uiCamera == null)
			{
				return;
			}
			foreach (TeamHookItem item in m_GridItems)
			{
				if (item.m_Model != null && item.m_Model.GoBase != null)
				{
					// A row's model stays visible only while the row's viewport x is within 0.32
					// of the screen centre, that is between 0.18 and 0.82; outside that range it
					// is hidden.
					var viewportPosition = uiCamera.WorldToViewportPoint(item.m_GameObject.transform.position);
					float x = viewportPosition.x - 0.5f;
					item.m_Model.GoBase.SetActive(x >= -0.32f && x <= 0.32f);
				}
			}
		}
	}
}
