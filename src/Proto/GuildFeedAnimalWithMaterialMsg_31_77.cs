///<summary>

///GuildFeedAnimalWithMaterialMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildFeedAnimalWithMaterialMsg_31_77:BaseProto{

    // define fields ;


        public ushort code;




        public GuildFeedAnimalWithMaterialMsg_31_77 ()

        {

        }



        public static int getCode()

        {

            // 8013 equals 31 × 256 + 77.
            return 8013;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // A single ushort code makes up the entire read, and the stream position moves past
            // only that value.
            code = proto_util.readUShort(msdata );

        }

    }

}
