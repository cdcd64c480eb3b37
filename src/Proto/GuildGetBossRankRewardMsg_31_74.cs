///<summary>

///GuildGetBossRankRewardMsg

///</summary>



using System.IO;



using System.Collections.Generic;

using PCustomDataType;



namespace Proto{
    // define class ;

    public class GuildGetBossRankRewardMsg_31_74:BaseProto{

    // define fields ;


        public ushort code;

        public ushort pos;

        public byte state;

        /// <summary>
        /// The list is created at declaration, so reward is non-null before read;
        /// PGoodsSimple.readLoop fills this same list.
        /// </summary>
        public List<PGoodsSimple> reward=new List<PGoodsSimple>();




        public GuildGetBossRankRewardMsg_31_74 ()

        {

        }



        public static int getCode()

        {

            // 8010 equals 31 × 256 + 74.
            return 8010;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Two ushorts and a byte come first, in the order code, pos, state, and the goods
            // entries follow them.
            code = proto_util.readUShort(msdata );

            pos = proto_util.readUShort(msdata );

            state = proto_util.readUByte(msdata );

            PGoodsSimple.readLoop(msdata, reward);

        }

    }

}
