/*
 * Decodes a role card of eleven fields that mixes bytes, ulongs, a ushort and two strings, read
 * strictly in wire order.
 */
using System.IO;

namespace Proto
{
    public class ZoneShowMsg_76_11 : BaseProto
    {
        public byte chatType;
        public ulong roleId;
        public string name;
        public ulong fightPoint;
        public byte sex;
        public byte job;
        public ushort lvl;
        public byte vip;
        public byte loveState;
        public byte showType;
        public string customIcon;

        /// <summary>
        /// name and customIcon start empty, so they are non-null even before read runs.
        /// </summary>
        public ZoneShowMsg_76_11()
        {
            name = string.Empty;
            customIcon = string.Empty;
        }

        public static int getCode()
        {
            // 19467 equals 76 * 256 + 11, matching the 76_11 suffix, and the same relation holds
            // for every getCode in these classes.
            return 19467;
        }

        /// <summary>
        /// Each read advances the stream, so a missing or reordered call misaligns every later
        /// field.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            chatType = proto_util.readUByte(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            fightPoint = proto_util.readULong(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            loveState = proto_util.readUByte(msdata);
            showType = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
        }
    }
}
