/*
 * Shows a tooltip for a pet equipment item and lets the player wear, remove or melt it, depending
 * on where the tip was opened from. OpenViewById stores the pet id, the item instance id, the
 * optional TrumpVo, the item config looked up by goods id and an EquiptTipsState, then opens the
 * view. HandleAfterOpenView fills the icon, colored name, slot name, first attribute, description
 * and owned count, and UpdateBtnGroup uses the state to choose which buttons appear. Each button
 * sends its request through TrumpControl or ContractControl and then closes the tip. When the
 * compare tip is open, CloseView closes that tip first, so one close can leave this tip on screen.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using XLua;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.game.consts;
using com.game.module.effect;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Trump;

/// <summary>
/// Marked as an XLua hotfix target with the stateless flag, so Lua patches can replace its methods.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
class PetEquipTipsView : BaseView<PetEquipTipsView>
{
    /// <summary>
    /// _itemVo is the config row for the goods id. Remove and melt requests send its id, but wear
    /// requests send the separate itemId.
    /// </summary>
    private com.game.data.SysItemVo _itemVo;
    private uint itemId;//宠物装备id

    /// <summary>
    /// Drives the button layout in UpdateBtnGroup and decides whether the close button is hidden in
    /// the compare case.
    /// </summary>
    public EquiptTipsState State = EquiptTipsState.NullState;//当前tips展示的状态

    //--------Test-------------------------------
    public Button btn_equip;//装备按钮

    public Button btn_remove;//卸下按钮

    public Button btn_melting;//熔炼按钮

    public Button btn_close;
    //-----------END test -------------

    //提示框信息
    private GameObject baseAttrGo;
    private ItemContainer item;
    private UILabel lab_name;
    private UILabel lab_parts;
    private UILabel lab_val;
    private UILabel lab_num;
    private UILabel lab_cur;
    private UILabel lab_desc;

    //按钮组
    private UIGrid btnGrid;

    //宠物装备独有数据
    uint trumpId; //宠物Id

    /// <summary>
    /// Called once at the end of HandleAfterOpenView and then cleared, so each assignment fires for
    /// one opening only.
    /// </summary>
    public System.Action openCallBack;

    /// <summary>
    /// Optional. It is passed to GetPetEquipComposite when deciding whether the melting button is
    /// offered.
    /// </summary>
    private com.game.vo.TrumpVo CurrTrumpVo;//宠物镶嵌主表数据

    #region 继承方法
    public override string url
    {
        get { return "UI/Tips/PetEquipTips/PetEquipTipsView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    protected override void Init()
    {
        btn_close = FindInChild<Button>("btn_close");
        btn_close.onClick = (e) =>
        {
            CloseView();
        };

        // The item slot is turned into an ItemContainer here, and HandleAfterOpenView later fills
        // it with the goods id and its sprite.
        item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
        lab_name = FindInChild<UILabel>("lab_name");
        lab_parts = FindInChild<UILabel>("lab_parts");
        lab_val = FindInChild<UILabel>("baseAttr/lab_value");
        lab_num = FindInChild<UILabel>("num");
        lab_cur = FindInChild<UILabel>("lab_cur");

        lab_desc = FindInChild<UILabel>("desc");
        btnGrid = FindInChild<UIGrid>("btnGrid");

        //按钮
        btn_equip = FindInChild<Button>("btnGrid/btn_equip");
        btn_equip.onClick = OnEquipBtnClick;

        btn_remove = FindInChild<Button>("btnGrid/btn_remove");
        btn_remove.onClick = OnRemoveBtnClick;

        btn_melting = FindInChild<Button>("btnGrid/btn_melting");
        btn_melting.onClick = OnMeltingClick;
       
    }

    protected override void HandleAfterOpenView()
    {
        item.setGoods((uint)_itemVo.id);
        item.updateGoodsSprite(true);
        string nameFormat = GoodsConst.ConvertColorFormat(_itemVo.color, true);
        lab_name.text = string.Format(nameFormat, _itemVo.name);
        lab_parts.text = LanguageManager.GetWord("EquiptTipsView_3100") + GoodsConst.GetPetEquipPosName(_itemVo.subtype);

        // The attr string is parsed into pairs of property and value, and only the first pair is
        // shown. For example, a pair [p, 50] shows property p with the value 50 as uint.
        int[][] attrPairs = StringUtils.GetArrayStringToInt2(_itemVo.attr);
        lab_val.text = VoUtils.RoleAttrFormat((PropertyConst)attrPairs[0][0], ((uint)attrPairs[0][1]));

        lab_desc.text = _itemVo.desc;
        // The number shown is how many of this equipment the player holds, as counted by
        // TrumpEquipMode.
        lab_num.text = Singleton<TrumpEquipMode>.Instance.GetPetEquipCount((uint)_itemVo.id).ToString();

        //设置按钮
        UpdateBtnGroup();

        //装备锻造界面无关闭按钮
        if (btn_close != null)
        {
            // In the bag compare state, this tip hides its own close button while the compare tip
            // is already open; in every other case the button is shown.
            if (State == EquiptTipsState.BagShowCompare && Singleton<PetEquipTipsCompareView>.Instance.IsOpened)
            {
                btn_close.SetActive(false);
            }
            else
            {
                btn_close.SetActive(true);
            }
        }

        // Cleared right after the call, so a callback set for one opening does not run again on
        // later openings.
        if (openCallBack != null)
        {
            openCallBack();
            openCallBack = null;
        }
    }

    /// <summary>
    /// 熔炼点击
    /// </summary>
    /// <param name="go"></param>
    private void OnMeltingClick(GameObject go)
    {
        // Only acts when an item config is loaded. The branch is chosen by State, and the tip
        // closes after either request.
        if (_itemVo != null)
        {
            //已拥有宠物装备
            if (State == EquiptTipsState.EquipListShow)
            {
                // getCompositeRelations maps the item id to the id used in the melt or composite
                // request, so the item id must be a key in that map.
                Dictionary<uint, uint> dic = BaseDataMgr.instance.getCompositeRelations();
                // An equipped item is melted through TrumpControl together with the pet id.
                Singleton<TrumpControl>.Instance.SendMelting(trumpId, (uint)_itemVo.id, dic[(uint)_itemVo.id]);
            }
            //未拥有宠物装备
            else
            {
                Dictionary<uint, uint> dic = BaseDataMgr.instance.getCompositeRelations();
                // An item that is not equipped is sent as a composite request: one
                // POneKeyGemUpgrade holding a single key-value pair, with the key set to the
                // mapped id and the value set to 1.
                List<PCustomDataType.POneKeyGemUpgrade> list = new List<PCustomDataType.POneKeyGemUpgrade>();
                PCustomDataType.POneKeyGemUpgrade gemUpgrade = new PCustomDataType.POneKeyGemUpgrade();
                PCustomDataType.PKeyValue val = new PCustomDataType.PKeyValue();
                val.key = dic[(uint)_itemVo.id];
                val.val = 1;
                gemUpgrade.gems.Add(val);
                list.Add(gemUpgrade);
                Singleton<com.game.module.Contract.ContractControl>.Instance.ReqComposite(list);
            }
            CloseView();//关闭自身面板
        }
    }

    /// <summary>
    /// 卸下按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnRemoveBtnClick(GameObject go)
    {
        if (_itemVo != null)
        {
            // Removal sends the pet id and the config id, not the instance itemId.
            Singleton<TrumpControl>.Instance.SendRemovePetEquip(trumpId, (uint)_itemVo.id);
            CloseView();//关闭自身面板
        }
    }

    /// <summary>
    /// 装备按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnEquipBtnClick(GameObject go)
    {
        if (_itemVo != null)//动态装备，装备栏点击装备
        {
            // Wearing sends the instance itemId that the caller passed in, not the config id.
            Singleton<TrumpControl>.Instance.SendWearPetEquip(trumpId, itemId);
            CloseView();//关闭自身面板
        }
    }
    #endregion

    #region 打开窗口
    //行李装备，装备栏传入itemId
    public void OpenViewById(uint trumpId, uint goodsId, uint itemId, EquiptTipsState state, TrumpVo trumpVo = null)
    {
        // Every field is stored before OpenView because HandleAfterOpenView and UpdateBtnGroup
        // read them; trumpVo stays null when the caller leaves it out.
        this.trumpId = trumpId;
        this.itemId = itemId;
        this.CurrTrumpVo = trumpVo;
        this._itemVo = BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(goodsId);
        this.State = state;

        OpenView();
    }

    /// <summary>
    /// 更新按钮组
    /// </summary>
    public void UpdateBtnGroup()
    {
        // Every grid child is hidden first. In NullState the method returns right after this,
        // leaving all buttons hidden and the grid not repositioned.
        HideBtns();

        if (State == EquiptTipsState.NullState)
        {
            return;
        }

        if (State == EquiptTipsState.EquipListShow)
        {
            btn_equip.SetActive(false);
            btn_remove.SetActive(true);
            NGUITools.SetActive(lab_cur, false);
            // For an equipped item, melting is offered only when GetPetEquipComposite, called with
            // false and the current TrumpVo, finds a composite.
            btn_melting.SetActive(Singleton<TrumpEquipMode>.Instance.GetPetEquipComposite((uint)_itemVo.id, false, CurrTrumpVo) != null);
        }
        else if (State == EquiptTipsState.NoBtns)
        {
            btn_equip.SetActive(false);
            btn_remove.SetActive(false);
            NGUITools.SetActive(lab_cur, false);
            btn_melting.SetActive(false);
        }
        else if (State == EquiptTipsState.BagShowCompare)
        {
            btn_equip.SetActive(false);
            btn_remove.SetActive(false);
            // The compare state shows only the lab_cur label and no action buttons.
            NGUITools.SetActive(lab_cur, true);
            btn_melting.SetActive(false);
        }
        //背包或者培养界面
        else
        {
            btn_equip.SetActive(true);
            btn_remove.SetActive(false);
            NGUITools.SetActive(lab_cur, false);
            // This covers the remaining states. Wear is offered, and melting shows only if a
            // composite is found with the flag set to true.
            btn_melting.SetActive(Singleton<TrumpEquipMode>.Instance.GetPetEquipComposite((uint)_itemVo.id, true, CurrTrumpVo) != null);
        }

        // The hhhd sprite under the melting button is hidden first and shown again only when
        // melting is offered for an equipped item.
        UISprite img_tipsBg = NGUITools.FindInChild<UISprite>(btn_melting.gameObject, "hhhd");
        if(img_tipsBg != null)
            NGUITools.SetActive(img_tipsBg, false);

        if (btn_melting.gameObject.activeSelf == true && State == EquiptTipsState.EquipListShow)
        {
            if(img_tipsBg != null)
                NGUITools.SetActive(img_tipsBg, true);
        }

        // Repositioning lays out the buttons that are still active after the show and hide steps
        // above.
        btnGrid.Reposition();
    }

    /// <summary>
    /// Loads UI effect 30053 asynchronously and attaches it under parent.
    /// </summary>
    private void loadEffect(GameObject parent)
    {
        string url = UrlUtils.GetUIEffectUrl("30053");

        AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
        {
            // The load finishes later, so the callback does nothing if the parent is gone or the
            // tip has been closed in the meantime.
            if (parent == null || !IsOpened)
                return;

            if (prefab != null)
            {
                // Any earlier instance named 30053 is destroyed first, so repeated calls keep one
                // effect under the parent.
                var oldEffect = NGUITools.FindChild(parent, "30053");
                if (oldEffect != null)
                {
                    GameObject.Destroy(oldEffect);
                    oldEffect = null;
                }

                GameObject go = GameObject.Instantiate(prefab);
                CommonEffectControler.DoGameObject(go, url);

                // A parent on the NGUI layer puts the effect on the Viewport layer; any other
                // parent layer puts it on TopUI.
                switch (LayerMask.LayerToName(parent.layer))
                {
                    case "NGUI":
                        NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                        break;
                    default:
                        NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                        break;
                }

                // The effect stays inactive while it is renamed, parented and reset (scaled 1.3
                // wide), and is turned on only after that.
                go.SetActive(false);
                go.name = "30053";
                go.transform.parent = parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = new Vector3(1.3f, 1f, 1f);
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
            }
        }, null, true);
    }

    /// <summary>
    /// 隐藏所有按钮
    /// </summary>
    private void HideBtns()
    {
        int i = btnGrid.transform.childCount;
        {
            // Counts down from childCount - 1 to 0; with three children it visits 2, 1 and 0, and
            // with none the body never runs.
            while (--i > -1)
            {
                btnGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closes only the compare tip when it is open, so the first close leaves this tip up and a
    /// second close removes it. The button handlers call this same override.
    /// </summary>
    public override void CloseView()
    {
        //二级tips
        if (Singleton<PetEquipTipsCompareView>.Instance.IsOpened)
        {
            Singleton<PetEquipTipsCompareView>.Instance.CloseView();
        }
        else
        {
            base.CloseView();
        }
    }

    /// <summary>
    /// 只关闭Tip
    /// </summary>
    public void BaseCloseView()
    {
        // Skips the compare check and closes this tip directly, even while the compare tip is
        // open.
        base.CloseView();
    }
    #endregion
}
