///<summary>

///GuildBuyFundMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildBuyFundMsg_31_60:BaseProto{

    // define fields ;


        public ushort code;

        public uint fund;




        public GuildBuyFundMsg_31_60 ()

        {

        }



        public static int getCode()

        {

            // 7996 equals 31 × 256 + 60, the numbers in the class name.
            return 7996;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // A ushort code comes before the uint fund, and both are read in sequence from
            // msdata's current position.
            code = proto_util.readUShort(msdata );

            fund = proto_util.readUInt(msdata );

        }

    }

}
