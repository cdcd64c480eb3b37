using System;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;

/// <summary>
/// Attribute and goods text, and conversions between server records and VOs. Percentage values
/// are stored ×100: 250 is 2.5%.
/// </summary>
public class VoUtils
{
    public static string GetRoleAttr(int id)
    {
        return PlayerConst.getPropertyNameById((PropertyConst)id, false);
    }

    public static string GetAttrPercent(double value)
    {
        return value / 100 + "%";
    }

    /// <summary>
    /// "name：value", or "name：min-max" for a {id, min, max} entry.
    /// </summary>
    public static string GetAttrStr(uint[] attr, bool isMergeAtkName)
    {
        string name = PlayerConst.getPropertyNameById((PropertyConst)attr[0], isMergeAtkName) + "：";
        return attr.Length > 2 ? name + attr[1] + "-" + attr[2] : name + attr[1];
    }

    /// <summary>
    /// "name+value" for an {id, value} entry.
    /// </summary>
    public static string GetAttrStr2(uint[] attr)
    {
        return GetRoleAttr((int)attr[0]) + "+" + attr[1];
    }

    /// <summary>
    /// One "name：value" line per {id, value} row, at most maxRows rows (-1 for all).
    /// </summary>
    public static string GetAttrStr4(int[][] attrs, bool showName, int maxRows, bool colorName = true)
    {
        string attrText = string.Empty;
        for (int i = 0; i < attrs.Length && (maxRows < 0 || i < maxRows); i++)
        {
            string name = showName ? GetRoleAttr(attrs[i][0]) + "：" : string.Empty;
            attrText += (colorName ? ColorConst.Color4Text(name) : name) + attrs[i][1] + "\n";
        }
        return attrText;
    }

    /// <summary>
    /// Turns next into the gain over cur, row by row for rows with the same id.
    /// </summary>
    public static void Minus(int[][] cur, int[][] next)
    {
        foreach (int[] row in next)
        {
            foreach (int[] old in cur)
            {
                if (old[0] == row[0])
                {
                    row[1] -= old[1];
                }
            }
        }
    }

    /// <summary>
    /// The value of an {id, isPercent, value} entry, with a leading "+" when showPlus.
    /// </summary>
    public static string GetAttrValue(uint id, uint isPercent, uint value, bool showPlus = true)
    {
        return (showPlus ? "+" : string.Empty) + (isPercent == 1 ? GetAttrPercent(value) : value.ToString());
    }

    /// <summary>
    /// Fixed values as they are, percentages as "x%", any other kind grows with the level.
    /// </summary>
    public static string GetAttrValueStr(AttrAddType type, int value, int level, PropertyConst property)
    {
        switch (type)
        {
            case AttrAddType.Fixed:
                return value.ToString();
            case AttrAddType.Percent:
                return GetAttrPercent(value);
        }
        return (value * level).ToString();
    }

    /// <summary>
    /// A percentage entry is that share of the player's own attribute.
    /// </summary>
    public static int GetPropValue(bool isPercent, PropertyConst type, int value)
    {
        return isPercent ? (int)(MeVo.instance.GetAttrValueById(type) * (ulong)value / 10000) : value;
    }

    /// <summary>
    /// [name+separator][+]value; nameFormat and valueFormat ("[rrggbb]{0}[-]") wrap the parts when given.
    /// </summary>
    public static string RoleAttrFormat(PropertyConst type, double value, bool isMergeAtkName = false, bool showName = true, bool showPlus = false, string separator = "：", string nameFormat = "", string valueFormat = "")
    {
        string name = showName ? PlayerConst.getPropertyNameById(type, isMergeAtkName) + separator : string.Empty;
        string val = (showPlus ? "+" : string.Empty) + value;
        if (!string.IsNullOrEmpty(nameFormat))
        {
            name = string.Format(nameFormat, name);
        }
        if (!string.IsNullOrEmpty(valueFormat))
        {
            val = string.Format(valueFormat, val);
        }
        return name + val;
    }

    public static string RoleAttrFormat(BaseRoleVo vo, PropertyConst type, bool isMergeAtkName)
    {
        return RoleAttrFormat(type, vo.GetAttrValueById(type), isMergeAtkName, true, false, "：", ColorConst.Color4Text("{0}"), ColorConst.Color1Text("{0}"));
    }

    public static string RoleAttrFormat1(int type, string value)
    {
        return GetRoleAttr(type) + "：" + value;
    }

    public static AttType getAttType(int job)
    {
        return job == (int)PlayerConst.PlayerJobConst.JOB_YAOHU ? AttType.mag : AttType.phy;
    }

    public static string GetMoneyType(byte moneyType)
    {
        return StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)moneyType);
    }

    public static SysEquipVo GetEquiptVo(PGoods goods)
    {
        return BaseDataMgr.instance.getEquipVo(goods.goodsId);
    }

    public static string GetEquipNameShow(PGoods goods)
    {
        return GetEquiptVo(goods).name;
    }

    public static uint GetEquiptSkillID(PGoods goods)
    {
        return (uint)GetEquiptVo(goods).equip_skill;
    }

    /// <summary>
    /// Goods found in the equipment table are equipment; the rest take the item table's type.
    /// </summary>
    public static GoodsMode.GoodsType GetGoodsType(PGoods goods)
    {
        if (BaseDataMgr.instance.getEquipVo(goods.goodsId) != null)
        {
            return GoodsMode.GoodsType.Equip;
        }
        return (GoodsMode.GoodsType)BaseDataMgr.instance.getGoodsVo(goods.goodsId).type;
    }

    public static byte GetGoodsSubType(uint goodsId)
    {
        SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goodsId);
        return vo != null ? (byte)vo.subtype : (byte)BaseDataMgr.instance.getEquipVo(goodsId).subtype;
    }

    /// <summary>
    /// Job 0 equipment fits every job; goods that are no equipment fit any.
    /// </summary>
    public static bool IsJobCanEquip(PGoods goods)
    {
        SysEquipVo vo = GetEquiptVo(goods);
        return vo == null || vo.job == 0 || vo.job == MeVo.instance.job;
    }

    /// <summary>
    /// World bonus buffs (types 11 and 14) are shown in the global buff list, not on the role.
    /// </summary>
    public static bool IsGlobalBuff(PBuff buff)
    {
        SysBuffVo vo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.lvl);
        return vo != null && (vo.type == 11 || vo.type == 14);
    }

    public static PlayerVo ToPlayerVo(PRobot robot)
    {
        PlayerVo vo = new PlayerVo();
        vo.Id = robot.userid;
        vo.Name = robot.name;
        vo.Type = 100;
        vo.job = robot.job;
        vo.sex = robot.sex;
        vo.WeaponId = robot.weapon;
        vo.WeaponStar = robot.weaponStar;
        vo.fashionId = robot.fashion;
        vo.WingId = robot.wing;
        vo.isRobot = true;
        vo.setAttrByPBase(robot.attr, true);
        return vo;
    }
}
