namespace com.game.module.PrimordialSpirit
{
    /// <summary>
    /// Value 2 is skipped. Power = 3 and Contract = 4 must keep their explicit numbers.
    /// </summary>
    public enum PracticeViewType
    {
        PrimordialSpirit = 0,//器官碎片
        Medicine = 1,//丹炉
        Power = 3,//修炼
        Contract = 4,//培养
    }
}
