///<summary>

///GuildDungeonPrayMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildDungeonPrayMsg_31_65:BaseProto{

    // define fields ;


        public ushort count;




        public GuildDungeonPrayMsg_31_65 ()

        {

        }



        public static int getCode()

        {

            // 8001 equals 31 × 256 + 65.
            return 8001;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // count is a ushort, so its value ranges from 0 to 65535.
            count = proto_util.readUShort(msdata );

        }

    }

}
