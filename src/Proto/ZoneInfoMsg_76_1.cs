/*
 * Decodes a role's zone profile, a flat record of sixteen fields that mixes numbers and strings,
 * read one after another from the stream. Nothing is optional or length-prefixed at this level, so
 * every field is always present in the payload.
 */
using System.IO;

namespace Proto
{
    public class ZoneInfoMsg_76_1 : BaseProto
    {
        public ulong roleId;
        public string name;
        public ushort lvl;
        public byte job;
        public byte sex;
        public string guildName;
        public uint hot;
        public uint flower;
        public string note;
        public uint giftNum;
        public byte messageSetting;
        public string customIcon;
        public uint city;
        public uint birthday;
        public uint servId;
        public byte isFollow;

        /// <summary>
        /// The four string fields start empty rather than null, so callers can use them even before
        /// read runs.
        /// </summary>
        public ZoneInfoMsg_76_1()
        {
            name = string.Empty;
            guildName = string.Empty;
            note = string.Empty;
            customIcon = string.Empty;
        }

        public static int getCode()
        {
            // 19457 equals 76 * 256 + 1, matching the 76_1 suffix of the class name.
            return 19457;
        }

        /// <summary>
        /// Fields are consumed strictly in wire order, so inserting or reordering a read shifts
        /// every later field and corrupts it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            lvl = proto_util.readUShort(msdata);
            job = proto_util.readUByte(msdata);
            sex = proto_util.readUByte(msdata);
            guildName = proto_util.readString(msdata);
            hot = proto_util.readUInt(msdata);
            flower = proto_util.readUInt(msdata);
            note = proto_util.readString(msdata);
            giftNum = proto_util.readUInt(msdata);
            messageSetting = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            city = proto_util.readUInt(msdata);
            birthday = proto_util.readUInt(msdata);
            servId = proto_util.readUInt(msdata);
            isFollow = proto_util.readUByte(msdata);
        }
    }
}
