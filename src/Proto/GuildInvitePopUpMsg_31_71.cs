///<summary>

///GuildInvitePopUpMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildInvitePopUpMsg_31_71:BaseProto{

    // define fields ;


        public ulong roleId;

        public string name;

        public uint guildId;

        public string guildName;




        public GuildInvitePopUpMsg_31_71 ()

        {

            // Both strings start as string.Empty, so they are non-null before read.
            name=string.Empty;

            guildName=string.Empty;

        }



        public static int getCode()

        {

            // 8007 equals 31 × 256 + 71.
            return 8007;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Numbers and strings alternate: ulong roleId, string name, uint guildId, string
            // guildName. Each read starts where the previous one stopped, so this order must match
            // the sender.
            roleId = proto_util.readULong(msdata );

            name = proto_util.readString(msdata );

            guildId = proto_util.readUInt(msdata );

            guildName = proto_util.readString(msdata );

        }

    }

}
