///<summary>

///GuildBossOpenMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildBossOpenMsg_31_29:BaseProto{

    // define fields ;


        public ushort code;

        public byte seqId;




        public GuildBossOpenMsg_31_29 ()

        {

        }



        public static int getCode()

        {

            // 7965 equals 31 × 256 + 29, matching the numbers in the class name.
            return 7965;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // code is read as a ushort and seqId as a single byte, in this order, starting at the
            // stream's current position.
            code = proto_util.readUShort(msdata );

            seqId = proto_util.readUByte(msdata );

        }

    }

}
