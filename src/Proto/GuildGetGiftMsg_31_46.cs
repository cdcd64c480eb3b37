///<summary>

///GuildGetGiftMsg

///</summary>



using System.IO;



using System.Collections.Generic;

using PCustomDataType;



namespace Proto{
    // define class ;

    public class GuildGetGiftMsg_31_46:BaseProto{

    // define fields ;


        public ushort code;

        public byte count;

        /// <summary>
        /// The list is non-null from construction, and read hands this instance to
        /// PGoodsSimple.readLoop.
        /// </summary>
        public List<PGoodsSimple> gift=new List<PGoodsSimple>();




        public GuildGetGiftMsg_31_46 ()

        {

        }



        public static int getCode()

        {

            // 7982 equals 31 × 256 + 46.
            return 7982;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            code = proto_util.readUShort(msdata );

            // count is a byte read just before the gift entries; it is stored as read and is not
            // compared with the length of the list.
            count = proto_util.readUByte(msdata );

            PGoodsSimple.readLoop(msdata, gift);

        }

    }

}
