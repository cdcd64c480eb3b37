///<summary>

///GuildFeedAnimalTimesMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildFeedAnimalTimesMsg_31_76:BaseProto{

    // define fields ;


        public ushort times;




        public GuildFeedAnimalTimesMsg_31_76 ()

        {

        }



        public static int getCode()

        {

            // 8012 equals 31 × 256 + 76.
            return 8012;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // times is read as a ushort, so it holds a value from 0 to 65535.
            times = proto_util.readUShort(msdata );

        }

    }

}
