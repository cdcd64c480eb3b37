/*
 * Shows one mount at a time from the player's mount collection. The player can preview its three
 * grades on a live model, train its four talents, raise its star with materials and optional lucky
 * charms, compose an unowned mount from soul items, and ride or dismount it. UpdateInfo rebuilds
 * mData by merging MountMode's server list with the SysMount table, sorts it and fills the left
 * grid. Picking a row calls OnSlectMountChange, which stores currentMountData and redraws every
 * panel from it. Actions go out as MountControl requests, and results return through the MountMode
 * and GoodsMode events bound in RegisterUpdateHandler. Those events refresh the panels or use
 * vp_Timer to schedule the next automatic step. Init must run before any handler, because every
 * widget and most button delegates are looked up or bound there.
 */
using System;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.Mall;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.game.data;
using com.game.consts;
using UnityEngine;
using Com.Game.Utils;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.module.GetTrumpEffectView;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Mount;
using Assets.Scripts.com.game.module;
using XLua;
using com.game.Public.UICommon;


/// <summary>
/// XLua's Hotfix attribute marks the class so its methods can be replaced by Lua patches at run
/// time; the Stateless flag means the patch functions receive the instance rather than keeping
/// their own per-object Lua state.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
class SingleMountView : BaseView<SingleMountView> {
	
	#region 组件变量
	UILabel labMountName;
	UILabel labLvl;
	UISprite qualifications;
	UILabel qualinLab;
	UISlider expSlider;
	UILabel labSpeed;
	/// <summary>
	/// Four talent sliders found in Init under talents/0 to talents/3; OnSlectMountChange shows a
	/// slider only for an attribute whose third config value is nonzero.
	/// </summary>
	UISlider[] talents;
	UILabel labAttPre;
	/// <summary>
	/// Four attribute rows under evolve_view/attrs, paired index by index with talents and
	/// data.attrs.
	/// </summary>
	UILabel[] attrs;
	/// <summary>
	/// Twelve star sprites, one per star level; indices 4 and 8 use a different sprite in
	/// OnSlectMountChange and are the parents of the two looping effects created in
	/// HandleAfterOpenView.
	/// </summary>
	UISprite[] stars;
	UILabel nextAdd;
	UILabel sRate;
	GameObject modelPoint;
	GameObject have;
	GameObject noHave;
	GameObject tips;
	GameObject tips1;
	GameObject none;
	UIGrid grid;
	public Button btnGet;
	Button btnShow;
	UIToggle autoBuy;
	Button btnEvolution;
	Button btnAutoEvolution;
	Button btn_Stop;
	Button btnOn;
	Button btnOff;
	Button help;
	Button btnFeed;
	Button btnTrain;
	Button btnReborn;
	ItemContainer evolutionItem;
    /// <summary>
    /// SysMount rows with isDouble entries removed in Init; UpdateInfo walks this list to add every
    /// configured mount the player does not yet own.
    /// </summary>
    private List<SysMount> smList;
    //训练vip
    UISprite TrainTips;
    //升星VIp
    UISprite StarTips;
    #endregion
    #region 组件变量   升星预览和训练分页
    public Button btn_preview;
    public Button btn_train;
    public Button btn_evolve;
	#endregion
	#region 自动进阶使用珍稀火精
	UIToggle ckbAutoEvolution;
	/// <summary>
	/// Index 0 is the normal evolve label and index 1 is the label shown while auto evolution runs;
	/// the evolve click handlers compare the button text with index 1 to decide whether a click
	/// means stop.
	/// </summary>
	string[] evolutionBtnLabels;
	/// <summary>
	/// Mount id captured when requsetEvolution starts auto evolution; 0 means none, and
	/// doAutoEvolution stops when the selected mount no longer matches it.
	/// </summary>
	uint curAutoEvolutionMountId;
	/// <summary>
	/// Set in HandleAfterOpenView from the player's vip level being at least 8; the auto-evolution
	/// toggle reverts itself when this is false.
	/// </summary>
	bool canUseAutoEvolution;
	bool isDoingAuto;
	#endregion

	#region 自动使用珍稀火精
	UILabel lbl_zqtsCount;
	UIToggle ckbAutoZqts;
	/// <summary>
	/// Item id counted in the bag for the auto-use toggle; each request needs one of it, which is
	/// why the label shows owned/1.
	/// </summary>
	uint zqtsItemId;
	string zqtsItemName;
	/// <summary>
	/// -1 means the bag has not been counted yet; updateZqtsItem reads the bag once when it sees -1
	/// even with the toggle off.
	/// </summary>
	int ownZqtsCount;
	bool isAutoUseZqts;
	bool isStopAutoUse;
	UILabel labelRebornTip;

	// 视图类型
	GameObject preview_view;
	GameObject train_view;
	GameObject evolve_view;
	GameObject mountHead;
	/// <summary>
	/// Tab last chosen by the player; OnSlectMountChange uses it to reapply the highlight and label
	/// styles after a selection changes.
	/// </summary>
	private CurrentViewType currentViewType;
	UILabel currentPower;
	UILabel nextPower;
	//总战力
	UILabel poweLabel;

	UILabel OnlyOneLabel;

	#endregion

	#region 训练

	/// <summary>
	/// Training rows, one per talent, filled in Init from train_view/train/property/0 to 3; the
	/// four arrays are created with length 4 in the constructor.
	/// </summary>
	UISlider[] slideres;
	UILabel[] lbl_adds;
	UILabel[] lbl_values;
	UILabel[] lbl_title;
	UISprite Uptips;
	UISprite itemIcon;
	UILabel itemName;
	ItemContainer itemObj;
	Button btn_tupo;
    Button btn_save_new;
    Button btn_train_new;
	UILabel trainFull;
	GameObject lb_xiaohaoGo;
	SpinWithMouse spin;

	Button btn_Next;
	Button btn_Previous;
	UIToggle ckbAutoTrain;
	/// <summary>
	/// True while auto training loops; each training result event then schedules AutoTrainEvent
	/// instead of only redrawing.
	/// </summary>
	bool isAutoTrain = false;
	/// <summary>
	/// Mount id of the current selection, 0 before the first one; OnSlectMountChange compares it
	/// with the new id to detect a switch and stop any running auto action.
	/// </summary>
	uint id = 0;
	/// <summary>
	/// SysMount row for id, read by getMaxTalent for talent limits and by showItemIcon and
	/// trainOnClick for the soul item used as training cost.
	/// </summary>
	SysMount MountVo;

	#endregion
	#region 评阶属性变量声明
	//评阶星级的描述
	UILabel lab_starDesc;
	#endregion

	#region 幸运符Item变量声明
	//幸运符
	UIToggle ckbAutoLucky;
	/// <summary>
	/// Cost pair in the form item id and count, the format UpdateLuckyItem reads; slot 0 is
	/// replaced from SysMountStar.goods_lucky on every owned selection and slot 1 is set from
	/// currentLuckyfuNum in updateItem.
	/// </summary>
	uint[] myluckyItem = { 100327, 1 };
	//注入的数量
	int currentLuckyfuNum = 1;

	//选择时候得数量
	int currentLuckyfuNumTipView = 1;

	bool isUseSameLuckyItem = false;

	//判断是否因为幸运符洗练而弹框过
	bool iscanDoRefineByLucky = true;

	/// <summary>
	/// Popup where the player picks how many lucky charms to spend per evolution; its buttons are
	/// bound in Init and it is opened by ckbLuckyOnStateChange or doEvolution.
	/// </summary>
	GameObject tipView;
	//确定
	Button tipViewSureButton;
	//取消
	Button tipViewCancelButton;
	//关闭
	Button tipViewCloseButton;
	//增加
	Button tipViewAdd;
	//减少
	Button TipViewReduce;
	UIToggle tipViewToggle;
	ItemContainer tipViewLuckyItem;

	UILabel tipViewNumLabel;
	UILabel tipViewTips;
	UILabel viewRate;
	//一个的注入几率
	int luckyRate = 0;
	//添加幸运符Item的槽
	ItemContainer itemLucky;
	UILabel LuckyRateDesc;

	UILabel zhufuzhiLabel;
	bool isAutoUseLucky = false;
	bool isStopAutoLucky = false;
	#endregion
	private float UpdateTime;
	#region 特效变量
	/// <summary>
	/// Children of _bodyEffect found by name, possibly after the effect finishes loading; Update
	/// keeps their scale fixed every frame.
	/// </summary>
	private GameObject EffectGo1;
	private GameObject EffectGo11;

	private GameObject EffectGo2;
	private GameObject EffectGo22;
	#endregion

	/// <summary>
	/// Player model shown riding the selected mount; loadRoleModel creates it lazily and Clear
	/// disposes it.
	/// </summary>
	public RoleDisplay RoleModel;
	private GameObject _bodyEffect;
	private GameObject _bodyEffect1;
	private List<UIToggle> toggleList;
	private uint curMountId;
	/// <summary>
	/// Previewed grade as an index 0 to 2; ride requests and model changes send currentDate + 1 as
	/// the grade byte, and the name prefix and color are chosen from it.
	/// </summary>
	private int currentDate;
	private MountData currentMountData;
	private int currentLuckyItemNum;
	/// <summary>
	/// Mount id stored by OnSlectMountChange so BtnActivity can compare it with the mount the
	/// player is riding.
	/// </summary>
	private int dateId;
	/// <summary>
	/// True when all four talents equal their maximum; set by initTrain and savePropertryOK and
	/// read by showItemIcon to choose between the training cost and the rebirth cost.
	/// </summary>
	private bool isFull;

