namespace com.game.module.Love
{
    /// <summary>A role waiting for an answer (a love request, a visit): who it is.</summary>
    public class LoveReqVO
    {
        public ulong roleId;
        public string name;

        public LoveReqVO(ulong roleId, string name)
        {
            this.roleId = roleId;
            this.name = name;
        }
    }
}
