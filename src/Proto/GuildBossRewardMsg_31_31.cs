///<summary>

///GuildBossRewardMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildBossRewardMsg_31_31:BaseProto{

    // define fields ;


        public ushort restEnterTimes;

        public uint myDamge;

        public uint goldReward;




        public GuildBossRewardMsg_31_31 ()

        {

        }



        public static int getCode()

        {

            // 7967 equals 31 × 256 + 31.
            return 7967;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Three values are taken in sequence: a ushort (0 to 65535), then two uints.
            // Reordering these lines would hand the values to the wrong fields.
            restEnterTimes = proto_util.readUShort(msdata );

            myDamge = proto_util.readUInt(msdata );

            goldReward = proto_util.readUInt(msdata );

        }

    }

}
