/*
 * Names fixed integer NPC ids, one constant per listed NPC.
 */
namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// Being const, these values are copied into calling code at compile time, so changing one
    /// means rebuilding its users.
    /// </summary>
    public class NpcIdConst
    {
        public const int NpcWantedTask = 20000;
        public const int Identify_Npc = 100124;//鉴定师
        public const int SILK_ROAD = 200003;// 丝绸商人
        public const int SHOP = 100025;// 商城NPC
        public const int SHOP_Drug = 100032;// 药水NPC
        public const int GOLD_TASK = 100113;//赏金任务NPC
        public const int EXP_TASK = 100105;//精英任务NPC
        public const int Week_TASK = 100120;//周任务NPC
        public const int SWORD_KAEN = 100116;//魔戒剑客NPC
        public const int MARRY = 102013; //情缘NPC
    }
}
