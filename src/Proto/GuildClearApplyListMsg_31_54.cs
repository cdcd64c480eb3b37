///<summary>

///GuildClearApplyListMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildClearApplyListMsg_31_54:BaseProto{

    // define fields ;


        public ushort code;




        public GuildClearApplyListMsg_31_54 ()

        {

        }



        public static int getCode()

        {

            // 7990 equals 31 × 256 + 54.
            return 7990;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Only a single ushort is read, which leaves any further bytes in msdata for the
            // caller.
            code = proto_util.readUShort(msdata );

        }

    }

}
