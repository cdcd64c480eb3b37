/*
 * A drop owned by a player that replaces the base timing-and-distance pickup with a settings
 * filter. It is picked only when the drop's owner is the local player, at least 5 s have passed
 * since Start, and SystemSettingMode accepts the item's color, id and type. Item data is loaded
 * lazily from the equip table or the item table, depending on GoodsConst.IsEquip. After the
 * fly-to-player animation, it asks MapControl to pick up the drop by its dropId.
 */
using UnityEngine;
using com.game.module.map;
using com.game.module.battle;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Com.Game;
using Com.Game.Module.SystemSetting;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class DropItemController : DropGoodsController
{
    private SysItemVo m_ItemVo = null;
    private SysEquipVo m_equipVo = null;
    public override void FlyOverCallBack()
    {
        base.FlyOverCallBack();
        MapControl.Instance.RequestPickItem(Me.GetVo().dropId);
    }
    public override void PickUp()
    {
        if (!isGetBox)
        {
            // Drops owned by other players are never auto-picked here.
            if (Me.GetVo().ownerId != MeVo.instance.Id)
            {
                return;
            }

            if (SysAutoPickCheck())
            {
                pickUpBox();
                startTime = -1f;
            }
        }
    }
    public void InitItemData()
    {
        // Loads data once; whichever table was chosen fills exactly one of the two fields.
        if (m_ItemVo == null && m_equipVo == null)
        {
            if (GoodsConst.IsEquip(goodsValue))
            {
                m_equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsValue);
            }
            else
            {
                m_ItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsValue);
            }
        }
    }
    public int GetItemColor()
    {
        InitItemData();
        if (m_ItemVo != null)
        {
            return m_ItemVo.color;
        }
        else if (m_equipVo != null)
        {
            return m_equipVo.color;
        }
        // Returns -1 when neither table entry is loaded; the same holds for GetItemId and
        // GetItemType.
        return -1;
    }
    public int GetItemId()
    {
        InitItemData();
        if (m_ItemVo != null)
        {
            return m_ItemVo.id;
        }
        else if (m_equipVo != null)
        {
            return m_equipVo.id;
        }
        return -1;
    }
    public int GetItemType()
    {
        InitItemData();
        if (m_ItemVo != null)
        {
            return m_ItemVo.type;
        }
        else if (m_equipVo != null)
        {
            return m_equipVo.type;
        }
        return -1;
    }
    public bool SysAutoPickCheck()
    {
        // E.g. spawned at 12.0: a check at 16.9 returns false, and from 17.0 the settings filter
        // decides.
        if (Time.time - startTime < 5f)
        {
            return false;
        }
        return SystemSettingMode.Instance.SysAutoPickCheck(GetItemColor(), GetItemId(), GetItemType());
    }
}
