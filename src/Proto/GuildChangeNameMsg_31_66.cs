///<summary>

///GuildChangeNameMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildChangeNameMsg_31_66:BaseProto{

    // define fields ;


        public ushort code;




        public GuildChangeNameMsg_31_66 ()

        {

        }



        public static int getCode()

        {

            // 8002 equals 31 × 256 + 66, matching the numbers in the class name.
            return 8002;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // The whole body is one ushort; nothing else is consumed from msdata.
            code = proto_util.readUShort(msdata );

        }

    }

}
