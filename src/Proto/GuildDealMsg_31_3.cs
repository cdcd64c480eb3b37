///<summary>

///GuildDealMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildDealMsg_31_3:BaseProto{

    // define fields ;


        public ushort code;

        public ulong roleId;

        public byte pos;




        public GuildDealMsg_31_3 ()

        {

        }



        public static int getCode()

        {

            // 7939 equals 31 × 256 + 3.
            return 7939;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Values come in the order ushort code, ulong roleId, byte pos, so pos ranges from 0
            // to 255.
            code = proto_util.readUShort(msdata );

            roleId = proto_util.readULong(msdata );

            pos = proto_util.readUByte(msdata );

        }

    }

}
