/// <summary>
/// Shows the entry panel for this activity: a middle-layer view loaded from its asset bundle that
/// is destroyed when closed. Init wires the rules, close and go buttons, then fills a reward grid
/// from the SysDailyActivityVo whose id equals panelID, first with the rewards[0] entries and then
/// with the rewards_bind[0] entries.
/// </summary>
[XLua.HotfixAttribute(XLua.HotfixFlag.Stateless)]
public class MemoryStreamView : com.game.module.test.BaseView<MemoryStreamView> {
	private UIGrid m_Grid;
	private UnityEngine.GameObject m_GridObj;

	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	public MemoryStreamView() {
		XLua.DelegateBridge __cl_gen_to_be_invoked = _c__Hotfix0_ctor;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
		}
	}

	private static XLua.DelegateBridge __Hotfix0_get_url;

	public override string url { 
		get {
			XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_get_url;
			if (null!=__cl_gen_to_be_invoked) {
				return __cl_gen_to_be_invoked.__Gen_Delegate_Imp35(this );
			}
			return "UI/MemoryStream/MemoryStreamView.assetbundle";
		}
	}

	private static XLua.DelegateBridge __Hotfix0_get_layerType;

	public override com.game.module.test.ViewLayer layerType { 
		get {
			XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_get_layerType;
			if (null!=__cl_gen_to_be_invoked) {
				return __cl_gen_to_be_invoked.__Gen_Delegate_Imp37(this );
			}
			return com.game.module.test.ViewLayer.MiddleLayer;
		}
	}

	private static XLua.DelegateBridge __Hotfix0_get_isDestroy;

	public override bool isDestroy { 
		get {
			XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_get_isDestroy;
			if (null!=__cl_gen_to_be_invoked) {
				return __cl_gen_to_be_invoked.__Gen_Delegate_Imp38(this );
			}
			return true;
		}
	}

	private static XLua.DelegateBridge __Hotfix0_get_panelID;

	public override int panelID { 
		get {
			XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_get_panelID;
			if (null!=__cl_gen_to_be_invoked) {
				return __cl_gen_to_be_invoked.__Gen_Delegate_Imp60(this );
			}
			// The same value keys the rules window and the SysDailyActivityVo lookup in Init.
			return 365;
		}
	}

	private static XLua.DelegateBridge __Hotfix0_Init;

	protected override void Init () {
		XLua.DelegateBridge __cl_gen_to_be_invoked = __Hotfix0_Init;
		if (null!=__cl_gen_to_be_invoked) {
			__cl_gen_to_be_invoked.__Gen_Delegate_Imp13(this );
			return;
		}
		this.FindInChild<Button>("MainView/rule").onClick = (UnityEngine.GameObject o) => {
			com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
		};
		this.FindInChild<Button>("MainView/btn_close").onClick = (UnityEngine.GameObject o) => {
			CloseView();
		};
		m_Grid = this.FindInChild<UIGrid>("MainView/Grid");
		m_GridObj = FindChild("MainView/Grid/item");
		// Shows WaitingView before sending Send_126_4, so the player cannot act while the request
		// is pending.
		this.FindInChild<Button>("MainView/btn_go").onClick = (UnityEngine.GameObject o) => {
			com.game.module.test.Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
			com.game.module.test.Singleton<MemoryStreamControl>.Instance.Send_126_4();
		};
		com.game.data.SysDailyActivityVo activityVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysDailyActivityVo>((uint)panelID);
		// index runs across both loops, so bound rewards follow the regular ones. Example: 3
		// regular and 2 bound rewards fill slots 0 to 4, and any slot past the existing children
		// is cloned from the item template.
		int index = 0;
		// Only the first row of each reward array is read. An empty array skips its loop.
		if (activityVo.rewards.Length > 0) {
			for (int i = 0; i < activityVo.rewards[0].Length; i++) {
				ItemContainer item;
				if (index < m_Grid.transform.childCount) {
					item = NGUITools.AddMissingComponent<ItemContainer>(m_Grid.transform.GetChild(index).gameObject).initContainer();
				} else {
					item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.AddChild(m_Grid.gameObject, m_GridObj)).initContainer();
				}
				item.gameObject.SetActive(true);
				// Only the goods id is set here, with no item count, unlike the tips view.
				item.setGoods(activityVo.rewards[0][i], 0u, true);
				item.updateGoodsSprite(true);
				index++;
			}
		}
		if (activityVo.rewards_bind.Length > 0) {
			for (int i = 0; i < activityVo.rewards_bind[0].Length; i++) {
				ItemContainer item;
				if (index < m_Grid.transform.childCount) {
					item = NGUITools.AddMissingComponent<ItemContainer>(m_Grid.transform.GetChild(index).gameObject).initContainer();
				} else {
					item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.AddChild(m_Grid.gameObject, m_GridObj)).initContainer();
				}
				item.gameObject.SetActive(true);
				item.setGoods(activityVo.rewards_bind[0][i], 0u, true);
				item.updateGoodsSprite(true);
				index++;
			}
		}
		// Lays out the grid after all the slots are filled.
		m_Grid.Reposition();
	}
}
