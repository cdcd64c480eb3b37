using System.IO;

namespace Proto
{
    /// <summary>
    /// A line of a channel as the server sends it back to the players on it (the player's own,
    /// sent with 10_1, too): the channel, who sent it (as ChatVo keeps the sender), the text and,
    /// for a voice line, the stored sound's key and length.
    /// </summary>
    public class ChatLineMsg_10_58 : BaseProto
    {
        public byte chatType;
        public ulong roleId;
        public string name = string.Empty;
        public byte sex;
        public byte job;
        public ushort lvl;
        public byte vip;
        public byte loveState;
        public string customIcon = string.Empty;
        public string content = string.Empty;
        public string soundId = string.Empty;
        public byte soundLen;

        /// <summary>
        /// 10*256+58 = 2618.
        /// </summary>
        public static int getCode()
        {
            return 2618;
        }

        public void read(MemoryStream msdata)
        {
            chatType = proto_util.readUByte(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            loveState = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            content = proto_util.readString(msdata);
            soundId = proto_util.readString(msdata);
            soundLen = proto_util.readUByte(msdata);
        }
    }
}
