///<summary>

///GuildBoxRoleMsg

///</summary>



using System.IO;



using System.Collections.Generic;

using PCustomDataType;



namespace Proto{
    // define class ;

    public class GuildBoxRoleMsg_31_53:BaseProto{

    // define fields ;


        public byte type;

        public byte page;

        public byte sum;

        /// <summary>
        /// The list is created at declaration, so it is non-null before read; PGuildMember.readLoop
        /// fills this same instance.
        /// </summary>
        public List<PGuildMember> list=new List<PGuildMember>();




        public GuildBoxRoleMsg_31_53 ()

        {

        }



        public static int getCode()

        {

            // 7989 equals 31 × 256 + 53.
            return 7989;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // The three single-byte values type, page and sum are read first, and the member
            // entries follow them in the stream.
            type = proto_util.readUByte(msdata );

            page = proto_util.readUByte(msdata );

            sum = proto_util.readUByte(msdata );

            PGuildMember.readLoop(msdata, list);

        }

    }

}
