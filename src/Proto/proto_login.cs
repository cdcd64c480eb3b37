using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 1_1 登录: the result, the checksum seed of the frames that follow, and the account's roles
    /// on the chosen server (empty when it has none yet).
    /// </summary>
    public class LoginLoginMsg_1_1 : BaseProto
    {
        public ushort code;
        public uint crypto;
        public List<PCustomDataType.PLoginRole> roleList;

        public LoginLoginMsg_1_1()
        {
            roleList = new List<PCustomDataType.PLoginRole>();
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            crypto = proto_util.readUInt(msdata);
            PCustomDataType.PLoginRole.readLoop(msdata, roleList);
        }

        public static int getCode()
        {
            return 257;
        }
    }

    /// <summary>
    /// 1_2 创建角色: the result and the new role.
    /// </summary>
    public class LoginCreateRoleMsg_1_2 : BaseProto
    {
        public ushort code;
        public PCustomDataType.PLoginRole role;

        public LoginCreateRoleMsg_1_2()
        {
            role = new PCustomDataType.PLoginRole();
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            role.read(msdata);
        }

        public static int getCode()
        {
            return 258;
        }
    }

    /// <summary>
    /// 1_3 进入游戏: the result, how many times the role has logged in, whether payment is open and
    /// the extra text a payment carries.
    /// </summary>
    public class LoginEnterGameMsg_1_3 : BaseProto
    {
        public ushort code;
        public ushort loginNum;
        public bool paymentOpened;
        public string payExtentInfo;

        public LoginEnterGameMsg_1_3()
        {
            payExtentInfo = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            loginNum = proto_util.readUShort(msdata);
            paymentOpened = proto_util.readBool(msdata);
            payExtentInfo = proto_util.readString(msdata);
        }

        public static int getCode()
        {
            return 259;
        }
    }

    /// <summary>
    /// 1_4 心跳: the server's clock in seconds.
    /// </summary>
    public class LoginHeartbeatMsg_1_4 : BaseProto
    {
        public uint timestamp;

        public void read(MemoryStream msdata)
        {
            timestamp = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 260;
        }
    }

    /// <summary>
    /// 1_5 服务器配置 (pushed): key settings, switched-off displays, the open times of timed
    /// functions and the closed function ids.
    /// </summary>
    public class LoginServerConfigMsg_1_5 : BaseProto
    {
        public List<PCustomDataType.PKeyString> keyList;
        public List<PCustomDataType.PDisplayClose> displayCloseList;
        public List<PCustomDataType.PKeyValue> timeOpenList;
        public List<ushort> closeFuncList;

        public LoginServerConfigMsg_1_5()
        {
            keyList = new List<PCustomDataType.PKeyString>();
            displayCloseList = new List<PCustomDataType.PDisplayClose>();
            timeOpenList = new List<PCustomDataType.PKeyValue>();
            closeFuncList = new List<ushort>();
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PKeyString.readLoop(msdata, keyList);
            PCustomDataType.PDisplayClose.readLoop(msdata, displayCloseList);
            PCustomDataType.PKeyValue.readLoop(msdata, timeOpenList);
            proto_util.readLoopUShort(msdata, closeFuncList);
        }

        public static int getCode()
        {
            return 261;
        }
    }

    /// <summary>
    /// 1_6 角色属性 (pushed on entering the game): the role's attributes, its HP and MP now.
    /// </summary>
    public class LoginRoleAttrMsg_1_6 : BaseProto
    {
        public PCustomDataType.PBaseAttr attr = new PCustomDataType.PBaseAttr();

        public void read(MemoryStream msdata)
        {
            attr.read(msdata);
        }

        public static int getCode()
        {
            return 262;
        }
    }
}
