namespace com.game.Public.Message
{
    /// <summary>A fighter shown in a PvP place (the tournament's champion figure): who it is and what it wears.</summary>
    public class PkArenaCompetitorInfo
    {
        public string RoleName;
        public ushort Level;
        public ulong TypeID;
        public byte Job;
        public byte Sex;
        public uint Serverid;
        public uint Heroic;
        public uint Weapon;
        public uint Mount;
        public uint Coat;
        public uint Cuff;
        public uint UpperCloth;
        public uint Pants;
        public uint UnderWear;
        public uint TeamId;
        public uint KingWarScore;
    }
}
