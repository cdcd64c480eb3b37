///<summary>

///GuildGetOffHookRewardMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildGetOffHookRewardMsg_31_68:BaseProto{

    // define fields ;


        public ushort code;




        public GuildGetOffHookRewardMsg_31_68 ()

        {

        }



        public static int getCode()

        {

            // 8004 equals 31 × 256 + 68.
            return 8004;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // The body is a single ushort code; there is no other field to read.
            code = proto_util.readUShort(msdata );

        }

    }

}
