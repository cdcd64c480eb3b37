/*
 * Builds and runs a scrollable tooltip for one equipment item: a header (name, quality, job, slot,
 * level or expiry), attribute sections, a combat-power line and a grid of action buttons.
 * OpenViewByVo or OpenViewById stores the goods record, display state, slot data and owner, then
 * calls OpenView. HandleAfterOpenView looks up the config record (_equipVo), lays out the header,
 * calls InitAttr to fill the sections and UpdateBtnGroup to choose the buttons. InitBaseAttr fills
 * the shared attrDic, which the temper, refine and strengthen sections then read, so it must run
 * first. Update refreshes luck and the expiry countdown once a second, ChatMode and GoodsMode
 * events refresh praise and final power, and ClearData resets the per-open fields on reopen and on
 * close.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module;
using PCustomDataType;
using System.Collections.Generic;
using System;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.utils;
using Com.Game;
using Com.Game.Module.ShouHu;
using Com.Game.Module.Tips;
using Com.Game.Module.Role;
using Com.Game.Module.Equip;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Identify;

using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Com.Game.Module.Chat;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Auction;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using XLua;
/// <summary>
/// 装备tips
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class EquiptTipsView : BaseView<EquiptTipsView>
{
    /// <summary>
	/// 最大洗炼等级
	/// </summary>
	private readonly int maxRefineLv = BaseDataMgr.instance.GetPurifyMaxLv();
	#region 成员变量

	/// <summary>
	/// 查看按钮预设体
	/// </summary>
	public ItemAsynCreater btnGrid;
	/// <summary>
	/// 按钮区
	/// </summary>
	private UIGrid BtnGrid;
	/// <summary>
	/// 是否过期
	/// </summary>
	private bool isExpire = false;
	/// <summary>
	/// Identify button; UpdateBtnGroup shows it only for common equipment that can be identified
	/// and is not yet identified, and then shows none of the equip, strengthen or show buttons.
	/// </summary>
	public Button btn_identify;
	/// <summary>
	/// 查看
	/// </summary>
	public Button btn_show;
	/// <summary>
	/// 拍卖
	/// </summary>
	public Button btn_auction;
	/// <summary>
	/// 装备
	/// </summary>
	public Button btn_equip;
	/// <summary>
	/// 强化
	/// </summary>
	public Button btn_streng;
	/// <summary>
	/// 点赞按钮
	/// </summary>
	public Button btn_Praise;
	/// <summary>
	/// 关闭按钮
	/// </summary>
	public Button btn_close;
	/// <summary>
	/// 点赞数
	/// </summary>
	public UILabel lab_Prasie;
	/// <summary>
	/// 装备名称
	/// </summary>
	public UILabel lab_name;
	/// <summary>
	/// 装备位置
	/// </summary>
	public UILabel lab_parts;
	/// <summary>
	/// 背景
	/// </summary>
	public UISprite spr_background;
	/// <summary>
	/// 装备品阶
	/// </summary>
	public UILabel lab_quality;
	/// <summary>
	/// 装备战力
	/// </summary>
	public UILabel lab_fightPoint;
	/// <summary>
	/// 最终flightpoint
	/// </summary>
	public UILabel lab_finalpowerGo;
	/// <summary>
	/// Child label of lab_finalpowerGo that UpdateFinalPowerShow fills with the gap between the
	/// item's final power and the player's current fight point.
	/// </summary>
	public UILabel lab_finalpowerLabel;
	/// <summary>
	/// 件业需求
	/// </summary>
	public UILabel lab_job;
	/// <summary>
	/// 装备等级
	/// </summary>
	public UILabel lab_lv;
	/// <summary>
	/// 装备有效期
	/// </summary>
	public UILabel lab_time;
	/// <summary>
	/// Active only in BagShowCompare when the item is already equipped; UpdateBtnGroup also keeps
	/// btn_show hidden while this label is active.
	/// </summary>
	public UILabel lab_cur;
	/// <summary>
	/// Item icon container; HandleAfterOpenView fills it, and when no goods record was given it
	/// also takes its GoodsInfo as _pGoodsInfo.
	/// </summary>
	public ItemContainer item;
	/// <summary>
	/// Arrow sprite beside the final-power gap; UpdateFinalPowerShow picks "updown" or "updown1".
	/// </summary>
	private UISprite spr_jiantou;
	/// <summary>
	/// Bind flag copied from the goods in OpenViewByVo or set via SetBind, and pushed to the icon
	/// on open.
	/// </summary>
	private byte bind = 0;

    // 需要上移的标签
    private UILabel[] needMoveLableArray;
    // 要改变的位置
    private Vector3 needMovePiont;
	//洗练属性索引
	int xilianindex = 1;
	/// <summary>
	/// The left and right buttons step xilianindex down or up and then redraw the xilian section
	/// through InitXiLian.
	/// </summary>
	public Button leftbutton;
	public Button rightbutton;
	/// <summary>
	/// Whether the xilian section may be shown; InitAttr and InitXiLian clear it for special item
	/// types and for empty polish data, and InitAttr reads it before enabling xiLianAttrGo.
	/// </summary>
	private bool xilian=true;

	/// <summary>
	/// Row of twelve star sprites built in Init and coloured by InitRefineStar.
	/// </summary>
	public GameObject refineStarGo;

	/// <summary>
	/// Each attribute section object holds a "lab_value" label and, for some, a "title" label;
	/// SetAttrValue writes the text and shows the section only when the text is not empty.
	/// </summary>
	public GameObject baseAttrGo;

	public GameObject temperAttrGo;

	public GameObject equipSkillGo;

	public GameObject insertAttrGo;

	public GameObject refineAttrGo;

	public GameObject strengthenAttrGo;

	public GameObject marrryRingStrenAttrGo;

	public GameObject superAttrGo;
	public GameObject xiLianAttrGo;
	public GameObject luckAttrGo;

	/// <summary>
	/// Server goods record being shown; ClearData sets it to null, and HandleAfterOpenView can
	/// replace it with the icon container's record.
	/// </summary>
	PGoods _pGoodsInfo;
	/// <summary>
	/// 装备位置信息
	/// </summary>
	PEquipPos _equipPos;
	/// <summary>
	/// Config id of the goods, used to look up _equipVo when the view opens.
	/// </summary>
	uint _goodsId;

	/// <summary>
	/// The twelve refine star sprites; index 0 is the prefab star, the rest are clones.
	/// </summary>
	UISprite[] Stars = null;
	
	/// <summary>
	/// Rebirth label, empty when the slot has no refine grade.
	/// </summary>
	UILabel labRefineReborn;

	/// <summary>
	/// 状态
	/// </summary>
	public EquiptTipsState State = EquiptTipsState.NoBtns;
	/// <summary>
	/// Scroll view and table holding the attribute sections; InitAttr resets and repositions them
	/// after toggling the sections.
	/// </summary>
	public UIScrollView scrollView;
	public UITable table;

	/// <summary>
	/// Full-width colon placed between each attribute name and its value.
	/// </summary>
	private readonly string AttrGap = "：";
	/// <summary>
	/// Config record for _goodsId; nearly every layout and button branch reads its type, pos, color
	/// and job.
	/// </summary>
	private SysEquipVo _equipVo;
	private int[][] stren_att;
	/// <summary>
	/// Parsed from the config's refine_att string in HandleAfterOpenView and set to null by
	/// ClearData.
	/// </summary>
	private int[][] refine_att ;
	/// <summary>
	/// Run once at the end of HandleAfterOpenView and then set to null, so each open needs its own
	/// assignment.
	/// </summary>
	public Action openCallBack;
	/// <summary>
	/// Set by InitEquipSkill to whether the goods carries an equipment skill id above zero.
	/// </summary>
	private bool HaveEquiptSkill;
    /// <summary>
    /// Time of the last throttled refresh in Update, in real seconds since startup.
    /// </summary>
    private float lastUpdateTime;
    //需要请求最终战力的goodid列表
    private List<uint> findPowerList = new List<uint>();
	/// <summary>
	/// Attribute map filled by InitBaseAttr; InitTemperAttr, InitRefineAttr and InitStrengthenAttr
	/// index it afterwards, so they depend on that call order.
	/// </summary>
	private Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
	/// <summary>
	/// Polish slots of the current equipment position, cached by InitXiLian.
	/// </summary>
	private List<PPolish> polishAttrs;
	/// <summary>
	/// Side in compare mode: 0 puts the view at the origin, 1 shifts it 76 units right, and any
	/// other value leaves the position as it is.
	/// </summary>
	private int rightOrleft = -1;
	/// <summary>
	/// Passed to GoodsConst.CalcEquipFightPoint when computing the shown fight point; OpenViewById
	/// forwards the value kept from the previous open.
	/// </summary>
	private bool isOther;
	/// <summary>
	/// When true the view requests a final-power calculation and stays hidden until the result
	/// event arrives; OpenViewByVo forces it off for config pos 14.
	/// </summary>
	private bool IsShowFinalPower;
	private bool isChatShow;
	/// <summary>
	/// Owner of the goods; 0 is treated as the local player by OnPraiseClick.
	/// </summary>
	private ulong roleId;
	/// <summary>
	/// True when RoleMode finds this goods id among the equipped items; it drives the equip button,
	/// lab_cur and the close button in compare mode.
	/// </summary>
	private bool isEquiped;
	#endregion





    #region 继承方法

    /// <summary>
    /// url
    /// </summary>
    public override string url
    {
        // Asset bundle path of the prefab that Init searches for its child widgets.
        get { return "UI/Tips/EquipmentTips/EquiptTipsView.assetbundle"; }
    }

    /// <summary>
    /// 界面层级
    /// </summary>
    public override ViewLayer layerType
    {
        // Shown on the top UI layer so it covers the bag and other views it is opened from.
        get { return ViewLayer.TopUILabyer; }
    }

    /// <summary>
    /// 界面是否进行自适应
    /// </summary>
    public override bool IsAdaptive
    {
        // Opts into adaptive layout, which is handled by the SelfAdaptive override below.
        get { return true; }
    }

    /// <summary>
    /// 显示动画
    /// </summary>
    public override ShowTweenType isShowTween
    {
        get
        {
            
				// Opens with a scale tween.
				return ShowTweenType.SCALE;

        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Init()
    {
        // Resolves widgets by hierarchy path and wires their click handlers; the rest of the class
        // uses these references without null checks, so the paths must match the prefab.
        spr_background = FindInChild<UISprite>("spr_background");
		
		scrollView = FindInChild<UIScrollView>("panel");
		table = FindInChild<UITable>("panel/table");

        lab_name = FindInChild<UILabel>("lab_name");
		lab_time = FindInChild<UILabel>("lab_time");
		
		lab_parts = FindInChild<UILabel>("lab_parts");
		
		lab_quality = FindInChild<UILabel>("lab_quality");
        
        lab_fightPoint = FindInChild<UILabel>("lab_fightPoint");

        lab_finalpowerGo = FindInChild<UILabel>("lab_finalPower");

        lab_finalpowerLabel = FindInChild<UILabel>("lab_finalPower/label");

		lab_job = FindInChild<UILabel>("lab_job");

        lab_lv = FindInChild<UILabel>("lab_lv");
        lab_Prasie = FindInChild<UILabel>("praise");
		 
		lab_cur = FindInChild<UILabel>("lab_cur");

       
        spr_jiantou = FindInChild<UISprite>("lab_finalPower/label/spr_jiantou");

        // Stores the level label's original y before anything moves it; moveUIlabel uses this as
        // the baseline for the three header labels.
        needMovePiont = new Vector3(0f, lab_lv.transform.localPosition.y, 0f);
        needMoveLableArray = new UILabel[3] { lab_parts, lab_job, lab_lv };
                
        // Adds an ItemContainer to the "item" child if it has none, then initialises it for icon
        // display.
        item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();

		// The button grid doubles as a pool whose template is btn_temp; the fixed buttons live
		// under the same transform, so HideBtns and checkBtns go over pooled and fixed buttons
		// alike.
		btnGrid = FindChild("right_background/btnGrid").AddComponent<ItemAsynCreater>();
		btnGrid.itemTemplete = FindChild("right_background/btnGrid/btn_temp");
		BtnGrid = btnGrid.gameObject.GetComponent<UIGrid>();

        btn_equip = FindInChild<Button>("right_background/btnGrid/btn_equip");

        btn_equip.onClick = OnEquipBtnClick;

		btn_streng = FindInChild<Button>("right_background/btnGrid/btn_streng");
		
		btn_streng.onClick = OnStrengBtnClick;
        
         btn_identify = FindInChild<Button>("right_background/btnGrid/btn_identify");
        
         btn_identify.onClick = OnIdentifyBtnClick;

		btn_show = FindInChild<Button>("right_background/btnGrid/btn_show");

		btn_show.onClick = OnShowEquip;

		btn_auction = FindInChild<Button>("right_background/btnGrid/btn_auction");

		btn_auction.onClick = OnAuction;
		
		btn_Praise = FindInChild<Button>("btn_praise");
        
        btn_Praise.onClick = OnPraiseClick;

        btn_close = FindInChild<Button>("btn_close");

        btn_close.onClick = OnCloseView;
		
		// The xilian section's own arrow buttons move between polish slots.
		xiLianAttrGo = FindChild("panel/table/xilianAttr");
		
		leftbutton = NGUITools.FindInChild<Button>(xiLianAttrGo, "leftButton");
		leftbutton.onClick = OnLeftClick;
		
		rightbutton = NGUITools.FindInChild<Button>(xiLianAttrGo, "rightButton");
		rightbutton.onClick = OnRightClick;
		
		refineStarGo = FindChild("refineStar");
		
		baseAttrGo = FindChild("panel/table/baseAttr");
		
		temperAttrGo = FindChild("panel/table/temperAttr");
		
		equipSkillGo = FindChild("panel/table/equipSkill");
		
		refineAttrGo = FindChild("panel/table/refineAttr");
		
		strengthenAttrGo = FindChild("panel/table/strengthenAttr");
		luckAttrGo = FindChild("panel/table/luckAttr");
		superAttrGo = FindChild("panel/table/superAttr");
		
		//洗练
		Stars = new UISprite[12];
		
		// The prefab star is the first of the twelve; the loop below clones it for the others.
		GameObject starGo = FindChild("refineStar/star");
		
		UISprite starSp = starGo.GetComponent<UISprite>();

		starSp.spriteName = "star01";
		
		// Star i sits 17 units right of the template, so star 3 is at template x + 51; clones are
		// reparented beside the template and given unit scale.
		for (int i = 0; i < Stars.Length; i++)
		{
			GameObject g = starGo;
			
			if (i > 0)
			{
				g = GameObject.Instantiate(starGo);
				
				g.transform.parent = starGo.transform.parent;
				
				g.transform.localScale = Vector3.one;
			}
			
			g.transform.localPosition = new Vector3(starGo.transform.localPosition.x + i * 17, starGo.transform.localPosition.y);
			
			starSp = g.GetComponent<UISprite>();
			
			Stars[i] = starSp;
		}
		
		labRefineReborn = FindInChild<UILabel>("refineReborn");
    }
	
	/// <summary>
	/// Throttled to one refresh per real second, measured with realtimeSinceStartup, which keeps
	/// counting while time scale is zero.
	/// </summary>
	public override void Update()
	{
		base.Update();

		var nowTime = Time.realtimeSinceStartup;

		if (nowTime - lastUpdateTime > 1)
		{
			lastUpdateTime = nowTime;

			InitLuckAttr();

			this.CountDown();
		}
	}
	
	/// <summary>
	/// 装备倒计时
	/// </summary>
	private void CountDown()
	{
		// The countdown runs only for goods with a non-zero expiry and config type 7, the same
		// type whose header swaps the level label for the time label.
		if (_pGoodsInfo == null || _pGoodsInfo.expire == 0)
		{
			return;
		}

		if (this._equipVo == null)
		{
			return;
		}

		bool isEquit = this._equipVo.type == 7;

		if(!isEquit)
		{
			return;
		}
		
		// Remaining seconds clamped at zero; with expire 1000 and server time 1090 the difference
		// -90 becomes 0 and the expired text is shown.
		int disTime = System.Math.Max(0, (int)(_pGoodsInfo.expire - ServerTime.Instance.Timestamp));

		if (disTime <= 0)
		{
			this.lab_time.text = LanguageManager.GetWord("EquiptTipsView_5500");
		}
		else
		{
			this.lab_time.text = string.Format(LanguageManager.GetWord("EquiptTipsView_5600"), TimeUtil.GetTimeMmss2(disTime));
		}
	}
	
    /// <summary>
    /// 打开后
    /// </summary>
    protected override void HandleAfterOpenView()
    {
		// Puts the whole hierarchy on the TopUI layer each time the view opens.
		SetToLayerTopUI();
		
		// Cleared here so the expiry check below decides it again for this goods.
		isExpire = false;

		{
			// When final power is wanted, the goods id goes into findPowerList, the calculation is
			// requested, and the view is hidden until DataHanlderGoods receives
			// UPDATE_FINALPOWER_CLICK.
			lab_finalpowerGo.gameObject.SetActive(IsShowFinalPower);
			
			if (IsShowFinalPower)
			{
                //刷新最终战力
				findPowerList.Add(_pGoodsInfo.id);
				
				Singleton<GoodsControl>.Instance.RequestCalcFight(1, findPowerList);

				Singleton<GoodsMode>.Instance.isShowEquipTips = true;

				gameObject.SetActive(false);
			}
		}
		
		// Looked up here rather than in OpenViewByVo because everything below and both Init passes
		// read it.
		_equipVo = BaseDataMgr.instance.getEquipVo(_goodsId);
		
		bool isEquit = this._equipVo.type == 7;

		// For type 7, job and slot labels move up to y 114, and the time label replaces the level
		// label.
		if (isEquit)
		{
			this.lab_job.transform.localPosition = new Vector3(-140.9f, 114, 0);
			this.lab_parts.transform.localPosition = new Vector3(68, 114, 0);
			
			NGUITools.SetActive(this.lab_lv, false);
			NGUITools.SetActive(this.lab_time, true);


			// With an expiry the countdown text is filled at once, and an already expired item
			// sets isExpire, which hides the equip button in UpdateBtnGroup.
			if (this._pGoodsInfo != null && _pGoodsInfo.expire != 0)
			{
				this.CountDown();

				long result = _pGoodsInfo.expire - ServerTime.Instance.Timestamp;

				if (result <= 0)
				{
					isExpire = true;
				}
			}
			else
			{
				
				// Without an expiry, the duration comes from the item record named by the config's
				// source field, whose value is read as hours: "24" gives 86400 seconds.
				var itemID = uint.Parse(this._equipVo.source);

				var vo = BaseDataMgr.instance.GetDataById<SysItemVo>(itemID);

				var seconds = int.Parse(vo.value) * 60 * 60;
				
				this.lab_time.text = string.Format(LanguageManager.GetWord ("EquiptTipsView_5700") , TimeUtil.GetTimeMmss2(seconds));
			}
		}
		else
		{
			// Other types put job and slot back at y 87.1 and show level instead of time.
			this.lab_job.transform.localPosition = new Vector3(-140.9f, 87.1f, 0);
			this.lab_parts.transform.localPosition = new Vector3(68, 87.1f, 0);
			
			NGUITools.SetActive(this.lab_lv, true);
			NGUITools.SetActive(this.lab_time, false);
		}
		
		refine_att = StringUtils.GetArrayStringToInt2(_equipVo.refine_att);

		var color = GoodsConst.ConvertColorFormat(this._equipVo.color, true);

        this.lab_quality.text = this._equipVo.grade + LanguageManager.GetWord("EquiptTipsView_5800");

        // Job 0 shows the any-job text; otherwise the job name is coloured 5e4641 when it matches
        // the player's job and red when it does not.
        if (this._equipVo.job == 0)
        {
            this.lab_job.text = LanguageManager.GetWord("EquiptTipsView_2900");
        }
        else
        {
			this.lab_job.text = LanguageManager.GetWord("EquiptTipsView_3000") + string.Format(_equipVo.job == MeVo.instance.job ? "[5e4641]{0}[-]" : "[ff0000]{0}[-]", PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)this._equipVo.job));
        }
		
		this.lab_parts.text = LanguageManager.GetWord("EquiptTipsView_3100") + GoodsConst.GetEquipPosName(this._equipVo.pos);

		this.lab_lv.text = LanguageManager.GetWord("EquiptTipsView_3600") + this._equipVo.lvl;
        
        this.lab_lv.color = ColorConst.Color1_color;
        // The level text turns red when the required level is above the player's level.
        if (_equipVo.lvl > MeVo.instance.Level)
        {
            lab_lv.color = ColorConst.red;
        }
        InitAttr();
		
		UpdateBtnGroup();
		
		this.item.setTipsActive(false);
        
        // With a goods record, the icon shows that instance; otherwise it is built from the config
        // id with instance id 0, and its record is adopted for the name below.
        if (this._pGoodsInfo != null)
        {
			this.item.setGoods(this._pGoodsInfo.goodsId, this._pGoodsInfo.id, true);
        }
        else
        {
			this.item.setGoods(_goodsId, 0, true);
            _pGoodsInfo = this.item.GoodsInfo;
        }
        
        this.lab_name.text = string.Format(color, VoUtils.GetEquipNameShow(_pGoodsInfo));

		this.item.updateGoodsSprite(true);
		
        this.item.SetBind(bind);
		
		this.item.setMaskColor(Color.white);

        // Starts the global-click coroutine through CoroutineManager.
        CoroutineManager.StartCoroutine(AddGlobalClick(), true);

        

        // In compare mode the close button is hidden for the equipped item, so only the other
        // tooltip of the pair offers it.
        if (btn_close != null)
        {
            //这里需要处理隐藏背包中的按钮为特殊处理，不能反关闭逻辑做特殊处理
            if(this.State == EquiptTipsState.BagShowCompare && this.isEquiped == true)
            {
                btn_close.SetActive(false);
            }
			else
			{
				btn_close.SetActive(true);
			}
            
        }

		// The callback is set to null after running so it cannot fire again on a later open.
		if (this.openCallBack != null)
		{
			this.openCallBack();

			this.openCallBack = null;
		}

    }

    /// <summary>
    /// 重新计算界面位置
    /// </summary>
    public override void SelfAdaptive()
    {
		// Fixed offsets per state; states not listed here use the base adaptive position.
		if (this.State == EquiptTipsState.BagShowCompare)
        {
			if (rightOrleft == 0)
			{
				transform.localPosition = new Vector3(0, 0, 0);
			}
			else if (rightOrleft == 1)
			{
				transform.localPosition = new Vector3(76, 0, 0);
			}
        }
        else if (this.State == EquiptTipsState.BagShow)
        {
            transform.localPosition = new Vector3(-276, 0, 0);
        }
        else if (this.State == EquiptTipsState.EquipListShow || this.State == EquiptTipsState.NoBtns)
        {
            transform.localPosition = new Vector3(-130, 0, 0);
        }
        else
        {
            base.SelfAdaptive();
        }
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    /// <param name="e">去掉的对象</param>
    private void OnGlobalClickHandler(GameObject e)
    {
		// Ignored while closed or for a null target; a click outside this view closes it unless a
		// guide is showing, and any other click re-arms the listener.
		if (!IsOpened || e == null)
        {
            return;
        }
        
        if (!CommonMode.IsChild(this.gameObject, e) && !Singleton<com.game.module.Guide.GuideModel>.Instance.IsShowGuide)
        {
            CloseView();
        }
        else
        {
            CoroutineManager.StartCoroutine(AddGlobalClick(), true);
        }
    }

    /// <summary>
    /// 添加全局点击
    /// </summary>
    private IEnumerator AddGlobalClick()
    {
       yield return 3f;
    }

    /// <summary>
    /// 更新按钮组
    /// </summary>
    public void UpdateBtnGroup()
    {
        // Every button is hidden first, so each branch below only turns on what it needs.
        HideBtns();
		
		NGUITools.SetActive(lab_cur, false);

        if (this.State == EquiptTipsState.NoBtns)
        {
            checkBtns();
            return;
        }

        //翅膀
        if (this._equipVo.type == (int)BagCellType.WING)
        {
            // The wing button closes every view and opens the wing page of OutLookView; it is only
            // queued here and shown by ShowFuncBtns.
            this.AddFuncBtns(LanguageManager.GetWord ("EquiptTipsView_3800"), (o) =>
            {
                ViewManager.CloseAllView(false,null);

                Singleton<OutLookView>.Instance.OpenWing();
            });
			
            State = EquiptTipsState.FuncBtns;
        }
		//水晶
		else if (this._equipVo.type == (int)BagCellType.MAGIC)
		{
			this.AddFuncBtns(LanguageManager.GetWord ("Equip.BtnUp") , (o) =>
			                 {
				
				ViewManager.CloseAllView(false, null);
			                 	
				Singleton<ExchangeView>.Instance.OpenViewFromBag(1);
            });
			
			State = EquiptTipsState.FuncBtns;
		}
        else if (this._equipVo.type == (int)BagCellType.GODTRAINEQUIP)
        {
            // For GODTRAINEQUIP the queued button is added unless the item is equipped and shown
            // in compare mode; equip needs the item unequipped and not expired, and colour 4 or
            // higher adds the show button.
            if ((this.isEquiped == false) ||
                (this.isEquiped && State != EquiptTipsState.BagShowCompare))
            {
                this.AddFuncBtns(LanguageManager.GetWord("EquiptTipsView_5900"), (o) =>
                {
                    // Goods id and expiry are read before CloseAllView runs, so the opened tip
                    // does not depend on this view's fields afterwards.
                    uint goodid = this._goodsId;

                    uint overdue = this._pGoodsInfo != null ? this._pGoodsInfo.expire : 0;

                    ViewManager.CloseAllView(false, null);

                    Singleton<ShouHuExpireTip>.Instance.OpenView(goodid, overdue);
                });

                this.btn_equip.SetActive(this.isEquiped == false && isExpire == false);

                if (this._equipVo.color >= 4)
                {
                    this.btn_show.SetActive(true);
                }
            }

            // ShowFuncBtns only works in FuncBtns state, so compare mode switches to it briefly
            // and then restores BagShowCompare, which SelfAdaptive and CloseView still need.
            if (State == EquiptTipsState.BagShowCompare)
            {

                this.State = EquiptTipsState.FuncBtns;

                this.ShowFuncBtns();

				checkBtns();
                
                this.State = EquiptTipsState.BagShowCompare;

                return;
            }
            else
            {
                this.State = EquiptTipsState.FuncBtns;

                this.BtnGrid.Reposition();
            }
        }
		
		// Wing, magic and, outside compare mode, GODTRAINEQUIP items end here with only their
		// queued buttons.
		if (State == EquiptTipsState.FuncBtns)
		{
			this.ShowFuncBtns();
			
			checkBtns();
			
			return;
		}
		
        // Identify only applies to common equipment that can be identified and is not yet
        // identified; it replaces the state-based buttons below.
        bool isCanIdentify = IdentifyPGoods.CanIdentify(_pGoodsInfo) && !IdentifyPGoods.IsIdentify(_pGoodsInfo);
		
		bool isCommonEquip = GoodsConst.IsCommonEquip(this._pGoodsInfo.goodsId);
        if (isCanIdentify && isCommonEquip)
        {
            this.btn_identify.SetActive(true);
        }
        else
        {
            // Compare mode offers equip only for an unequipped, unexpired item and marks an
            // equipped one with lab_cur; BagShow always offers equip; EquipListShow offers
            // strengthen for common equipment.
            switch (this.State)
            {
                case EquiptTipsState.BagShowCompare:
                    this.btn_equip.SetActive(this.isEquiped == false && isExpire == false);
                    NGUITools.SetActive(lab_cur, isEquiped);
                    break;

                case EquiptTipsState.BagShow:
                    this.btn_equip.SetActive(true);
                    break;

                case EquiptTipsState.EquipListShow:
                    if (isCommonEquip)
                    {
                        this.btn_streng.SetActive(true);
                    }
                    break;
            }

            this.BtnGrid.Reposition();

            // The show button needs colour 4 or higher, a slot other than 12 or 13, and lab_cur
            // hidden, so it never appears on an equipped item in compare mode.
            if (this._equipVo.color >= 4 && this._equipVo.pos != 13
				&& !lab_cur.gameObject.activeSelf && this._equipVo.pos != 12)
            {
                this.btn_show.SetActive(true);
            }
        }

		// Auction is offered for unbound goods whose config lists at least one auction type.
		btn_auction.SetActive(_pGoodsInfo.bind == 0 && _equipVo.auction_type.Length>0);
		
        checkBtns();
		
		// BtnGrid is the UIGrid on the same object as the btnGrid creator; both are repositioned
		// after the buttons change.
		BtnGrid.Reposition();

		btnGrid.Reposition();
    }

    /// <summary>
    /// Shows the right-hand button background if any child of the grid is active, checking from the
    /// last child; with none active it hides the background.
    /// </summary>
    private void checkBtns()
    {
        for (int i = btnGrid.transform.childCount - 1; i > -1; --i)
        {
            if (btnGrid.transform.GetChild(i).gameObject.activeSelf)
            {
                FindChild("right_background").SetActive(true);
                return;
            }
        }
        BtnGrid.Reposition();
        FindChild("right_background").SetActive(false);
    }

    /// <summary>
    /// Deactivates every child of the grid, pooled and fixed buttons alike, then repositions.
    /// </summary>
    private void HideBtns()
    {
		for (int i = btnGrid.transform.childCount - 1; i > -1; --i)
        {
            btnGrid.transform.GetChild(i).gameObject.SetActive(false);
        }

        BtnGrid.Reposition();
    }

	/// <summary>
	/// Returns the active button whose label text equals str, searching from the last child, so
	/// with duplicate labels the later child wins; returns null when none match.
	/// </summary>
	public Button GetActiveBtnByLabel(string str)
	{
		for (int i = btnGrid.transform.childCount - 1; i > -1; --i)
		{
			GameObject btn = btnGrid.transform.GetChild(i).gameObject;
			
			if (!btn.activeSelf)
			{
				continue;
			}
			
			Button temp = btn.GetComponent<Button>();
			
			if(temp == null)
			{
				continue;
			}
			
			if(temp.label.text == str)
			{
				return temp;
			}
		}
		
		BtnGrid.Reposition();
		
		return null;
	}
	
    /// <summary>
    /// Queue of label and click-handler pairs waiting to become pooled buttons.
    /// </summary>
    List<com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate>> funcBtnsData = new List<com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate>>();

    /// <summary>
    /// 添加功能按钮
    /// </summary>
    /// <param name="lab">文本</param>
    /// <param name="handler">回调</param>
    public void AddFuncBtns(string lab, UIWidgetContainer.VoidDelegate handler)
    {
        // Entries pile up until ShowFuncBtns runs in FuncBtns state, so callers can add buttons
        // before the view opens.
        com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate> t = new com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate>(lab, handler);

        funcBtnsData.Add(t);
    }

    /// <summary>
    /// 显示功能按钮
    /// </summary>
    private void ShowFuncBtns()
    {
        // Outside FuncBtns state nothing is shown and the queue is kept for a later call.
        if (funcBtnsData.Count == 0 || State != EquiptTipsState.FuncBtns)
        {
            return;
        }

        for (int i = 0; i < funcBtnsData.Count; i++)
        {
            com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate> t = funcBtnsData[i];

            // Pool item i is reused in place, and its label and click handler are replaced by
            // entry i.
            Button btn = btnGrid.GetPoolItem<Button>(i);

            btn.SetActive(true);

            btn.label.text = t.item1;

            btn.onClick = t.item2;
        }

        btnGrid.Reposition();

        // Emptied so the next open does not show these buttons again.
        funcBtnsData.Clear();
    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    private void InitAttr()
    {
        // All optional sections start hidden; each Init call below turns its section back on
        // through SetAttrValue when it produces text.
        temperAttrGo.SetActive(false);
		
		strengthenAttrGo.SetActive(false);
		
		refineAttrGo.SetActive(false);
		
		this.equipSkillGo.SetActive(false);
		
		superAttrGo.SetActive(false);
		
		luckAttrGo.SetActive(false);
		
		refineStarGo.SetActive(false);
		
		// GODTRAINEQUIP items get no refine stars and an empty rebirth label.
		bool isEquit = this._equipVo.type == (int)BagCellType.GODTRAINEQUIP;

		if(!isEquit)
		{
			this.InitRefineStar();
		}
		else
		{
			this.labRefineReborn.text = string.Empty;
		}

		// Must run before the strengthen, temper and refine passes, which read attrDic.
		this.InitBaseAttr();

		bool isWing = this._equipVo.type == (int)BagCellType.WING;

		// Wing, magic and magic-coin types skip strengthen, temper, refine and xilian.
		bool isSpec = false;
		
		switch (_equipVo.type) 
		{
			case (int)BagCellType.WING:
				isSpec = true;
				break;
				
			case (int)BagCellType.MAGIC:
				isSpec = true;
				break;
				
			case (int)BagCellType.MAGICCOIN:
				isSpec = true;
				break;
			}

        // Each fill starts the xilian view at slot 1.
        xilianindex = 1;

		if (!isSpec && !isEquit)
		{
			this.InitStrengthenAttr();
			
			this.InitTemperAttr();
			
			this.InitRefineAttr();
			
			this.InitXiLian();
		}
		else
		{
			xiLianAttrGo.SetActive(false);
			
			xilian=false;
		}

		// GODTRAINEQUIP reuses the strengthen section to show the config description under title
		// 6000.
		if (!isEquit)
		{
			this.InitEquipSkill();
			
			this.InitLuckAttr();
			
			this.InitSuperAttr();
		}
		else
		{
			SetAttrValue(this.strengthenAttrGo, ColorConst.Color1Text(this._equipVo.desc), LanguageManager.GetWord ("EquiptTipsView_6000"));
		}
		
		// Even when xilian data exists, the section stays hidden in compare mode or without slot
		// data.
		if (xilian)
		{
			if (this.State == EquiptTipsState.BagShowCompare || this._equipPos == null)
			{
				xiLianAttrGo.SetActive(false);
			}
			else
			{
				xiLianAttrGo.SetActive(true);
			}
		}
		
		// Fight point from GoodsConst using the goods, its slot and isOther; it is also exposed
		// through the public FightPoint field.
		FightPoint = GoodsConst.CalcEquipFightPoint(_pGoodsInfo, this._equipPos, null, this.isOther);
		
		this.lab_fightPoint.text = LanguageManager.GetWord("EquiptTipsView_3900") + FightPoint;

		// Reset the scroll first, then let the table restack after the sections were toggled.
		scrollView.ResetPosition();
		table.Reposition();
    }

    public uint FightPoint = 0;

    /// <summary>
    /// 初始化基础属性
    /// </summary>
    private void InitBaseAttr()
    {
        // Text is built one line per attribute, each ending in "\n", and the final newline is
        // removed before display.
        string attrValue = string.Empty;
		
		if (this._equipVo == null)
		{
			return;
		}
		
		bool isWing = this._equipVo.type == (int)BagCellType.WING;
		
		bool isFull = false;
		
		attrDic.Clear();
		
		// Wing attributes come from the first equip entry's wingAttr list; Dictionary.Add throws
		// on a repeated key.
		if (isWing) 
		{
			isFull = true;
			
			PKeyValue[] value = this._pGoodsInfo.equip[0].wingAttr.ToArray();
			
			foreach (var data in value)
			{
				attrDic.Add((PropertyConst)data.key, (int)data.val);
			}
		} 
		else if (_equipVo.type == (int)BagCellType.MAGIC)
		{
			isFull = true;
			
			attrValue = GoodsConst.GetAmuletPropertyDesc(this._equipVo, "[5e4641]{0}[-]" + AttrGap + "[1aba00]{1}[-]\n");
		}
		else 
		{
			attrDic = GoodsConst.GetEquipProperty(this._pGoodsInfo);
		}
		
		foreach (PropertyConst key in attrDic.Keys)
        {
			// Zero values and the min/max attack keys are skipped here; the attack pairs are shown
			// as one range line below.
			if (attrDic[key] == 0
				|| key == PropertyConst.att_p_max
				|| key == PropertyConst.att_p_min
				|| key == PropertyConst.att_m_max
				|| key == PropertyConst.att_m_min
				|| key == PropertyConst.att_max
				|| key == PropertyConst.att_min)
			{
                continue;
            }

			attrValue +=  string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(key, false) + AttrGap) + ColorConst.BlueText3(attrDic[key].ToString()) + "\n";
        }
		
		string mainAtt = string.Empty;
		
		if (!isFull) 
		{
			// Physical range wins over magic range; p_min 120 and p_max 150 give "name：120-150" as
			// the first line. The indexer needs these keys present in attrDic.
			if (attrDic[PropertyConst.att_p_max] != 0 || attrDic[PropertyConst.att_p_min] != 0)
			{
				mainAtt = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + AttrGap) + ColorConst.BlueText3(attrDic[PropertyConst.att_p_min] + "-" + attrDic[PropertyConst.att_p_max]);
			}
			else if (attrDic[PropertyConst.att_m_max] != 0 || attrDic[PropertyConst.att_m_min] != 0)
			{
				mainAtt = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + AttrGap) + ColorConst.BlueText3(attrDic[PropertyConst.att_m_min] + "-" + attrDic[PropertyConst.att_m_max]);
			}
		}
		else if (isWing)
		{
			// Wings show att_max as a single value and append the current wing level from
			// WingMode.
			mainAtt = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(PropertyConst.att_max, true) + AttrGap) + ColorConst.BlueText3(attrDic[PropertyConst.att_max].ToString());
			
			attrValue += string.Format("[5e4641]{0}[-]", LanguageManager.GetWord ("EquiptTipsView_4000") + AttrGap + Singleton<WingMode>.Instance.wingInfo.level);
		}
		
		if (!string.IsNullOrEmpty(mainAtt))
		{
			attrValue = mainAtt + "\n" + attrValue;
		}
		
		
		// GODTRAINEQUIP appends its equipment skill description when the skill record exists.
		if (_equipVo.type == (int)BagCellType.GODTRAINEQUIP) 
		{
			SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)_equipVo.equip_skill);
			
			if (vo != null) 
			{
				attrValue += ColorConst.BlueText3(vo.desc);
			}
		}
		
		SetAttrValue(baseAttrGo, SubStringEndBr(attrValue));
    }
	
	/// <summary>
	/// 初始化插槽属性
	/// </summary>
	private void InitInsertAttr()
	{
		string attrValue = string.Empty;
		
		Dictionary<PropertyConst, int> dic = Singleton<RuneMode>.Instance.getEquiptGemProperDic(this._equipPos);
		
		if (dic.Count > 0)
		{
			foreach (PropertyConst key in dic.Keys)
			{
				if (dic[key] == 0)
				{
					continue;
				}
				
				attrValue += string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(key, false) + AttrGap) + ColorConst.BlueText3(dic[key].ToString()) + "\n";
			}
		}
		
		SetAttrValue(insertAttrGo, SubStringEndBr(attrValue));
	}

	/// <summary>
	/// 回火属性信息
	/// </summary>
	private void InitTemperAttr() 
	{
		// Percentage and fixed temper values are summed separately over the first equip entry's
		// temper list.
		string attrValue = string.Empty;

        uint perAttr = 0;
        uint fixedAttr = 0;

		foreach (PTemper tempPTemper in _pGoodsInfo.equip[0].temper)
		{
			if (tempPTemper.isPerc)
            {
                perAttr += tempPTemper.val;
            }
            else
            {
                fixedAttr += tempPTemper.val;
            }
		}
        // The section is shown only when the percentage sum is positive.
        if( perAttr <= 0)
        {
            //没有回火记录
            temperAttrGo.SetActive(false);
            return;
        }

		temperAttrGo.SetActive(true);

		// Strengthen bonus added to each base value before applying the percentage.
		int strenAtt = Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo,this._equipPos);

		foreach (PropertyConst key in attrDic.Keys)
		{
			
			if (attrDic[key] == 0
				|| key == PropertyConst.att_p_max
				|| key == PropertyConst.att_p_min
				|| key == PropertyConst.att_m_max
				|| key == PropertyConst.att_m_min
				|| key == PropertyConst.att_max
				|| key == PropertyConst.att_min)
			{
				
				continue;
			}
			
			// perAttr is in hundredths of a percent: base 200 plus strengthen 50 at perAttr 1500
			// gives (int)(250 × 0.15) = 37, shown as "+15%（+37）".
			int value2=(int)((attrDic[key]+strenAtt)* ((float)perAttr / 10000));

			attrValue += string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(key, false) + AttrGap) + ColorConst.BlueText3(string.Format("+{0}%（+{1}）", perAttr / 100f, value2)) + "\n";
		}

		// When the item has a physical or magic range, the accumulated lines are replaced by one
		// line computed from the range maximum.
		if (attrDic[PropertyConst.att_p_max] != 0 || attrDic[PropertyConst.att_p_min] != 0)
        {
			int value2=(int)((attrDic[PropertyConst.att_p_max]+strenAtt)* ((float)perAttr / 10000));
            attrValue = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + AttrGap) + ColorConst.BlueText3(string.Format("+{0}%（+{1}）", perAttr / 100f,value2));
        }
		else if (attrDic[PropertyConst.att_m_max] != 0 || attrDic[PropertyConst.att_m_min] != 0)
		{
			int value2=(int)((attrDic[PropertyConst.att_m_max]+strenAtt)* ((float)perAttr / 10000));
			attrValue = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + AttrGap) + ColorConst.BlueText3(string.Format("+{0}%（+{1}）",perAttr/100f, value2));
		}
		SetAttrValue(temperAttrGo, SubStringEndBr(attrValue));
	}
    /// <summary>
    /// 精炼属性信息
    /// </summary>
    private void InitRefineAttr()
    {
		// Refine bonuses come from RefineMode only when slot data exists; a key is listed only if
		// its base value in attrDic is positive, and the indexer needs the key present.
		string attrValue = string.Empty;
		
		int refineLv = 0;
		
		if(_equipPos != null)
		{
			refineLv = (int)this._equipPos.refine;
			
			var dic = Singleton<RefineMode>.Instance.GetAttrAddByPGoods(_goodsId,this._equipPos);
			
			foreach (PropertyConst key in dic.Keys)
			{
				if (attrDic[key] <= 0)
				{
					continue;
				}

                attrValue += string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(key, false) + AttrGap) + ColorConst.BlueText3("+" + dic[key]) + "\n";
				
			}
		}
		
		SetAttrValue(refineAttrGo, SubStringEndBr(attrValue));
    }
	/// <summary>
	/// 设置婚戒信息
	/// </summary>
	private void InitMarryRingStrengthenAttr()
	{
		string attrValue = string.Empty;
		
		PGoods pGoods = null;
		
		if(_equipVo.pos == 13)
		{
			if(roleId == 0||roleId==MeVo.instance.Id)
			{
				pGoods = Singleton<RoleMode>.Instance.getEquipByPos(13,MeVo.instance.EquipSet);
			}
			    
		}
		
		PEquip pEquip=pGoods != null ? pGoods.equip[0]:null;
		
		List<PRingAttr> ringAttr = pEquip != null ? pEquip.ringAttr :null;
		
		//存在强化属性
		if(ringAttr != null && ringAttr.Count>0)
		{
			SortUtils.sortPRingAttrList(ringAttr);
			
			marrryRingStrenAttrGo.SetActive(true);
			
			//以下为强化属性信息
			foreach(var item in ringAttr)
			{
				var attrName=PlayerConst.getPropertyNameById((PropertyConst)item.type,false);
				
				string value=null;
				
				//百分比属性值存在
				if(item.percVal!=0)
				{
					value=VoUtils.GetAttrPercent(item.percVal);
					
					attrValue += string.Format("[5e4641]{0}[-]", attrName + AttrGap) + ColorConst.BlueText3(value)+ "\n";
				}
				//固定属性
				if(item.fixedVal!=0)
				{
					value=item.fixedVal.ToString();
					
					attrValue += string.Format("[5e4641]{0}[-]", attrName + AttrGap) + ColorConst.BlueText3(value)+ "\n";
				}
			}
		}
		
		SetAttrValue(marrryRingStrenAttrGo, SubStringEndBr(attrValue));
	}
    /// <summary>
    /// 强化属性信息
    /// </summary>
    private void InitStrengthenAttr()
    {
		// With slot data, every non-zero, non-range base attribute is listed with the same
		// strengthen bonus from StrengthenMode, and a range weapon's bonus line is placed first;
		// the section title is set to 6100.
		string attrValue = string.Empty;
		
		int strengthenLv = 0;
		
		if(_equipPos != null)
		{
			strengthenLv = this._equipPos.grade;
			
			if(strengthenLv >= 0)
			{
				foreach (PropertyConst key in attrDic.Keys)
				{
					if (attrDic[key] == 0
					    || key == PropertyConst.att_p_max
					    || key == PropertyConst.att_p_min
					    || key == PropertyConst.att_m_max
					    || key == PropertyConst.att_m_min)
					{
						continue;
					}

                    attrValue += string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(key, false) + AttrGap) + ColorConst.BlueText3("+" + Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, _equipPos)) + "\n";
					
				}

                string strAtt = string.Empty;

                if (attrDic[PropertyConst.att_p_max] != 0 || attrDic[PropertyConst.att_p_min] != 0)
                {
                    strAtt = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(PropertyConst.att_p_max, false) + AttrGap) + ColorConst.BlueText3("+" + Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, _equipPos));
                }
                else if (attrDic[PropertyConst.att_m_max] != 0 || attrDic[PropertyConst.att_m_min] != 0)
                {
                    strAtt = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(PropertyConst.att_m_max, false) + AttrGap) + ColorConst.BlueText3("+" + Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, _equipPos));
                }
                if (!string.IsNullOrEmpty(strAtt))
                {
                    attrValue = strAtt + "\n" + attrValue;
                }
			}
		}
		
		SetAttrValue(strengthenAttrGo, SubStringEndBr(attrValue), LanguageManager.GetWord ("EquiptTipsView_6100"));
    }
    /// <summary>
    /// 卓越属性
    /// </summary>
    private void InitSuperAttr()
    {
		
		// Slot 13 shows nothing; goods that cannot be identified show text 5100, identifiable but
		// unidentified goods show 5200, and identified goods list their appraise attributes.
		string attrValue = string.Empty;
		
		if(_equipVo.pos != 13)
		{
			if (this._equipVo != null)
			{
				if (!IdentifyPGoods.CanIdentify(_pGoodsInfo))
				{
					attrValue = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord ("EquiptTipsView_5100"));
				}
				else if (!IdentifyPGoods.IsIdentify(_pGoodsInfo))
				{
					attrValue = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord ("EquiptTipsView_5200"));
				}
				else
				{
                    List<PEquipAppraise> attrs = _pGoodsInfo.equip[0].appraiseAttr;

                    foreach (var item in attrs)
                    {
                        // Percentage values are stored in hundredths: 1234 displays as 12.34%.
                        string value = item.isPerc ? (Math.Round(item.val / 100.0f,2) + "%") : item.val.ToString();

						string attr = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById((PropertyConst)item.type, false) + AttrGap) + ColorConst.BlueText3(value);

                        attrValue += ColorUtils.GetEquipColor(item.color, attr) + "\n";
                    }
				}
			}
		}
		
		SetAttrValue(superAttrGo, SubStringEndBr(attrValue));

    }

	/// <summary>
	/// 洗炼属性信息
	/// </summary>
	private void InitXiLian() 
	{
		//固定显示5条记录
		int cellNum = 5;
		
		// Without slot data the section is left untouched; InitAttr keeps it hidden in that case.
		if (this._equipPos != null) 
		{
			// No polish slots hides the counter, arrows and section, and clears xilian.
			if (this._equipPos.polishAttrs.Count == 0)
			{
				UILabel xilianLab=NGUITools.FindInChild<UILabel>(xiLianAttrGo, "zhuan");
				
				NGUITools.SetActive(xilianLab, false);
				
				leftbutton.SetActive(false);
				
				rightbutton.SetActive(false);
				
				xiLianAttrGo.SetActive(false);
				
				xilian=false;
				
				return;
			}
			polishAttrs = _equipPos.polishAttrs;
			
			// Clamps the requested slot to 1..count: with 3 slots, 4 becomes 3 and 0 becomes 1;
			// slots are matched by their slot field through GetCurSlot, not by list position.
			if (xilianindex > polishAttrs.Count)
			{
                xilianindex = polishAttrs.Count;
			}
			else if (xilianindex < 1)
			{
				xilianindex = 1;
			}
			
			UILabel xilianCountLab = NGUITools.FindInChild<UILabel>(xiLianAttrGo, "zhuan");
			
			xilianCountLab.text = string.Format(LanguageManager.GetWord ("EquiptTipsView_6200") , xilianindex);
			
			int emptyNum = 0;
			
			// Five labels Attrs/zhuan1..zhuan5 show the slot's polish entries; an entry beyond the
			// list or with id 0 gives an empty line and counts toward emptyNum.
			for (int i = 0; i < cellNum; i++)
			{
				string attrValue=string.Empty;
				
				string index = "zhuan" + i;
				
				PPolish polishAttr = GetCurSlot(xilianindex);
				
				if(polishAttr==null)
				{
					continue;
				}
				
				if (i >= polishAttr.polish.Count || polishAttr.polish[i] == 0)
				{
					attrValue = string.Empty;
				}
				else 
				{
					SysPolishVo vo;
					
					attrValue = GetPropertyString(polishAttr.polish[i], out vo);
				}
				
				string _index = (i + 1).ToString();
				
				UILabel xilianSlotLab = NGUITools.FindInChild<UILabel>(xiLianAttrGo, "Attrs/zhuan" + _index);
				
				xilianSlotLab.text = attrValue;
				
				if (string.IsNullOrEmpty(attrValue))
				{
					emptyNum += 1;
				}
			}
			
			//如果最后一条记录为空，顺移到前一条
			if (polishAttrs.Count > 1 & emptyNum == cellNum)
			{
				xilianindex = polishAttrs.Count - 1;
				
				xilianCountLab.text = string.Format(LanguageManager.GetWord ("EquiptTipsView_6300") , xilianindex);
				
				for (int i = 0; i < cellNum; i++)
				{
					string attrValue=string.Empty;
					
					string index = "zhuan" + i;
					
					PPolish polishAttr = GetCurSlot(xilianindex);
					
					if(polishAttr==null)
					{
						continue;
					}
					
					if (i >= polishAttr.polish.Count || polishAttr.polish[i] == 0)
					{
						attrValue = string.Empty;
					}
					else 
					{
						SysPolishVo vo;
						
						attrValue = GetPropertyString(polishAttr.polish[i], out vo);
					}
					
					string _index = (i + 1).ToString();
					
					UILabel xilianSlotLab = NGUITools.FindInChild<UILabel>(xiLianAttrGo, "Attrs/zhuan" + _index);
					
					xilianSlotLab.text = attrValue;
				}
			}
			
			//大于一个洗炼属性的时候，有箭头可以点击，并且有“属性（1/5）”显示
			if (polishAttrs.Count > 1)
			{
				NGUITools.SetActive(xilianCountLab, true);

				leftbutton.SetActive(true);

				rightbutton.SetActive(true);
				
				NGUITools.FindChild(xiLianAttrGo, "Attrs").transform.localPosition = new Vector3(25, -72, 0);
			}
			else 
			{
				NGUITools.SetActive(xilianCountLab, false);
				
				leftbutton.SetActive(false);
				
				rightbutton.SetActive(false);
				
				NGUITools.FindChild(xiLianAttrGo, "Attrs").transform.localPosition = new Vector3(25, -16, 0);
			}
			
			
			//界面调整
			if (emptyNum == cellNum && polishAttrs.Count == 1)
			{
				xiLianAttrGo.SetActive(false);
				
				xilian=false;
			}
			else
			{
				xilian=true;
			}
		}
	}
	
	/// <summary>
	/// Linear search of the slot list by slot number; returns null when no entry has that number.
	/// </summary>
	private PPolish GetCurSlot(int index)
	{
		foreach (var item in _equipPos.polishAttrs)
		{
			if (index == item.slot)
			{
				return item;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 洗炼向左
	/// </summary>
	/// <param name="go"></param>
	private void OnLeftClick(GameObject go)
	{
		// Steps back one slot; InitXiLian clamps it, so clicking left at slot 1 gives 0, which is
		// drawn as slot 1 again.
		AddSlot("left");
		
		InitXiLian();
	}
	
	/// <summary>
	/// 洗炼向右
	/// </summary>
	/// <param name="go"></param>
	private void OnRightClick(GameObject go)
	{
		// Steps forward one slot; beyond the last slot InitXiLian clamps it back to the count.
		AddSlot("right");
		
		InitXiLian();
	}
	
	/// <summary>
	/// 洗炼slot查找
	/// </summary>
	/// <param name="str"></param>
	private void AddSlot(string str)
	{
		// Any string other than "left" moves forward.
		if (str == "left")
		{
			xilianindex--;
		}
		else 
		{
			xilianindex++;
		}
	}
	
	/// <summary>
	/// 获取洗炼属性及slot格式化描述
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	private string GetPropertyString(uint id, out SysPolishVo vo)
	{
		// Formats one polish entry through text 6400 with the attribute text, star count and
		// colour tag, where a white tag becomes 8b7560; a colour of 1 uses ColorStrings[0].
		try
		{
			vo = BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
			
			string propertyText = PlayerConst.getPropertyNameById((PropertyConst)vo.attr, false);
			
			propertyText = string.Format(LanguageManager.GetWord ("EquiptTipsView_6400"), VoUtils.RoleAttrFormat((PropertyConst)vo.attr, vo.value, false, true, true,"：","","") , vo.star, ColorUtils.ColorStrings[vo.color - 1] == "[FFFFFF]" ? "[8b7560]" : ColorUtils.ColorStrings[vo.color - 1]);
			
			return propertyText;
		}
		catch 
		{
			// Any exception, such as a missing record or an out-of-range colour, gives a single
			// space, which InitXiLian does not count as an empty line.
			vo = null;
			
			return " ";
		}
	}

	#region 装备技能

	/// <summary>
	/// 装备技能
	/// </summary>
	private void InitEquipSkill()
	{
		// A skill id above zero shows "name：description"; otherwise placeholder 5300 is shown;
		// slot 13 clears the text so the section hides.
		string attrValue=string.Empty;

		HaveEquiptSkill = false;

		var equipId = VoUtils.GetEquiptSkillID(this._pGoodsInfo);

		if (equipId > 0)
		{
			HaveEquiptSkill = true;

			var skillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo(equipId);

			attrValue = string.Format(skillBaseVo.name + AttrGap + skillBaseVo.desc);
		}
		else
		{
			attrValue = string.Format("[8b7560]{0}[-]",LanguageManager.GetWord ("EquiptTipsView_5300"));
		}

		if (this._equipVo.pos == 13)
		{
			attrValue = string.Empty;
		}
		
		SetAttrValue(equipSkillGo, SubStringEndBr(attrValue));
	}
	
	#endregion
	#region 幸运属性

	/// <summary>
	/// 幸运属性
	/// </summary>
	private void InitLuckAttr() 
	{
		// Shown only for slot data with pos 1; Update calls this every second as well as during
		// InitAttr.
		bool canShow = this._equipPos != null && this._equipPos.pos == 1;
		
		if (canShow) 
		{
			string luckValue=string.Empty;

			byte luck = _equipPos.luck;

            float luckExp = _equipPos.luckExp;

			byte _luck = luck;

			// Values above 100 are shown under label 6500 as 100 − luck, so luck 105 appears as
			// -5; others show the raw value under 6600.
			if (luck > 100)
			{
				luckValue = string.Format("[5e4641]{0}[-]",LanguageManager.GetWord ("EquiptTipsView_6500")) + ColorConst.BlueText3(100 - luck + "\n");
				
			}
			else
			{
				luckValue = string.Format("[5e4641]{0}[-]",LanguageManager.GetWord ("EquiptTipsView_6600")) + ColorConst.BlueText3(luck.ToString()) + "\n";
			}
			
			
			SetAttrValue(luckAttrGo, luckValue);
		}
		
		luckAttrGo.SetActive(canShow);
	}
#endregion
    /// <summary>
    /// 设置属性值
    /// </summary>
    /// <param name="go">母体对象</param>
    /// <param name="title">名称</param>
    /// <param name="value">对应值</param>
    private void SetAttrValue(GameObject go, string value,string title="")
    {
        // The title is written only when one is passed and the label exists.
        var lab_value = NGUITools.FindInChild<UILabel>(go, "lab_value");
        
        lab_value.text = value;
		
		if (!string.IsNullOrEmpty(title))
		{
			var lab_title = NGUITools.FindInChild<UILabel>(go, "title");
			
			if(lab_title != null)
			{
				lab_title.text = title;
			}
		}

		// For wing and magic items a fixed set of sections is hidden whatever go is; other types
		// show go only when its text is not empty.
		if (this._equipVo.type == (int)BagCellType.WING || this._equipVo.type == (int)BagCellType.MAGIC)
		{
			refineStarGo.SetActive(false);
			
			equipSkillGo.SetActive(false);
			
			refineAttrGo.SetActive(false);
			
			temperAttrGo.SetActive(false);
			
			strengthenAttrGo.SetActive(false);
			
			superAttrGo.SetActive(false);
			
			luckAttrGo.SetActive(false);
		}
		else
		{
			go.SetActive(!string.IsNullOrEmpty(value));
		}
        
    }

    /// <summary>
    /// 降字符串末尾换行符
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private string SubStringEndBr(string str)
    {
        // Removes one trailing newline: "a\nb\n" becomes "a\nb"; strings of length 1, even "\n",
        // come back unchanged.
        if (!string.IsNullOrEmpty(str) && str.Length > 1)
        {
            char c = str[str.Length - 1];
            if (c.Equals('\n'))
            {
                return str.Substring(0, str.Length - 1);
            }
        }

        return str;
    }

    /// <summary>
	/// view打开接口
	/// </summary>
	/// <param name="equip">pgoods vo 数据 </param>
	/// <param name="state0"> 类型状态</param>
	public void OpenViewByVo(PGoods equip, EquiptTipsState state, PopupRule rule = PopupRule.A_AutoRule, GameObject container = null, ulong roleId = 0, bool isChatShow = false, PEquipPos equipPos = null, int rightOrleft = 0,bool isOther = false,bool IsShowFinalPower = false)
    {
		// Reopening while open clears the previous per-open data first.
		if (IsOpened)
        {
            ClearData();    // 保证重复打开回先将数据清除
        }
		this.rightOrleft = rightOrleft;

        this.IsShowFinalPower = IsShowFinalPower;

		// Config looked up by goods id only to turn off final power for pos 14; the full record is
		// loaded again on open.
		SysEquipVo _vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
		
        if(_vo.pos == 14)
        {
            this.IsShowFinalPower = false;
        }

		popupRule = rule;
		_pGoodsInfo = equip;
		_equipPos = equipPos;
		
		this.isOther = isOther;
		
		// Without given slot data, it is taken from RoleMode using the first equip entry's
		// position.
		if(this._equipPos == null && equip.equip != null && equip.equip.Count > 0)
		{
			_equipPos = Singleton<RoleMode>.Instance.GetEquipPos(equip.equip[0].pos);
		}
		
        _goodsId = _pGoodsInfo.goodsId;
        State = state;
        this.roleId = roleId;
        this.isChatShow = isChatShow;

        // 设置坐标
        if (container != null)
        {
            // The container's world position becomes the click position for placement.
            SetClickWorldPos(container.transform.position.x, container.transform.position.y);
        }

		this.bind = equip.bind;

		// Equipped when RoleMode finds this instance id among the equipped items.
		this.isEquiped = Singleton<RoleMode>.Instance.getEquipById(this._pGoodsInfo.id) ==null ? false : true;

        // Called last, after every field the open path reads has been set.
        this.OpenView();
    }

	/// <summary>
	/// Can be called while the view is open; the icon is updated at once if it exists.
	/// </summary>
	public void SetBind(byte bind)
    {
        this.bind = bind;

        if (item != null)
        {
            item.SetBind(bind);
        }
    }

    /// <summary>
    /// view打开接口
    /// </summary>
    /// <param name="goodsId">物品id</param>
    /// <param name="state">类型状态</param>
    public void OpenViewById(uint goodsId, EquiptTipsState state, PopupRule rule = PopupRule.A_AutoRule, GameObject container = null, PEquipPos equipPos = null)
    {
        // Builds a goods record from the config id with zeroed fields, then opens it with default
        // owner and side, forwarding the current isOther value.
        _pGoodsInfo = GoodsConst.BuildEquipPGoodsInfo(goodsId, 0, 0, null);
        OpenViewByVo(_pGoodsInfo, state, rule, container,0,false,equipPos,0,isOther);
    }

    /// <summary>
    /// 获取界面宽度
    /// </summary>
    /// <returns>宽度</returns>
    public override float GetPanelWidth()
    {
        // Panel width and height come from the background sprite; height adds 50 units.
        return spr_background.width;
    }

    /// <summary>
    /// 获取界面高度
    /// </summary>
    /// <returns>高度</returns>
    public override float GetPanelHeight()
    {
        return spr_background.height + 50;
    }
    #endregion

    #region 按钮事件

    /// <summary>
    /// 装备按钮点击
    /// </summary>
    /// <param name="go">按钮父物体</param>
    private void OnEquipBtnClick(GameObject go)
    {
        // Unbound goods need confirmation 6700 before equipping; the id is kept in a local so the
        // callback uses it. The target set is EquipSetView's current set when that view is open,
        // otherwise the player's.
        if (_pGoodsInfo != null)
        {
            if (_pGoodsInfo.bind == 0)
            {
                uint goodsId = _pGoodsInfo.id;

                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord ("EquiptTipsView_6700"), "OK_CANCEL", delegate()
                {
                    Singleton<Equip1Control>.Instance.requestTakeOnEquip(goodsId, Singleton<GoodsMode>.Instance.GOODS_REPOS, Singleton<EquipSetView>.Instance.IsOpened ? Singleton<EquipSetView>.Instance.curEquipSet : MeVo.instance.EquipSet);

                    this.CloseView();
                });
            }
            else
            {
                Singleton<Equip1Control>.Instance.requestTakeOnEquip(this._pGoodsInfo.id, Singleton<GoodsMode>.Instance.GOODS_REPOS, Singleton<EquipSetView>.Instance.IsOpened ? Singleton<EquipSetView>.Instance.curEquipSet : MeVo.instance.EquipSet);

                this.CloseView();
            }
        }
    }

    /// <summary>
    /// 强化按钮点击
    /// </summary>
    /// <param name="go">按钮父物体</param>
    private void OnStrengBtnClick(GameObject go)
    {
        // Closes every view, then opens guide 227 for slot 13 or guide 2 with the slot preselected
        // in SimpleEquipList.
        ViewManager.CloseAllView(false, null);

        if (_equipVo.pos == 13)
        {
			UIGuideConst.openByUIGuideID(227);
        }
        else
        {
            Singleton<SimpleEquipList>.Instance.preSelectPos = _equipVo.pos;

			UIGuideConst.openByUIGuideID(2, this._equipVo);
        }
    }
    /// <summary>
    /// 鉴定按钮点击
    /// </summary>
    private void OnIdentifyBtnClick(GameObject go)
    {
		// Below the identify open level, shows the level-limit notice and stops.
		SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)OpenLevelType.IDENTIFY);
		
		if (MeVo.instance.Level < vo.lvl)
		{
			OpenLevelLimitManager.CheckOpenState((int)OpenLevelType.IDENTIFY, true);
			
			return;
		}
		
        // Id captured before views close, so the identify view does not read this view's fields
        // afterwards.
        uint goodsid = _pGoodsInfo.id;
        ViewManager.CloseAllView(false,null);

        Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.first, goodsid);
    }

    /// <summary>
    /// 拍卖
    /// </summary>
    /// <param name="go"></param>
    private void OnAuction(GameObject go)
    {
        // Opens the auction with both ids before closing this view and the bag view.
        Singleton<AuctionView>.Instance.OpenView(_pGoodsInfo.goodsId, _pGoodsInfo.id);

        CloseView();

        Singleton<GoodsView>.Instance.CloseView();
    }

    /// <summary>
    /// 展示装备
    /// </summary>
    /// <param name="go">go</param>
    private void OnShowEquip(GameObject go)
    {
        // Guild members pick the world or guild channel from a dialog; players without a guild
        // share to world directly.
        uint goodsId = _pGoodsInfo.id;

        if (MeVo.instance.guildId > 0)
        {
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord ("TrumpInfoView_1700"), LanguageManager.GetWord ("TrumpInfoView_1800"), (() => { Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World); }), LanguageManager.GetWord ("TrumpInfoView_1900"), (() => { Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.Guild); }), LanguageManager.GetWord ("TrumpInfoView_1800"));
        }
        else
        {
            Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World);
        }

    }

    /// <summary>
    /// 点赞按钮按下
    /// </summary>
    private void OnPraiseClick(GameObject go)
    {
        // roleId 0 means the local player; the replacement stays until ClearData.
        if (_pGoodsInfo != null)
        {
            if (roleId  == 0)
            {
                roleId = MeVo.instance.Id;
            }

            Singleton<ChatControl>.Instance.ReqParise(roleId, 1, _pGoodsInfo.id);
        }
    }

    /// <summary>
    /// Runs only once GoodsMode holds a final power for this goods: 5200 against fight point 5000
    /// shows "200" in blue with "updown", and 4800 shows "-200" in red with "updown1".
    /// </summary>
    private void UpdateFinalPowerShow()
    {
		if (Singleton<GoodsMode>.Instance.finalPowerDic.ContainsKey(_pGoodsInfo.id))
        {
            lab_finalpowerLabel.color = Singleton<GoodsMode>.Instance.finalPowerDic[_pGoodsInfo.id] >= MeVo.instance.FightPoint ? ColorConst.BLUE_COLOR3 : ColorConst.RED_COLOR;
			string symbol = Singleton<GoodsMode>.Instance.finalPowerDic[_pGoodsInfo.id] >= MeVo.instance.FightPoint ? "+" : string.Empty;
			int division = (int)Singleton<GoodsMode>.Instance.finalPowerDic[_pGoodsInfo.id] - (int)MeVo.instance.FightPoint;

			if (Singleton<GoodsMode>.Instance.finalPowerDic[_pGoodsInfo.id] >= MeVo.instance.FightPoint)
            {
                spr_jiantou.spriteName = "updown";

                spr_jiantou.transform.localRotation = Quaternion.Euler(0,0,180);
            }
            else
            {
                spr_jiantou.spriteName = "updown1";

                spr_jiantou.transform.localRotation = Quaternion.Euler(0, 0, 180);
            }
			
			lab_finalpowerLabel.text = division.ToString();

        }
    }

    #endregion
    #region Update事件
    /// <summary>
    /// 取消事件更新
    /// </summary>
    public override void CancelUpdateHandler()
    {

        // Unsubscribes the same two handlers that RegisterUpdateHandler adds.
        Singleton<ChatMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;

        Singleton<GoodsMode>.Instance.dataUpdated -= this.DataHanlderGoods;
    }

    /// <summary>
    /// 注册事件更新
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<ChatMode>.Instance.dataUpdatedWithParam += DataHandlerParm;

        Singleton<GoodsMode>.Instance.dataUpdated += this.DataHanlderGoods;
    }

    private void DataHanlderGoods(System.Object sender, int code)
    {
        // On the final-power event the global flag is cleared, and a view hidden in
        // HandleAfterOpenView is shown again, plays its alpha tween forward and fills the gap
        // label.
        if (code == Singleton<GoodsMode>.Instance.UPDATE_FINALPOWER_CLICK)
        {
			Singleton<GoodsMode>.Instance.isShowEquipTips = false;

            if (IsShowFinalPower)
            {
                gameObject.SetActive(true);

                if (gameObject.GetComponent<TweenAlpha>() != null)
                {
                    gameObject.GetComponent<TweenAlpha>().PlayForward();
                }

                UpdateFinalPowerShow();
            }

		}
    }

    private void DataHandlerParm(System.Object sender, int code, System.Object param)
    {
		// The parameter is read as uint[] where p[0] must be 1 and p[1] is the goods id; PRAISE2
		// shows the stored praise + 1, PRAISE reads the refreshed goods record.
		uint[] p = param as uint[];
		
		if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE2 && p[0] == 1)
        {
			if (_pGoodsInfo.id == p[1])
			{
				lab_Prasie.text = (_pGoodsInfo.praise + 1).ToString();
			}
        }
        else if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE && p[0] == 1)
        {
			PGoods pGoods = GoodsConst.GetEquipPGoodsInfoById(p[1]);
			
			if (_pGoodsInfo.id == p[1])
			{
				lab_Prasie.text = pGoods.praise.ToString();
			}
        }
    }
    #endregion
    #region 界面关闭

    /// <summary>
    /// 关闭前处理
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        // Clears per-open data, then asks an IdentifyView open at its first step to select another
        // item.
        ClearData();
        // 判断是否是打开标准界面
        if (Singleton<IdentifyView>.Instance.IsOpened && Singleton<IdentifyView>.Instance.identifyViewType == IdentifyView.IdentifyViewType.first)
        {
            // 换一个
            Singleton<IdentifyView>.Instance.SelectAnotherOne();
        }
    }

    private void ClearData()
    {
        // Resets the per-open fields and returns State to NoBtns; slot data, isOther and the
        // final-power flag keep their values.
        this.openCallBack = null;
        this.isChatShow = false;
        this.roleId = 0;
        this._goodsId = 0;
        this._pGoodsInfo = null;
        this.refine_att = null;
        this.State = EquiptTipsState.NoBtns;
    }
    #endregion

    #region 精炼相关

    /// <summary>
    /// 初始化精炼星星
    /// </summary>
	void InitRefineStar()
	{
		// Wings hide the stars and lift the header labels 10 units; other items show the stars
		// with the labels at the baseline.
		bool isEquip = this._equipVo.type != (int)BagCellType.WING;

		refineStarGo.SetActive(isEquip);

        moveUIlabel(!isEquip);

		if (!isEquip)
		{
			return;
		}
		
		if (_equipPos == null)
		{
			return;
		}

		labRefineReborn.text =  _equipPos.refineGrade == 0 ? string.Empty : string.Format("[5e4641]{0}[-]转", _equipPos.refineGrade);
		
		// Stars show refine mod 12, and a zero remainder becomes a full row only when refine
		// exceeds refineGrade × 12: refine 25 gives 1, refine 24 with grade 1 gives 12, refine 24
		// with grade 2 gives 0.
		int starNumber = (int)(_equipPos.refine % 12);
		
		if (starNumber == 0 && _equipPos.refineGrade * 12 < _equipPos.refine)
		{
			starNumber = 12;
		}

		// The first starNumber stars use "star02", the rest "star01".
		for (int n = 0; n < Stars.Length; n++)
		{
			if (starNumber <= n)
			{
				Stars[n].spriteName = "star01";
			}
			else
			{
				Stars[n].spriteName = "star02";
			}
		}
	}

    /// <summary>
    /// Moves the parts, job and level labels to the stored baseline y, or 10 units above it,
    /// keeping their x.
    /// </summary>
    void moveUIlabel( bool isMove )
    {
        if( isMove )
        {
            for( int i = 0; i < needMoveLableArray.Length; i++ )
            {
                needMoveLableArray[i].transform.localPosition = new Vector3(needMoveLableArray[i].transform.localPosition.x, needMovePiont.y + 10, 0);
            }
        }
        else
        {
            for( int i = 0; i < needMoveLableArray.Length; i++ )
            {
                needMoveLableArray[i].transform.localPosition = new Vector3(needMoveLableArray[i].transform.localPosition.x, needMovePiont.y, 0);
            }
        }
    }

    #endregion

    /// <summary>
    /// Replaces the open tween with CommonMode's alpha tween.
    /// </summary>
    protected override void AddOpenTween()
    {
        this.showTween = Singleton<CommonMode>.Instance.GetOpenViewAlphaTween(this.gameObject);
    }

	/// <summary>
	/// In compare mode closing goes through EquiptTipsCompareView; otherwise the base close runs.
	/// </summary>
	public override void CloseView()
	{
		if (this.State == EquiptTipsState.BagShowCompare)
		{
			Singleton<EquiptTipsCompareView>.Instance.CloseView();
		}
		else
		{
			base.CloseView();
		}
	}

	/// <summary>
	/// Close-button handler with the same compare-mode redirection as CloseView.
	/// </summary>
	public void OnCloseView(GameObject go)
	{
		if (this.State == EquiptTipsState.BagShowCompare)
		{
			Singleton<EquiptTipsCompareView>.Instance.CloseView();
		}
		else
		{
			base.CloseView();
		}
	}

	/// <summary>
	/// Closes through the base class, bypassing the compare-mode redirection.
	/// </summary>
	public void BaseCloseView()
	{
		base.CloseView();
	}

    /// <summary>
    /// NGUITools.SetLayer applies the layer to the object and all its children.
    /// </summary>
    protected void SetToLayerTopUI()
    {
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
    }

    /// <summary>
    /// Moves the whole hierarchy to the Viewport layer.
    /// </summary>
    public void SetToLayerViewport()
    {
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
    }

}
