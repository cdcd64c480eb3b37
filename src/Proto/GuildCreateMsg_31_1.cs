///<summary>

///GuildCreateMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildCreateMsg_31_1:BaseProto{

    // define fields ;


        public ushort code;

        public uint guildId;




        public GuildCreateMsg_31_1 ()

        {

        }



        public static int getCode()

        {

            // 7937 equals 31 × 256 + 1.
            return 7937;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // code is read first as a ushort, then guildId as a uint. Swapping the lines would
            // split the bytes differently.
            code = proto_util.readUShort(msdata );

            guildId = proto_util.readUInt(msdata );

        }

    }

}
