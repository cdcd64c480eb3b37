namespace com.game.consts
{
    /// <summary>
    /// Store kinds and the currencies prices are paid in. Price type 1 is diamond and 2 is gold
    /// (see NPCShopView); 11 marks the bound currency.
    /// </summary>
    public class StoreShopConst
    {
        public enum StoreType : byte
        {
            SHOPTYPE_GERNAL = 1,
            SHOPTYPE_NPCSHOP = 2,
            SHOPTYPE_ARENA = 3,
            SHOPTYPE_GUILD = 4,
            SHOPTYPE_LIVENESS = 5,
            MALL = 6,
            LIMIT = 7,
            TOP = 8,
            CHANGE = 9,
            SHOPTYPE_PVPDUEL = 10,
            SHOPTYPE_CTD = 11,
            SHOPTYPE_WANGXIANTAI = 12,
            SHOPTYPE_YUANZHENG = 13,
            storeType_SecretShop = 14,
            DuelShop = 15,
            AdventureJiFen = 16,
            Piace = 17
        }

        public enum MoneyType
        {
            Diamond = 1,
            Gold = 2,
            BIND_GOLD = 3,
            Diam_Bind = 11,
            /// <summary>
            /// Bound diamonds first, then diamonds.
            /// </summary>
            Diam_Bind_First = 12
        }

        public enum GeneralStoreItemType
        {
            NormalStoreItem,
            TimeLimitStoreItem
        }

        public static string getMoneyIconByMoneyType(MoneyType type)
        {
            switch (type)
            {
                case MoneyType.Gold:
                case MoneyType.BIND_GOLD:
                    return "jinbi";
                case MoneyType.Diam_Bind:
                case MoneyType.Diam_Bind_First:
                    return "bangzuan";
            }
            return "zuanshi";
        }

        public static string getMoneyNameByMoneyType(MoneyType type)
        {
            return LanguageManager.GetWord("StoreShopConst_" + (int)type);
        }

        /// <summary>
        /// Stores that sell for their own points show that point's icon; the rest sell for diamonds.
        /// </summary>
        public static string getMoneyIconByStoreType(StoreType type)
        {
            switch (type)
            {
                case StoreType.SHOPTYPE_ARENA:
                case StoreType.SHOPTYPE_GUILD:
                case StoreType.SHOPTYPE_LIVENESS:
                case StoreType.SHOPTYPE_PVPDUEL:
                case StoreType.SHOPTYPE_CTD:
                case StoreType.SHOPTYPE_WANGXIANTAI:
                case StoreType.SHOPTYPE_YUANZHENG:
                    return "store_" + (int)type;
            }
            return getMoneyIconByMoneyType(MoneyType.Diamond);
        }
    }
}
