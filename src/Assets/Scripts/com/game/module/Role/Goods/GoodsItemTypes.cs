namespace Assets.Scripts.com.game.module.Role.Goods
{
    /// <summary>
    /// Item main types (SysItemVo.type) the item detail screen treats apart.
    /// </summary>
    public class GoodsMainType
    {
        public const int MATERIAL = 2;
        public const int GIFT = 4;
        public const int TEMPORARILY = 7;
        public const int EXCHANGE = 9;
    }

    /// <summary>
    /// Item sub types (SysItemVo.subtype) within those main types.
    /// </summary>
    public class GoodsSubType
    {
        public const int GIFT = 1;
        public const int MATERIAL = 1;
        public const int EXCHANGE = 1;
        public const int TRUMP = 3;
    }

    /// <summary>
    /// What an item's preview shows (the second number of SysItemVo.display).
    /// </summary>
    public enum GoodsDisplayType
    {
        pet = 1,
        fashion = 2,
        Mount = 3,
        equip = 4,
    }

    /// <summary>
    /// Item kinds (SysItemVo.type) as the goods constants compare them; the same numbers as the
    /// bag's GoodsMode.GoodsType (Other 18, Debris 20).
    /// </summary>
    public enum GoodsType
    {
        OTHERGOODS = 18,
        DEBRISGOODS = 20,
    }
}
