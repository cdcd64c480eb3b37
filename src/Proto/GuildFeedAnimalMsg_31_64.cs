///<summary>

///GuildFeedAnimalMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildFeedAnimalMsg_31_64:BaseProto{

    // define fields ;


        public ushort code;




        public GuildFeedAnimalMsg_31_64 ()

        {

        }



        public static int getCode()

        {

            // 8000 equals 31 × 256 + 64.
            return 8000;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Only a ushort code is read; nothing else is taken from msdata.
            code = proto_util.readUShort(msdata );

        }

    }

}
