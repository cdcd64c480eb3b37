/*
 * Holds the integer type codes of map figures as constants, so they can be compared or switched
 * on.
 */
namespace com.game.module.map
{
    /// <summary>
    /// Type codes of the figures on a map (DisplayVo.Type); AppMap routes displays by them.
    /// </summary>
    public class EntityType
    {
        /// <summary>
        /// Same value as EntityType_Player, so the two are one code and can't both be case labels
        /// in one switch.
        /// </summary>
        public const int EntityType_Me = 100;
        public const int EntityType_Player = 100;
        public const int EntityType_Player2 = 101;
        public const int EntityType_Npc = 200;
        public const int EntityType_PlayerNpc = 201;
        public const int EntityType_ShouHu = 300;
        public const int EntityType_Monster = 400;
        public const int EntityType_Pet = 402;
        public const int EntityType_Trump = 403;
        public const int EntityType_Follow = 405;
        public const int EntityType_MapPoint = 500;
        public const int EntityType_Trap = 501;
        public const int EntityType_Drop_Equip = 698;
        public const int EntityType_Drop_Money = 699;
        public const int EntityType_DROP_SHENGWU = 700;
        public const int EntityType_Guard = 701;
        /// <summary>
        /// EntityType_Elf and ELFMAN share 702 in the same way.
        /// </summary>
        public const int EntityType_Elf = 702;
        public const int ELFMAN = 702;
        public const int ELFMAN_CONVOY = 704;
        public const int EntityType_Maid = 705;
    }
}
