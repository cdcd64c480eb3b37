///<summary>

///GuildBossLoopAndTimeMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildBossLoopAndTimeMsg_31_33:BaseProto{

    // define fields ;


        public uint loop;

        public uint restTime;




        public GuildBossLoopAndTimeMsg_31_33 ()

        {

        }



        public static int getCode()

        {

            // 7969 equals 31 × 256 + 33, the two numbers in the class name.
            return 7969;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Each call takes the next value from msdata, so loop must be read before restTime to
            // match the sender's layout.
            loop = proto_util.readUInt(msdata );

            restTime = proto_util.readUInt(msdata );

        }

    }

}
