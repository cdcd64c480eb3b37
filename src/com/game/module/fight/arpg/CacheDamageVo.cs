/*
 * Holds one damage record, keyed by an id, that is split into normal, fire, thunder and ice parts
 * plus a separate real-damage amount. Records are merged by adding another record's amounts or
 * four raw values, multiplied by a factor, or zeroed through that same multiplication. Clear
 * resets the amounts only and leaves Id, Name and IsBeUse as they were.
 */
namespace com.game.module.fight.arpg
{
    public class CacheDamageVo
    {
        private ulong id;
        /// <summary>
        /// 实际造成的伤害
        /// </summary>
        private double damageReal;
        public ulong Id
        {
            get { return id; }
            set
            {
                id = value;
            }
        }

        public double DamageReal
        {
            get { return damageReal; }
            set
            {
                damageReal = value;
            }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                // Assigning any name, null included, marks the record as in use.
                IsBeUse = true;
                _Name = value;
            }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isBeUse;
        public bool IsBeUse
        {
            get { return isBeUse; }
            set { isBeUse = value; }
        }

        #region 伤害值初始化
        /// <summary>
        /// 伤害 包含：物理、火焰、雷电和寒冰
        /// </summary>
        public double DamageAll
        {
            // This is the sum of the four typed parts only, so 10 normal plus 5 fire gives 15
            // whatever DamageReal holds.
            get { return damageNomal + damageFire + damageThunder + damageIce; }
        }
        private double damageNomal;
        public double DamageNormal
        {
            get { return damageNomal; }
            set
            {
                damageNomal = value;
            }
        }
        private double damageFire;
        public double DamageFire
        {
            get { return damageFire; }
            set
            {
                damageFire = value;
            }
        }
        private double damageThunder;

        public double DamageThunder
        {
            get { return damageThunder; }
            set
            {
                damageThunder = value;
            }
        }
        private double damageIce;
        public double DamageIce
        {
            get { return damageIce; }
            set
            {
                damageIce = value;
            }
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// 累计增加缓存伤害
        /// </summary>
        /// <param name="cdvo"></param>
        public void AddValue(CacheDamageVo cdvo)
        {
            // cdvo must not be null, and passing this record to itself doubles every amount.
            DamageNormal += cdvo.DamageNormal;
            DamageFire += cdvo.DamageFire;
            DamageThunder += cdvo.DamageThunder;
            DamageIce += cdvo.DamageIce;
            DamageReal += cdvo.DamageReal;
        }
        /// <summary>
        /// Unlike the record overload, this leaves DamageReal unchanged.
        /// </summary>
        public void AddValue(double damageNormal, double damageFire, double damageThunder, double damageIce)
        {
            DamageNormal += damageNormal;
            DamageFire += damageFire;
            DamageThunder += damageThunder;
            DamageIce += damageIce;
        }
        public void Scale(double scale)
        {
            // All five amounts are multiplied, so DamageAll follows: a factor of 0.5 turns a total
            // of 20 into 10.
            DamageNormal *= scale;
            DamageFire *= scale;
            DamageThunder *= scale;
            DamageIce *= scale;
            DamageReal *= scale;
        }
        public void Clear()
        {
            // An infinite amount becomes NaN here rather than zero, because infinity times 0 is
            // NaN.
            Scale(0);
        }
        #endregion
    }
}
