namespace com.game.module.ResourceDomain
{
    /// <summary>
    /// A resource domain's config as the towers show it: its name and the level it opens at.
    /// </summary>
    public class DomainInfo
    {
        public uint id;
        public string name;
        public uint openLv;
    }
}
