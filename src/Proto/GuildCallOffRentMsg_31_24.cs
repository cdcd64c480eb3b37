///<summary>

///GuildCallOffRentMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildCallOffRentMsg_31_24:BaseProto{

    // define fields ;


        public uint code;

        public uint id;

        public uint reward;




        public GuildCallOffRentMsg_31_24 ()

        {

        }



        public static int getCode()

        {

            // 7960 equals 31 × 256 + 24.
            return 7960;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // All three fields are uints read back to back, so only their order here ties each
            // value to code, id or reward.
            code = proto_util.readUInt(msdata );

            id = proto_util.readUInt(msdata );

            reward = proto_util.readUInt(msdata );

        }

    }

}
