///<summary>

///GuildChangeInfoMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildChangeInfoMsg_31_16:BaseProto{

    // define fields ;


        public uint guildId;

        public string guildName;




        public GuildChangeInfoMsg_31_16 ()

        {

            // guildName starts as string.Empty, so it is non-null until read replaces it.
            guildName=string.Empty;

        }



        public static int getCode()

        {

            // 7952 equals 31 × 256 + 16.
            return 7952;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // guildId is taken first, so the string read begins where the uint ends.
            guildId = proto_util.readUInt(msdata );

            guildName = proto_util.readString(msdata );

        }

    }

}
