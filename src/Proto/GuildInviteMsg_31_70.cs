///<summary>

///GuildInviteMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildInviteMsg_31_70:BaseProto{

    // define fields ;


        public ushort code;

        public ulong roleId;




        public GuildInviteMsg_31_70 ()

        {

        }



        public static int getCode()

        {

            // 8006 equals 31 × 256 + 70.
            return 8006;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // A ushort code is followed by a ulong roleId, read in that sequence from msdata.
            code = proto_util.readUShort(msdata );

            roleId = proto_util.readULong(msdata );

        }

    }

}
