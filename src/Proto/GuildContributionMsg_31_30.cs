///<summary>

///GuildContributionMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildContributionMsg_31_30:BaseProto{

    // define fields ;


        public uint contribution;




        public GuildContributionMsg_31_30 ()

        {

        }



        public static int getCode()

        {

            // 7966 equals 31 × 256 + 30.
            return 7966;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // contribution is the only field, a uint read from the stream's current position.
            contribution = proto_util.readUInt(msdata );

        }

    }

}
