/*
 * Runs the in-battle tips overlay for this map mode. It shows floor and progress text, a reward
 * grid, and a once-per-second countdown that handles either reviving after death or leaving the
 * copy after the run ends. TryOpen opens the view only on a map flagged IsMemoryStream, and Init
 * then finds the widgets and wires the revive/quit button. RegisterUpdateHandler routes four
 * singletons' dataUpdated events into TaskDataUpdate and updateTeamHook, and CancelUpdateHandler
 * must remove the same handlers. Revive, gameOver, ShowReviveTime, TaskDataUpdate and the button
 * callback all share cdType, time and reviveTime, so what a countdown tick does depends on which
 * of them last set cdType.
 */
using com.game.module.test;
/// <summary>
/// In every member below, a registered static DelegateBridge handles the call first, and the C#
/// body after it is skipped when that happens.
/// </summary>
[XLua.HotfixAttribute(XLua.HotfixFlag.Stateless)]
public class MemoryStreamTipsView : com.game.module.test.BaseView<MemoryStreamTipsView>, BattleViewNode, com.game.module.test.IView {
	public bool isAutoRoad;
	public UnityEngine.GameObject m_revive;
	public UnityEngine.GameObject m_info;
	public UILabel labRevive;
	public UILabel labinfo;
	public Button btn_Receive;
	public UIGrid m_Grid;
	public UnityEngine.GameObject m_GridObj;
	/// <summary>
	/// Seconds left on the death countdown, lowered by one on each tick in ShowReviveTime.
	/// </summary>
	private float reviveTime;
	private bool needRevive;
	/// <summary>
	/// Which countdown is live: Revive moves Normal to DIE, gameOver sets ActOver, and a relife
	/// event in TaskDataUpdate returns it to Normal.
	/// </summary>
	private MemoryStreamTipsView.CDType cdType;
	/// <summary>
	/// Time.time at which Update next ticks. Setting it to 0 makes the next frame tick.
	/// </summary>
	private float UpdateTime;
	/// <summary>
	/// Seconds left before leaving the copy. gameOver sets it to 11, so the first tick shows 10.
	/// </summary>
	private int time;
	/// <summary>
	/// Cache key for UpdateItem, together with m_Rebirth and m_MapID, so the reward grid is rebuilt
	/// only when the map or rebirth changes.
	/// </summary>
	private com.game.data.SysBattleFieldVo m_RewardVo;
	private uint m_Rebirth;
	private uint m_MapID;

	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	public MemoryStreamTipsView() {
		XLua.DelegateBridge __cl_gen_to_be_invoked = _c__Hotfix0_ctor;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
		}
	}

	private static XLua.DelegateBridge __Hotfix0_get_layerType;

	public override com.game.module.test.ViewLayer layerType { 
		get {
			XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_get_layerType;
			if (null!=__cl_gen_to_be_invoked) {
				return __cl_gen_to_be_invoked.__Gen_Delegate_Imp37(this );
			}
			return com.game.module.test.ViewLayer.NoneLayer;
		}
	}

	private static XLua.DelegateBridge __Hotfix0_Hide;

	public void Hide () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_Hide;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
	}

	private static XLua.DelegateBridge __Hotfix0_TryOpen;

	/// <summary>
	/// Opens the overlay and returns true only when MapParser reports a memory-stream map.
	/// Otherwise it closes the view and returns false.
	/// </summary>
	public bool TryOpen (com.game.module.battle.BattleView battle) {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_TryOpen;
		if (null!=__cl_gen_to_be_invoked) {
			return __cl_gen_to_be_invoked.__Gen_Delegate_Imp43(this ,battle );
		}
		if (com.game.MapParser.Instance.IsMemoryStream) {
			OpenView();
			return true;
		}
		CloseView();
		return false;
	}

	private static XLua.DelegateBridge __Hotfix0_Show;

	public void Show () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_Show;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
	}

	private static XLua.DelegateBridge __Hotfix0_Init;

	protected override void Init () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_Init;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		// The revive panel starts hidden and the info panel starts visible. ShowReviveTime later
		// toggles the revive label.
		m_revive = FindChild("revive");
		m_revive.SetActive(false);
		labRevive = this.FindInChild<UILabel>("revive");
		m_info = FindChild("info");
		m_info.SetActive(true);
		labinfo = this.FindInChild<UILabel>("info/dungeonInfo");
		btn_Receive = this.FindInChild<Button>("revive/btn_quit");
		// The button shows only if the map config lists a revive cost, and its label shows the
		// first entry of that cost.
		if (com.game.MapParser.Instance.MapVo.revive_cost.Length > 0) {
			btn_Receive.gameObject.SetActive(true);
			NGUITools.FindInChild<UILabel>(btn_Receive.gameObject, "labelnum").text = com.game.MapParser.Instance.MapVo.revive_cost[0].ToString();
			btn_Receive.onClick = (UnityEngine.GameObject o) => {
				// After the run ends, a click quits the copy while the leave countdown is still
				// running. Otherwise a click requests a paid relife only if the player's diamonds
				// cover revive_cost[0], with WaitingView shown until TaskDataUpdate sees the
				// relife. With too few diamonds the click does nothing.
				if (cdType == CDType.ActOver && time >= 0) {
					com.game.module.test.Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
				} else if (com.game.vo.MeVo.instance.diamond >= com.game.MapParser.Instance.MapVo.revive_cost[0]) {
					com.game.module.test.Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
					com.game.module.test.Singleton<Com.Game.Module.Role.RoleMode>.Instance.ReLife(1);
				}
			};
		} else {
			btn_Receive.gameObject.SetActive(false);
		}
		m_Grid = this.FindInChild<UIGrid>("info/Grid");
		// Template child that UpdateItem clones when the reward list has more entries than the
		// grid has children.
		m_GridObj = FindChild("info/Grid/0");
	}

	private static XLua.DelegateBridge __Hotfix0_Revive;

	public void Revive () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_Revive;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		UpdateTime = 0f;
		// A map revive value of 0 falls back to 10 seconds.
		reviveTime = com.game.MapParser.Instance.MapVo.revive != 0 ? com.game.MapParser.Instance.MapVo.revive : 10;
		needRevive = true;
		// Only a Normal state becomes DIE. A death after gameOver keeps ActOver, so ShowReviveTime
		// keeps running the leave countdown rather than the revive one.
		if (cdType != CDType.Normal) {
			return;
		}
		cdType = CDType.DIE;
	}

	private static XLua.DelegateBridge __Hotfix0_Update;

	public override void Update () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_Update;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		// Ticks at most once per second, and only while one of the counters is still positive.
		// Example: reviveTime 10 gives ten ticks showing 9 down to 0.
		if (UnityEngine.Time.time > UpdateTime) {
			UpdateTime = UnityEngine.Time.time + 1f;
			if (reviveTime > 0f || time > 0) {
				ShowReviveTime();
			}
		}
	}

	private static XLua.DelegateBridge __Hotfix0_gameOver;

	private void gameOver () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_gameOver;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		// After a 2-second vp_Timer delay, it switches to the leave countdown, hides the button
		// and turns half-AI off. TaskDataUpdate turns half-AI back on after a relife.
		vp_Timer.In(2f, () => {
			time = 11;
			cdType = CDType.ActOver;
			btn_Receive.gameObject.SetActive(false);
			btn_Receive.label.text = LanguageManager.GetWord("MemoryStreamTipsView_100");
			com.game.AppMap.Instance.me.Controller.AiController.SetHalfAi(false);
		}, null);
	}

	private static XLua.DelegateBridge __Hotfix0_ShowReviveTime;

	private void ShowReviveTime () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_ShowReviveTime;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		// Both counters drop on every tick whatever the state, and only the branch that matches
		// cdType reads its counter. Example: time 11 with cdType DIE falls to 0 unused, and Update
		// stops calling here once both are at or below zero.
		time--;
		reviveTime--;
		NGUITools.SetActive(labRevive, true);
		if (cdType == CDType.DIE && reviveTime >= 0f) {
			btn_Receive.gameObject.SetActive(true);
			labRevive.text = reviveTime + LanguageManager.GetWord("MemoryStreamTipsView_200");
			// When the death countdown reaches 0, the label hides and ReLife(4) is sent without a
			// click.
			if (reviveTime == 0f) {
				NGUITools.SetActive(labRevive, false);
				needRevive = false;
				com.game.module.test.Singleton<Com.Game.Module.Role.RoleMode>.Instance.ReLife(4);
			}
		} else if (cdType == CDType.ActOver && time >= 0) {
			labRevive.text = LanguageManager.GetWord("MemoryStreamTipsView_300") + time + LanguageManager.GetWord("MemoryStreamTipsView_400");
			MemoryStreamMode mode = com.game.module.test.Singleton<MemoryStreamMode>.Instance;
			// A different text pair is used when the tips info reports layer 9 with n equal to
			// sum, the same test updateTeamHook uses to call gameOver.
			if (mode.m_TipsInfo != null && mode.m_TipsInfo.layer == 9 && mode.m_TipsInfo.n == mode.m_TipsInfo.sum) {
				labRevive.text = LanguageManager.GetWord("MemoryStreamTipsView_500") + time + LanguageManager.GetWord("MemoryStreamTipsView_600");
			}
			// At zero the copy is left just as the button click does. On the next tick time goes
			// negative, which stops Update calling here.
			if (time == 0) {
				NGUITools.SetActive(labRevive, false);
				com.game.module.test.Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
			}
		}
	}

	private static XLua.DelegateBridge __Hotfix0_RegisterUpdateHandler;

	public override void RegisterUpdateHandler () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_RegisterUpdateHandler;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		// The same four handlers must be removed in CancelUpdateHandler, or the singletons keep
		// calling this view.
		com.game.module.test.Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += TaskDataUpdate;
		com.game.module.test.Singleton<MemoryStreamMode>.Instance.dataUpdated += updateTeamHook;
		com.game.module.test.Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode>.Instance.dataUpdated += updateTeamHook;
		com.game.module.test.Singleton<Com.Game.Module.Buff.BuffMode>.Instance.dataUpdated += updateTeamHook;
	}

	private static XLua.DelegateBridge __Hotfix0_CancelUpdateHandler;

	public override void CancelUpdateHandler () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_CancelUpdateHandler;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		com.game.module.test.Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= TaskDataUpdate;
		com.game.module.test.Singleton<MemoryStreamMode>.Instance.dataUpdated -= updateTeamHook;
		com.game.module.test.Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode>.Instance.dataUpdated -= updateTeamHook;
		com.game.module.test.Singleton<Com.Game.Module.Buff.BuffMode>.Instance.dataUpdated -= updateTeamHook;
	}

	private static XLua.DelegateBridge __Hotfix0_TaskDataUpdate;

	private void TaskDataUpdate (object sender, int code) {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_TaskDataUpdate;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp48(this ,sender ,code );
			return;
		}
		Com.Game.Module.Role.RoleMode roleMode = com.game.module.test.Singleton<Com.Game.Module.Role.RoleMode>.Instance;
		// Only RoleMode's relife code is handled. Zeroing both counters stops the Update ticks,
		// and Normal lets the next Revive start a fresh DIE countdown.
		if (sender == roleMode && code == roleMode.UPDATE_ROLE_RELIFE) {
			com.game.module.test.Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			reviveTime = time = 0;
			cdType = CDType.Normal;
			NGUITools.SetActive(labRevive, false);
			com.game.AppMap.Instance.me.Controller.AiController.SetHalfAi(true);
		}
	}

	private static XLua.DelegateBridge __Hotfix0_updateTeamHook;

	private void updateTeamHook (object sender, int code) {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_updateTeamHook;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp48(this ,sender ,code );
			return;
		}
		MemoryStreamMode mode = com.game.module.test.Singleton<MemoryStreamMode>.Instance;
		// Each branch matches the sender singleton first and then the code. Codes not listed for
		// that sender are ignored.
		if (com.game.module.test.Singleton<com.game.module.TeamDungeon.TeamDungeonModel>.Instance == sender) {
			if (code == 32) {
				UpdateInfo();
			}
		} else if (mode == sender) {
			if (code == 111) {
				UpdateInfo();
			} else if (code == 112) {
				// Code 112 from MemoryStreamMode ends the run through gameOver when the crystal is
				// closed, or when layer is 9 and n equals sum.
				if (!mode.IsCrystalOpen) {
					gameOver();
				} else if (mode.m_TipsInfo != null && mode.m_TipsInfo.layer == 9 && mode.m_TipsInfo.n == mode.m_TipsInfo.sum) {
					gameOver();
				}
			}
		} else if (com.game.module.test.Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode>.Instance == sender) {
			if (code == 5 || code == 1) {
				UpdateInfo();
			}
		} else if (com.game.module.test.Singleton<Com.Game.Module.Buff.BuffMode>.Instance == sender && code == com.game.module.test.Singleton<Com.Game.Module.Buff.BuffMode>.Instance.UPDATE_ME_BUFF) {
			UpdateInfo();
		}
	}

	private static XLua.DelegateBridge __Hotfix0_UpdateInfo;

	public void UpdateInfo () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_UpdateInfo;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		// With no tips info the label is set to an empty string. The floor is shown as layer over
		// a fixed 9, followed by n/sum progress.
		string info = string.Empty;
		MemoryStreamMode mode = com.game.module.test.Singleton<MemoryStreamMode>.Instance;
		if (mode.m_TipsInfo != null) {
			info += string.Format(LanguageManager.GetWord("MemoryStreamTipsView_700"), com.game.consts.ColorConst.BlueText(mode.m_TipsInfo.layer.ToString() + "/" + 9));
			info += string.Format(LanguageManager.GetWord("MemoryStreamTipsView_800"), mode.m_TipsInfo.n, mode.m_TipsInfo.sum, "[0ea4cf]");
		}
		labinfo.text = info;
		UpdateItem();
	}

	private static XLua.DelegateBridge __Hotfix0_UpdateItem;

	public void UpdateItem () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_UpdateItem;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		MemoryStreamMode mode = com.game.module.test.Singleton<MemoryStreamMode>.Instance;
		if (mode.m_TipsInfo == null) {
			return;
		}
		int index = 0;
		// Rebuilds only when there is no cached vo, or the rebirth or map id has changed, so
		// repeated buff or info events on the same map leave the grid as it is.
		if (m_RewardVo == null || m_Rebirth != mode.m_TipsInfo.rebirth || m_MapID != com.game.MapParser.Instance.MapId) {
			m_MapID = com.game.MapParser.Instance.MapId;
			m_Rebirth = mode.m_TipsInfo.rebirth;
			m_RewardVo = MemoryStreamMode.GetBattleVo(m_MapID, m_Rebirth);
			if (m_RewardVo != null) {
				// goods_reward is indexed by job - 1, and each row holds [goods id, count].
				uint[][] rewards = m_RewardVo.goods_reward[com.game.vo.MeVo.instance.job - 1];
				for (index = 0; index < rewards.Length; index++) {
					ItemContainer item;
					// Existing grid children are reused before the template is cloned, so the grid
					// only grows.
					if (index < m_Grid.transform.childCount) {
						item = NGUITools.AddMissingComponent<ItemContainer>(m_Grid.transform.GetChild(index).gameObject).initContainer();
					} else {
						item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.AddChild(m_Grid.gameObject, m_GridObj)).initContainer();
					}
					item.gameObject.SetActive(true);
					item.setGoods(rewards[index][0], 0u, true);
					item.setItemCount(rewards[index][1], true, false, null);
					item.updateGoodsSprite(true);
				}
			} else {
				// Clearing the key while m_RewardVo stays null makes the next call try the lookup
				// again.
				m_MapID = m_Rebirth = 0u;
			}
			// Hides children left over from a longer earlier list. If no vo was found, index is 0
			// and every child is hidden.
			for (; index < m_Grid.transform.childCount; index++) {
				m_Grid.transform.GetChild(index).gameObject.SetActive(false);
			}
			m_Grid.Reposition();
		}
	}

	public enum CDType
	{
		Normal,
		DIE,
		QUIT,
		ActOver
	}

}
