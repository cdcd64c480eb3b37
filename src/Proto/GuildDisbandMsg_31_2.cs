///<summary>

///GuildDisbandMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildDisbandMsg_31_2:BaseProto{

    // define fields ;


        public ushort code;

        public uint guildId;




        public GuildDisbandMsg_31_2 ()

        {

        }



        public static int getCode()

        {

            // 7938 equals 31 × 256 + 2.
            return 7938;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // This has the same layout as GuildCreateMsg_31_1: a ushort code, then a uint guildId,
            // read in that order.
            code = proto_util.readUShort(msdata );

            guildId = proto_util.readUInt(msdata );

        }

    }

}
