/*
 * Drives the guild siege panel, which has two phases chosen by GuildSiegeMode.IsActStart. Before
 * the activity starts it shows the commit controls and the commit ranking, and Update re-requests
 * the ranking every 5 seconds. Once the activity starts it shows an enter button that changes
 * scene. Opening the view requests depot and ranking data, shows the waiting view and hides this
 * panel. DataUpdated, which is subscribed to both GuildSiegeMode and GuildMode, shows the panel
 * again when data arrives, redraws its parts, and keeps the commit amount in step with the guild
 * depot.
 */
namespace com.game.module.GuildSiege
{
	using com.game.data;
	using com.game.manager;
	using com.game.Public.Confirm;
	using com.game.Public.Message;
	using com.game.Public.Rules;
	using com.game.module.map;
	using com.game.module.RoleReborn;
	using com.game.module.test;
	using com.game.vo;
	using com.elrinia.bases.display;
	using PCustomDataType;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	internal class GuildSiegeView : BaseView<GuildSiegeView>
	{
		private GameObject _commitGo;
		private GameObject _fightGo;
		private GameObject attackGo;
		private GameObject defendGo;
		private UILabel labCommitDesc;
		private UILabel labCommitDesc2;
		private UILabel labCommitNum;
		private UILabel labRule;
		private UILabel labTime;
		private UILabel labTitle;
		private GameObject m_leftGo;
		private GameObject m_ModelContianer;
		/// <summary>
		/// Model id chosen by LoadModel, which the load callback reuses to look up orientation and
		/// scale.
		/// </summary>
		private uint m_NpcID;
		/// <summary>
		/// Currently shown model, if any; DestoryModel disposes it and clears this field.
		/// </summary>
		private BaseDisplay m_NpcDisplay;
		private UIGrid gridRank;
		private RankVo myRank;
		private UIScrollView svRank;
		/// <summary>
		/// Pool of ranking rows that is reused across refreshes; index 0 is rankTemplate itself,
		/// added in Init.
		/// </summary>
		private List<RankVo> listRanks;
		private RankVo rankTemplate;
		private GameObject goNoRank;
		private UILabel lab_lvl;
		private UILabel lab_name;
		private UILabel lab_vip;
		/// <summary>
		/// Time.time of the last ranking request, which Update uses to throttle refreshes.
		/// </summary>
		private float lastTime;
		private GameObject ObjCommitNum;
		private Button btnAddCommit;
		/// <summary>
		/// Amount of item 100066 to commit; onCommitAdd caps it at the depot count, and
		/// ShowCommitInfo sets it to 0 when the player has no guild.
		/// </summary>
		private uint curCommitNum;
		private Button btnCommit;
		private Button btnGet;
		private Button btnEnter;
		private Button btnReduceCommit;

		public GuildSiegeView()
		{
			this.listRanks = new List<RankVo>();
		}

		public override string url
		{
			get
			{
				return "UI/GuildSiege/GuildSiegeView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		public override int panelID
		{
			get
			{
				return 287;
			}
		}

		/// <summary>
		/// Removes the two handlers added in RegisterUpdateHandler, so both must stay paired or a
		/// closed view would keep receiving updates.
		/// </summary>
		public override void CancelUpdateHandler()
		{
			base.CancelUpdateHandler();
			Singleton<GuildSiegeMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
			Singleton<Com.Game.Module.Guild.GuildMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}

		/// <summary>
		/// Both modes call this one handler, so it first checks the sender. Code 1 redraws the
		/// ranking and siege info, code 2 redraws only the siege info, and code 4 (or code 3 while
		/// the activity runs) updates the enter button. Codes 1 and 2 also reactivate the panel
		/// that HandleAfterOpenView hid.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			base.DataUpdated(sender, code);
			if (sender == Singleton<GuildSiegeMode>.Instance)
			{
				if (1 == code)
				{
					base.gameObject.SetActive(true);
					this.ShowCommitRankInfo();
					this.ShowSiegeInfo();
				}
				else if (2 == code)
				{
					base.gameObject.SetActive(true);
					this.ShowSiegeInfo();
				}
				else if ((4 == code) || ((3 == code) && GuildSiegeMode.IsActStart))
				{
					this.ShowUnionInfo();
				}
			}
			else if (sender == Singleton<Com.Game.Module.Guild.GuildMode>.Instance && ((code == Singleton<Com.Game.Module.Guild.GuildMode>.Instance.UPDATE_DEPOT_ITEM) || (code == Singleton<Com.Game.Module.Guild.GuildMode>.Instance.UPDATE_DELETE_DEPOT_ITEM)))
			{
				this.ShowCommitInfo(true);
			}
		}

		private void DestoryModel()
		{
			if (this.m_NpcDisplay != null)
			{
				this.m_NpcDisplay.Dispose();
			}
			this.m_NpcDisplay = null;
		}

		/// <summary>
		/// Stamps lastTime before sending the request, so Update waits another 5 seconds counted
		/// from this call.
		/// </summary>
		private void GetCommitRankList()
		{
			this.lastTime = Time.time;
			Singleton<GuildSiegeControl>.Instance.GetCommitRankList();
		}

		/// <summary>
		/// Toggles the widgets for the current phase and requests depot data only when the player
		/// has a guild. It then hides the panel behind the waiting view until a code 1 or 2 update
		/// calls SetActive(true). If that update never arrives, the panel stays hidden.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			if (GuildSiegeMode.IsActStart)
			{
				this.labTitle.text = LanguageManager.GetWord("GuildSiegeView_200");
				this.btnEnter.gameObject.SetActive(true);
				this.btnGet.gameObject.SetActive(false);
				this.btnCommit.gameObject.SetActive(false);
				this.ObjCommitNum.SetActive(false);
			}
			else
			{
				this.labTitle.text = LanguageManager.GetWord("GuildSiegeView_300");
				this.btnEnter.gameObject.SetActive(false);
				this.btnGet.gameObject.SetActive(true);
				this.btnCommit.gameObject.SetActive(true);
				this.ObjCommitNum.SetActive(true);
			}
			this.m_leftGo.SetActive(true);
			this._commitGo.SetActive(true);
			this._fightGo.SetActive(false);
			if (MeVo.instance.guildId > 0)
			{
				Singleton<Com.Game.Module.Guild.GuildMode>.Instance.GetDepotInfo();
			}
			this.ShowCommitInfo(true);
			this.GetCommitRankList();
			this.LoadModel();
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
			base.gameObject.SetActive(false);
		}

		/// <summary>
		/// Disposes the model when the view closes, so a late load callback finds IsOpened false
		/// and does not attach its display.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();
			this.DestoryModel();
		}

