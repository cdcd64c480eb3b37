///<summary>

///GuildBossRankInfoMsg

///</summary>



using System.IO;



using System.Collections.Generic;

using PCustomDataType;



namespace Proto{
    // define class ;

    public class GuildBossRankInfoMsg_31_28:BaseProto{

    // define fields ;


        public byte page;

        public byte sum;

        /// <summary>
        /// The list is created at declaration, so rankList is never null even if read is never
        /// called.
        /// </summary>
        public List<PGuildBossRank> rankList=new List<PGuildBossRank>();




        public GuildBossRankInfoMsg_31_28 ()

        {

        }



        public static int getCode()

        {

            return 7964;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // page and sum are bytes, so each ranges from 0 to 255; sum is stored as read and is
            // not compared with the length of the list.
            page = proto_util.readUByte(msdata );

            sum = proto_util.readUByte(msdata );

            // PGuildBossRank.readLoop fills this same list instance, after the two header bytes.
            PGuildBossRank.readLoop(msdata, rankList);

        }

    }

}
