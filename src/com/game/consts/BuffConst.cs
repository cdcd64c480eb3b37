/*
 * Groups the integer and string constants used for buffs: effect anchor positions, a check
 * interval, duration and sweep type codes, specific buff ids and buff type codes. The class has no
 * behavior; callers compare buff data against these values.
 */
namespace com.game.consts
{
    public class BuffConst
    {
        /// <summary>
        /// Position codes are head 1, body 2 and foot 3, declared out of numeric order.
        /// </summary>
        public const int BUFF_EFFECT_POS_BODY = 2;
        public const int BUFF_EFFECT_POS_FOOT = 3;
        public const int BUFF_EFFECT_POS_HEAD = 1;
        public const int BUFF_CHECK_INTERVAL = 500;
        public const int LASTTYPE_EXPIRE_TIME = 1;
        public const int LASTTYPE_ONLINE = 2;
        public const int LASTTYPE_CONSUME_VALUE = 3;
        public const int LASTTYPE_EXPIRE_TIME_ALL = 4;
        /// <summary>
        /// Sweep codes are offset from the duration codes, since remaining-count takes 1. Expire
        /// time is therefore 1 as a duration type but 2 as a sweep type, so convert between them by
        /// name, not by value.
        /// </summary>
        public const int SWEEPTYPE_REMAIN_COUNT = 1;
        public const int SWEEPTYPE_EXPIRE_TIME = 2;
        public const int SWEEPTYPE_ONLINE = 3;
        public const int SWEEPTYPE_VALUE = 4;
        public const int SWEEPTYPE_EXPIRE_TIME_ALL = 5;
        public const int SLEEP_BUFFID = 0x186a7;
        public const int HIDE_UFFID = 0x186aa;
        public const int SHIELDDEF_BUFFID = 0x186b8;
        public const int ShuiJingDun = 0x186d7;
        public const int BUFF_TYPE_ATTR = 1;
        public const int BUFF_TYPE_EXP = 0x10;
        public const int BUFF_EXP = 0x186fd;
        public const int BUFF_TYPE_STREN = 11;
        public const int BUFF_TYPE_REFINE = 12;
        public const int BUFF_TYPE_MOUNT_STEP = 13;
        public const int BUFF_TYPE_STRENSTONE = 14;
        /// <summary>
        /// 0x11 and 0x13 are 17 and 19, the same values as BUFF_TYPE_REFINE_UNLIMITED and
        /// BUFF_TYPE_POLISH_UNLIMITED. Each pair cannot be told apart by value and cannot share one
        /// switch.
        /// </summary>
        public const int BUFF_TYPE_REFINESTONR = 0x11;
        public const int BUFF_TYPE_POLISHSTONE = 0x13;
        public const int BUFF_TYPE_OVERLAP = 5;
        public const int BUFF_TYPE_BEATTACK_SPREAD = 6;
        public const int BUFF_TYPE_CHANGE_CARD = 0x1f;

        public const int BUFF_TYPE_REFINE_UNLIMITED = 17;
        public const int BUFF_TYPE_REFINE_AMAZING = 18;
        public const int BUFF_TYPE_POLISH_UNLIMITED = 19;
        public const int BUFF_TYPE_POLISH_AMZING = 20;

        /// <summary>
        /// All five element ids have the value 0, so a comparison with any of them matches the same
        /// ids.
        /// </summary>
        public const int BUFF_ID_ELEM_FIRE = 0;
        public const int BUFF_ID_ELEM_GOLD = 0;
        public const int BUFF_ID_ELEM_WOOD = 0;
        public const int BUFF_ID_ELEM_WATER = 0;
        public const int BUFF_ID_ELEM_EARTH = 0;
        public const int BUFF_ID_WORLD_LVL_EXP = 0xf423f;
        public const int BUFF_ID_XUE_YUE = 0x18705;
        /// <summary>
        /// This icon id is a string, unlike the numeric buff ids.
        /// </summary>
        public const string BUFF_ID_XUE_YUE_ICON = "130014";
        public const int BUFF_TYPE_HATE_SIGN = 0x1869f;
    }
}
