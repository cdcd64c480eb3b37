/*
 * Holds one mount's state in public fields and derives display values from them. AllTalent sums
 * the second entry of each attrs row. QualSp and PZK bucket that sum with the same thresholds, as
 * a letter and as a number. canCompound compares how many of the mount's soul item are in the bag
 * with the amount sysMount requires.
 */
using UnityEngine;

public class MountData
{
    public bool hav = false;
    public uint mountId = 0;
    public byte state = 0;
    public byte grade = 0;
    public uint exp = 0;
    public byte star = 0;
    public ushort lvl = 1;
    public uint fightPoint = 0;
    /// <summary>
    /// Each row needs at least two entries; AllTalent reads only index 1.
    /// </summary>
    public uint[][] attrs = null;
    public com.game.data.SysMount sysMount = null;
    public byte reborn = 0;
    public MountData() { }

    public bool canCompound
    {
        get {
            // With no sysMount there is no soul item or cost to check, so this reports false.
            if(sysMount == null) return false;
            int _num = com.game.module.test.Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(sysMount.soul_id, -1);
            return _num >= sysMount.compound_soul;
        }
    }
    /// <summary>
    /// 获取坐骑图标Index
    /// </summary>
    public int imageIndex
    {
        // Subtracts one, so grade 1 maps to index 0.
        get { return MountMode.GetGradeFromStar(mountId, star) - 1; }
    }
    /// <summary>
    /// 总资质
    /// </summary>
    public uint AllTalent
    {
        get
        {
            uint value = 0;
            if(attrs != null && attrs.Length > 0)
            {
                foreach (uint[] arr in attrs)
                    value += arr[1];
            }
            return value;
        }
    }
    /// <summary>
    /// 总品质
    /// </summary>
    public string QualSp
    {
        get
        {
            uint value = AllTalent;
            // The thresholds are strict: a total of exactly 2000 falls to B here and to 3 in PZK.
            if (value > 3200)
                return "S";
            else if (value > 2000)
                return "A";
            else if (value > 1600)
                return "B";
            else
                return "C";
        }
    }
    /// <summary>
    /// 总品质
    /// </summary>
    public int PZK
    {
        get
        {
            uint value = AllTalent;
            if (value > 3200)
                return 5;
            else if (value > 2000)
                return 4;
            else if (value > 1600)
                return 3;
            else
                return 2;
        }
    }
}
