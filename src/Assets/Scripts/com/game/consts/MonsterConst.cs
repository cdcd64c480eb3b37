/*
 * Maps monster element types to display labels and decides which monster records to filter out by
 * type, camp and must_kill.
 */
using com.game.data;

namespace Assets.Scripts.com.game.consts
{
    class MonsterConst
    {
        // 物攻，魔攻，混攻，高物防，高魔防，高闪避，高暴击
        public enum MonsterElementType
        {
            AttPhy = 1,
            AttMag = 2,
            AttAll = 3,
            DefPhy = 4,
            DefMag = 5,
            Dodge = 6,
            Crit = 7
        }

        public const int TypeMonster = 1;
        public const int TypeElite = 2;
        public const int TypeBoss = 3;
        public const int TypeFlash = 4;

        public const uint DIGGER_BOX = 980002;
        public const uint GoldTree = 980001;
        public const uint MONEY_MUCH_BOX = 980004;

        /// <summary>
        /// Index 0 is empty so each enum value from 1 to 7 indexes its own label directly.
        /// </summary>
        static string[] typeNames = { string.Empty, "物攻", "魔攻", "混攻", "高物防", "高魔防", "高闪避", "高暴击" };

        public static string GetTypeName(MonsterElementType type)
        {
            return GetTypeName((int)type);
        }

        public static string GetTypeName(int type)
        {
            string ret = string.Empty;
            // Values of 8 or more return the empty string, as does 0 through the empty first
            // entry.
            if (type < typeNames.Length)
            {
                ret = typeNames[type];
            }

            return ret;
        }

        public static string MonsterName(SysMonsterVo monster)
        {
            return monster.name;
        }

        public static bool IsFilteredMonster(SysMonsterVo mon)
        {
            if (mon == null)
                return true;
            // False only for a non-boss, non-camp-1 monster with must_kill set; any boss, camp 1
            // monster or one without must_kill is filtered.
            return !(mon.type != TypeBoss && mon.camp != 1 && mon.must_kill);
        }
    }    
}
