namespace Assets.Scripts.com.game.module.PVP.CompetitorsCallEnter
{
    /// <summary>
    /// Guide panel ids that CommonMode handles itself. Ids of screens are their views' panelID
    /// (bag 1, guild 7, VIP 10); the others are shop and source pages without a view of their own.
    /// </summary>
    public class PanelIdEnum
    {
        public const int Bag = 1;
        public const int Guild = 7;
        public const int VipPanel = 10;
        public const int MainBag = 1001;
        public const int HuangJin = 1002;
        public const int LimitStore = 1003;
        public const int Gouxing = 1004;
        public const int KingWarDetailAttackView = 1005;
    }

    /// <summary>
    /// Pages of the goods source view, named by the goods they show.
    /// </summary>
    public enum PanelTabIdEnum : uint
    {
        /// <summary>
        /// Gold (goods 900003).
        /// </summary>
        regular = 900003
    }
}
