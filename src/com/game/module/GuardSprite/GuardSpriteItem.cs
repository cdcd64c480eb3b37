/*
 * One guard card in the guard screen. setVo fills it from a SysGuardVo, builds the equip-attribute
 * text, precomputes the two fight points and starts loading the 3D model. UpdateState then derives
 * the card's state from GuardSpriteMode's guardInfo and the state level. The state setter rebuilds
 * which labels and button are shown. The state button sends an activate request (after a confirm)
 * or an equip request through GuardSpriteControl. The model arrives later in LoadModelComplete,
 * which parents it under the spin container and applies the visibility stored by setVisible. Awake
 * must run before setVo, since setVo and the state setter write to the labels it finds.
 */
namespace com.game.module.GuardSprite
{
	public class GuardSpriteItem : UnityEngine.MonoBehaviour
	{
		private UILabel lab_active;
		private UILabel lab_title;
		private Button btn_state;
		private UILabel lab_EquiptAttr;
		private UILabel lab_activeAttr;
		private UILabel lab_price;
		private UILabel lab_desc;
		private com.game.data.SysGuardVo guardVO;
		private com.elrinia.bases.display.GuardDisplay guardDisplay;
		private SpinWithMouse modelSpin;
		private Button modelContianer;
		private Button btn_left;
		private Button btn_right;
		/// <summary>
		/// Built once in setVo at the level the role had then, and reused by the state setter for
		/// the Can_Active, Active and Equipt texts.
		/// </summary>
		private string equiptAttrStr;
		private GuardState _state;
		/// <summary>
		/// Kept even while no model exists, so LoadModelComplete can apply it when the model
		/// arrives; the constructor starts it at true.
		/// </summary>
		private bool isVisible;
		/// <summary>
		/// ActiveFightPoint and EquiptFightPoint are cached by CountFightPoint; GetFightPoint adds
		/// them according to the guard's state.
		/// </summary>
		private uint ActiveFightPoint;
		private uint EquiptFightPoint;