		/// <summary>
		/// Caches every widget and wires the buttons once. rankTemplate is hidden and stored as the
		/// first pooled row, and the grid's reposition callback resets the scroll view so a rebuilt
		/// list scrolls back to the start.
		/// </summary>
		protected override void Init()
		{
			base.FindInChild<Button>("btn_close").onClick = o => this.CloseView();
			base.FindInChild<Button>("rule").onClick = o => RulesView.instance.ShowWindow(this.panelID, null);
			this._commitGo = base.FindChild("right");
			this.m_leftGo = base.FindChild("left");
			this._fightGo = base.FindChild("fight");
			this.labTitle = base.FindInChild<UILabel>("bg/biaoti/label");
			this.m_ModelContianer = NGUITools.FindChild(this.m_leftGo, "modelbg/modelContianer");
			this.labCommitDesc2 = NGUITools.FindInChild<UILabel>(this.m_leftGo, "desc2");
			this.lab_name = NGUITools.FindInChild<UILabel>(this.m_leftGo, "rname");
			this.lab_lvl = NGUITools.FindInChild<UILabel>(this.m_leftGo, "lvl");
			this.lab_vip = NGUITools.FindInChild<UILabel>(this.m_leftGo, "vip");
			this.goNoRank = NGUITools.FindChild(this._commitGo, "RankNone");
			this.myRank = new RankVo();
			this.myRank.Init(NGUITools.FindChild(this._commitGo, "MyRankItem"));
			this.rankTemplate = new RankVo();
			this.rankTemplate.Init(NGUITools.FindChild(this._commitGo, "panel/rankGrid/rankItem"));
			this.rankTemplate.Go.SetActive(false);
			this.listRanks.Add(this.rankTemplate);
			this.gridRank = NGUITools.FindInChild<UIGrid>(this._commitGo, "panel/rankGrid");
			this.svRank = NGUITools.FindInChild<UIScrollView>(this._commitGo, "panel");
			this.gridRank.onReposition = new UIGrid.OnReposition(this.svRank.ResetPosition);
			this.ObjCommitNum = NGUITools.FindChild(this._commitGo, "commitNum");
			UISprite component = NGUITools.FindInChild<UISprite>(this._commitGo, "commitNum/icon");
			// The commit icon comes from item 100066, the same item id used for depot counts and
			// for OnGet.
			SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(100066);
			ItemSpriteExt.SetItemIcon(component, dataById.icon);
			this.labCommitDesc = NGUITools.FindInChild<UILabel>(this._commitGo, "desc");
			this.labCommitNum = NGUITools.FindInChild<UILabel>(this._commitGo, "commitNum/btn_multiple/label");
			this.btnCommit = NGUITools.FindInChild<Button>(this._commitGo, "btn_commit");
			this.btnGet = NGUITools.FindInChild<Button>(this._commitGo, "btn_get");
			this.btnAddCommit = NGUITools.FindInChild<Button>(this._commitGo, "commitNum/btn_add");
			this.btnReduceCommit = NGUITools.FindInChild<Button>(this._commitGo, "commitNum/btn_reduce");
			this.btnCommit.onClick = new UIWidgetContainer.VoidDelegate(this.onCommit);
			this.btnGet.onClick = new UIWidgetContainer.VoidDelegate(this.OnGet);
			this.btnAddCommit.onClick = new UIWidgetContainer.VoidDelegate(this.onCommitAdd);
			this.btnReduceCommit.onClick = new UIWidgetContainer.VoidDelegate(this.onCommitReduce);
			this.attackGo = base.FindChild("fight/AttackInfo");
			this.defendGo = base.FindChild("fight/DefendInfo");
			this.labTime = base.FindInChild<UILabel>("fight/time");
			this.labRule = base.FindInChild<UILabel>("fight/rule");
			this.btnEnter = base.FindInChild<Button>("left/btn_startFight");
			this.btnEnter.onClick = new UIWidgetContainer.VoidDelegate(this.onEnter);
			// This permission-based state is replaced as soon as ShowCommitInfo runs, which
			// HandleAfterOpenView does, leaving the button enabled only by whether the amount is
			// nonzero.
			this.btnCommit.isEnabled = Singleton<Com.Game.Module.Guild.GuildMode>.Instance.CheckPermission();
		}

