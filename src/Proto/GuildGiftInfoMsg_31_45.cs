///<summary>

///GuildGiftInfoMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildGiftInfoMsg_31_45:BaseProto{

    // define fields ;


        public bool canGet;

        public byte count;

        public byte countMax;




        public GuildGiftInfoMsg_31_45 ()

        {

        }



        public static int getCode()

        {

            // 7981 equals 31 × 256 + 45.
            return 7981;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // A bool comes first, then two bytes. count and countMax each range from 0 to 255, and
            // nothing here checks that count stays at or below countMax.
            canGet = proto_util.readBool(msdata );

            count = proto_util.readUByte(msdata );

            countMax = proto_util.readUByte(msdata );

        }

    }

}