		public GuardSpriteItem()
		{
			isVisible = true;
		}
		private void Awake()
		{
			lab_active = NGUITools.FindInChild<UILabel>(gameObject, "lab_active");
			lab_title = NGUITools.FindInChild<UILabel>(gameObject, "lab_title");
			lab_EquiptAttr = NGUITools.FindInChild<UILabel>(gameObject, "lab_EquiptAttr");
			lab_activeAttr = NGUITools.FindInChild<UILabel>(gameObject, "lab_activeAttr");
			lab_price = NGUITools.FindInChild<UILabel>(gameObject, "lab_price");
			lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_desc");
			btn_state = NGUITools.FindInChild<Button>(gameObject, "btn_state");
			btn_state.onClick = new UIWidgetContainer.VoidDelegate(OnStateBtnClick);
			// modelSpin and modelContianer are two components on the same "modelContianer" child.
			modelSpin = NGUITools.FindInChild<SpinWithMouse>(gameObject, "modelContianer");
			modelContianer = NGUITools.FindInChild<Button>(gameObject, "modelContianer");
			btn_left = NGUITools.FindInChild<Button>(gameObject, "arrowBtn/left");
			btn_right = NGUITools.FindInChild<Button>(gameObject, "arrowBtn/right");
		}
		/// <summary>
		/// Only Can_Active and Active act here; the state setter hides the button in every other
		/// state. Activation is sent only when the confirm is accepted, and the confirm text puts
		/// the price between two language words.
		/// </summary>
		private void OnStateBtnClick(UnityEngine.GameObject go)
		{
			switch (state)
			{
				case GuardState.Can_Active:
					com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert2(
						LanguageManager.GetWord("GuardSpriteItem_100") + guardVO.price + LanguageManager.GetWord("GuardSpriteItem_200"),
						"guardActive",
						new com.game.Public.Confirm.ClickCallback(() =>
						{
							com.game.module.test.Singleton<GuardSpriteControl>.Instance.ReqActiveGuard((byte)guardVO.id);
						}));
					break;
				case GuardState.Active:
					com.game.module.test.Singleton<GuardSpriteControl>.Instance.ReqEquiptGuard((byte)guardVO.id);
					break;
			}
		}
		public void setVo(com.game.data.SysGuardVo vo)
		{
			guardVO = vo;
			lab_title.text = vo.name;
			lab_price.text = vo.price.ToString();
			// equiped_attr is read as at least three ints: the property, the add type and the
			// value. For {p, t, v} the text is p's role-attribute name, then " +", then
			// GetAttrValueStr's text for type t and value v at the current level.
			int[] equipAttr = com.game.utils.StringUtils.GetStringToInt(vo.equiped_attr);
			string attrText = VoUtils.GetRoleAttr(equipAttr[0]) + " +";
			attrText += VoUtils.GetAttrValueStr((AttrAddType)equipAttr[1], equipAttr[2], com.game.vo.MeVo.instance.Level, (Assets.Scripts.com.game.consts.PropertyConst)equipAttr[0]);
			equiptAttrStr = attrText;
			// Both calls rely on guardVO, which is set above. The state is not set here, so the
			// caller runs UpdateState afterwards.
			CountFightPoint();
			LoadModel();
		}
		/// <summary>
		/// Sums the active attributes per property before rating them, so two entries for one
		/// property add up. For example, {p, 10, 0} and {p, 5, 0} give p = 15. Index 1 is added as
		/// it stands, and index 2 goes through ConverAttrByRate for the current role.
		/// </summary>
		private void CountFightPoint()
		{
			ActiveFightPoint = 0u;
			EquiptFightPoint = 0u;
			System.Collections.Generic.Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> attrs = new System.Collections.Generic.Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
			int[][] activeAttrs = com.game.utils.StringUtils.GetArrayStringToInt2(guardVO.attr);
			foreach (int[] attr in activeAttrs)
			{
				Assets.Scripts.com.game.consts.PropertyConst property = (Assets.Scripts.com.game.consts.PropertyConst)attr[0];
				if (!attrs.ContainsKey(property))
				{
					attrs[property] = 0;
				}
				if (attr[1] != 0)
				{
					attrs[property] += attr[1];
				}
				if (attr[2] != 0)
				{
					attrs[property] += com.game.consts.GoodsConst.ConverAttrByRate(com.game.vo.MeVo.instance, property, attr[2]);
				}
			}
			ActiveFightPoint = com.game.consts.GoodsConst.CalcFightPoint(attrs, false);
			// The same dictionary is emptied and reused for the single equip attribute, so the two
			// fight points never mix.
			attrs.Clear();
			int[] equipAttr = com.game.utils.StringUtils.GetStringToInt(guardVO.equiped_attr);
			Assets.Scripts.com.game.consts.PropertyConst equipProperty = (Assets.Scripts.com.game.consts.PropertyConst)equipAttr[0];
			if (!attrs.ContainsKey(equipProperty))
			{
				attrs[equipProperty] = 0;
			}
			// Unlike the active loop, which adds both values, the equip attribute takes index 1
			// when it is non-zero and uses the rate at index 2 only when index 1 is zero.
			if (equipAttr[1] != 0)
			{
				attrs[equipProperty] += equipAttr[1];
			}
			else if (equipAttr[2] != 0)
			{
				attrs[equipProperty] += com.game.consts.GoodsConst.ConverAttrByRate(com.game.vo.MeVo.instance, equipProperty, equipAttr[2]);
			}
			EquiptFightPoint = com.game.consts.GoodsConst.CalcFightPoint(attrs, false);
		}
		/// <summary>
		/// Builds one line per active attribute, joined by "\n", in the form name + " +" + color +
		/// value + "[-]". With two attributes this gives "n1 +[c]v1[-]\nn2 +[c]v2[-]".
		/// </summary>
		private void UpdateActiveLab(bool gray = false)
		{
			int[][] attrs = com.game.utils.StringUtils.GetArrayStringToInt2(guardVO.attr);
			string attrText = string.Empty;
			string color = "[1aba00]";
			if (gray)
			{
				color = "[cccccc]";
			}
			foreach (int[] attr in attrs)
			{
				string name = VoUtils.GetRoleAttr(attr[0]) + " +";
				if (!string.IsNullOrEmpty(attrText))
				{
					attrText += "\n";
				}
				attrText = attrText + name + color + VoUtils.GetAttrValueStr((AttrAddType)attr[1], attr[2], com.game.vo.MeVo.instance.Level, (Assets.Scripts.com.game.consts.PropertyConst)attr[0]) + "[-]";
			}
			// In gray mode the color tag is also put before the whole text, so the names are gray
			// too after each [-] pops back. Otherwise the names keep the label's own color and
			// only the values get [1aba00].
			lab_activeAttr.text = gray ? color + attrText : attrText;
		}
		/// <summary>
		/// The checks run in order of precedence: equipped, then active, then reached level. A null
		/// guardInfo leaves the state as it was. For example, a guard that is not active, with
		/// stateLevelId 5 and lvl 5, becomes Can_Active when previous is 0 or active, and
		/// Prev_No_Active otherwise.
		/// </summary>
		public void UpdateState()
		{
			Proto.GuardInfoMsg_63_1 info = com.game.module.test.Singleton<GuardSpriteMode>.Instance.guardInfo;
			if (info == null)
			{
				return;
			}
			if (info.equippedId == guardVO.id)
			{
				state = GuardState.Equipt;
			}
			else if (info.activeList.IndexOf((byte)guardVO.id) != -1)
			{
				state = GuardState.Active;
			}
			else if (com.game.module.test.Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelModel>.Instance.stateLevelId >= guardVO.lvl)
			{
				if (guardVO.previous == 0 || info.activeList.IndexOf((byte)guardVO.previous) != -1)
				{
					state = GuardState.Can_Active;
				}
				else
				{
					state = GuardState.Prev_No_Active;
				}
			}
			else
			{
				state = GuardState.No_Active;
			}
		}
		/// <summary>
		/// Setting the current value returns early and changes nothing, so the labels refresh only
		/// when the state actually changes. Each change first hides the button and four labels,
		/// then each case shows only what it needs.
		/// </summary>
		public GuardState state
		{
			get
			{
				return _state;
			}
			set
			{
				if (_state == value)
				{
					return;
				}
				_state = value;
				btn_state.SetActive(false);
				NGUITools.SetActive(lab_active, false);
				NGUITools.SetActive(lab_price, false);
				NGUITools.SetActive(lab_desc, false);
				NGUITools.SetActive(lab_EquiptAttr, false);
				switch (_state)
				{
					case GuardState.No_Active:
						NGUITools.SetActive(lab_desc, true);
						UpdateActiveLab(true);
						break;
					case GuardState.Prev_No_Active:
						NGUITools.SetActive(lab_desc, true);
						NGUITools.SetActive(lab_active, true);
						lab_active.text = com.game.utils.ColorUtils.GetColorText("[ee0001]", LanguageManager.GetWord("GuardSpriteItem_1700"));
						// This case is reached from UpdateState only when previous is non-zero and
						// not yet active, so a predecessor record is looked up by that id.
						com.game.data.SysGuardVo previousVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysGuardVo>((uint)guardVO.previous);
						lab_desc.text = com.game.utils.ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("GuardSpriteItem_600") + com.game.utils.ColorUtils.GetColorText("[5e4641]", previousVo.name) + LanguageManager.GetWord("GuardSpriteItem_700"));
						UpdateActiveLab(true);
						break;
					case GuardState.Can_Active:
						NGUITools.SetActive(lab_EquiptAttr, true);
						NGUITools.SetActive(lab_price, true);
						btn_state.SetActive(true);
						NGUITools.SetActive(lab_active, true);
						btn_state.label.text = LanguageManager.GetWord("GuardSpriteItem_800");
						lab_active.text = com.game.utils.ColorUtils.GetColorText("[1aba00]", LanguageManager.GetWord("GuardSpriteItem_900"));
						lab_EquiptAttr.text = com.game.utils.ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("GuardSpriteItem_1000")) + com.game.utils.ColorUtils.GetColorText("[5e4641]", equiptAttrStr);
						UpdateActiveLab(true);
						break;
					case GuardState.Active:
						NGUITools.SetActive(lab_EquiptAttr, true);
						btn_state.SetActive(true);
						btn_state.label.text = LanguageManager.GetWord("GuardSpriteItem_1100");
						lab_active.text = LanguageManager.GetWord("GuardSpriteItem_1200");
						lab_EquiptAttr.text = com.game.utils.ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("GuardSpriteItem_1300")) + com.game.utils.ColorUtils.GetColorText("[5e4641]", equiptAttrStr);
						UpdateActiveLab(false);
						break;
					case GuardState.Equipt:
						NGUITools.SetActive(lab_EquiptAttr, true);
						NGUITools.SetActive(lab_desc, true);
						lab_desc.text = com.game.utils.ColorUtils.GetColorText("[0ea4cf]", LanguageManager.GetWord("GuardSpriteItem_1400"));
						lab_active.text = LanguageManager.GetWord("GuardSpriteItem_1500");
						lab_EquiptAttr.text = com.game.utils.ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("GuardSpriteItem_1600")) + com.game.utils.ColorUtils.GetColorText("[5e4641]", equiptAttrStr);
						UpdateActiveLab(false);
						break;
				}
			}
		}
		/// <summary>
		/// The old display is disposed before the replacement is created. The new model is set up
		/// later, in LoadModelComplete, through the callback.
		/// </summary>
		private void LoadModel()
		{
			if (guardDisplay != null)
			{
				guardDisplay.Dispose();
			}
			com.game.vo.GuardVo vo = new com.game.vo.GuardVo();
			vo.guardID = guardVO.id;
			vo.ModelLoadCallBack = new System.Action<com.elrinia.bases.display.BaseDisplay>(LoadModelComplete);
			guardDisplay = com.elrinia.bases.display.character.DisplayCreater.CreateGuard(vo, false);
		}
		private void LoadModelComplete(com.elrinia.bases.display.BaseDisplay go)
		{
			// If the card was deactivated while the model was loading, the loaded display is
			// disposed and nothing is attached.
			if (!gameObject.activeSelf)
			{
				go.Dispose();
				return;
			}
			guardDisplay = (com.elrinia.bases.display.GuardDisplay)go;
			// The spin rotates the first child of GoBase at speed 3. It does not rotate GoBase
			// itself.
			modelSpin.target = guardDisplay.GoBase.transform.GetChild(0);
			modelSpin.speed = 3f;
			guardDisplay.GoBase.transform.parent = modelContianer.transform;
			// Position and scale are in the container's local space: 150 up, scaled by 200 on
			// every axis.
			guardDisplay.GoBase.transform.localPosition = new UnityEngine.Vector3(0f, 150f, 0f);
			guardDisplay.GoBase.transform.localScale = new UnityEngine.Vector3(200f, 200f, 200f);
			guardDisplay.effectControler.SetVisible(guardVO.effect == 1);
			NGUITools.SetLayer(guardDisplay.GoBase, UnityEngine.LayerMask.NameToLayer("Mode"));
			// Applies the visibility stored by setVisible, which may have changed while the model
			// was loading.
			guardDisplay.GoBase.SetActive(isVisible);
			guardDisplay.ChangeDire(3);
		}
		/// <summary>
		/// Returns how far the model sits from the horizontal centre of the UI camera's view, in
		/// viewport units. A viewport x of 0.8 gives 0.3, and a centred model gives 0. Without a
		/// camera or a model the result is 0.
		/// </summary>
		public float GetViewPort()
		{
			float offset = 0f;
			UnityEngine.Camera uiCamera = com.game.module.test.Singleton<com.game.module.map.MapControl>.Instance.MyCamera.UiCamera;
			if (uiCamera != null && guardDisplay != null && guardDisplay.GoBase != null)
			{
				UnityEngine.Vector3 viewportPoint = uiCamera.WorldToViewportPoint(guardDisplay.GoBase.transform.position);
				offset = UnityEngine.Mathf.Abs(viewportPoint.x - 0.5f);
			}
			return offset;
		}
		public void setVisible(bool val)
		{
			if (isVisible == val)
			{
				return;
			}
			isVisible = val;
			if (guardDisplay != null && guardDisplay.GoBase != null)
			{
				guardDisplay.GoBase.SetActive(isVisible);
			}
		}
		/// <summary>
		/// The active points count whenever the id is in activeList, and the equip points only in
		/// the Equipt state. For example, an active, equipped guard with 100 and 30 gives 130, and
		/// a merely active one gives 100.
		/// </summary>
		public uint GetFightPoint()
		{
			uint fightPoint = 0u;
			if (com.game.module.test.Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.IndexOf((byte)guardVO.id) != -1)
			{
				fightPoint += ActiveFightPoint;
			}
			if (state == GuardState.Equipt)
			{
				fightPoint += EquiptFightPoint;
			}
			return fightPoint;
		}
		/// <summary>
		/// Nulling the field makes a second call do nothing and lets LoadModel skip disposing.
		/// </summary>
		public void Dispose()
		{
			if (guardDisplay != null)
			{
				guardDisplay.Dispose();
				guardDisplay = null;
			}
		}
	}
}
