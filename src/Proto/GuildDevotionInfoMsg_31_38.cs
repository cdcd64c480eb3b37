///<summary>

///GuildDevotionInfoMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildDevotionInfoMsg_31_38:BaseProto{

    // define fields ;


        public uint devotion;

        public uint totalDevotion;




        public GuildDevotionInfoMsg_31_38 ()

        {

        }



        public static int getCode()

        {

            // 7974 equals 31 × 256 + 38.
            return 7974;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // devotion and totalDevotion are both uints, so only their order here decides which
            // value lands in which field.
            devotion = proto_util.readUInt(msdata );

            totalDevotion = proto_util.readUInt(msdata );

        }

    }

}
