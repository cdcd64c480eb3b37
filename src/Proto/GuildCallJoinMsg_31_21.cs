///<summary>

///GuildCallJoinMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildCallJoinMsg_31_21:BaseProto{

    // define fields ;


        public uint code;

        public ulong roleId;

        public string name;

        public byte sex;

        public byte job;

        public ushort lvl;

        public byte vip;

        public byte loveState;

        public uint guildId;

        public string guildName;

        public string customIcon;




        public GuildCallJoinMsg_31_21 ()

        {

            // All three string fields start as string.Empty, so they are non-null before read
            // assigns them.
            name=string.Empty;

            guildName=string.Empty;

            customIcon=string.Empty;

        }



        public static int getCode()

        {

            // 7957 equals 31 × 256 + 21.
            return 7957;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Eleven values are read in a fixed sequence that mixes uint, ulong, strings, bytes
            // and a ushort. Each call consumes the next value, so adding or moving a field means
            // changing this order to match the sender exactly.
            code = proto_util.readUInt(msdata );

            roleId = proto_util.readULong(msdata );

            name = proto_util.readString(msdata );

            sex = proto_util.readUByte(msdata );

            job = proto_util.readUByte(msdata );

            // lvl is the only ushort here, so it ranges from 0 to 65535, while sex, job, vip and
            // loveState are bytes limited to 255.
            lvl = proto_util.readUShort(msdata );

            vip = proto_util.readUByte(msdata );

            loveState = proto_util.readUByte(msdata );

            guildId = proto_util.readUInt(msdata );

            guildName = proto_util.readString(msdata );

            customIcon = proto_util.readString(msdata );

        }

    }

}