		/// <summary>
		/// Chooses model 117002 when the ranking's job is 2, or when there is no ranking job and
		/// the player's job is 2. Otherwise it keeps 117001. For example, CommitRankInfo null and
		/// MeVo job 2 gives 117002, while a ranking job of 1 gives 117001 whatever the player's job
		/// is.
		/// </summary>
		private void LoadModel()
		{
			this.m_NpcID = 117001;
			if ((Singleton<GuildSiegeMode>.Instance.CommitRankInfo == null) || (Singleton<GuildSiegeMode>.Instance.CommitRankInfo.job == 0))
			{
				if (MeVo.instance.job == 2)
				{
					this.m_NpcID = 117002;
				}
			}
			else if ((Singleton<GuildSiegeMode>.Instance.CommitRankInfo != null) && (Singleton<GuildSiegeMode>.Instance.CommitRankInfo.job == 2))
			{
				this.m_NpcID = 117002;
			}
			com.elrinia.bases.display.vo.DisplayVo vo = new com.elrinia.bases.display.vo.DisplayVo {
				Id = this.m_NpcID,
				Type = 0x65,
				ModelLoadCallBack = delegate (BaseDisplay o) {
					// Disposes any previously shown model before taking the new one, so repeated
					// loads keep at most one display.
					this.DestoryModel();
					if (!base.IsOpened)
					{
						return;
					}
					SysNpcVo npcVoById = BaseDataMgr.instance.GetNpcVoById(this.m_NpcID);
					this.m_NpcDisplay = o;
					NGUITools.SetLayer(this.m_NpcDisplay.GoBase, LayerMask.NameToLayer("Mode"));
					// Colliders on the base and mount are disabled, apparently so the model does
					// not catch UI clicks.
					BoxCollider collider = null;
					if (this.m_NpcDisplay.GoBase != null)
					{
						collider = NGUITools.FindInChild<BoxCollider>(this.m_NpcDisplay.GoBase, null);
					}
					if (collider != null)
					{
						collider.enabled = false;
					}
					if (this.m_NpcDisplay.GoMount != null)
					{
						collider = NGUITools.FindInChild<BoxCollider>(this.m_NpcDisplay.GoMount, null);
					}
					if (collider != null)
					{
						collider.enabled = false;
					}
					this.m_NpcDisplay.GoBase.transform.parent = this.m_ModelContianer.transform;
					this.m_NpcDisplay.GoBase.transform.localPosition = Vector3.zero;
					// Parents the model under the container at the local origin, turns it by the
					// npc record's towards angle around the up axis, and scales it uniformly by
					// model_ratio.
					this.m_NpcDisplay.GoBase.transform.localRotation = Quaternion.AngleAxis(npcVoById.towards, Vector3.up);
					float scale = npcVoById.model_ratio;
					this.m_NpcDisplay.GoBase.transform.localScale = new Vector3(scale, scale, scale);
				}
			};
			com.elrinia.bases.display.character.DisplayCreater.CreateNpc(vo);
		}

