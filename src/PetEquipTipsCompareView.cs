using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Trump;
using PCustomDataType;

/// <summary>
/// The piece a companion wears, shown beside the tips of a bag piece of the same part
/// (PetEquipTipsView in BagShowCompare state); closing either closes both.
/// </summary>
class PetEquipTipsCompareView : BaseView<PetEquipTipsCompareView>
{
    private ItemContainer item;
    private UILabel lab_name;
    private UILabel lab_parts;
    private UILabel lab_val;
    private com.game.data.SysItemVo _itemVo;

    public override string url
    {
        get { return "UI/Tips/PetEquipTips/PetEquipTipsCompareView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = (go) => CloseView();
        item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
        lab_name = FindInChild<UILabel>("lab_name");
        lab_parts = FindInChild<UILabel>("lab_parts");
        lab_val = FindInChild<UILabel>("baseAttr/lab_value");
    }

    /// <summary>
    /// itemVo and itemId are the bag piece; the worn piece of its part is looked up on trump.
    /// </summary>
    public void OpenView(com.game.data.SysItemVo itemVo, uint itemId, PTrump trump)
    {
        _itemVo = Singleton<TrumpEquipMode>.Instance.GetPetEquip(trump, itemVo.subtype);
        OpenView();
        Singleton<PetEquipTipsView>.Instance.OpenViewById(trump.id, (uint)itemVo.id, itemId, EquiptTipsState.BagShowCompare, Singleton<TrumpMode>.Instance.GetTrumpById(trump.id));
    }

    protected override void HandleAfterOpenView()
    {
        item.setGoods((uint)_itemVo.id);
        lab_name.text = string.Format(GoodsConst.ConvertColorFormat(_itemVo.color, true), _itemVo.name);
        lab_parts.text = LanguageManager.GetWord("EquiptTipsView_3100") + GoodsConst.GetPetEquipPosName(_itemVo.subtype);
        int[][] attrInt2 = StringUtils.GetArrayStringToInt2(_itemVo.attr);
        lab_val.text = VoUtils.RoleAttrFormat((PropertyConst)attrInt2[0][0], ((uint)attrInt2[0][1]));
    }

    public override void CloseView()
    {
        base.CloseView();
        Singleton<PetEquipTipsView>.Instance.BaseCloseView();
    }
}