    /// <summary>
    /// Runs before Init, so it only builds arrays and lists; mData and toggleList must exist here
    /// because UpdateInfo clears and appends to them without null checks.
    /// </summary>
    public SingleMountView()
    {
        evolutionBtnLabels = new string[] { LanguageManager.GetWord("SingleMountView_100"), LanguageManager.GetWord("SingleMountView_200") };
        zqtsItemId = 100200;
        zqtsItemName = LanguageManager.GetWord("SingleMountView_1600");
        // -1 marks the bag count as unread, see updateZqtsItem.
        ownZqtsCount = -1;

		slideres = new UISlider[4];
		lbl_adds = new UILabel[4];
		lbl_values = new UILabel[4];
		lbl_title = new UILabel[4];


		mData = new List<MountData>();
        toggleList = new List<UIToggle>();
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Resolves every widget by child path and binds the popup, tab, toggle and training handlers;
    /// all later methods assume these references are set.
    /// </summary>
    protected override void Init()
    {

		LuckyRateDesc = FindInChild<UILabel>("evolve_view/sRate/desc");
		viewRate = FindInChild<UILabel>("ConfirmView/tanchuang1/vireRate");
		tipViewTips = FindInChild<UILabel>("ConfirmView/tanchuang1/tip");
		// AddMissingComponent reuses an existing ItemContainer on the slot or adds one, then
		// initContainer prepares it for setGoods.
		tipViewLuckyItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("ConfirmView/tanchuang1/numSelect/item")).initContainer();
		tipViewNumLabel = FindInChild<UILabel>("ConfirmView/tanchuang1/numSelect/use_count/Label");
		tipView = FindChild("ConfirmView");
		// Starts hidden; doEvolution also treats an open popup as a reason to wait, so leaving it
		// visible would block evolution.
		tipView.SetActive(false);
		tipViewSureButton = FindInChild<Button>("ConfirmView/tanchuang1/btn_queding");
		ckbAutoLucky = FindInChild<UIToggle>("evolve_view/autoLuckyfu");
		ckbAutoLucky.onStateChange = this.ckbLuckyOnStateChange;
		ckbAutoLucky.value = false;

		tipViewSureButton = FindInChild<Button>("ConfirmView/tanchuang1/btn_queding");
		// Commits the count picked in the popup to currentLuckyfuNum and sets iscanDoRefineByLucky
		// so the next doEvolution passes the popup gate. A count of 0 turns auto lucky use off;
		// any other count keeps it on and shows the bonus beside the success rate. If the popup
		// was opened by doEvolution, isDoEvolut is still true and the evolution resumes at once.
		tipViewSureButton.onClick = (p) =>
		{
			tipView.SetActive(false);
			currentLuckyfuNum = currentLuckyfuNumTipView;
			iscanDoRefineByLucky = true;
			if (currentLuckyfuNum == 0)
			{
				isAutoUseLucky = false;
				ckbAutoLucky.value = false;
			}
			else
			{
				isAutoUseLucky = true;
				ckbAutoLucky.value = true;
				sRate.transform.localPosition = new Vector3(-65, -68, 0);
				// Bonus text is luckyRate times the picked count divided by 100 as a percent; with
				// luckyRate 300 and 2 charms it shows +6%. luckyRate here is the value stored by
				// the last handler that parsed it.
				LuckyRateDesc.text = ColorUtils.GetColorText("[1aba00]", "+"+ (luckyRate * currentLuckyfuNumTipView) / 100f + "%") + "[5e4641]" + LanguageManager.GetWord("SingleMountView_2100");
			}
			updateItem();
			updateLuckyItem(true);
			//使用幸运符成功进阶
			if (isDoEvolut)
			{
				doEvolution();
			}
			// Re-reads the per-charm rate from the item's value field; int.Parse throws if that
			// field is not integer text.
			luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
		};

		tipViewCancelButton = FindInChild<Button>("ConfirmView/tanchuang1/btn_quxiao");

		// Cancel abandons lucky use for this round: the toggle goes off, any auto evolution is
		// ended by StopEvent, and the rate label moves back to its plain position.
		tipViewCancelButton.onClick = (p) =>
		{
			tipView.SetActive(false);
			isAutoUseLucky = false;
			ckbAutoLucky.value = false;
			iscanDoRefineByLucky = true;
			luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
			updateItem();
			updateLuckyItem(true);
			StopEvent();
			sRate.transform.localPosition = new Vector3(0, -36, 0);
			LuckyRateDesc.text = string.Empty;
		};

		tipViewCloseButton = FindInChild<Button>("ConfirmView/tanchuang1/btn_close");

		// Same reset as cancel, except the rate label is moved to y -68 instead of -36.
		tipViewCloseButton.onClick = (p) =>
		{
			tipView.SetActive(false);
			isAutoUseLucky = false;
			ckbAutoLucky.value = false;
			iscanDoRefineByLucky = true;
			luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
			updateItem();
			updateLuckyItem(true);
			StopEvent();
			sRate.transform.localPosition = new Vector3(0, -68, 0);
			LuckyRateDesc.text = string.Empty;
		};

		tipViewAdd = FindInChild<Button>("ConfirmView/tanchuang1/numSelect/btn_increase");

		// Raises the picked count by one, bounded twice: a message is shown when it already equals
		// the charms in the bag, and it never exceeds the per-use maximum parsed from the item's
		// other field. For example with 5 in the bag and a maximum of 3, clicks stop at 3
		// silently. The preview line repeats sRate and appends the bonus for the new count.
		tipViewAdd.onClick = delegate (GameObject o)
		{
			if (currentLuckyfuNumTipView == currentLuckyItemNum)
			{
				MessageManager.Show(LanguageManager.GetWord("SingleMountView_2600") + LanguageManager.GetWord("RefineView_1600"));
				return;
			}

			if (currentLuckyfuNumTipView < int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).other))
			{
				currentLuckyfuNumTipView++;
			}
			tipViewNumLabel.text = currentLuckyfuNumTipView + "/" + BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).other;
			luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
			viewRate.text = string.Format("[5e4641]{0}[-]", sRate.text + ColorUtils.GetColorText("[1aba00]", "+" + (luckyRate * currentLuckyfuNumTipView) / 100f + "%"));
		};

		TipViewReduce = FindInChild<Button>("ConfirmView/tanchuang1/numSelect/btn_decrease");

		// Lowers the picked count down to 0 at the least; confirming 0 turns auto lucky use off in
		// the sure handler.
		TipViewReduce.onClick = delegate (GameObject o)
		{
			if (currentLuckyfuNumTipView > 0)
			{
				currentLuckyfuNumTipView--;
			}
			tipViewNumLabel.text = currentLuckyfuNumTipView + "/" + BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).other;
			luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
			viewRate.text = string.Format("[5e4641]{0}[-]", sRate.text + ColorUtils.GetColorText("[1aba00]", "+" + (luckyRate * currentLuckyfuNumTipView) / 100f + "%"));
		};


		tipViewToggle = FindInChild<UIToggle>("ConfirmView/tanchuang1/LuckyfuToggle");

		OnlyOneLabel = FindInChild<UILabel>("preview_view/OnlyOne");
		lab_starDesc = FindInChild<UILabel>("preview_view/lab_starDesc");
		NGUITools.SetActive(lab_starDesc, false);
		btn_Next = FindInChild<Button>("preview_view/btn_Next");
		btn_Previous = FindInChild<Button>("preview_view/btn_Previous");
		// Next and Previous step currentDate by one; OnSlectMountChange hides each button at its
		// end of the 0 to 2 range, so the index stays inside it.
		btn_Next.onClick = p =>
		{
			OnBtnNextEvent();
		};
		btn_Previous.onClick = p =>
		{
			OnBtnPreviousEvent();
		};
		mountHead = FindChild("mountHead");
		preview_view = FindChild("preview_view");
		train_view = FindChild("train_view");
		evolve_view = FindChild("evolve_view");
		currentPower = FindChild("bg_right_new/currentPower").GetComponent<UILabel>();
		nextPower = FindChild("bg_right_new/nextPower").GetComponent<UILabel>();
		btn_preview = FindChild("right/btn_preview").GetComponent<Button>();
		btn_preview.setHighlightColor(ColorConst.WHITE_COLOR);
		btn_preview.FindChild("hightlight").gameObject.SetActive(true);
		btn_train = FindChild("right/btn_train").GetComponent<Button>();
		btn_train.setHighlightColor(ColorConst.WHITE_COLOR);
		btn_evolve = FindChild("right/btn_evolve").GetComponent<Button>();
		btn_evolve.setHighlightColor(ColorConst.WHITE_COLOR);
        btn_preview.onClick = p => { btn_preview_OnClick(); };
        btn_train.onClick = t => { btn_train_OnClick(); };
        btn_evolve.onClick = e => { btn_evolve_OnClick(); };
        #region 总战力

        //总战力
        poweLabel = NGUITools.FindChild(preview_view, "powerLabel").GetComponent<UILabel>();
        #endregion
        labMountName = FindInChild<UILabel>("preview_view/name");
        labLvl = FindInChild<UILabel>("lvl");
        labSpeed = FindInChild<UILabel>("preview_view/speed");
        qualifications = FindInChild<UISprite>("qualifications");
        qualinLab = FindInChild<UILabel>("bg/shuzi");
        expSlider = FindInChild<UISlider>("exp");
        talents = new UISlider[4];
        for (int i = 0; i < talents.Length; i++)
            talents[i] = FindInChild<UISlider>("talents/" + i);
        labAttPre = FindInChild<UILabel>("evolve_view/attPre");
        attrs = new UILabel[4];
        for (int i = 0; i < attrs.Length; i++)
            attrs[i] = FindInChild<UILabel>("evolve_view/attrs/" + i);
        stars = new UISprite[12];
        for (int i = 0; i < stars.Length; i++)
            stars[i] = FindInChild<UISprite>("evolve_view/stars/" + i);

		modelPoint = FindChild("preview_view/model");
		modelPoint.layer = LayerMask.NameToLayer("Mode");
		// SpinWithMouse on the model point; its target is set in LoadRoleCallBack so dragging
		// rotates the loaded model.
		spin = NGUITools.FindInChild<SpinWithMouse>(modelPoint, "spinwithmouse");
        have = FindChild("have");
        // Hidden until OnSlectMountChange shows it for an owned mount.
        have.SetActive(false);
        noHave = FindChild("noHave");
        tips = FindChild("tips");
        tips1 = FindChild("tips1");
        grid = FindInChild<UIGrid>("left/grid");
        btnShow = FindInChild<Button>("preview_view/btn_show");
        labelRebornTip = FindInChild<UILabel>("rebornTip");

        btnGet = NGUITools.FindInChild<Button>(noHave, "btn_Evolution");

        Uptips = NGUITools.FindInChild<UISprite>(noHave, "btn_Evolution/tips");

        autoBuy = FindInChild<UIToggle>("evolve_view/auto");
		autoBuy.value = false;

		ckbAutoEvolution = FindInChild<UIToggle>("evolve_view/autoEvolution");
		// Reverts the toggle with a message when vip permission is missing; canUseAutoEvolution
		// stays false until HandleAfterOpenView runs, so earlier attempts are refused too.
		ckbAutoEvolution.onStateChange = b =>
		{
			if (b && !canUseAutoEvolution)
			{
				MessageManager.Show(LanguageManager.GetWord("SingleMountView_2000"));
				ckbAutoEvolution.value = false;
			}
		};

		btnEvolution = FindInChild<Button>("evolve_view/btn_Evolution");
		btnAutoEvolution = FindInChild<Button>("evolve_view/btn_AutoEvolution");
		btn_Stop = FindInChild<Button>("evolve_view/btn_AutoStop");
		btn_Stop.onClick = onBtnStop;

		btnOn = FindInChild<Button>("preview_view/btn_on");
		btnOff = FindInChild<Button>("preview_view/btn_off");
		help = FindInChild<Button>("evolve_view/help");
		nextAdd = FindInChild<UILabel>("evolve_view/nextAdd");
		sRate = FindInChild<UILabel>("evolve_view/sRate");

		zhufuzhiLabel = FindInChild<UILabel>("evolve_view/zhufuzhiLabel");

		btnFeed = FindInChild<Button>("have/feed");
		btnTrain = FindInChild<Button>("have/btn_develop");
		btnReborn = FindInChild<Button>("have/btnReborn");

		none = FindChild("evolve_view/none");
		evolutionItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("evolve_view/item")).initContainer();

		itemLucky = NGUITools.AddMissingComponent<ItemContainer>(FindChild("evolve_view/itemLucky")).initContainer();

        // The tips objects follow the press state, visible only while the help button or the
        // qualification sprite is held down.
        help.onPress = (o, s) => { tips.SetActive(s); };
        FindInChild<UIWidgetContainer>("qualifications").onPress = (o, s) => { tips1.SetActive(s); };
        // Model creation is delayed 0.1 s; loadRoleModel cancels duplicate timers by name before
        // building.
        vp_Timer.In(0.1f, loadRoleModel, null);
		smList = BaseDataMgr.instance.GetDataListByType<SysMount>();
		// Mounts flagged isDouble never appear in this view's list.
		smList = smList.FindAll(o=>!o.isDouble);


		ckbAutoZqts = FindInChild<UIToggle>("evolve_view/autoTsww");
		ckbAutoZqts.onStateChange = ckbMyjzOnStateChange;

		lbl_zqtsCount = FindInChild<UILabel>("evolve_view/Label");

		// Replaces the language-table default set in the constructor with the name from the goods
		// table.
		zqtsItemName = BaseDataMgr.instance.getGoodsVo(zqtsItemId).name;

		// Opening state shows the preview and evolve panels together with training hidden, the
		// same layout btn_preview_OnClick sets.
		preview_view.SetActive(true);
		train_view.SetActive(false);
		evolve_view.SetActive(true);

		mountHead.SetActive(false);


        StarTips = FindInChild<UISprite>("right/btn_preview/hhhd");
        TrainTips = FindInChild<UISprite>("right/btn_train/hhhd");
        NGUITools.SetActive(StarTips, false);
        NGUITools.SetActive(TrainTips, false);

		#region  训练

		btn_train_new = FindInChild<Button>("train_view/train/btn_train");
		btn_train_new.onClick = trainOnClick;
		btn_save_new = FindInChild<Button>("train_view/train/btn_save");
		btn_save_new.onClick = saveOnClick;
		btn_tupo = FindInChild<Button>("train_view/train/btnReborn");
		btn_tupo.onClick = tupoOnClick;
		lb_xiaohaoGo = FindChild("train_view/train/lbl_xiaohao");
		trainFull = FindInChild<UILabel>("train_view/train/trainFull");
		NGUITools.SetActive(trainFull, false);
		itemObj = NGUITools.AddMissingComponent<ItemContainer>(FindChild("train_view/train/lbl_xiaohao/item")).initContainer();

		// The auto-train toggle starts off; isAutoTrain only becomes true when the train button is
		// pressed with the toggle on.
		ckbAutoTrain = FindInChild<UIToggle>("train_view/train/autoTrain");
		ckbAutoTrain.onStateChange = ckbAutoTrainOnStateChange;
		ckbAutoTrain.value = false;
		isAutoTrain = false;

		// Each training row is addressed by index, so row i always displays talent i of the server
		// list.
		for (int i = 0; i < slideres.Length; i++)
		{
			slideres[i] = FindInChild<UISlider>("train_view/train/property/" + i + "/slider");
			lbl_values[i] = FindInChild<UILabel>("train_view/train/property/" + i + "/slider/hh");
			lbl_title[i] = FindInChild<UILabel>("train_view/train/property/" + i + "/title");
			lbl_adds[i] = FindInChild<UILabel>("train_view/train/property/" + i + "/add");
		}

		#endregion
	}

	/// <summary>
	/// 自动训练状态
	/// </summary>
	/// <param name="state"></param>
	void ckbAutoTrainOnStateChange(bool state)
	{
        // Turning the toggle on shows a confirmation; its confirm action is empty and leaves the
        // toggle on, while the two other callbacks turn it back off. Turning it off does nothing
        // here because trainOnClick reads the toggle value directly.
        if (state)
        {
            ConfirmMgr.Instance.ShowCommonAlertAndClose(LanguageManager.GetWord("SingleMountView_2900"), "AutoTranSingleMount", () => { }, LanguageManager.GetWord("SingleMountView_3000"), () => { ckbAutoTrain.value = false; }, LanguageManager.GetWord("SingleMountView_1200"), () => { ckbAutoTrain.value = false; });
        }
	}

	/// <summary>
	/// 幸运符
	/// </summary>
	/// <param name="state"></param>
	void ckbLuckyOnStateChange(bool state)
	{
		// Turning the toggle on needs at least one charm in the bag: then the popup opens
		// preloaded with the current count and rate preview; otherwise the guide to obtain the
		// item opens and the toggle reverts. Turning it off clears the bonus text and both lucky
		// flags.
		if (state)
		{
			int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);
			if (goodsCount >= 1)
			{
				currentLuckyfuNumTipView = currentLuckyfuNum;
				tipView.SetActive(true);
				isAutoUseLucky = true;
				int getItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);
				SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]);
				tipViewNumLabel.text = currentLuckyfuNumTipView + "/" + item.other;

				tipViewTips.text = string.Format(LanguageManager.GetWord("RefineView_2000"), getItemCount, item.name);

				luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
				viewRate.text = string.Format("[5e4641]{0}[-]", sRate.text + ColorUtils.GetColorText("[1aba00]", "+" + (luckyRate * currentLuckyfuNumTipView) / 100f + "%"));
			}
			else
			{
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(myluckyItem[0], true);
				ckbAutoLucky.value = false;
			}
		}
		else
		{
			LuckyRateDesc.text = string.Empty;
			sRate.transform.localPosition = new Vector3(0, -68, 0);

			isAutoUseLucky = false;
			isStopAutoLucky = false;
		}

	}

	#region -------------------------------------------------------------------升星预览

	/// <summary>
	/// Moves the preview one grade up and redraws.
	/// </summary>
	private void OnBtnNextEvent()
	{
		currentDate++;
		PreviousAndNext();
	}
	/// <summary>
	/// Moves the preview one grade down and redraws.
	/// </summary>
	private void OnBtnPreviousEvent()
	{
		currentDate--;
		PreviousAndNext();
	}
    /// <summary>
    /// A nonzero currtDate overrides currentDate; with the default 0 the value already changed by
    /// the caller is kept. The model reload is delayed 0.1 s so the new grade appears on it, and
    /// OnSlectMountChange redraws all panels before the grade-specific text below is applied.
    /// </summary>
    private void PreviousAndNext(int currtDate = 0)
	{
		if( currtDate != 0)
		currentDate = currtDate;
		vp_Timer.In(0.1f, loadRoleModel, null);
        OnSlectMountChange(currentMountData);
		// The description replaces the speed line when the mount's grade from its star is not
		// above currentDate, that is when the previewed grade is not reached yet; a grade 1 mount
		// previewed at index 1 shows the description.
		NGUITools.SetActive(lab_starDesc,MountMode.GetGradeFromStar(currentMountData.mountId,currentMountData.star) <= currentDate);
		labSpeed.gameObject.SetActive(!lab_starDesc.gameObject.activeSelf);
		//升星预览文字显示

		if (currentDate == 1)
		{
			lab_starDesc.GetComponent<UILabel>().text = LanguageManager.GetWord("SingleMountView_3100");
		}
		else if (currentDate == 2)
		{
			lab_starDesc.GetComponent<UILabel>().text = LanguageManager.GetWord("SingleMountView_3200");
		}

		labSpeed.color = ColorConst.WHITE_COLOR;
		// Speed for the previewed grade is divided by 100 for display, so a table value of 1500
		// shows +15%.
		labSpeed.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("SingleMountView_3300")) + string.Format("[5e4641]{0}[-]", "+" + (currentMountData.sysMount.speed[currentDate])/100+"%");
		labMountName.text =
			( currentDate == 0 ? LanguageManager.GetWord("SingleMountView_400") :
			  currentDate == 1 ? LanguageManager.GetWord("SingleMountView_500") :
		                         LanguageManager.GetWord("SingleMountView_600"))
			+ currentMountData.sysMount.name;
		labMountName.color = currentDate == 0 ? ColorConst.BLUE_COLOR : currentDate == 1 ? ColorConst.PURPLE_COLOR : ColorConst.ORANGE_COLOR;


		noHave.SetActive(!currentMountData.hav);
       // Ride buttons are rebound so riding uses the currently previewed grade; dismount sends
       // grade 0.
       btnOn.onClick = o =>
       {
           Singleton<MountMode>.Instance.isAutoRideMount = true;
           Singleton<MountControl>.Instance.MountRide(currentMountData.mountId, (byte)(currentDate + 1));
       };
       btnOff.onClick = o =>
       {
           Singleton<MountMode>.Instance.isAutoRideMount = false;
           Singleton<MountControl>.Instance.MountRide(currentMountData.mountId, 0);
       };
        // vp_Timer.CancelAll with a method name drops pending calls to that method, so only one
        // delayed BtnActivity refresh is queued.
        vp_Timer.CancelAll("BtnActivity");
        vp_Timer.In(0.1f, BtnActivity);
    }
	#endregion 

	/// <summary>
	/// Keeps the two looping star effects at fixed scales each frame, the inner child at 0.84 and
	/// the outer clone at 1. The children are searched again while missing because the effects load
	/// asynchronously after the view opens.
	/// </summary>
	public override void Update()
	{
		base.Update();

		#region 特效管理

		if (_bodyEffect != null)
		{
			if (EffectGo1 != null)
			{
				if (EffectGo1.transform.localScale.x != 0.84)
				{
					EffectGo1.transform.localScale = new Vector3(0.84f, 0.84f, 0.84f);
				}
			}
			else
			{
				EffectGo1 = NGUITools.FindChild(_bodyEffect, "30084(Clone)/1");
			}

			if (EffectGo11 != null)
			{
				if (EffectGo11.transform.localScale.x != 1.0f)
				{
					EffectGo11.transform.localScale = new Vector3(1f, 1, 1);
				}
			}
			else
			{
				EffectGo11 = NGUITools.FindChild(_bodyEffect, "30084(Clone)");
			}
		}

		if (_bodyEffect1 != null)
		{
			if (EffectGo2 != null)
			{
				if (EffectGo2.transform.localScale.x != 0.84)
				{
					EffectGo2.transform.localScale = new Vector3(0.84f, 0.84f, 0.84f);
				}
			}
			else
			{
				EffectGo2 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)/1");
			}

			if (EffectGo22 != null)
			{
				if (EffectGo22.transform.localScale.x != 1.0f)
				{
					EffectGo22.transform.localScale = new Vector3(1f, 1, 1);
				}
			}
			else
			{
				EffectGo22 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)");
			}
		}
		#endregion

	}

	#region 升星预览和训练分页
	/// <summary>
	/// Shows the preview and evolve panels, restyles the tab labels, and ends any auto evolution
	/// and auto training, since neither loop should keep running after the player leaves the
	/// training tab.
	/// </summary>
	public void btn_preview_OnClick()
	{

		#region UIButton属性
		currentViewType = CurrentViewType.preview;
		btn_preview.FindChild("hightlight").gameObject.SetActive(true);
		btn_train.FindChild("hightlight").gameObject.SetActive(false);
		UILabel preview_label = btn_preview.FindChild("label").GetComponent<UILabel>();
		preview_label.color = new Color(0.99607843137254901960784313725490f, 0.9843137254901960784313725490f, 0.57254901960784313725490196078431f);
		preview_label.effectStyle = UILabel.Effect.Outline;
		preview_label.effectColor = new Color(0.64705882352941176470588235294118f, 0.00000000000000000000000000000000f, 0.00000000000000000000000000000000f);

		UILabel train_label = btn_train.FindChild("label").GetComponent<UILabel>();
		train_label.color = new Color(0.29019607843137254901960784313725f, 0.17254901960784313725490196078431f, 0.11372549019607843137254901960784f);
		train_label.effectStyle = UILabel.Effect.None;

		#endregion

		preview_view.SetActive(true);
		mountHead.SetActive(false);
		train_view.SetActive(false);
		evolve_view.SetActive(true);
		StopEvent();
		nextPower.gameObject.SetActive(true);
        CancelAutoTrain();
    }

	/// <summary>
	/// 训练标签
	/// </summary>
	public void btn_train_OnClick()
	{
		#region UIButton属性
		currentViewType = CurrentViewType.train;
		btn_preview.FindChild("hightlight").gameObject.SetActive(false);
		btn_train.FindChild("hightlight").gameObject.SetActive(true);
		UILabel train_label = btn_train.FindChild("label").GetComponent<UILabel>();
		UILabel preview_labled = btn_preview.FindChild("label").GetComponent<UILabel>();
		train_label.color = new Color(0.99607843137254901960784313725490f, 0.9843137254901960784313725490f, 0.57254901960784313725490196078431f);
		train_label.effectStyle = UILabel.Effect.Outline;
		train_label.effectColor = new Color(0.64705882352941176470588235294118f, 0.00000000000000000000000000000000f, 0.00000000000000000000000000000000f);
		preview_labled.color = new Color(0.29019607843137254901960784313725f, 0.17254901960784313725490196078431f, 0.11372549019607843137254901960784f);
		preview_labled.effectStyle = UILabel.Effect.None;
		#endregion
		train_view.SetActive(true);
		mountHead.SetActive(false);
		preview_view.SetActive(true);
		evolve_view.SetActive(false);
		initTrain();
		StopEvent();
		nextPower.gameObject.SetActive(false);
    }

	/// <summary>
	/// 培养和评阶切换
	/// </summary>
	void btn_evolve_OnClick()
	{
		#region UIButton属性
		currentViewType = CurrentViewType.evolve;
		btn_preview.FindChild("hightlight").gameObject.SetActive(false);
		btn_train.FindChild("hightlight").gameObject.SetActive(false);
		btn_evolve.FindChild("hightlight").gameObject.SetActive(true);

		btn_preview.FindChild("label").GetComponent<UILabel>().color = ColorConst.Color1_color;
		btn_train.FindChild("label").GetComponent<UILabel>().color = ColorConst.Color1_color;
		btn_evolve.FindChild("label").GetComponent<UILabel>().color = ColorConst.WHITE_COLOR;
		#endregion

        if (noHave.activeSelf)
		{
			evolve_view.SetActive(false);
		}
		else
		{
			evolve_view.SetActive(true);
		}
		mountHead.SetActive(true);
		preview_view.SetActive(false);
		train_view.SetActive(false);

	}
	#endregion 

	#region 训练模块使用的方法

	/// <summary>
	/// Fills the four training rows from the server record of the selected mount. Each row shows
	/// value/max, with max from getMaxTalent index 2 and the title from the attribute key at index
	/// 0; row 1 uses its own title. Only when all four rows are at max does isFull become true,
	/// which shows the breakthrough button instead of train, save and auto.
	/// </summary>
	void initTrain()
	{
		PCustomDataType.PMount mount = Singleton<MountMode>.Instance.getPMount(currentMountData.mountId);
		if (mount != null)
		{
			int fullNum = 0;
			List<PCustomDataType.PKeyValue> attList = mount.talent;
			for (int i = 0; i < attList.Count; i++)
			{
				if (currentMountData.hav)
				{
					lbl_values[i].text = attList[i].val + "/" + getMaxTalent(i, 2);
					// getMaxTalent returns a float, so this is a real fraction; 300 of 600 gives
					// 0.5.
					slideres[i].value = (attList[i].val) / getMaxTalent(i, 2);
					string headStr = LanguageManager.GetWord("Role.Attr" + (int)getMaxTalent(i, 0));
					if (i == 1)
					{
						headStr = LanguageManager.GetWord("SingleMountView_3400");
					}
					lbl_title[i].text = headStr + LanguageManager.GetWord("MonutTrainView_100");
					if (attList[i].val == getMaxTalent(i, 2))
					{
						fullNum++;
					}
				}
				else
				{
					lbl_values[i].text = 0 + "/" + 0;
					slideres[i].value = 0;
					string headStr = LanguageManager.GetWord("Role.Attr" + (int)getMaxTalent(i, 0));
					if (i == 1)
					{
						headStr = LanguageManager.GetWord("SingleMountView_3500");
					}
					lbl_title[i].text = headStr + LanguageManager.GetWord("MonutTrainView_100");
				}
			}
			if (fullNum == 4)
			{
				isFull = true;
			}
			else
			{
				isFull = false;
			}
			btn_tupo.SetActive((currentMountData.hav && isFull));
			btn_train_new.SetActive((currentMountData.hav && !isFull));
			ckbAutoTrain.SetActive((currentMountData.hav && !isFull));
			btn_save_new.SetActive((currentMountData.hav && !isFull));
			lb_xiaohaoGo.SetActive(currentMountData.hav);
			// The cost icon needs a selected mount id because showItemIcon reads MountVo.
			if (id > 0)
			{
				showItemIcon();
			}
			// talentTmp holds the unsaved result of the last training. A positive stored value is
			// offset by 100 to get the change, so 105 shows +5 in green, 97 shows -3 in red, and 0
			// shows 0.
			List<PCustomDataType.PKeyValue> addList = mount.talentTmp;

			if (addList.Count > 0)
			{
				for (int i = 0; i < addList.Count; i++)
				{
					int addValue = addList[i].val > 0 ? System.Convert.ToInt32(addList[i].val) - 100 : System.Convert.ToInt32(addList[i].val);
					lbl_adds[i].text = getAddColor(addValue) + getPropertyNum(addValue) + "[-]";
				}
			}
			else
			{
				for (int i = 0; i < 4; i++)
				{
					lbl_adds[i].text = string.Empty;
				}
			}
			//没有开启
			if (!currentMountData.hav)
			{
				for (int i = 0; i < 4; i++)
				{
					lbl_adds[i].text = string.Empty;
				}
			}
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				lbl_values[i].text = 0 + "/" + 0;
				slideres[i].value = 0;
				string headStr = LanguageManager.GetWord("Role.Attr" + (int)getMaxTalent(i, 0));
				if (i == 1)
				{
					headStr = LanguageManager.GetWord("SingleMountView_3600");
				}
				lbl_title[i].text = headStr + LanguageManager.GetWord("MonutTrainView_100");
			}
			for (int i = 0; i < 4; i++)
			{
				lbl_adds[i].text = string.Empty;
			}
			btn_tupo.SetActive(false);
			btn_train_new.SetActive(false);
			ckbAutoTrain.SetActive(false);
			btn_save_new.SetActive(false);
			showItemIcon();
		}



	}
    #endregion
    /// <summary>
    /// Disposes the model object so the next loadRoleModel builds a new one.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
    }

    /// <summary>
    /// Fallback when no mount is selected yet: puts the first entry of the sorted list, which
    /// CompareMountData ranks as the original mount when present, on the model at the previewed
    /// grade.
    /// </summary>
    private void changMount()
    {
        vp_Timer.CancelAll("changMount");

        if (mData != null && mData.Count > 0)
        {
            Singleton<MountMode>.Instance.DoMountRadio(mData[0].mountId, RoleModel.GetVo(), (byte)(currentDate + 1));
            RoleModel.ChangeMount(mData[0].mountId, (byte)(currentDate + 1), 0, RoleModel.GetVo().MountRatio, true, false);
        }
    }

	/// <summary>
	/// Builds the model only when none exists or its GameObject is gone, otherwise reuses it. With
	/// no selection the mount change is deferred to changMount, which needs mData; otherwise
	/// curMountId is applied at once. The model point is then turned to the angle configured for
	/// the mount.
	/// </summary>
	private void loadRoleModel()
	{
		vp_Timer.CancelAll("loadRoleModel");

		if (RoleModel == null || RoleModel.GoBase == null)
		{
			RoleModel = new RoleDisplay();
			RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, new Com.Game.Module.Role.ModelControl(LoadRoleCallBack), 1);
			if (curMountId == 0)
			{
				vp_Timer.In(0.1f, changMount, null);
			}
			else
			{
				Singleton<MountMode>.Instance.DoMountRadio(curMountId, RoleModel.GetVo(), (byte)(currentDate + 1));
				RoleModel.ChangeMount(curMountId, (byte)(currentDate + 1), 0, RoleModel.GetVo().MountRatio, true, false);
			}
		}
		else
		{
			Singleton<MountMode>.Instance.DoMountRadio(curMountId, RoleModel.GetVo(), (byte)(currentDate + 1));
			RoleModel.ChangeMount(curMountId, (byte)(currentDate + 1), 0, RoleModel.GetVo().MountRatio, true, false);
		}
        SysMount vo = BaseDataMgr.instance.GetDataById<SysMount>(curMountId);
        if (vo != null)
        {
            float angle =vo.model_angle;
            modelPoint.transform.localEulerAngles = new Vector3(0, angle, 0);
        }
 
    }

    /// <summary>
    /// Callback for the asynchronously loaded model. If the view closed meanwhile the object is
    /// destroyed. Otherwise it is parented to the model point with a reset transform, becomes the
    /// spin target, has the cloth collider disabled and the cloth children hidden, and receives the
    /// current mount.
    /// </summary>
    public void LoadRoleCallBack(GameObject go)
    {
        if (!IsOpened && go != null)
        {
            GameObject.Destroy(go);
            return;
        }

        if (RoleModel != null && RoleModel.GoBase != null)
        {
            RoleModel.GoBase.transform.parent = modelPoint.transform;
            spin.target = RoleModel.GoBase.transform;
            NGUITools.SetActive(RoleModel.GoBase, true);
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
            RoleModel.GoBase.transform.localScale = Vector3.one;
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

            for (int j = 0; j < RoleModel.GoCloth.transform.childCount; j++)
                RoleModel.GoCloth.transform.GetChild(j).gameObject.SetActive(false);


            if (curMountId == 0)
            {
                vp_Timer.In(0.5f, changMount, null);
            }
            else
            {
                Singleton<MountMode>.Instance.DoMountRadio(curMountId, RoleModel.GetVo(), (byte)(currentDate + 1));
                RoleModel.ChangeMount(curMountId, (byte)(currentDate + 1), 0, RoleModel.GetVo().MountRatio, true, false);
            }
        }
	}

	/// <summary>
	/// Resets auto-evolution and auto-use state for this opening and reads the vip permission.
	/// currentDate starts at the original grade minus one to turn the 1-based grade into the
	/// 0-based index. Each star effect is created only if it does not already exist, and the list
	/// is then rebuilt by UpdateInfo.
	/// </summary>
	protected override void HandleAfterOpenView()
	{
		curAutoEvolutionMountId = 0;
		canUseAutoEvolution = MeVo.instance.vip >= 8;
		ckbAutoEvolution.value = false;

		ckbAutoZqts.value = false;
		ownZqtsCount = -1;

		currentDate = Singleton<MountMode>.Instance.OrgMountGrade - 1;
		if (_bodyEffect == null)
		EffectMgr.Instance.CreateUIEffect("30084", Vector3.zero, null, true, go =>
		{
			// The effect loads after a delay, so it is destroyed if the view closed or was hidden
			// before it arrived.
			if (gameObject == null || !IsOpened)
			{
				GameObject.Destroy(go);
				return;
			}

			if (!gameObject.activeSelf)
			{
				GameObject.Destroy(go);
				return;
			}
			_bodyEffect = go;
			// The effect sits on star 5, index 4, one of the two stars drawn with the special
			// sprite.
			_bodyEffect.transform.parent = stars[4].transform;
			_bodyEffect.transform.localPosition = Vector3.zero;
			_bodyEffect.transform.localScale = Vector3.one;
			_bodyEffect.transform.localRotation = Quaternion.identity;
			_bodyEffect.SetActive(true);
			EffectGo1 = NGUITools.FindChild(_bodyEffect, "30084(Clone)/1");
			EffectGo11 = NGUITools.FindChild(_bodyEffect, "30084(Clone)");

			EffectControler ec = go.GetComponent<EffectControler>();
			ec.SetLoop(true);
		}, false, false, false, false, true, false);
		if (_bodyEffect1 == null)
		EffectMgr.Instance.CreateUIEffect("30084", Vector3.zero, null, true, go =>
		{
			if (gameObject == null || !IsOpened)
			{
				GameObject.Destroy(go);
				return;
			}

			if (!gameObject.activeSelf)
			{
				GameObject.Destroy(go);
				return;
			}

			_bodyEffect1 = go;
			// The second copy sits on star 9, index 8.
			_bodyEffect1.transform.parent = stars[8].transform;
			_bodyEffect1.transform.localPosition = Vector3.zero;
			_bodyEffect1.transform.localScale = Vector3.one;
			_bodyEffect1.transform.localRotation = Quaternion.identity;
			_bodyEffect1.SetActive(true);
			EffectGo2 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)/1");
			EffectGo22 = NGUITools.FindChild(_bodyEffect1, "30084(Clone)");
			EffectControler ec = go.GetComponent<EffectControler>();
			ec.SetLoop(true);
		}, false, false, false, false, true, false);
		UpdateInfo();
	}

	/// <summary>
	/// Clears both effect references; the effect GameObjects themselves are not destroyed here.
	/// </summary>
	private void DestroyEffect()
	{
		if (_bodyEffect1 != null)
		{
			_bodyEffect1 = null;
		}
		if (_bodyEffect != null)
		{
			_bodyEffect = null;
		}
	}
	/// <summary>
	/// Stops all named timers so no delayed model change, button refresh, auto evolution or auto
	/// training runs after the view closes, then resets the evolution buttons.
	/// </summary>
	protected override void HandleBeforeCloseView()
	{
        isAuto = false;
        vp_Timer.CancelAll("changMount");
        vp_Timer.CancelAll("BtnActivity");
        vp_Timer.CancelAll("loadRoleModel");
        vp_Timer.CancelAll("AutoDoEvolutionEventSingleMountView");
        vp_Timer.CancelAll("AutoTrainEvent");
        StopEvent();
		isDoingAuto = false;
		curAutoEvolutionMountId = 0;
    }


    /// <summary>
    /// One entry per mount shown in the grid, owned or not; rebuilt and sorted by UpdateInfo, and
    /// currentMountData always points into it.
    /// </summary>
    List<MountData> mData;

    /// <summary>
    /// One step of auto training, run 0.4 s after each training result. When the pending result
    /// sums to a gain it is saved before training again. Otherwise the pending changes are redrawn
    /// and another training is requested without saving them.
    /// </summary>
    void AutoTrainEvent()
    {
        if (!chaeckTrainIsMax())
        {
            if (isSave())//已经改变相关属性数值大于0
            {
                savePropertry();
                requestTrain();//请求洗练
            }
            else//改变后小于0
            {
                updateProperty();
                showItemIcon();
                requestTrain();//请求洗练
            }
        }
        else
        {
            MessageManager.Show(LanguageManager.GetWord("SingleMountView_3700"));
        }
    }
    /// <summary>
    /// 注册之前调用的委托方法(系统自动调用)
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam += this.UpdatedDataWithParam;
        Singleton<MountMode>.Instance.dataUpdated += this.DataUpdated;
        Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdated;
    }

    /// <summary>
    /// 取消的委托方法(系统自动调用)
    /// </summary>
    public override void CancelUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam -= this.UpdatedDataWithParam;
        Singleton<MountMode>.Instance.dataUpdated -= this.DataUpdated;
        Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdated;
    }

    /// <summary>
    /// Code 11 is a training result, which redraws it or continues the auto loop. Code 12 redraws
    /// the saved values, and code 122 reselects and rebuilds the list. Any goods update refreshes
    /// the material count shown for the current star.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
        if (code == 11)//训练成功
        {
            if (chaeckTrainIsMax())
            {
                CancelAutoTrain();
            }
            if (!isAutoTrain)
            {
                updateProperty();
                showItemIcon();
            }
            else
            {
                // The next step is delayed so the result is visible; AutoTrainEvent then requests
                // another training, and the loop ends when CancelAutoTrain clears isAutoTrain.
                vp_Timer.In(0.4f, AutoTrainEvent);
            }
        }
        else if (code == 12)//培养保存成功
        {
            savePropertryOK();
        }
        else if(code == 122)
        {
            if (currentMountData != null)
            {
                OnSlectMountChange(currentMountData);
            }
            UpdateInfo();
        }
        if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && gameObject != null && currentMountData != null)
        {
            // Star rows are keyed by mount id times 100 plus the star, so mount 1003 at star 4
            // reads row 100304; goods holds the item id followed by the needed count.
            SysMountStar sysMountStar = BaseDataMgr.instance.GetDataById<SysMountStar>(currentMountData.mountId * 100 + currentMountData.star);
            if (sysMountStar.goods.Length > 0)
            {
                uint soulId = (uint)sysMountStar.goods[0];
                int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(soulId);
                int needCount = sysMountStar.goods[1];

                evolutionItem.setGoods(soulId, 0, true);
                evolutionItem.labelNumber.text = haveCount + "/" + needCount;
                evolutionItem.updateGoodsSprite(true);
            }
        }
    }

    /// <summary>
    /// Handles mount events that carry a parameter. Code 1 rebuilds the list, and code 2 redraws
    /// when the parameter is the selected mount id. Code 3 reports a star result, and
    /// UPDATE_MOUNTSTARANDRIDE reports a star change that also changes the grade. Code 4 reports a
    /// rebirth and carries the mount id.
    /// </summary>
    void UpdatedDataWithParam(object sender, int code, object param)
    {
        if (code == 1)
        {
            UpdateInfo();
        }
        else if (code == 2)
        {
            uint mouid = (uint)param;
            if (curMountId == mouid)
            {
                MountData data = mData.Find(mu => mu.mountId == mouid);
                OnSlectMountChange(data);
                UpdateInfo();
            }
        }
        else if (code == 3)
        {
            // The parameter is the new star; currentMountData still holds the star from before the
            // request because mData is rebuilt only later by UpdateInfo.
            byte newStar = (byte)param;
            MountData data = mData.Find(mu => mu.mountId == curMountId);
            if (data != null)
                ShowStarEffect(data, newStar);
            if (data.star == 12)
            {
                isAuto = false;
            }
            // Auto evolution stops at star 12 and whenever star 5 or 9 is newly reached, so each
            // grade step is seen before continuing; otherwise the next attempt runs after 0.5 s.
            if (newStar == 5 && newStar > currentMountData.star)
            {
                isAuto = false;
            }
            else if (newStar == 9 && newStar > currentMountData.star)
            {
                isAuto = false;
            }

            if (isAuto)
            {
                vp_Timer.In(0.5f, AutoDoEvolutionEventSingleMountView);
            }
        }
        else if (code == MountMode.UPDATE_MOUNTSTARANDRIDE)
        {
            byte newStar = (byte)param;
            if (currentMountData != null)
            {
                // Reaching star 5 or star 12 raises the grade: the cached server record gets the
                // new grade and star, the player rides at that grade, and it is stored as the
                // original mount and grade. The redraw with changCurrrentDate moves the preview to
                // the new grade, and the reward view shows the mount.
                if (newStar == 5 && newStar > currentMountData.star)
                {
                    PCustomDataType.PMount temPMount = Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == currentMountData.mountId);
                    int c = MountMode.GetGradeFromStar(currentMountData.mountId, newStar);

                    if(Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == currentMountData.mountId) != null)
                    {
                        Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == currentMountData.mountId).grade = (byte)c;
                        Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == currentMountData.mountId).star = 5;
                    }

                    Singleton<MountControl>.Instance.MountRide(currentMountData.mountId, (byte)c);

                    Singleton<MountMode>.Instance.OrgMountGrade = c;
                    Singleton<MountMode>.Instance.OrgMountID = currentMountData.mountId;
                    OnSlectMountChange(currentMountData, false, true);
                    
                    Singleton<CommonGetTreasureView>.Instance.ShowMount(currentMountData.mountId, newStar);
                    StopEvent();
                }
                else if (newStar == 9 && newStar > currentMountData.star)
                {
                    StopEvent();
                }
                else if(newStar == 12 && newStar > currentMountData.star)
                {
                    PCustomDataType.PMount temPMount = Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == currentMountData.mountId);
                    int c = MountMode.GetGradeFromStar(currentMountData.mountId, newStar);
                    if (Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == currentMountData.mountId) != null)
                    {
                        Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == currentMountData.mountId).grade = (byte)c;
                        Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == currentMountData.mountId).star = 12;
                    }
                    Singleton<MountControl>.Instance.MountRide(currentMountData.mountId, (byte)c);
                    Singleton<MountMode>.Instance.OrgMountGrade = c;
                    Singleton<MountMode>.Instance.OrgMountID = currentMountData.mountId;
                    OnSlectMountChange(currentMountData, false, true);


                    Singleton<CommonGetTreasureView>.Instance.ShowMount(currentMountData.mountId, newStar);
                }
                UpdateInfo();
            }

        }
        else if (code == 4)
        {
            // Copies the new rebirth level and each talent value, matched by attribute key, into
            // the cached entry so the panels show them before the next full rebuild.
            uint mountId = (uint)param;
            MountData data = mData.Find(o => o.mountId == mountId);
            PCustomDataType.PMount pMount = Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == mountId);
            data.reborn = pMount.transLvl;
            for (int i = 0; i < data.attrs.Length; i++)
            {
                PCustomDataType.PKeyValue tpk = pMount.talent.Find(tp => tp.key == data.attrs[i][0]);
                if (tpk != null)
                    data.attrs[i][2] = tpk.val;
            }
            if (curMountId == mountId)
                OnSlectMountChange(data);
        }

    }
    /// <summary>
    /// 更新模块界面(坐骑的有效显示)
    /// </summary>
    void UpdateInfo()
    {
        // Without a server mount list nothing is rebuilt.
        if (Singleton<MountMode>.Instance.MountList == null) return;

        Singleton<MountMode>.Instance.SingleMountDataReps = true;
        Singleton<MountView>.Instance.SetVisible();
        List<PCustomDataType.PMount> list = Singleton<MountMode>.Instance.MountList;
        mData.Clear();
        //添加已激活的坐骑

        if (list != null)
            foreach (PCustomDataType.PMount md in list)
            {
                // Mounts closed by GameConfig are skipped in both passes.
                if (GameConfig.IsDisplayClose(md.mountId, DisplayCloseType.Mount))
                    continue;

                // First pass adds an owned entry for every server mount, copying star, grade,
                // level, experience and rebirth level.
                MountData data = new MountData();
                data.hav = true;
                data.mountId = md.mountId;
                data.star = md.star;
                data.grade = md.grade;
                data.lvl = md.lvl;
                data.exp = md.exp;
                data.reborn = md.transLvl;
                mData.Add(data);
            }

        //当前可激活坐骑

        foreach (SysMount sm in smList)
        {
            if (GameConfig.IsDisplayClose(sm.id, DisplayCloseType.Mount))
                continue;

            // Second pass adds an entry for each configured mount not already owned, with a
            // default fight point.
            MountData md = mData.Find(mu => mu.mountId == sm.id);
            if (md == null)
            {
                md = new MountData();
                mData.Add(md);
                md.mountId = sm.id;
                md.fightPoint = MountMode.DefFightPoint(sm.id);
            }

            //从坐骑配置表读取天赋（基础属性天赋）
            md.attrs = new uint[sm.att.Length][];
            // Each attribute row copies the config row into four slots: the attribute key at 0,
            // config values at 1 and 2, and at 3 an attribute value computed by talentToAttr from
            // the key and slot 1.
            for (int i = 0; i < md.attrs.Length; i++)
            {
                md.attrs[i] = new uint[4];
                sm.att[i].CopyTo(md.attrs[i], 0);
                //Key值对应Attr值表
                md.attrs[i][3] = (uint)MountMode.talentToAttr(md.attrs[i][0], md.attrs[i][1]);
            }
            //已激活坐骑通过服务端返回值刷新数据
            if (md.hav)
            {
                PCustomDataType.PMount dpm = list.Find(tmd => tmd.mountId == sm.id);

                for (int i =0;i < md.attrs.Length; i++)
                {
                    // For owned mounts slot 3 comes from the server attribute block; when GetAttr
                    // yields 0 it is computed from the talent value and level instead.
                    uint attitemp = GetAttr(md.attrs[i][0], dpm.attr);
                    if (attitemp == 0)
                    {
                        md.attrs[i][3] = (uint)MountMode.GetMountAttrToTalentAndLvl(md.attrs[i][0], dpm.talent[i].val, dpm.lvl);
                    }
                    else
                    {
                        md.attrs[i][3] = GetAttr(md.attrs[i][0], dpm.attr);
                    }
                }

                // Slot 1 is replaced by the server talent value with the same key, so unowned
                // mounts keep config values and owned ones show their own.
                for (int i = 0; i < md.attrs.Length; i++)
                {
                    PCustomDataType.PKeyValue tpk = dpm.talent.Find(tp => tp.key == md.attrs[i][0]);
                    if (tpk != null)
                        md.attrs[i][1] = tpk.val;
                }
                md.fightPoint = MountMode.GetMountFightPoint(md);
            }
            md.sysMount = sm;
        }


        //排序
        if (mData.Count > 0)
        {
            mData.Sort(CompareMountData);
            GameObject ch = null;
            // Walks as far as the longer of existing rows and entries. Rows are named by index, a
            // missing row is cloned from the last row found, and surplus rows are hidden.
            for (int i = 0; i < grid.transform.childCount || i < mData.Count; i++)
            {
                var row = FindChild("left/grid/" + i);
                if (i < mData.Count)
                {
                    MountData data = mData[i];
                    SysMount sysMount = data.sysMount;
                    if (row == null)
                        row = NGUITools.AddChild(grid.gameObject, ch);
                    else
                        ch = row;

                    row.SetActive(true);
                    row.name = i.ToString();
                    UILabel nLabel = NGUITools.FindInChild<UILabel>(row, "name");
                    nLabel.text = sysMount.name;
                    nLabel.color = data.hav ? ColorConst.Color1_color : ColorConst.Color1_color;
                    NGUITools.FindInChild<UILabel>(row, "select/name").text = nLabel.text;
                    UILabel fightLabel = NGUITools.FindInChild<UILabel>(row, "fightPoint");
                    fightLabel.text = LanguageManager.GetWord("SingleMountView_300") + ": " + MountMode.GetMountFightPoint(data);
                    fightLabel.color = data.hav ? ColorConst.Color1_color : ColorConst.Color1_color;
                    NGUITools.FindInChild<UILabel>(row, "select/fightPoint").text = fightLabel.text;
                    UISprite spr = NGUITools.FindInChild<UISprite>(row, "head");
                    spr.IsGray = !data.hav;
                    spr.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    spr.spriteName = sysMount.head_pic[data.imageIndex].ToString();

                    UISprite pzkSpr = NGUITools.FindInChild<UISprite>(row, "pzk");
                    int sw = 0;
                    // The frame color index passed to getItemFrameNameByColor depends on whether
                    // compound_soul equals 25; the head effect uses the same frame name with 1
                    // appended.
                    if (data.sysMount.compound_soul == 25)
                        sw = 3;
                    else
                        sw = 5;
                    pzkSpr.spriteName = UIUtils.getItemFrameNameByColor(sw);

                    UISprite pzkSpr1 = NGUITools.FindInChild<UISprite>(row, "head/EffectObj");
                    int sw1 = 0;
                    if (data.sysMount.compound_soul == 25)
                        sw1 = 3;
                    else
                        sw1 = 5;
                    pzkSpr1.spriteName = UIUtils.getItemFrameNameByColor(sw1) + "1";

                    int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(data.sysMount.soul_id);

                    UISprite canUpTip = NGUITools.FindInChild<UISprite>(row, "tips");
                    // The tip marks an unowned mount the player can compose, for example 30 soul
                    // items against a compound_soul of 25.
                    NGUITools.SetActive(canUpTip, !data.hav && (goodsCount >= sysMount.compound_soul));

                    UISprite arrowTip = NGUITools.FindInChild<UISprite>(row, "arrow");
                    // The arrow marks an owned mount that can currently gain a star or be trained.
                    NGUITools.SetActive(arrowTip, data.hav && (Singleton<MountMode>.Instance.checkMountCanStar(data) || Singleton<MountMode>.Instance.checkMountCanTrain(data)));

                    UIToggle tg = row.GetComponent<UIToggle>();
                    // Only reacts when this toggle is UIToggle.current, the one being changed by
                    // input, so setting tg.value from code does not trigger a reselection.
                    tg.onStateChange = state =>
                    {
                        if (state && UIToggle.current == tg)
                        {
                            OnSlectMountChange(data, false, true, true);
                        }
                    };
                    toggleList.Add(tg);
                    if (data.mountId == curMountId || curMountId == 0)
                    {
                        tg.value = true;
                    }
                }
                else
                {
                    row.SetActive(false);
                }

            }
            // Rows may have been added or hidden, so the grid is laid out again and the scroll
            // view reset.
            grid.Reposition();
            UIScrollView sv = this.FindInChild<UIScrollView>("left");
            sv.ResetPosition();
        }
        // A pending updateCallback runs once after the rebuild and is then cleared.
        if (updateCallback != null)
        {
            updateCallback();
            updateCallback = null;
        }
    }
    /// <summary>
    /// Plays the first effect when the star rose and the second when it stayed or dropped. The
    /// effect is placed on star max(old, new), at least 1, converted to an index, so a rise from 3
    /// to 4 plays on stars[3].
    /// </summary>
    void ShowStarEffect(MountData data, byte newStar)
    {
        int sourceNum = 30062;
        if (newStar <= data.star)
        {
            sourceNum = 30063;
        }
        int cs = Math.Max(1, (int)Math.Max(data.star, newStar));
        EffectMgr.Instance.CreateUIEffect(sourceNum.ToString(), stars[cs - 1].transform.position, null, true, null, false, false, false, false, true, false);
    }

    // 排序比较策略
    int CompareMountData(MountData md1, MountData md2)
    {
        int c = (md2.sysMount.id == Singleton<MountMode>.Instance.OrgMountID).CompareTo(md1.sysMount.id == Singleton<MountMode>.Instance.OrgMountID);
        if (c != 0) return c;
        c = (md2.canCompound && !md2.hav).CompareTo(md1.canCompound && !md1.hav);
        if (c != 0) return c;
        c = (MeVo.instance.MountId == md2.mountId).CompareTo(MeVo.instance.MountId == md1.mountId);
        if (c != 0) return c;
        c = md2.hav.CompareTo(md1.hav);
        if (c != 0) return c;
        c = md2.fightPoint.CompareTo(md1.fightPoint);
        return c;
    }

    /// <summary>
    /// Switches to the preview tab before drawing the chosen mount.
    /// </summary>
    void OnSelectMountItem(MountData data,int currentD = -1)
    {
        btn_preview_OnClick();

        OnSlectMountChange(data);
    }

    /// <summary>
    /// Redraws every panel for one entry and makes it current. The flags choose the preview grade:
    /// isAutoGoGrade jumps to the mount's own grade, or to 0 when unowned. isfirst uses the
    /// original grade as it stands. changCurrrentDate uses the original grade minus one, and only
    /// for the original mount. A null entry is ignored.
    /// </summary>
    void OnSlectMountChange(MountData data, bool isfirst = false, bool changCurrrentDate = false, bool isAutoGoGrade = false)
    {
        if (data == null)
        {
            return;
        }


        // Switching to another mount turns off lucky use and stops auto evolution and auto
        // training, because those loops act on the id held in this view.
        if (id != data.mountId)
        {
            ckbAutoLucky.value = false;
            StopEvent();
            CancelAutoTrain();
        }
        currentMountData = data;
        if (data.hav)
        {
            if (isAutoGoGrade)
            {
                currentDate = MountMode.GetGradeFromStar(data.mountId, data.star) - 1;
            }
        }

        //坐骑未学习的情况
        if(!data.hav){
            if(isAutoGoGrade)
                currentDate = 0;
        }

        if (isfirst)
            currentDate = Singleton<MountMode>.Instance.OrgMountGrade;
        if (Singleton<MountMode>.Instance.OrgMountID == data.mountId && changCurrrentDate)
        {
            currentDate = Singleton<MountMode>.Instance.OrgMountGrade - 1;
        }
        id = data.mountId;
        MountVo = BaseDataMgr.instance.GetDataById<SysMount>(id);
        // Previous is hidden at index 0 and Next at index 2, which keeps currentDate within 0 to
        // 2.
        btn_Next.gameObject.SetActive(true);
        btn_Previous.gameObject.SetActive(true);
        if (currentDate <= 0)
        {
            btn_Previous.gameObject.SetActive(false);
        }
        if (currentDate >= 2)
        {
            btn_Next.gameObject.SetActive(false);
        }
		// Rebirth level 0 shows a fixed text; other levels are formatted by MountMode.
		if (data.reborn == 0)
			labelRebornTip.text =  ColorUtils.GetColorText("[5e4641]" , LanguageManager.GetWord("SingleMountView_3800"));
        else
            labelRebornTip.text = Singleton<MountMode>.Instance.GetRebornString(data.reborn, true);

		curMountId = data.mountId;
		SysMount mountData = data.sysMount;

		//资质小红点
		if (Singleton<MountMode>.Instance.checkMountCanStar(data) && data.hav)
		{
			NGUITools.SetActive(StarTips, true);
		}
		else
		{
			NGUITools.SetActive(StarTips, false);
		}
		//训练小红点
		if (Singleton<MountMode>.Instance.checkMountCanTrain(data) && data.hav)
		{
			NGUITools.SetActive(TrainTips, true);
		}
		else
		{
			NGUITools.SetActive(TrainTips, false);
		}
		//主界面左上角
		NGUITools.FindChild(mountHead, "name").GetComponent<UILabel>().text = mountData.name;
		NGUITools.FindChild(mountHead, "name").GetComponent<UILabel>().color = data.imageIndex == 0 ? ColorConst.Color2_color : data.imageIndex == 1 ? ColorConst.PURPLE_COLOR : ColorConst.ORANGE_COLOR;
		UISprite sprs = NGUITools.FindInChild<UISprite>(mountHead, "head");
		sprs.IsGray = !data.hav;
		sprs.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
		sprs.spriteName = mountData.head_pic[data.imageIndex].ToString();

		byte c = MountMode.GetGradeFromStar(data.mountId, data.star);

		have.SetActive(data.hav);
		noHave.SetActive(!data.hav);


		// Keeps the ride and dismount buttons as they were shown before the redraw; BtnActivity
		// recomputes them 0.1 s later.
		bool IsHidenBtnOn = false;

		if (btnOn.gameObject.activeSelf)
		{
			IsHidenBtnOn = true;
		}
		else
		{
			IsHidenBtnOn = false;
		}

		if (noHave.activeSelf)
		{
			btnShow.gameObject.SetActive(false);
			btnOn.gameObject.SetActive(false);
			btnOff.gameObject.SetActive(false);
		}
		else
		{
			btnShow.gameObject.SetActive(false);
			btnOn.gameObject.SetActive(IsHidenBtnOn);
			btnOff.gameObject.SetActive(!IsHidenBtnOn);
			#region UIButton属性
			UILabel train_label_new = btn_train.FindChild("label").GetComponent<UILabel>();
			UILabel preview_label = btn_preview.FindChild("label").GetComponent<UILabel>();
			switch (currentViewType)
			{
				case CurrentViewType.train:
					btn_train.FindChild("hightlight").gameObject.SetActive(true);
					btn_preview.FindChild("hightlight").gameObject.SetActive(false);
					train_label_new.color = new Color(1f, 0.99607843f, 0.49019608f);
					train_label_new.effectStyle = UILabel.Effect.Outline;
					train_label_new.effectColor = new Color(0.46666667f, 0f, 0.007843138f);
					preview_label.color = new Color(0.2901961f, 0f, 0.11372549f);
					preview_label.effectStyle = UILabel.Effect.None;
					break;
				case CurrentViewType.preview:
					preview_view.SetActive(true);

					#region UIWidgetContainer属性
					btn_preview.FindChild("hightlight").gameObject.SetActive(true);
					btn_train.FindChild("hightlight").gameObject.SetActive(false);
					preview_label.color = new Color(1f, 0.99607843f, 0.49019608f);
					preview_label.effectStyle = UILabel.Effect.Outline;
					preview_label.effectColor = new Color(0.46666667f, 0f, 0.007843138f);
					train_label_new.color = new Color(0.2901961f, 0f, 0.11372549f);
					train_label_new.effectStyle = UILabel.Effect.None;
					#endregion
					break;
				case CurrentViewType.evolve:
					evolve_view.SetActive(true);
					btn_preview.FindChild("label").GetComponent<UILabel>().color = ColorConst.Color1_color;
					btn_train.FindChild("label").GetComponent<UILabel>().color = ColorConst.Color1_color;
					break;
			}

			#endregion
		}

		initTrain();
		labMountName.text =
(currentDate == 0 ? LanguageManager.GetWord("SingleMountView_400") :
  currentDate == 1 ? LanguageManager.GetWord("SingleMountView_500") :
					 LanguageManager.GetWord("SingleMountView_600"))
+ currentMountData.sysMount.name;
		labMountName.color = currentDate == 0 ? ColorConst.BLUE_COLOR : currentDate == 1 ? ColorConst.PURPLE_COLOR : ColorConst.ORANGE_COLOR;

		labLvl.text = "Lv." + data.lvl;
		qualifications.spriteName = data.QualSp;
		qualinLab.text = data.AllTalent.ToString();

        // Experience fraction uses the required exp for the current level from SysMountGrow, so 30
        // of 120 fills a quarter of the bar.
        SysMountGrow lvlVo = BaseDataMgr.instance.GetDataById<SysMountGrow>((uint)data.lvl);
		expSlider.value = (float)data.exp / lvlVo.exp;
		NGUITools.FindInChild<UILabel>(expSlider.gameObject, "label").text = data.exp + "/" + lvlVo.exp;
		labSpeed.color = ColorConst.WHITE_COLOR;
		labSpeed.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("SingleMountView_3900")) + string.Format("[5e4641]{0}[-]", "+" + mountData.speed[currentDate]/100+"%");
		NGUITools.SetActive(lab_starDesc, MountMode.GetGradeFromStar(currentMountData.mountId, currentMountData.star) <= currentDate);
		labSpeed.gameObject.SetActive(!lab_starDesc.gameObject.activeSelf);
		//升星预览文字显示

		if (currentDate == 1)
		{
			lab_starDesc.GetComponent<UILabel>().text = LanguageManager.GetWord("SingleMountView_4000");
		}
		else if (currentDate == 2)
		{
			lab_starDesc.GetComponent<UILabel>().text = LanguageManager.GetWord("SingleMountView_4100");
		}
		btnShow.onClick = o => Singleton<MountPreviewView>.Instance.OpenView(mountData, data.hav ? MountMode.GetGradeFromStar(data.mountId, data.star) : (byte)0, data.grade);

		// Current star row; plus_every is the gain per next star and plus the total gain at this
		// star, both stored in hundredths and divided by 100 here.
		SysMountStar ms = BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId * 100 + data.star);

		int plusEvery = ms.plus_every / 100;

		SysMountStar star = new SysMountStar();
		int plus = 0;
		if (data.star > 0)
		{
			star = BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId * 100 + data.star);
			plus = star.plus / 100;
		}

		labAttPre.text = string.Format("(+{0}%)", plusEvery);
		// An attribute row is shown only when its slot 2 is nonzero. Its slider maximum is slot 2
		// of the matching key in the attribute table for the mount's rebirth level.
		for (int i = 0; i < talents.Length; i++)
		{
			bool show = i < data.attrs.Length && data.attrs[i][2] != 0;
			talents[i].gameObject.SetActive(show);
			attrs[i].gameObject.SetActive(show);

			UInt32[][] att = Singleton<MountMode>.Instance.GetAtt(data.mountId, data.reborn);

			uint talentTop = 0;
			foreach (uint[] t in att)
			{
				if (t[0] == data.attrs[i][0])
				{
					talentTop = t[2];
				}
			}

			//根据数据表判断天赋是否开启
			if (show)
			{
				talents[i].value = (float)data.attrs[i][1] / talentTop;

				string content = LanguageManager.GetWord("Role.Attr" + data.attrs[i][0]);
				NGUITools.FindInChild<UILabel>(talents[i].gameObject, "desc").text = content + LanguageManager.GetWord("SingleMountView_800");
				NGUITools.FindInChild<UILabel>(talents[i].gameObject, "label").text = data.attrs[i][1] + "/" + talentTop;
                attrs[i].text = content + ":";
                
				if (data.star > 0)
				{
					// With stars, the shown value is the base raised by the star gain and rounded
					// up: base 200 with a 15 percent gain shows 230.
					NGUITools.FindInChild<UILabel>(attrs[i].gameObject, "value").text = string.Format("{0}", Math.Ceiling(data.attrs[i][3] * plus / 100d + data.attrs[i][3]));
				}
				else
				{
					NGUITools.FindInChild<UILabel>(attrs[i].gameObject, "value").text = string.Format("{0}", data.attrs[i][3]);
				}
				// The preview of the next star's gain rounds up, so base 200 with plus_every 5
				// percent shows +10.
				NGUITools.FindInChild<UILabel>(attrs[i].gameObject, "add").text = "+" + Math.Ceiling(data.attrs[i][3] * plusEvery / 100d);

				currentPower.text = LanguageManager.GetWord("SingleMountView_4200") + MountMode.GetMountFightPoint(data);

                poweLabel.text = LanguageManager.GetWord("SingleMountView_4300") + MountMode.GetMountFightPoint(data);

                // Next power shows the fight point difference to the next star and is cleared at
                // star 12 or for unowned mounts.
                if (data.star < 12)
                    nextPower.text = "+" + (MountMode.GetNextMountFightPoint(data) - MountMode.GetMountFightPoint(data));

                if (data.star == 12 || !data.hav)
                {
                    nextPower.text = string.Empty;
                    NGUITools.FindInChild<UILabel>(attrs[i].gameObject, "add").text = string.Empty;
                }
				if (data.star == 12)
				{
                    NGUITools.FindInChild<UILabel>(attrs[i].gameObject, "add").text = string.Empty;

                    NGUITools.FindChild(evolve_view, "zhiyin").gameObject.SetActive(false);
					currentPower.gameObject.transform.localPosition = new Vector3(-127, 132, 0);
					nextPower.gameObject.SetActive(true);
					if (isAuto)
					{
						StopEvent();
					}
                }
				else
				{
					NGUITools.FindChild(evolve_view, "zhiyin").gameObject.SetActive(false);
					currentPower.gameObject.transform.localPosition = new Vector3(-127, 132, 0);
					nextPower.gameObject.SetActive(true);
				}
				if(train_view.gameObject.activeSelf)
				{
					nextPower.gameObject.SetActive(false);
				}
			}
		}
		//(0-max)
		if (data.hav)
		{
			NGUITools.FindChild(gameObject, "evolve_view/stars").gameObject.SetActive(true);
            // Stars below the current count use the lit sprite, the rest the empty one; stars 5
            // and 9 always use their own sprite and are grayed when not yet reached.
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].IsGray = false;
                    if (i < data.star)
                    {
                        stars[i].spriteName = "star07";
						if (i == 4)
						{
							stars[i].spriteName = "star05";
						}
						if (i == 8)
						{
							stars[i].spriteName = "star05";
						}
					}
                    else
                    {
                        stars[i].spriteName = "star03";
						if (i == 4)
						{
							stars[i].spriteName = "star05";
							stars[i].IsGray = true;
						}
						if (i == 8)
						{
							stars[i].spriteName = "star05";
							stars[i].IsGray = true;
						}
					}
            }

            // The lucky item for this star comes from the star row, with a fixed fallback id when
            // the row is missing.
            SysMountStar sysMountStar = BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId * 100 + data.star);
			if (sysMountStar != null)
			{
				myluckyItem[0] = (uint)sysMountStar.goods_lucky;
			}
			else
			{
				myluckyItem[0] = 100330;
			}
			// Evolution controls are shown only when the current star row has a material cost.
			SetEvolution(ms.goods.Length > 0);
			if (ms.goods.Length > 0)
			{
				updateZqtsItem();

				float talentProb = ms.plus_every / 100;
				float star2starProb = ms.pro / 100;
				star2starProb = Singleton<CommonMode>.Instance.GetfloatMinValue(star2starProb);

				string strAddRadio = string.Empty;
				// An extra rate for this star row from ListAddRate, stored in hundredths, is
				// appended in green, so 250 shows +2.5%.
				if (Singleton<MountMode>.Instance.ListAddRate != null)
				{
					PCustomDataType.PKeyValue pdKeyValue = Singleton<MountMode>.Instance.ListAddRate.Find(o => o.key == ms.id);
					if (pdKeyValue != null)
					{
						uint addRate = pdKeyValue.val;
						if (addRate != 0)
							strAddRadio = ColorUtils.GetColorText("[1aba00]", "+" + addRate / 100f + "%");
					}
				}

				float globalBuffAdd = Singleton<GlobalBuffMode>.Instance.GetMountEvolveRateAdd(data.star, star2starProb);

				nextAdd.text = talentProb + "%";
				if (data.star == 0)
				{
					luckyRate = 0;
				}
				else
				{
					luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
				}
				// With the lucky toggle off the charm rate is zeroed and a different lead text is
				// used.
				if (!ckbAutoLucky.value)
				{
					luckyRate = 0;
					sRate.text = "[5e4641]" + LanguageManager.GetWord("SingleMountView_4400") + star2starProb + "%" + "[-]" + Singleton<GlobalBuffMode>.Instance.ToAddString(globalBuffAdd) + strAddRadio;
				}
				else
				{
					sRate.text = "[5e4641]" + LanguageManager.GetWord("SingleMountView_4500") + star2starProb + "%" + "[-]" + Singleton<GlobalBuffMode>.Instance.ToAddString(globalBuffAdd) + strAddRadio;
				}



				uint goodsId = (uint)ms.goods[0];
				int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
				int needCount = ms.goods[1];
				
				evolutionItem.setGoods(goodsId, 0, true);
				evolutionItem.labelNumber.text = haveCount + "/" + needCount;
				evolutionItem.updateGoodsSprite(true);

				string itName = evolutionItem.ItemVo.name;
				currentLuckyItemNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);

				updateLuckyItem(true);
				updateItem();

				// Both evolve buttons act as stop while the label shows the auto text; otherwise
				// the first runs one attempt and the second also sets isAuto so each star result
				// schedules the next attempt.
				btnEvolution.onClick = o =>
				{
					if (btnEvolution.label.text == evolutionBtnLabels[1])
					{
						StopAutoEvolution();
					}
					else
					{
						doEvolution();
					}
				};

				btnAutoEvolution.onClick = o =>
				{
					if (btnEvolution.label.text == evolutionBtnLabels[1])
					{
						StopAutoEvolution();
					}
					else
					{
						isAuto = true;
						doEvolution();
					}
				};

            }
			btnOn.onClick = o =>
			{
				Singleton<MountMode>.Instance.isAutoRideMount = true;
				Singleton<MountControl>.Instance.MountRide(data.mountId, (byte)(currentDate + 1));
			};
			btnOff.onClick = o =>
			{
				Singleton<MountMode>.Instance.isAutoRideMount = false;
				Singleton<MountControl>.Instance.MountRide(data.mountId, 0);
			};
			// Stored for BtnActivity, which is delayed 0.1 s so it sees the state set here.
			dateId = (int)data.mountId;
			vp_Timer.CancelAll("BtnActivity");
			vp_Timer.In(0.1f, BtnActivity);
            bool talentIsFull = Singleton<MountMode>.Instance.IsTalentFull(data.mountId);
            bool rebornVisible = false;         
            // No attribute table for the next rebirth level means the mount cannot be reborn
            // again.
            if(Singleton<MountMode>.Instance.GetAtt(data.mountId,(byte)(data.reborn+1)) == null)
            {
                rebornVisible = true;
            }
            else
            {
                rebornVisible = false;
            }
            btnTrain.SetActive(!talentIsFull);
            if (talentIsFull)
            {
                btnReborn.SetActive(!rebornVisible);
            }
            else
            {
                btnReborn.SetActive(false);
            }
            btnTrain.SetActive(false);
            btnReborn.SetActive(false);
            btnTrain.onClick = click =>
			{
				Singleton<MountTrainView>.Instance.OpenView(data.mountId);
			};
			btnFeed.onClick = click =>
			{
				Singleton<MountFeedView>.Instance.OpenView(data.mountId);
			};
            btnReborn.onClick = o =>
            {
                Singleton<MountRebornView>.Instance.OpenView(data.mountId);
            };
            poweLabel.gameObject.SetActive(true);
        }
		else
		{
			NGUITools.FindChild(gameObject, "evolve_view/stars").gameObject.SetActive(false);
			SetEvolution(ms.goods.Length > 0);
            poweLabel.gameObject.SetActive(false);
			// Unowned branch: the soul item slot and slider show owned against needed, and the
			// button composes the mount when enough are owned. Otherwise it opens the guide for
			// the item, or shows a message when the item has no guide entry.
			ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(noHave, "item")).initContainer();
			ic.setGoods(mountData.soul_id, 0, true);
			ic.updateGoodsSprite(true);

			int itNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(mountData.soul_id);
			NGUITools.FindInChild<UILabel>(noHave, "item/num").text = itNum + "/" + mountData.compound_soul;

			if (itNum >= mountData.compound_soul)
			{
				NGUITools.SetActive(Uptips, true);
			}
			else
			{
				NGUITools.SetActive(Uptips, false);
			}

			NGUITools.FindInChild<UISlider>(noHave, "num").value = (float)itNum / mountData.compound_soul;
			NGUITools.FindInChild<UILabel>(noHave, "num/label").text = itNum + "/" + mountData.compound_soul;

			btnGet.label.text = itNum >= mountData.compound_soul ? LanguageManager.GetWord("SingleMountView_1300") : LanguageManager.GetWord("SingleMountView_1400");
			btnGet.onClick = o =>
			{
				if (itNum >= mountData.compound_soul)
				{
					Singleton<MountControl>.Instance.GetMount(data.mountId);
				}
				else
				{
					SysGuideProduct gProduct = BaseDataMgr.instance.GetDataById<SysGuideProduct>(mountData.soul_id);
					if (gProduct == null)
					{
						MessageManager.Show(LanguageManager.GetWord("SingleMountView_1500"));
					}
					else
					{
						Singleton<GoodsGuideToGetView>.Instance.OpenTheView(mountData.soul_id, true);
					}

				}
			};

			SysItemVo soulVo = BaseDataMgr.instance.GetDataById<SysItemVo>(mountData.soul_id);
			NGUITools.FindInChild<UILabel>(noHave, "SoulLabel").text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("SingleMountView_4600") + mountData.compound_soul + LanguageManager.GetWord("SingleMountView_4700") + string.Format(GoodsConst.ConvertColorFormat(soulVo.color, false), mountData.name + LanguageManager.GetWord("SingleMountView_4800")) + LanguageManager.GetWord("SingleMountView_4900") + string.Format(GoodsConst.ConvertColorFormat(soulVo.color, false), mountData.name));
		}
		// Reloads the model so it matches the selected mount and grade.
		vp_Timer.In(0.1f, loadRoleModel);
	}
	/// <summary>
	/// Checks the charm count against the amount picked while lucky use is on. When short, auto
	/// evolution is stopped with one message, a manual attempt gets another, and the toggle goes
	/// off. Then the cost pair and slot are refreshed, and the material slot and auto-buy toggle
	/// are shifted depending on whether the lucky toggle is visible.
	/// </summary>
	void updateItem()
	{
		if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]) < currentLuckyfuNum && ckbAutoLucky.value)
		{
			if (!isAutoUseLucky && isAuto)
			{
				MessageManager.Show(LanguageManager.GetWord("SingleMountView_5000") + LanguageManager.GetWord("RefineView_1400"));
				ckbAutoLucky.value = false;
				// Blocks doEvolution until updateLuckyItem runs again and clears it.
				isStopAutoLucky = true;
				StopEvent();
			}
			else if (!isAutoUseLucky)
			{
				MessageManager.Show(LanguageManager.GetWord("SingleMountView_5100") + LanguageManager.GetWord("RefineView_1500"));
				ckbAutoLucky.value = false;
			}

			isAutoUseLucky = false;
			ckbAutoLucky.value = false;
		}
		myluckyItem[1] = (uint)currentLuckyfuNum;
		SetLuckyItemActicity();

		if (ckbAutoLucky.gameObject.activeSelf)
		{
			evolutionItem.transform.localPosition = new Vector3(-70, -131, 0);
			autoBuy.transform.localPosition = new Vector3(-110.21f, -180, 0);
		}
		else
		{
			evolutionItem.transform.localPosition = new Vector3(0, -131, 0);
			autoBuy.transform.localPosition = new Vector3(-30, -180, 0);
		}
	}

	/// <summary>
	/// Shows the lucky slot and toggle only when the current star row names a lucky item and the
	/// star is 1 to 11; star 0 and star 12 both fail the star % 12 test or the star &lt; 12 test
	/// and hide them.
	/// </summary>
	void SetLuckyItemActicity()
	{
		SysMountStar sysMountStar = BaseDataMgr.instance.GetDataById<SysMountStar>(currentMountData.mountId * 100 + currentMountData.star);
		if (sysMountStar != null)
		{
			if (sysMountStar.goods_lucky > 0)
			{
				if (currentMountData.star < 12)
				{
					if (currentMountData.star % 12 == 0)
					{
						itemLucky.SetActive(false);
						ckbAutoLucky.SetActive(false);
					}
					else
					{
						ckbAutoLucky.SetActive(true);
						UpdateLuckyItem(itemLucky, myluckyItem);
					}
				}
				else
				{
					itemLucky.SetActive(false);
					ckbAutoLucky.SetActive(false);
				}
			}
			else
			{
				itemLucky.SetActive(false);
				ckbAutoLucky.SetActive(false);
			}
		}
		else
		{
			itemLucky.SetActive(false);
			ckbAutoLucky.SetActive(false);
		}
	}

    /// <summary>
    /// Draws a cost pair of item id and needed count into the slot, with owned/needed in red when
    /// short; 1 owned against 3 needed shows a red 1/3.
    /// </summary>
    void UpdateLuckyItem(ItemContainer ic,uint[] cost)
    {
        
        ic.gameObject.SetActive(true);
        ic.setGoods(cost[0], 0, true);
        ic.updateGoodsSprite(true);
        uint need = cost[1];
        int have = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost[0]);
        ic.labelNumber.text =ColorUtils.GetColorText(need > have ? "[ee0001]" : "[FFFFFF]", have + "/" + need);
    }
	//更新幸运符状态
	void updateLuckyItem(bool autoUpdate = false)
	{
		isStopAutoLucky = false;
		if (autoUpdate && !ckbAutoLucky.value)
		{
			return;
		}
		if (ckbAutoLucky.value && myluckyItem != null && myluckyItem.Length > 0)
		{
			int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);
			isAutoUseLucky = goodsCount >= currentLuckyfuNum;
			if (!isAutoUseLucky && isAuto)
			{
				MessageManager.Show(LanguageManager.GetWord("SingleMountView_5200") + LanguageManager.GetWord("RefineView_1400"));
				ckbAutoLucky.value = false;
				isStopAutoLucky = true;
				StopEvent();
			}
			else if (!isAutoUseLucky)
			{
				MessageManager.Show(LanguageManager.GetWord("SingleMountView_5300") + LanguageManager.GetWord("RefineView_1500"));
				ckbAutoLucky.value = false;
			}
		}
	}

	/// <summary>
	/// Shows dismount when the player rides this mount at the previewed grade, for example original
	/// grade 2 with currentDate 1, and ride otherwise. Ride is disabled for a grade not reached
	/// yet, and both are hidden for an unowned mount.
	/// </summary>
	void BtnActivity()
	{
		btnOff.SetActive(MeVo.instance.MountId == dateId && Singleton<MountMode>.Instance.OrgMountGrade == currentDate + 1);
		btnOn.SetActive(!btnOff.gameObject.activeSelf);
		btnOn.isEnabled = !(MountMode.GetGradeFromStar(currentMountData.mountId, currentMountData.star) <= currentDate);
		if (!currentMountData.hav)
		{
			btnOff.gameObject.SetActive(false);
			btnOn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Ends the auto star loop, restores the two evolve buttons when the star has a cost, hides
	/// Stop and drops any queued attempt.
	/// </summary>
	void onBtnStop(GameObject go)
	{
		isAuto = false;
		SysMountStar sysMountStar = BaseDataMgr.instance.GetDataById<SysMountStar>(currentMountData.mountId * 100 + currentMountData.star);
		btnEvolution.gameObject.SetActive(sysMountStar.goods.Length > 0);
		btnAutoEvolution.gameObject.SetActive(sysMountStar.goods.Length > 0);
		btn_Stop.gameObject.SetActive(false);
		vp_Timer.CancelAll("AutoDoEvolutionEventSingleMountView");
	}

	/// <summary>
	/// With no selection only the evolve buttons are hidden. Otherwise it ends the auto star loop,
	/// redraws the evolution controls through SetEvolution, and cancels any queued attempt.
	/// </summary>
	void StopEvent()
	{
        if (currentMountData == null)
        {
            btnEvolution.gameObject.SetActive(false);
            btnAutoEvolution.gameObject.SetActive(false);
            return;
        }

        isAuto = false;
		SysMountStar sysMountStar = BaseDataMgr.instance.GetDataById<SysMountStar>(currentMountData.mountId * 100 + currentMountData.star);
		SetEvolution(sysMountStar.goods.Length > 0);
		noHave.SetActive(!currentMountData.hav);
		vp_Timer.CancelAll("AutoDoEvolutionEventSingleMountView");
    }


    /// <summary>
    /// Timer target for the auto star loop; it drops duplicate queued calls and passes isConitnue
    /// so running out of material stops quietly instead of opening the guide.
    /// </summary>
    void AutoDoEvolutionEventSingleMountView()
    {
        vp_Timer.CancelAll("AutoDoEvolutionEventSingleMountView");
        if (gameObject == null || !IsOpened)
        {
            return;
        }
        doEvolution(true);
    }


    /// <summary>
    /// isAuto is true while the auto star loop runs. isDoEvolut stays true while an attempt waits
    /// on the lucky popup, so the popup's sure button can resume it.
    /// </summary>
    bool isAuto = false;
    bool isDoEvolut = false;
	// 升星到至尊
	bool doEvolution(bool isConitnue = false)
	{
		MountData data = mData.Find(mu => mu.mountId == curMountId);
		SysMountStar sysMountStar = BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId * 100 + data.star);
		if (sysMountStar == null || sysMountStar.goods == null || sysMountStar.goods.Length < 2)
		{
			return false;
		}
		if (isStopAutoUse)
		{
			return false;
		}
		if (isStopAutoLucky)
		{
			return false;
		}

		
		isDoEvolut = true;
		// With lucky use on and the popup's skip toggle off, the popup is shown before each
		// attempt; iscanDoRefineByLucky is cleared after every sent request, so the next attempt
		// asks again.
		if (ckbAutoLucky.value && !tipViewToggle.value && !iscanDoRefineByLucky)
		{
			currentLuckyfuNumTipView = currentLuckyfuNum;
			tipView.SetActive(true);
			int getItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(myluckyItem[0]);
			SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]);
			tipViewNumLabel.text = currentLuckyfuNumTipView + "/" + item.other;

			tipViewTips.text = string.Format(LanguageManager.GetWord("RefineView_2000"), getItemCount, item.name);

			luckyRate = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(myluckyItem[0]).value);
			viewRate.text = string.Format("[5e4641]{0}[-]", sRate.text + ColorUtils.GetColorText("[1aba00]", "+" + (luckyRate * currentLuckyfuNumTipView) / 100f + "%"));
			return true;
		}
		if (gameObject != null && tipView.activeSelf)
		{
			return true;
		}

		uint goodId = (uint)sysMountStar.goods[0];
		int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodId);
		int needCount = sysMountStar.goods[1];
		if (autoBuy.value)
		{
            PCustomDataType.PLimitGoods ls = Singleton<MallMode>.Instance.GetPLimitgoods(1, goodId);
            // isBindGold is true when the limited-goods entry's moneyType is 11.
            bool isBindGold = (ls.moneyType == 11 ? true : false);

			if (needCount > haveCount)
			{
                // Confirming the purchase sends the request; both other outcomes stop the auto
                // loop and reset the controls.
                Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose(goodId, "BuyMountEvolutionGoods" + goodId, isBindGold, () =>
                {
                    if (isAuto)
                    {
                        btnAutoEvolution.gameObject.SetActive(false);
                        btnEvolution.gameObject.SetActive(false);
                        btn_Stop.gameObject.SetActive(true);
                    }
                    requsetEvolution(data.mountId, autoBuy.value);
                }, () =>
                {
                    StopAutoEvolution();
                    StopEvent();
                }, () =>
                {
                    StopAutoEvolution();
                    StopEvent();
                });
            }
            else
            {
                if (isAuto)
                {
                    btnAutoEvolution.gameObject.SetActive(false);
                    btnEvolution.gameObject.SetActive(false);
                    btn_Stop.gameObject.SetActive(true);
                }
                requsetEvolution(data.mountId, autoBuy.value);
            }
        }
        else if (!autoBuy.value)
		{
			if (needCount > haveCount)
			{
				if (!isConitnue)
				{
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodId, true);
				}
				StopEvent();
				return false;
			}
			else
			{
				if (isAuto)
				{
                    btnAutoEvolution.gameObject.SetActive(false);
                    btnEvolution.gameObject.SetActive(false);
					btn_Stop.gameObject.SetActive(true);
				}
                requsetEvolution(data.mountId, autoBuy.value);
            }
		}
		// Clears the popup pass and the pending flag once a request path has been taken.
		iscanDoRefineByLucky = false;
		isDoEvolut = false;
		return true;
	}

	/// <summary>
	/// Records whether auto evolution is active and for which mount, then sends the request with
	/// the auto-buy flag, the auto-use toggle and the charm count, which is 0 when lucky use is
	/// off.
	/// </summary>
	void requsetEvolution(uint mountId, bool value)
	{
		isDoingAuto = canUseAutoEvolution && ckbAutoEvolution.value;
		if (isDoingAuto)
		{
			curAutoEvolutionMountId = curMountId;
		}
		int currLuckyfuNumTipView = 0;
		if (!ckbAutoLucky.value)
		{
			currLuckyfuNumTipView = 0;
		}
		else
		{
			currLuckyfuNumTipView = currentLuckyfuNum;
		}
        Singleton<MountControl>.Instance.MountEvolv(mountId, value, ckbAutoZqts.value, (ushort)currLuckyfuNumTipView);
    }

	/// <summary>
	/// Sets visibility of the evolution controls from show, which means the current star has a
	/// cost, together with ownership and isAuto. Stop is shown only while isAuto. The none panel
	/// appears when there is no cost, with its text chosen by star 12. The label on OnlyOneLabel
	/// shows only for mount id 10014.
	/// </summary>
	void SetEvolution(bool show)
	{
        ckbAutoZqts.SetActive(show && currentMountData.hav);
        ckbAutoZqts.SetActive(false);
        NGUITools.SetActive(lbl_zqtsCount, show && currentMountData.hav);
        NGUITools.SetActive(lbl_zqtsCount, false);
        help.gameObject.SetActive(show && currentMountData.hav);
        help.SetActive(false);
        btnEvolution.gameObject.SetActive(show && currentMountData.hav && !isAuto);
		btnAutoEvolution.gameObject.SetActive(show && currentMountData.hav && !isAuto);
        btn_Stop.gameObject.SetActive(currentMountData.hav && isAuto==true);
        evolutionItem.gameObject.SetActive(show && currentMountData.hav);
		zhufuzhiLabel.gameObject.SetActive(show && currentMountData.hav);
		itemLucky.gameObject.SetActive(show && currentMountData.hav);
		if (itemLucky.gameObject.activeSelf)
		{
			SetLuckyItemActicity();
		}
		ckbAutoLucky.gameObject.SetActive(show && currentMountData.hav);
		SetLuckyItemActicity();
		nextAdd.gameObject.SetActive(show);
		NGUITools.SetActive(nextAdd, false);
		sRate.gameObject.SetActive(show && currentMountData.hav);
		autoBuy.gameObject.SetActive(show && currentMountData.hav);
		ckbAutoEvolution.gameObject.SetActive(show && currentMountData.hav);
        ckbAutoEvolution.SetActive(false);
		none.SetActive(!show);
		if (currentMountData.star == 12)
		{
			NGUITools.FindInChild<UILabel>(none, "desc").text = LanguageManager.GetWord("SingleMountView_5400");
		}
		else
		{
			NGUITools.FindInChild<UILabel>(none, "desc").text = LanguageManager.GetWord("SingleMountView_5500");
		}
        NGUITools.SetActive(OnlyOneLabel, currentMountData.sysMount.id == 10014);

        SetBtnEvolutionLabel();
    }

    /// <summary>
    /// Shows the stop text while auto evolution is active.
    /// </summary>
    void SetBtnEvolutionLabel()
    {
        if ((btnEvolution.label != null))
        {
            btnEvolution.label.text = isDoingAuto ? evolutionBtnLabels[1] : evolutionBtnLabels[0];
        }
    }

    /// <summary>
    /// Acts only while auto evolution is active: restores the evolve buttons, clears the stop flag,
    /// the active flag and the recorded mount id, and resets the label.
    /// </summary>
    public void StopAutoEvolution()
    {
        if (gameObject == null || !IsOpened)
        {
            return;
        }
        if (isDoingAuto)
        {
            SysMountStar sysMountStar = BaseDataMgr.instance.GetDataById<SysMountStar>(currentMountData.mountId * 100 + currentMountData.star);
            btnEvolution.gameObject.SetActive(sysMountStar.goods.Length > 0);
            btnAutoEvolution.gameObject.SetActive(sysMountStar.goods.Length > 0);
            isStopAutoUse = false;
            isDoingAuto = false;
            curAutoEvolutionMountId = 0;
            SetBtnEvolutionLabel();
        }
    }



    /// <summary>
    /// After 0.5 s tries the next auto attempt, stopping instead when the selection changed or
    /// doEvolution sends nothing; the delayed check repeats the open and active tests because state
    /// can change during the wait.
    /// </summary>
    void doAutoEvolution()
	{
		if (!isDoingAuto || !canUseAutoEvolution || curAutoEvolutionMountId == 0)
		{
			return;
		}

		vp_Timer.In(0.5f, () =>
		{
			if (gameObject == null || !IsOpened || !isDoingAuto)
			{
				return;
			}
			if (curMountId != curAutoEvolutionMountId)
			{
				StopAutoEvolution();
			}
			else if (!doEvolution())
			{
				StopAutoEvolution();
			}
		});
	}

    /// <summary>
    /// Maps an attribute key to the matching field of the server attribute block; any other key
    /// returns 0, which UpdateInfo reads as no server value.
    /// </summary>
    public uint GetAttr(uint type,PCustomDataType.PBaseAttr att)
    {
        switch (type)
        {
            case (int)PropertyConst.hp:
                return att.hpFull;
            case (int)PropertyConst.mp:
                return att.mpFull;
            case (int)PropertyConst.att_p_min:
                return att.attPMin;
            case (int)PropertyConst.att_p_max:
                return att.attPMax;
            case (int)PropertyConst.att_m_min:
                return att.attMMin;
            case (int)PropertyConst.att_m_max:
                return att.attMMax;
            case (int)PropertyConst.luck:
                return att.luck;
            case (int)PropertyConst.def_p:
                return att.defP;
            case (int)PropertyConst.def_m:
                return att.defM;
            case (int)PropertyConst.def_re:
                return att.defRe;
            case (int)PropertyConst.hit:
                return att.hit;
            case (int)PropertyConst.dodge:
                return att.dodge;
            case (int)PropertyConst.crit:
                return att.crit;
            case (int)PropertyConst.flex:
                return att.flex;
            case (int)PropertyConst.hurt_re_p:
                return att.hurtReP;
            case (int)PropertyConst.hurt_re_m:
                return att.hurtReM;
            case (int)PropertyConst.hurt_re:
                return att.hurtRe;
            case (int)PropertyConst.hurt_p:
                return att.hurtP;
            case (int)PropertyConst.hurt_m:
                return att.hurtM;
            case (int)PropertyConst.hurt:
                return att.hurt;
            case (int)PropertyConst.hurt_final:
                return att.hurtFinal;
            case (int)PropertyConst.speed:
                return att.speed;
            case (int)PropertyConst.hp_cur:
                return (uint)att.hpCur;
            case (int)PropertyConst.mp_cur:
                return att.mpCur;
            case (int)PropertyConst.hurt_fire_wall:
                return att.hurtFireWall;
            case (int)PropertyConst.hurt_thunder:
                return att.hurtThunder;
            case (int)PropertyConst.hurt_ice_frost:
                return att.hurtIceFrost;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Refreshes the count label for the auto-use item, which needs one per attempt. With the
    /// toggle on it re-reads the bag and, when empty, turns the toggle off, also stopping auto
    /// evolution if that was running. With the toggle off the bag is read only once, while the
    /// count is still -1.
    /// </summary>
    void updateZqtsItem(bool autoUpdate = false)
    {
        isStopAutoUse = false;
        if (autoUpdate && !ckbAutoZqts.value)
        {
            return;
        }
        if (ckbAutoZqts.value)
        {
            ownZqtsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(zqtsItemId);
            lbl_zqtsCount.text = ColorUtils.GetColorText(1 > ownZqtsCount ? "[ee0001]" : "[FFFFFF]", ownZqtsCount + "/" + 1);
            isAutoUseZqts = ownZqtsCount >= 1;
            if (!isAutoUseZqts && isDoingAuto)
            {
                MessageManager.Show(zqtsItemName + LanguageManager.GetWord("SingleMountView_1700"));
                ckbAutoZqts.value = false;
                isStopAutoUse = true;
                ckbAutoEvolution.value = false;
            }
            else if (!isAutoUseZqts)
            {
                MessageManager.Show(zqtsItemName + LanguageManager.GetWord("SingleMountView_1800"));
                ckbAutoZqts.value = false;
            }
        }
        else if (ownZqtsCount == -1)
        {
            ownZqtsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(zqtsItemId);
        }
        lbl_zqtsCount.text = ColorUtils.GetColorText(1 > ownZqtsCount ? "[ee0001]" : "[FFFFFF]", ownZqtsCount + "/" + 1);
    }

    /// <summary>
    /// Turning auto use on requires at least one item in the bag, otherwise a message is shown and
    /// the toggle reverts.
    /// </summary>
    void ckbMyjzOnStateChange(bool state)
    {
        if (state)
        {
            int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(zqtsItemId);
            if (goodsCount >= 1)
            {
                isAutoUseZqts = true;
            }
            else
            {
                MessageManager.Show(zqtsItemName + LanguageManager.GetWord("SingleMountView_1900"));
                ckbAutoZqts.value = false;
            }
        }
        else
        {
            isAutoUseZqts = false;
            isStopAutoUse = false;
        }
    }

    /// <summary>
    /// Refuses when every talent is at max or the soul item is missing, and cancels auto training
    /// in both cases. With the auto toggle on, a click while auto runs stops it, and otherwise
    /// starts it. Any pending result is then handled: saved first when no talent drops, confirmed
    /// before discarding on a manual click, or discarded silently in auto mode.
    /// </summary>
    void trainOnClick(GameObject go)
    {
        if (chaeckTrainIsMax())
        {
            MessageManager.Show(LanguageManager.GetWord("MonutTrainView_200"));
            CancelAutoTrain();
            return;
        }
        if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(MountVo.soul_id) <= 0)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(MountVo.soul_id, true);
            CancelAutoTrain();
            return;
        }
        UILabel labelio = btn_train_new.FindInChild<UILabel>("label");

        if (ckbAutoTrain.value)
        {
            if (isAutoTrain)
            {
                CancelAutoTrain();
                return;
            }
            isAutoTrain = true;
            labelio.text = LanguageManager.GetWord("SingleMountView_5600");
        }
        else
        {
            CancelAutoTrain();
            labelio.text = LanguageManager.GetWord("SingleMountView_5700");
        }

        // An empty pending label means there is no unsaved result, so training can be requested
        // directly.
        if (!addNumIsNullorEmpty())
        {
            if (isTrainOrSave())
            {
                savePropertry();
                requestTrain();
            }
            else if (!isAutoTrain)
            {
                //是否保存本次训练结果
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MonutTrainView_300"), LanguageManager.GetWord("MonutTrainView_400"), requestTrain, LanguageManager.GetWord("MonutTrainView_400"), null, LanguageManager.GetWord("MonutTrainView_600"));
            }
            else
            {
                requestTrain();
            }
        }
        else
        {
            requestTrain();
        }
    }
    /// <summary>
    /// Requests one training for the selected mount; the result arrives as DataUpdated code 11.
    /// </summary>
    void requestTrain()
	{
		Singleton<MountControl>.Instance.request66_5(id);	
	}
	/// <summary>
	/// Stops auto training, drops any queued step and resets the train button text.
	/// </summary>
	void CancelAutoTrain()
	{
		isAutoTrain = false;
		vp_Timer.CancelAll("AutoTrainEvent");
		UILabel labelio = btn_train_new.FindInChild<UILabel>("label");
		labelio.text = LanguageManager.GetWord("SingleMountView_5800");
	}
	/// <summary>
	/// Does nothing without a pending result; asks for confirmation before saving one in which any
	/// talent drops.
	/// </summary>
	void saveOnClick(GameObject go)
	{
		if (addNumIsNullorEmpty())
		{
			return;
		}
		CancelAutoTrain();
		if (!isTrainOrSave())
		{
			//是否保存本次训练结果
			ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MonutTrainView_700"), LanguageManager.GetWord("MonutTrainView_800"), savePropertry, LanguageManager.GetWord("MonutTrainView_800"), null, LanguageManager.GetWord("MonutTrainView_1000"));
		}
		else
		{
			savePropertry();
		}
	}
	/// <summary>
	/// Requests a rebirth for the selected mount, which arrives as code 4 in UpdatedDataWithParam.
	/// </summary>
	void tupoOnClick(GameObject go)
	{
        Singleton<MountControl>.Instance.Reborn(id);
	}
	/// <summary>
	/// Clears the pending labels before the save request so addNumIsNullorEmpty reports nothing
	/// pending; the answer arrives as DataUpdated code 12.
	/// </summary>
	void savePropertry()
	{
		for (int i = 0; i < lbl_adds.Length; i++)
		{
			lbl_adds[i].text = string.Empty;
		}
		Singleton<MountControl>.Instance.request66_6(id);
	}
	/// <summary>
	/// Redraws the four rows from the saved values and, like initTrain, switches to the
	/// breakthrough button when all four are at max.
	/// </summary>
	void savePropertryOK()
	{
		List<PCustomDataType.PKeyValue> list = Singleton<MountMode>.Instance.listTrainSave;
		int fullNum = 0;
		for (int i = 0; i < list.Count; i++)
		{
			lbl_values[i].text = list[i].val + "/" + getMaxTalent(i, 2);
			slideres[i].value = (list[i].val) / getMaxTalent(i, 2);
			if (list[i].val == getMaxTalent(i, 2))
			{
				fullNum++;
			}
		}
		if (fullNum == 4)
		{
			isFull = true;
		}
		else
		{
			isFull = false;
		}
		btn_tupo.SetActive(isFull);
		btn_train_new.SetActive(!isFull);
		ckbAutoTrain.SetActive(!isFull);
		btn_save_new.SetActive(!isFull);
	}
	/// <summary>
	/// Green markup for gains, white for no change, red for losses.
	/// </summary>
	string getAddColor(int addNum)
	{
		if (addNum > 0)
		{
			return "[1aba00]";
		}
		else if (addNum == 0)
		{
			return "[FFFFFF]";
		}
		else
		{
			return "[ee0001]";
		}
	}

	/// <summary>
	/// Positive numbers get a plus sign; zero and negatives use their own text, so -3 stays -3.
	/// </summary>
	string getPropertyNum(int num)
	{
		if (num > 0)
		{
			return "+" + num;
		}
		else
		{
			return num.ToString();
		}
	}

	/// <summary>
	/// Shows the last training result with the same offset of 100 used in initTrain, so 103 shows
	/// +3.
	/// </summary>
	void updateProperty()
	{
		List<PCustomDataType.PKeyValue> list = Singleton<MountMode>.Instance.listTrain;
		for (int i = 0; i < slideres.Length; i++)
		{
			int addValue = list[i].val > 0 ? System.Convert.ToInt32(list[i].val) - 100 : System.Convert.ToInt32(list[i].val);
			lbl_adds[i].text = getAddColor(addValue) + getPropertyNum(addValue) + "[-]";
		}
	}

	/// <summary>
	/// Orders key-value pairs by key ascending, parsing each key through its string form.
	/// </summary>
	int comparFuncPro(PCustomDataType.PKeyValue a, PCustomDataType.PKeyValue b)
	{
		//按key索引排序
		return int.Parse(a.key.ToString()) - int.Parse(b.key.ToString());
	}

	/// <summary>
	/// True when any of the four pending labels is empty, which the training code treats as no
	/// unsaved result.
	/// </summary>
	bool addNumIsNullorEmpty()
	{
		for (int i = 0; i < lbl_adds.Length; i++)
		{
			if (string.IsNullOrEmpty(lbl_adds[i].text))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Sums the changes of the last result, counting stored 0 as no change; 105, 97, 100 and 102
	/// sum to 4, a gain, so it is saved.
	/// </summary>
	bool isSave()
	{
		List<PCustomDataType.PKeyValue> list = Singleton<MountMode>.Instance.listTrain;
		int c = 0;
		for (int i = 0; i < list.Count; i++)
		{
			c = c + (list[i].val > 0 ? System.Convert.ToInt32(list[i].val) - 100 : 0);
		}
		return c > 0;
	}

	/// <summary>
	/// True when no stored value is below 100, meaning no talent would drop; an empty list also
	/// counts as true.
	/// </summary>
	bool isTrainOrSave()
	{
		List<PCustomDataType.PKeyValue> list = Singleton<MountMode>.Instance.listTrain;

		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].val < 100)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Shows the soul item as the cost. Once all talents are full it shows the rebirth cost for the
	/// current rebirth level, or hides the slot and the breakthrough button and shows the full
	/// label when the level is past the cost table. Otherwise the training cost is one item.
	/// </summary>
	void showItemIcon()
	{
		int goodsNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(MountVo.soul_id);

		itemObj.setGoods(MountVo.soul_id, 0, true);
		itemObj.SetActive(true);
		if (isFull)
		{
			SysMount sysMount = BaseDataMgr.instance.GetDataById<SysMount>(id);
			PCustomDataType.PMount pMount = Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == id);
			if (pMount != null)
			{
				if (pMount.transLvl < sysMount.rebirth_cost.Length)
				{
					itemObj.labelNumber.text = goodsNum + "/" + sysMount.rebirth_cost[pMount.transLvl];
					NGUITools.SetActive(trainFull, false);
				}
				else
				{
					itemObj.SetActive(false);
					btn_tupo.SetActive(false);
					NGUITools.SetActive(trainFull, true);
				}
			}
		}
		else
		{
			NGUITools.SetActive(trainFull, false);
			itemObj.SetActive(true);
			itemObj.labelNumber.text = goodsNum + "/" + 1;
		}
		itemObj.updateGoodsSprite(true);
	}

	/// <summary>
	/// Reads column index of talent row i. For an owned mount and index 2 it uses the attribute
	/// table for its rebirth level; otherwise it uses the mount's config row. Without a mount it
	/// returns 1000, and callers use index 0 for the attribute key and 2 for the maximum.
	/// </summary>
	float getMaxTalent(int i, int index = 2)
	{
		uint value = 1000;
		if (MountVo != null)
		{
			PCustomDataType.PMount pmount = Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == MountVo.id);
			if (pmount != null && index == 2)
			{
				uint[][] att = Singleton<MountMode>.Instance.GetAtt(pmount.mountId, pmount.transLvl);
				value = att[i][index];
			}
			else
			{
				value = MountVo.att[i][index];
			}
		}
		return value;
	}

	/// <summary>
	/// 检查到那停止
	/// </summary>
	bool chaeckTrainIsMax()
	{
		bool b = false;

		PCustomDataType.PMount mount = Singleton<MountMode>.Instance.getPMount(id);
        if (mount != null)
        {
            List<PCustomDataType.PKeyValue> attList = mount.talent;
		    for (int i = 0; i < attList.Count; i++)
		    {
			    b = attList[i].val == getMaxTalent(i, 2);
			    if (!b) { break; }
		    }
        }
		return b;
	}
}
