///<summary>

///GuildHandleApproveMsg

///</summary>



using System.IO;






namespace Proto{
    // define class ;

    public class GuildHandleApproveMsg_31_13:BaseProto{

    // define fields ;


        public ulong roleId;

        public string roleName;

        public bool result;

        public ushort code;




        public GuildHandleApproveMsg_31_13 ()

        {

            // roleName starts as string.Empty, so it is non-null before read.
            roleName=string.Empty;

        }



        public static int getCode()

        {

            // 7949 equals 31 × 256 + 13.
            return 7949;

        }



        public  void read( System.IO.MemoryStream msdata )

        {

            // Here code comes last, after roleId, the string roleName and the bool result, so this
            // layout cannot be read with the code-first order of the other messages.
            roleId = proto_util.readULong(msdata );

            roleName = proto_util.readString(msdata );

            result = proto_util.readBool(msdata );

            code = proto_util.readUShort(msdata );

        }

    }

}
