///<summary>

///GuildCallJoinInfoMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildCallJoinInfoMsg_31_22:BaseProto{

    // define fields ;


        public byte remainTime;

        public uint fundCost;




        public GuildCallJoinInfoMsg_31_22 ()

        {

        }



        public static int getCode()

        {

            // 7958 equals 31 × 256 + 22.
            return 7958;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // remainTime is a byte, so it is limited to 0 to 255, and it is read before the uint
            // fundCost.
            remainTime = proto_util.readUByte(msdata );

            fundCost = proto_util.readUInt(msdata );

        }

    }

}
