using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// An invitation to a team: the team, its map and fight power, who invites, their look, and the channel it came by (4 is the team channel; others show in chat).
    /// </summary>
    public class TeamInviteMsg_50_4 : BaseProto
    {
        public ushort code;
        public uint teamId;
        public uint mapId;
        public uint fight;
        public ulong roleId;
        public string name = string.Empty;
        public byte sex;
        public byte job;
        public ushort lvl;
        public byte vip;
        public string customIcon = string.Empty;
        public byte channel;
        public byte loveState;

        public static int getCode()
        {
            return 12804;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            teamId = proto_util.readUInt(msdata);
            mapId = proto_util.readUInt(msdata);
            fight = proto_util.readUInt(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            channel = proto_util.readUByte(msdata);
            loveState = proto_util.readUByte(msdata);
        }
    }
}
