/*
 * Shows two equipment tip views side by side to compare a bag item with what the player has
 * equipped in the same slot. OpenView stores the bag item and the equipment set.
 * HandleAfterOpenView then looks up the equipped item, builds the left-hand item from a deep copy
 * of it combined with the bag item through CopyEquipAttr, and opens both tip views with callbacks
 * that move them under the left and right children. Closing or clearing runs ClearAll, which tears
 * down the right view it created but only closes the shared left view.
 */
using com.game.module.test;
using com.game.consts;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
internal class EquiptTipsCompareView : BaseView<EquiptTipsCompareView>
{
    /// <summary>
    /// Shared singleton tip view that other code can also reach, so ClearAll closes it but does not
    /// destroy it.
    /// </summary>
    private EquiptTipsView bagEquipTips;
    /// <summary>
    /// Private tip view created by Init and fully destroyed by ClearAll.
    /// </summary>
    private EquiptTipsView roleEquipTips;
    private PCustomDataType.PGoods bagGoodsSource;
    private PCustomDataType.PGoods bagGoods;
    private PCustomDataType.PGoods roleGoods;
    /// <summary>
    /// Equipment set passed to the role lookup that finds the equipped item.
    /// </summary>
    private byte curSet;

    public override string url
    {
        get { return "UI/Tips/EquipmentTips/EquiptTipsCompareView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    protected override void Init()
    {
        bagEquipTips = Singleton<EquiptTipsView>.Instance;
        roleEquipTips = new EquiptTipsView();
    }

    public void OpenView(PCustomDataType.PGoods _bagGoods, byte set)
    {
        bagGoodsSource = _bagGoods;
        curSet = set;
        base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        roleGoods = Singleton<Com.Game.Module.Role.RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(bagGoodsSource).pos, curSet);
        // Working on a deep copy leaves roleGoods unchanged when CopyEquipAttr fills bagGoods.
        bagGoods = roleGoods.DeepCopy();
        com.game.consts.GoodsConst.CopyEquipAttr(bagGoods, bagGoodsSource);
        bagEquipTips.openCallBack = () =>
        {
            bagEquipTips.gameObject.transform.parent = FindChild("left").transform;
            if (FindChild("left").transform.GetComponentsInChildren<Transform>().Length == 0)
            {
                FindChild("left").transform.localPosition = new Vector3(-76f, 0f, 0f);
            }
            else
            {
                FindChild("left").transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        };
        roleEquipTips.openCallBack = () =>
        {
            roleEquipTips.gameObject.transform.parent = FindChild("right").transform;
            roleEquipTips.gameObject.transform.localPosition = Vector3.zero;
        };
        // The right view is opened before the left; each openCallBack reparents its view once that
        // view exists.
        roleEquipTips.OpenViewByVo(roleGoods, EquiptTipsState.BagShowCompare, Com.Game.Module.Tips.PopupRule.A_AutoRule, null, 0ul, false, null, 0, false, false);
        bagEquipTips.OpenViewByVo(bagGoods, EquiptTipsState.BagShowCompare, Com.Game.Module.Tips.PopupRule.A_AutoRule, null, 0ul, false, null, 1, false, true);
    }

    protected override void HandleBeforeCloseView()
    {
        ClearAll();
    }

    public override void Clear()
    {
        ClearAll();
        base.Clear();
    }

    /// <summary>
    /// Both tip references are nulled here, so a reopen depends on Init assigning them again.
    /// </summary>
    private void ClearAll()
    {
        if (roleEquipTips != null)
        {
            if (roleEquipTips.IsOpened)
            {
                roleEquipTips.BaseCloseView();
            }
            roleEquipTips.Clear();
            roleEquipTips.Destroy();
            roleEquipTips.DestoryHelp();
            roleEquipTips = null;
        }
        if (bagEquipTips != null)
        {
            if (bagEquipTips.IsOpened)
            {
                bagEquipTips.BaseCloseView();
            }
            bagEquipTips = null;
        }
        bagGoodsSource = null;
        bagGoods = null;
        roleGoods = null;
    }

    public void SetToLayerViewport()
    {
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
    }
}
