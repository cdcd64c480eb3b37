namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// Attack type of a job or pet: physical or magic (the table's type column).
    /// </summary>
    public enum AttType
    {
        phy = 1,
        mag = 2
    }
}
