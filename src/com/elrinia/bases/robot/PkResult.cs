namespace com.elrinia.bases.robot
{
    /// <summary>How a fight against a robot ended, as the client reports it (sent as one byte).</summary>
    public enum PkResult : byte
    {
        Win = 1,
        Lose = 2
    }
}
