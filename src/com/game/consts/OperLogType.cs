namespace com.game.consts
{
    /// <summary>
    /// The kind of a guild log line (PGuildLog.type); each has the word "Guild.LogFormat_" + the number.
    /// </summary>
    public enum OperLogType
    {
        TYPE_1 = 1,
        TYPE_2 = 2,
        TYPE_3 = 3,
        TYPE_4 = 4,
        TYPE_5 = 5,
        TYPE_6 = 6,
        TYPE_7 = 7,
        TYPE_8 = 8,
        TYPE_9 = 9,
        TYPE_10 = 10,
        TYPE_11 = 11,
        TYPE_12 = 12,
        TYPE_13 = 13,
        TYPE_14 = 14,
        TYPE_15 = 15,
        TYPE_16 = 16,
        TYPE_17 = 17,
    }
}
