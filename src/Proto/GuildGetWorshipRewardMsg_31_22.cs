///<summary>

///GuildGetWorshipRewardMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildGetWorshipRewardMsg_31_22:BaseProto{

    // define fields ;


        public uint code;




        public GuildGetWorshipRewardMsg_31_22 ()

        {

        }



        public static int getCode()

        {

            // 7958 equals 31 × 256 + 22, the numbers in the class name.
            return 7958;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Unlike most code fields in these messages, this one is read as a uint rather than a
            // ushort.
            code = proto_util.readUInt(msdata );

        }

    }

}