		/// <summary>
		/// A player without a guild gets a message. A zero amount sends nothing, and otherwise the
		/// request is sent and the commit button is passed to the waiting view.
		/// </summary>
		private void onCommit(GameObject go)
		{
			if (MeVo.instance.guildId == 0)
			{
				MessageManager.Show(LanguageManager.GetWord("GuildSiegeView_600"), MessageManager.ShowType.NORMAL, 0, null, null);
			}
			else if (this.curCommitNum > 0)
			{
				Singleton<GuildSiegeControl>.Instance.RequestCommit(this.curCommitNum);
				Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { this.btnCommit });
			}
		}

		/// <summary>
		/// Stops at the depot count: with 3 in the depot and curCommitNum at 3, a click shows
		/// message 400 instead of going to 4.
		/// </summary>
		private void onCommitAdd(GameObject go)
		{
			if (this.curCommitNum >= Singleton<Com.Game.Module.Guild.GuildMode>.Instance.GetDepotItemNum(100066))
			{
				MessageManager.Show(LanguageManager.GetWord("GuildSiegeView_400"), MessageManager.ShowType.NORMAL, 0, null, null);
			}
			else
			{
				this.curCommitNum += 1;
				this.ShowCommitInfo(false);
			}
		}

		/// <summary>
		/// The amount cannot fall below 1 through this button. A value of 0, set by ShowCommitInfo,
		/// is left unchanged.
		/// </summary>
		private void onCommitReduce(GameObject go)
		{
			if (this.curCommitNum > 1)
			{
				this.curCommitNum -= 1;
				this.ShowCommitInfo(false);
			}
		}

		private void onEnter(GameObject go)
		{
			Singleton<MapMode>.Instance.changeScene(99008, true, 0f, 0f, 0, null);
		}

		private void OnGet(GameObject go)
		{
			if (MeVo.instance.guildId == 0)
			{
				MessageManager.Show(LanguageManager.GetWord("GuildSiegeView_500"), MessageManager.ShowType.NORMAL, 0, null, null);
			}
			else
			{
				Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(100066, true);
			}
		}

		/// <summary>
		/// After the activity ends, a message is shown and the base open is skipped, so none of the
		/// open handlers run.
		/// </summary>
		public override void OpenView()
		{
			if (GuildSiegeMode.IsActEnd)
			{
				MessageManager.Show(LanguageManager.GetWord("GuildSiegeView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
			}
			else
			{
				base.OpenView();
			}
		}

		public override void RegisterUpdateHandler()
		{
			base.RegisterUpdateHandler();
			Singleton<GuildSiegeMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
			Singleton<Com.Game.Module.Guild.GuildMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
		}

		/// <summary>
		/// Writes a union candidate into a row, naming the GameObject after its key. The select
		/// button is hidden if the player is already attacker or defender. Otherwise it is enabled
		/// only in the union phase for a guild president or a player without a guild. The confirm
		/// callback parses the row's parent name back into a uint, and sends 0 unless the label
		/// matches word 1100.
		/// </summary>
		private void SetUnionInfo(GameObject go, PKeyString unionInfo)
		{
			UILabel label = NGUITools.FindInChild<UILabel>(go, "name");
			Button btn = NGUITools.FindInChild<Button>(go, "btn_select");
			label.text = unionInfo.val;
			go.name = unionInfo.key.ToString();
			if (Singleton<GuildSiegeMode>.Instance.CheckIsAttOrDef())
			{
				btn.SetActive(false);
			}
			else
			{
				btn.SetActive(true);
				btn.isEnabled = GuildSiegeMode.IsActUnion && (Singleton<Com.Game.Module.Guild.GuildMode>.Instance.CheckPresident() || (MeVo.instance.guildId == 0));
				if (unionInfo.key == Singleton<GuildSiegeMode>.Instance.SiegeInfo.union)
				{
					btn.label.text = LanguageManager.GetWord("GuildSiegeView_800");
				}
				else
				{
					btn.label.text = LanguageManager.GetWord("GuildSiegeView_900");
				}
				btn.onClick = delegate (GameObject clickedGo) {
					string message = string.Format(LanguageManager.GetWord("GuildSiegeView_1000"), unionInfo.val, btn.label.text);
					ConfirmMgr.Instance.ShowSelectOneAlert(message, "SELECT_ONE", delegate {
						uint pos_id = (btn.label.text == LanguageManager.GetWord("GuildSiegeView_1100")) ? uint.Parse(clickedGo.transform.parent.name) : 0;
						Singleton<GuildSiegeControl>.Instance.RequestUnion(pos_id);
						Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btn });
					}, string.Empty, null, string.Empty);
				};
			}
		}

		/// <summary>
		/// With showMax false, only the label and button are refreshed; with true, the amount is
		/// reset to the full depot count. A player without a guild always ends at 0 with the commit
		/// button disabled.
		/// </summary>
		private void ShowCommitInfo(bool showMax = true)
		{
			if (MeVo.instance.guildId == 0)
			{
				this.curCommitNum = 0;
			}
			else if (showMax)
			{
				this.curCommitNum = Singleton<Com.Game.Module.Guild.GuildMode>.Instance.GetDepotItemNum(100066);
			}
			this.labCommitNum.text = this.curCommitNum.ToString();
			this.btnCommit.isEnabled = 0 != this.curCommitNum;
		}

		/// <summary>
		/// Does nothing until ranking data exists. An empty guildName switches the left side to the
		/// placeholder texts and hides the level and VIP labels.
		/// </summary>
		private void ShowCommitRankInfo()
		{
			if (Singleton<GuildSiegeMode>.Instance.CommitRankInfo != null)
			{
				if (Singleton<GuildSiegeMode>.Instance.CommitRankInfo.guildName != string.Empty)
				{
					this.labCommitDesc.text = string.Format(LanguageManager.GetWord("GuildSiegeView_1200"), new object[0]);
					this.labCommitDesc2.text = string.Format(LanguageManager.GetWord("GuildSiegeView_1300"), Singleton<GuildSiegeMode>.Instance.CommitRankInfo.guildName);
					this.lab_name.text = Singleton<GuildSiegeMode>.Instance.CommitRankInfo.name;
					this.lab_vip.gameObject.SetActive(true);
					this.lab_vip.text = Singleton<GuildSiegeMode>.Instance.CommitRankInfo.vip.ToString();
					this.lab_lvl.gameObject.SetActive(true);
					this.lab_lvl.text = Singleton<RoleRebornMode>.Instance.GetShowLv(Singleton<GuildSiegeMode>.Instance.CommitRankInfo.lvl);
				}
				else
				{
					this.labCommitDesc.text = string.Format(LanguageManager.GetWord("GuildSiegeView_1400"), new object[0]);
					this.labCommitDesc2.text = string.Format(LanguageManager.GetWord("GuildSiegeView_1500"), new object[0]);
					this.lab_name.text = LanguageManager.GetWord("GuildSiegeView_1600");
					this.lab_lvl.gameObject.SetActive(false);
					this.lab_vip.gameObject.SetActive(false);
				}
				this.ShowCommitRankList();
				this.ShowSelfRank();
			}
		}

		/// <summary>
		/// Grows the row pool when there are more entries than rows and hides extra rows when there
		/// are fewer. With 3 pooled rows and 5 entries, rows 0 to 2 are refilled and 2 new rows are
		/// cloned from the template. With 5 rows and 2 entries, rows 2 to 4 are hidden.
		/// </summary>
		private void ShowCommitRankList()
		{
			int i;
			List<PGuildSiegeCommitRank> list = Singleton<GuildSiegeMode>.Instance.CommitRankInfo.list;
			this.goNoRank.SetActive(0 == list.Count);
			int dataCount = list.Count;
			int count = this.listRanks.Count;
			int maxCount = Math.Max(dataCount, count);
			for (i = 0; i < maxCount; i++)
			{
				if (i >= count)
				{
					GameObject go = NGUITools.AddChild(this.gridRank.gameObject, this.rankTemplate.Go);
					RankVo item = new RankVo();
					item.Init(go);
					this.listRanks.Add(item);
					item.SetInfo(list[i]);
				}
				else if (i >= dataCount)
				{
					this.listRanks[i].Go.SetActive(false);
				}
				else
				{
					this.listRanks[i].SetInfo(list[i]);
				}
			}
			this.gridRank.Reposition();
		}

		private void ShowSelfRank()
		{
			// A position of 0 shows word 1700 instead of a rank number.
			this.myRank.labelRank.text = (0 == Singleton<GuildSiegeMode>.Instance.CommitRankInfo.pos) ? LanguageManager.GetWord("GuildSiegeView_1700") : Singleton<GuildSiegeMode>.Instance.CommitRankInfo.pos.ToString();
			this.myRank.labelGuildName.text = MeVo.instance.guildName;
			this.myRank.labelCommitNum.text = Singleton<GuildSiegeMode>.Instance.CommitRankInfo.num.ToString();
			this.myRank.labelCommitValue.text = Singleton<GuildSiegeMode>.Instance.CommitRankInfo.score.ToString();
		}

		/// <summary>
		/// Time and rule texts come from static data records keyed 0x11f.
		/// </summary>
		private void ShowSiegeInfo()
		{
			SysDailyActivityVo dataById = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(0x11f);
			this.labTime.text = dataById.info;
			SysGuideLimitVo ruleVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(0x11f);
			this.labRule.text = ruleVo.rules;
			this.ShowUnionInfo();
		}

		private void ShowUnionInfo()
		{
			// The enter button is enabled only while the activity runs and is outside the union
			// phase.
			this.btnEnter.isEnabled = !GuildSiegeMode.IsActUnion && GuildSiegeMode.IsActStart;
		}

		public override void Update()
		{
			base.Update();
			// Before the activity starts the ranking is polled: if lastTime is 10 and Time.time
			// reaches 15.1, a request is sent and lastTime becomes 15.1.
			if (!GuildSiegeMode.IsActStart && ((Time.time - this.lastTime) > 5f))
			{
				this.GetCommitRankList();
			}
		}
	}
}
