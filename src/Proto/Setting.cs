/*
 * Decodes settings messages of group 11, whose codes are 11*256 plus the suffix, from 2816+1 =
 * 2817 up to 2820. Scalars and the one string go through proto_util. The get-all reply reads two
 * uint sequences, and the constructors start strings as string.Empty and lists as new.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SettingGetAllMsg_11_1 : BaseProto
    {
        public List<uint> key;
        public List<uint> val;

        public SettingGetAllMsg_11_1()
        {
            key = new List<uint>();
            val = new List<uint>();
        }
        
        public static int getCode()
        {
            return 2817;
        }
        
        /// <summary>
        /// key and val are read as two whole sequences, all keys before any values. A caller
        /// pairing them has only list position to go by.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            proto_util.readLoopUInt(msdata, key);
            proto_util.readLoopUInt(msdata, val);
        }
    }
    
    public class SettingSetOneSettingMsg_11_2 : BaseProto
    {
        public uint code;
        public uint key;
        
        public static int getCode()
        {
            return 2818;
        }
        
        /// <summary>
        /// Both fields here are uint, and code is read before key.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUInt(msdata);
            key = proto_util.readUInt(msdata);
        }
    }
    
    public class SettingProtoForbidMsg_11_3 : BaseProto
    {
        public byte section;
        public byte method;
        
        public static int getCode()
        {
            return 2819;
        }
        
        public void read(MemoryStream msdata)
        {
            // section comes first, then method, one byte each.
            section = proto_util.readUByte(msdata);
            method = proto_util.readUByte(msdata);
        }
    }
    
    public class SettingCustomIconMsg_11_4 : BaseProto
    {
        public uint code;
        public string customIcon;
        
        public SettingCustomIconMsg_11_4()
        {
            customIcon = string.Empty;
        }
        
        public static int getCode()
        {
            return 2820;
        }
        
        public void read(MemoryStream msdata)
        {
            // code is read before customIcon, so the string must be the second item in the stream.
            code = proto_util.readUInt(msdata);
            customIcon = proto_util.readString(msdata);
        }
    }
    
}
