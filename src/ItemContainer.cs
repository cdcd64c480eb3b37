/*
 * Renders one goods slot in the NGUI inventory interface: icon, count, bind mark, strength label,
 * cooldown shade and a strength or gem effect. initContainer must run first, from Start or by an
 * explicit call, because it moves the template's child widgets under this button and caches the
 * sprites and labels that later calls write to. setGoods resets the cached data, sorts the goods
 * id into equipment, base goods, medal or other, and fills the matching table record. The
 * GoodsInfo setter then updates the bind, strength and effect visuals. Tips are registered when
 * goods are set and shown on demand through TryOpenTips and SetTipsClose.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.module.Bag;
using com.game.module.effect;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.Public.Message;
using com.net;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.module.test;
using XLua;
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ItemContainer : Button {
	public static String IC_BACKGROUND = "background";
	public static String IC_EFFECT_BACKGROUND = "effect_background";
	public static String IC_COLOR_BORDER = "pzk";
	public static String IC_ICON = "icon";
	public static String IC_HIGHTLIGHT = "hightlight";
	public static String IC_NUM = "num";
	public static String IC_LV_TAG = "lv_tag";
	public static String IC_Right_ICon="r_icon";
	public static String IC_Right_Lab="r_lab";
	public static String IC_TRANS = "stren";
	public static String IC_BIND = "bind";
	public static String IC_CD = "spr_cd";
	public static String IC_EXPIREDICON = "expiredicon";
	//右下角需要显示图标的数组
	public static string[] RightLabStr={
		LanguageManager.GetWord("ItemContainer_100"),
		LanguageManager.GetWord("ItemContainer_200"),
		LanguageManager.GetWord("ItemContainer_300"),
		LanguageManager.GetWord("ItemContainer_400"),
		LanguageManager.GetWord("ItemContainer_500"),
		LanguageManager.GetWord("ItemContainer_600"),
		LanguageManager.GetWord("ItemContainer_700"),
		LanguageManager.GetWord("ItemContainer_800"),
		LanguageManager.GetWord("ItemContainer_900"),
		LanguageManager.GetWord("ItemContainer_1000"),
		LanguageManager.GetWord("ItemContainer_1100"),
		LanguageManager.GetWord("ItemContainer_1200"),
		LanguageManager.GetWord("ItemContainer_1300"),
		LanguageManager.GetWord("ItemContainer_1400"),
		LanguageManager.GetWord("ItemContainer_1500"),
		LanguageManager.GetWord("ItemContainer_1600")};
	
	public enum ItemBorderType {
		BorderTypeNone = 0, BorderDefault = 1, BorderSpecial = 2
	}
	
	private PCustomDataType.PGoods _goodsInfo = null;
	public uint AddtionalId = 0;//直接显示在结算界面 献祭属性的角色id
	
	private com.game.data.SysItemVo _itemVo = null;
	private com.game.data.SysEquipVo _equipVo = null;
	private com.game.data.SysPower _powerVo= null;
	private com.game.data.SysMedal _medalVo = null;
	//cd.
	public UISprite  spr_CD;
	
	public byte  isBind = 0;
	
	private bool _isEquip = false;
	public PCustomDataType.PEquipPos equipPos = null;

	public PCustomDataType.PGoods goodsInfo;

	/// <summary>
	/// The getter fills the cache lazily. Equipment gets a record built from GoodsId; any other
	/// goods are looked up by instance Id in GoodsMode.
	/// </summary>
	public PCustomDataType.PGoods GoodsInfo {
		get {
			if(_goodsInfo == null) {
				if(GoodsConst.IsEquip(GoodsId)) {
					_goodsInfo = GoodsConst.BuildEquipPGoodsInfo(GoodsId);
				} else {
					_goodsInfo = Singleton<GoodsMode>.Instance.GetPGoodsById(this.Id);
				}
				
			}
			return _goodsInfo;
		}
		set {
			_goodsInfo = value;
			if(_goodsInfo !=null){
				GoodsId = _goodsInfo.goodsId;
				Id = _goodsInfo.id;
				SetBind(_goodsInfo.bind);
			}
			
			
			// Goods that are not equipment drop the equip record, the effect and the strength
			// label, and return before the equipment-only work below.
			if(_goodsInfo == null || !GoodsConst.IsEquip(_goodsInfo.goodsId))
			{
				_equipVo = null;
				setEquipEffect(null);
				NGUITools.SetActive(labelTrans,false);
				return;
			}
			_equipVo = BaseDataMgr.instance.getEquipVo(_goodsInfo.goodsId);
			//stren
            if (_goodsInfo != null && _goodsInfo.equip[0] != null)
            {
                _oringinalColor = _equipVo.color;
            }
            else
            {
                _oringinalColor = 0;
            }
			if(labelTrans!=null){
				NGUITools.SetActive(labelTrans,false);
			}
			// equipPos is looked up only when the caller has not set one and the goods id appears
			// in the role's equipped list.
			if(equipPos == null && Singleton<RoleMode>.Instance.equipList.Find(e => e.id == _goodsInfo.id) != null)
			{
				equipPos = Singleton<RoleMode>.Instance.GetEquipPos(_goodsInfo.pos);
			}
			if(equipPos != null && labelTrans != null) 
			{
				// The label is hidden at strength 0, so "+0" is never shown even though the text
				// is still written.
				NGUITools.SetActive(labelTrans, (equipPos.stren>0));
				labelTrans.text = "+"+equipPos.stren;
			}
			//assist
			if(_tipsActive && _goodsInfo != null) {
				Singleton<TipsManager>.Instance.openTipsByGoodsId(_goodsId,this,PopupRule.A_AutoRule,_goodsInfo);				
			}
		}
	}

	public SysPower PowerVo
	{
		get{return _powerVo;}
	}
	
	public com.game.data.SysItemVo ItemVo {
		get {
			if(_itemVo == null && GoodsInfo != null) {
				_itemVo = BaseDataMgr.instance.getGoodsVo(GoodsInfo.goodsId);
			}
			return _itemVo;
		}
	}

	/// <summary>
	/// Falls back to looking up by the instance id of _goodsInfo when no record was cached by
	/// setGoods or the GoodsInfo setter.
	/// </summary>
	public com.game.data.SysEquipVo EquipVo {
		get {
			if(_equipVo == null) {
				_equipVo = GoodsConst.GetEquipVoById(_goodsInfo.id);
			}
			return _equipVo;
		}
	}

	public bool IsEquip {
		get {
			return GoodsConst.IsEquip(_goodsId);
		}
	}

	private uint _itemCount = 0;
	
	[UnityEngine.HideInInspector] public UISprite spriteBackground;
	[UnityEngine.HideInInspector] public UISprite spriteEffectBackground;
	[UnityEngine.HideInInspector] public UISprite spriteColorBorder;
	[UnityEngine.HideInInspector] public UISprite spriteIcon;
	[UnityEngine.HideInInspector] public UISprite spriteLevelTag;
	[UnityEngine.HideInInspector] public UISprite spriteHightlight;
	[UnityEngine.HideInInspector] public UILabel labelNumber;
	//bind
	[UnityEngine.HideInInspector] public UISprite spriteBind;
//	右下角图标显示 成就 头衔 关卡
	[UnityEngine.HideInInspector] public UISprite spriteRIcon;
	public UILabel labelRLab;
	
	[UnityEngine.HideInInspector] public UISprite spriteExpiredIcon;
	public UILabel labelTrans;
	
	protected bool _isInit = false;
	[UnityEngine.HideInInspector] private uint _id;
	[UnityEngine.HideInInspector] private uint _goodsId;
	public Rect size = new Rect(0, 0, 64, 64);
	
	private string strenEffectId ;
	private GameObject effect;
	private int _oringinalColor;
	private bool _showEffect = false;
	
	private bool _tipsActive = true;
	//武功中使用,调整奇经八脉等级数字颜色效果
	private UILabel.Effect _numEffectStyle = UILabel.Effect.None;
	private Color _effectColor = Color.black;
	
	private PopupRule _popupRule = PopupRule.A_AutoRule;
	
	public bool isShowTipNow = false;
	public bool isShowTipsForLongPress = false;
	public bool isCanOpenTips = true;
	private int i_TipsStyle = 0;
	
	public EquiptTipsState equiptTipsState;
	public bool equipTipsModeClick = true;
	
	private bool isDestroy = false;
	
	public ItemContainer()
	{
		strenEffectId = string.Empty;
		_effectColor = Color.black;
	}
	
	/// <summary>
	/// ClearData runs first so records from the previous goods cannot survive into the new ones.
	/// Returns this so calls can be chained, for example with updateGoodsSprite, which reads
	/// GoodsId.
	/// </summary>
	public ItemContainer setGoods(uint goodsId, uint id = 0, bool showEffect = true) {
		ClearData();
		_showEffect = showEffect;
		_id = id;
		_goodsId = goodsId;
		
		if(GoodsConst.IsEquip(_goodsId)) {
			// Id 0 means no concrete instance, so a record is built from the goods id alone;
			// otherwise the stored instance is fetched.
			if(_id == 0) {
				_goodsInfo = GoodsConst.BuildEquipPGoodsInfo(_goodsId);
			} else {
				_goodsInfo = GoodsConst.GetEquipPGoodsInfoById(_id);
			}
			// Assigning through the property, not the field, runs the setter's bind,
			// strength-label and tip updates.
			GoodsInfo = _goodsInfo;
			_equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(_goodsId);
		} else if(GoodsConst.IsBaseGoods(_goodsId)) {
			_itemVo = BaseDataMgr.instance.getGoodsVo(_goodsId);
		}else if(GoodsConst.IsMedal(_goodsId)){
			_medalVo = BaseDataMgr.instance.GetDataById<SysMedal>(_goodsId);
		}else {
			// Assigning null makes the setter clear the equip record, the effect and the strength
			// label.
			GoodsInfo = null;
		}
		
		// The empty placeholder id never registers a tip.
		if(_tipsActive && goodsId != Singleton<ItemManager>.Instance.EMPTY_ICON) {	
			_popupRule = PopupRule.A_AutoRule;
			Singleton<TipsManager>.Instance.openTipsByGoodsId(_goodsId,this,_popupRule,null);
		}
		
		
		return this;
	}
	//显示ToolTip面板
	private void ShowGoodsTipsNow()
	{
		if(isCanOpenTips == false) return;
		isShowTipNow = true;
		Singleton<TipsManager>.Instance.ShowGoodsTips(_goodsId,this,_popupRule,_goodsInfo,i_TipsStyle);
	}
	//强制显示提示面板,坐骑专用
	public  void ShowGoodsTipsNowManual()
	{
		if(isCanOpenTips) {
			isShowTipNow = true;
			Singleton<TipsManager>.Instance.ShowGoodsTips(_goodsId,this,PopupRule.B_ManualRule,_goodsInfo,i_TipsStyle);
		}
	}
	//尝试打开面板,调整时间
	public void TryOpenTips()
	{
		if(isShowTipsForLongPress)
			Invoke("ShowGoodsTipsNow",0.35f);
		else
			ShowGoodsTipsNow();
	}
	/// <summary>
	/// 取消显示提示面板
	/// </summary>
	/// <returns><c>true</c>, if tips close was setted, <c>false</c> otherwise.</returns>
	public  bool SetTipsClose()
	{
		CancelInvoke("ShowGoodsTipsNow");
		bool i = isShowTipNow;
		isShowTipNow = false;
		
		return i;
	}

	public void setEquipPos(PCustomDataType.PEquipPos equipPos)
	{
		this.equipPos = equipPos;
	}

	/// <summary>
	/// The style is stored as well as applied, so initContainer can apply it to labelNumber when
	/// this is called before initialisation.
	/// </summary>
	public void SetNumStroke(UILabel.Effect effectStyle, Color effectColor)
	{
		_numEffectStyle = effectStyle;
		_effectColor = effectColor;

		if(labelNumber != null)
		{
			labelNumber.effectStyle = _numEffectStyle;
			labelNumber.effectColor = _effectColor;
		}
	}

	
	/// <summary>
	/// The same id returns early, so repeated calls do not reload. The asset loads asynchronously,
	/// and the callback drops its result when the container was destroyed or cleared (goods id 0)
	/// or when a newer id has replaced strenEffectId in the meantime.
	/// </summary>
	private void setEffect(String effectId)
	{
		if (!String.IsNullOrEmpty (effectId)) {
			if (effectId == strenEffectId) return;
			clearStrenEffect ();
			strenEffectId = effectId;
			
			String url = UrlUtils.GetUIEffectUrl(effectId);
			AssetManager.Instance.LoadAsset<GameObject>(url, prefab => 
			{
				if(prefab != null) 
				{
					if (isDestroy || _goodsId == 0) {
						strenEffectId = string.Empty;
						return;
					}
					if (strenEffectId != effectId) return;
					if (effect != null) UnityEngine.Object.Destroy(effect);
					effect = UnityEngine.GameObject.Instantiate(prefab);
					CommonEffectControler.DoGameObject(effect,url);
					//解决装备界面下点击无武器合身装备后 再次点击有武器合身装备无特效
					switch (LayerMask.LayerToName(this.gameObject.layer))
					{
					case "NGUI":
						NGUITools.SetLayer (effect, LayerMask.NameToLayer ("Viewport"));
						break;
					default:
						NGUITools.SetLayer (effect, LayerMask.NameToLayer ("TopUI"));
						break;
					}
					effect.SetActive(false);
					effect.name = "effect";
					Vector3 oldScale = effect.transform.localScale;
					
					effect.transform.parent = this.transform;
					effect.transform.localPosition = Vector3.zero;
					
					// The scale is forced to 0.8 in x and y; oldScale is read but not applied.
					effect.transform.localScale = new Vector3(0.8f, 0.8f, 1);
					
					effect.transform.localEulerAngles = Vector3.zero;
					effect.SetActive(true);
					//让所有子对象中最大的depth+1
					UISprite spr = effect.GetComponentInChildren<UISprite>();
					if(spr != null)
					{
						int maxDepth = 0;
						UISprite[] childSprs = this.GetComponentsInChildren<UISprite>();
						foreach(UISprite childSpr in childSprs)
						{
							if(maxDepth <= childSpr.depth)
							{
								maxDepth = childSpr.depth + 1;
							}
						}
						spr.depth = maxDepth;
					}
				}
			},noPool:true);
		} else {
			clearStrenEffect();
		}
	}
	
	/// <summary>
	/// Keeps the raw byte and shows the bind mark only for the value 1.
	/// </summary>
	public void SetBind (byte isbind)
	{
		isBind = isbind;
		SetBind (isbind == 1 ? true : false);
	}
	
	public void SetTipsStyle (int v)
	{
		i_TipsStyle = v;
	}
	
	/// <summary>
	/// A value of 0 with no shade yet creates nothing. Otherwise the radial shade is created once
	/// and reused, and v is its fill fraction. Creating it reads spriteBind.depth, so initContainer
	/// must have run first.
	/// </summary>
	public void  SetCD(float v){
		if(v == 0 && spr_CD == null)
			return;
		if(spr_CD == null){
			GameObject go = new GameObject();
			go.name = IC_CD;
			go.transform.parent = base.gameObject.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = new Vector3(1,1,1);
			spr_CD = go.AddComponent<UISprite>();
			spr_CD.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
			spr_CD.depth = spriteBind.depth + 100;
			spr_CD.SetDimensions(65,65);
			spr_CD.spriteName = "CD_shade";
			spr_CD.type = UIBasicSprite.Type.Filled;
			spr_CD.fillDirection = UIBasicSprite.FillDirection.Radial360;
		}
		spr_CD.fillAmount = v;
	}
	private void SetBind(bool isbind)
	{
		if(spriteBind != null) {
			spriteBind.gameObject.SetActive(isbind);
		}
	}
	
	public void setGemEffect(uint goodsId)
	{
		SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
		// Only items of type 3 are handled; other items leave any current effect in place.
		if(itemVo != null && itemVo.type==3){ //宝石
			if(itemVo.goods_price>0){
				String effectId;
				// goods_price 1 to 4 each pick their own effect id, and any price above 4 falls
				// back to the same id as 1. A price of 0 clears the effect.
				switch(itemVo.goods_price){
				case 1:
					effectId = "30045";
					break;
				case 2:
					effectId="30046";
					break;
				case 3:
					effectId="30047";
					break;
				case 4:
					effectId="30048";
					break;
				default:
					effectId="30045";
					break;
				}
				setEffect(effectId);
			}else{
				clearStrenEffect();
			}			
		}
	}
	public void setGemEffect(PCustomDataType.PGoods goods)
	{
		if(goods!=null){
			setGemEffect(goods.goodsId);
		}else{
			clearStrenEffect();
		}
	}
	/// <summary>
	/// Grade is bucketed in steps of two from 4 up to 14 and above. Grade 11, for example, matches
	/// the "&gt;= 10" branch. Below 4 the id stays empty, and setEffect then clears any effect.
	/// </summary>
	public void setEquipEffect(PCustomDataType.PEquipPos equipPos)
	{
		if(equipPos != null)
		{
			int stren = equipPos.grade;
			String effectId = String.Empty;
			if(stren >= 14) 
			{
				effectId = "30050";
			}
			else if(stren >= 12) 
			{
				effectId = "30049";
			} 
			else if(stren >= 10) 
			{
				effectId = "30048";
			}
			else if(stren >= 8)
			{
				effectId = "30047";
			}
			else if(stren >= 6)
			{
				effectId = "30046";
			}
			else if(stren >= 4)
			{
				effectId = "30045";
			}
			setEffect(effectId);
		}
		else
		{
			clearStrenEffect();
		}
	}
	
	private void clearStrenEffect()
	{
		// strenEffectId is reset only when an instantiated effect exists.
		if(effect != null)
		{
			UnityEngine.Object.Destroy(effect);
			effect = null;
			strenEffectId = String.Empty;
		}
	}
	
	/// <summary>
	/// Only shows the icon; a value of 0 leaves its current state unchanged.
	/// </summary>
	public void setExpireIcon(uint expired)
	{
		if(expired > 0) {
			NGUITools.SetActive(spriteExpiredIcon, true);
		}
	}

	public static string GetRightLabel(int id)
	{
		// Ids run from 1 to RightLabStr.Length (16). Id 3 returns RightLabStr[2]; 0, negatives or
		// 17 return an empty string.
		if(id>0&&id<=RightLabStr.Length){
			return RightLabStr[id-1];
		}
		return string.Empty;
	}
	/// <summary>
	/// Raises the start event.
	/// </summary>
	private void Start() {
		initContainer();
	}

	public ItemContainer initContainer() {
		// Runs once per instance and guards on _isInit.
		if(_isInit == false) {
			GameObject itemContainer = Singleton<ItemManager>.Instance.GetItemContainer();
			// Iterates backwards because reparenting removes each child from the template and
			// shifts the remaining indices. Children whose names already exist here are skipped,
			// so widgets placed in the prefab take precedence. Local position and scale are
			// restored because reparenting keeps world values.
			for(int i = itemContainer.transform.childCount - 1; i >= 0; i--) {
				Transform tf = itemContainer.transform.GetChild(i);
				if(gameObject.transform.Find(tf.name) == null) {
					Vector3 pos = tf.localPosition;
					Vector3 scale = tf.localScale;
					tf.parent = this.gameObject.transform ;
					tf.localPosition  = pos;
					tf.localScale = scale;
				}
			}
			// The template is detached before Destroy, because Destroy is deferred to the end of
			// the frame.
			itemContainer.transform.parent = null;
			UnityEngine.Object.Destroy(itemContainer);
			
			// Each transform.Find lookup expects the named child to exist; a missing child throws
			// when .gameObject is read.
			GameObject background = gameObject.transform.Find(IC_BACKGROUND).gameObject;
			spriteBackground = background.GetComponent<UISprite>();
			// Default sizes are set only when no sprite is assigned, so configured sprites keep
			// their own dimensions.
			if(string.IsNullOrEmpty(spriteBackground.spriteName))
			{
				spriteBackground.SetDimensions(62, 62);
			}
			GameObject effectBackground = gameObject.transform.Find(IC_EFFECT_BACKGROUND).gameObject;
			spriteEffectBackground = effectBackground.GetComponent<UISprite>();
			if(string.IsNullOrEmpty(spriteEffectBackground.spriteName))
			{
				spriteEffectBackground.SetDimensions(56, 56);
			}
			
			GameObject colorBorder = gameObject.transform.Find(IC_COLOR_BORDER).gameObject;
			spriteColorBorder = colorBorder.GetComponent<UISprite>();
			if(string.IsNullOrEmpty(spriteColorBorder.spriteName))
			{
				spriteColorBorder.SetDimensions(64, 64);
			}
			
			GameObject iconGameObject = gameObject.transform.Find(IC_ICON).gameObject;
			spriteIcon = iconGameObject.GetComponent<UISprite>();
			spriteIcon.SetDimensions(60, 60);
			GameObject bindGameObject = gameObject.transform.Find(IC_BIND).gameObject;
			spriteBind = bindGameObject.GetComponent<UISprite>();
			if(string.IsNullOrEmpty(spriteBind.spriteName))//如果无图片则设定默认大小
			{
				spriteBind.SetDimensions(18, 22);
			}
			bindGameObject.SetActive(false);
			
			GameObject lvTagGameObject = gameObject.transform.Find(IC_LV_TAG).gameObject;
			spriteLevelTag = lvTagGameObject.GetComponent<UISprite>();


			
			GameObject hightlightGameObject = gameObject.transform.Find(IC_HIGHTLIGHT).gameObject;
			spriteHightlight = hightlightGameObject.GetComponent<UISprite>();
			// Passes the highlight sprite to the inherited highLight member as well; it starts
			// hidden.
			highLight = spriteHightlight;
			spriteHightlight.SetDimensions(78, 78);
			NGUITools.SetActive(spriteHightlight, false);
			spriteRIcon = NGUITools.FindInChild<UISprite>(gameObject, IC_Right_ICon);
			labelRLab = NGUITools.FindInChild<UILabel>(gameObject, IC_Right_Lab);
			
			GameObject number = gameObject.transform.Find(IC_NUM).gameObject;
			labelNumber = number.GetComponent<UILabel>();
			if(_numEffectStyle != UILabel.Effect.None)
			{
				labelNumber.effectStyle = _numEffectStyle;
				labelNumber.effectColor = _effectColor;
			}
			
			GameObject expiredIcon = gameObject.transform.Find(IC_EXPIREDICON).gameObject;
			spriteExpiredIcon = expiredIcon.GetComponent<UISprite>();
			
			labelTrans = NGUITools.FindInChild<UILabel>(gameObject, IC_TRANS);
			NGUITools.SetActive(labelTrans,false);

			background.SetActive(true); // 如果背景图片资源没有指定 会造成物品图标不显示的 所以加上这句
			colorBorder.SetActive(true);
			iconGameObject.SetActive(true);
			number.SetActive(true);
			
			// A 65 by 65 collider is added only when none exists.
			BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
			if(boxCollider == null) {
				boxCollider = NGUITools.AddMissingComponent<BoxCollider>(gameObject);
				boxCollider.center = Vector3.zero;
				boxCollider.size = new Vector3(65, 65);
			}

			_isInit = true;
		} 

		return this;
	}

	/// <summary>
	/// Resets to the empty placeholder icon. It also drops the onPress handler, so a reused
	/// container does not keep the previous owner's callback.
	/// </summary>
	public void Clear() {
		ClearData();
		
		NGUITools.SetActive(labelTrans,false);
		Singleton<ItemManager>.Instance.InitItem(this.gameObject, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
		setItemCount(0);
		clearStrenEffect();
		SetBind(0);
		onPress = null;
	}

	public void setMaskColor(Color color)
	{
		if(spriteIcon != null) {
			spriteIcon.color = color;
		}
		if(spriteRIcon != null) {
			spriteRIcon.color = color;
		}
	}

	private void ClearData() {
		_goodsId = 0;
		_id = 0;
		_goodsInfo = null;
		_itemVo = null;
		_powerVo =null;
		_equipVo = null;
		setEquipPos(null);
	}
	
	void OnDestroy()
	{
		isDestroy = true;
	}
	
	public bool isEmpty () 
	{
		// For equipment the check is on _equipVo; for everything else only _itemVo is checked, and
		// setGoods fills it just for base goods.
		return IsEquip ? _equipVo == null : _itemVo == null;
	}

	/// <summary>
	/// 是否弹出Tips
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void setTipsActive(bool value = true) {
		_tipsActive = value;
	}
	/// <summary>
	/// 更新物品图标
	/// </summary>
	public ItemContainer updateGoodsSprite(bool showJobIcon = true) {
		Singleton<ItemManager>.Instance.InitItem(this.gameObject, GoodsId, GoodsConst.getItemType(GoodsId),showJobIcon:showJobIcon);
		if(GoodsInfo != null) {
			setItemCount(GoodsInfo.count);
		}
		return this;
	}
	/// <summary>
	/// 设置数量
	/// </summary>
	/// <param name="count">Count.</param>
	public void setItemCount (uint count,bool checkEmpty=true, bool forceShow = false, string color = null) {
		// For goods id 900000 the count is first passed through RoleMode.GetWorldExpAdd.
		if(_goodsId==900000){
			count = Singleton<RoleMode>.Instance.GetWorldExpAdd(count);
		}
		_itemCount = count;
		// count is unsigned, so this branch means exactly 0. With checkEmpty set, the slot
		// switches to the empty placeholder instead of showing a number.
		if(count <= 0 && checkEmpty) {
			Singleton<ItemManager>.Instance.InitItem(this, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods,noPool:true);
		} else {
			string countStr = String.Empty;
			if(forceShow)
			{
				countStr = count.ToString();
			}
			else
			{
				// Without forceShow, counts of 0 and 1 show no text and larger ones are formatted,
				// such as 1500 passed to formatCurrency. forceShow prints the raw number,
				// including 0 or 1.
				countStr = count > 1 ? StringUtils.formatCurrency(count) : String.Empty;
			}
			if(!String.IsNullOrEmpty(countStr) && !String.IsNullOrEmpty(color))
			{
				// color is used as a String.Format pattern, so it needs a {0} placeholder for the
				// count.
				countStr = String.Format(color, countStr);
			}
			labelNumber.text = countStr;
			NGUITools.SetActive(labelNumber, true);
		}
	}
	/// <summary>
	/// 获得物品数量
	/// </summary>
	public uint itemCount() {
		return _itemCount;
	}
	public uint Id
	{
		get { return _id ;}
		set { _id = value;}
	}

	public uint GoodsId
	{
		get { return _goodsId;}
		set { _goodsId = value;}
	}
	private  bool _IsGray = false;
	public bool IsGray {
		get{ return _IsGray; }
		set{
			_IsGray = value;
			// Sprites without an atlas are skipped. The right-hand icon, bind mark and expiry icon
			// are never greyed here.
			if (spriteBackground && spriteBackground.atlas)
				spriteBackground.IsGray = _IsGray;
			if (spriteEffectBackground && spriteEffectBackground.atlas)
				spriteEffectBackground.IsGray = _IsGray;
			if (spriteColorBorder && spriteColorBorder.atlas)
				spriteColorBorder.IsGray = _IsGray;
			if (spriteIcon && spriteIcon.atlas)
				spriteIcon.IsGray = _IsGray;
			if (spriteLevelTag && spriteLevelTag.atlas)
				spriteLevelTag.IsGray = _IsGray;
			if (spriteHightlight && spriteHightlight.atlas)
				spriteHightlight.IsGray = _IsGray;
		}
	}
	public static string JOB = "job";
}
