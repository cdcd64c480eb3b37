using System.IO;

namespace Proto
{
    /// <summary>
    /// Another role's chat card, the reply to a role-info request: who it is, its look, whether it
    /// is online, and the team and guild it is in (0 for none), which the private chat's invite and
    /// apply buttons use.
    /// </summary>
    public class ChatBasicInfoReqMsg_10_10 : BaseProto
    {
        public ushort code;
        public ulong roleId;
        public string roleName = string.Empty;
        public byte roleJob;
        public ushort roleLvl;
        public byte roleVip;
        public bool isOnline;
        public ulong fightPoint;
        public string customIcon = string.Empty;
        public uint teamId;
        public uint guildId;

        public static int getCode()
        {
            return 2570;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            roleName = proto_util.readString(msdata);
            roleJob = proto_util.readUByte(msdata);
            roleLvl = proto_util.readUShort(msdata);
            roleVip = proto_util.readUByte(msdata);
            isOnline = proto_util.readBool(msdata);
            fightPoint = proto_util.readULong(msdata);
            customIcon = proto_util.readString(msdata);
            teamId = proto_util.readUInt(msdata);
            guildId = proto_util.readUInt(msdata);
        }
    }
}
