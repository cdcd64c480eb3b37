/*
 * Turns Lua-side protocol descriptions into field descriptor tables, then uses them to write
 * outgoing messages from Lua tables and to read incoming byte streams into new Lua tables.
 * InitProtoDescride runs once. It pulls the descriptions from MyXLua, numbers every custom type
 * from 100 upward, and builds send and receive descriptor arrays per command key. It also notes
 * which commands and custom types carry a leading "true" flag, which adds a checksum check on
 * read. WriteSendMsg and ReadReceiveMsg depend on that setup, since both look commands up in the
 * shared static dictionaries. Writing and reading recurse through WriteObject and ReadObject,
 * which choose by type code between basic values, custom types and lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
using UnityEngine;
using XLua;
using Object = System.Object;

namespace Assets.Scripts.com.game.module.Hotfix
{
    public class DataUtil
    {
        /// <summary>
        /// First number given to a custom type. ReadObject and WriteObject treat any code from here
        /// up to pTypeArray as a custom type, so basic DataType codes must stay below it.
        /// </summary>
        private const int pType = 100;
        /// <summary>
        /// Offset added to an element type code to mark a List&lt;...&gt; of that element; e.g.
        /// List&lt;int&gt; gets pTypeArray plus the INT code. ReadObject reads any code at or above
        /// this value as a list.
        /// </summary>
        private const int pTypeArray = 1073741824;

        /// <summary>
        /// Set on the first InitProtoDescride call, so later calls return at once and the
        /// dictionaries are filled only once.
        /// </summary>
        static bool isInitedProto;
        /// <summary>
        /// Separator for command keys such as "12_5"; WriteSendMsg writes their first two parts as
        /// header bytes.
        /// </summary>
        public static char[] split2 = new char[] { '_' };
        /// <summary>
        /// Custom type name to its assigned number, filled by InitPType.
        /// </summary>
        static Dictionary<string, int> pTypeDic = new Dictionary<string, int>();
        /// <summary>
        /// Command key to the ordered field descriptors of the message it receives; ReadReceiveMsg
        /// reads fields in exactly this order.
        /// </summary>
        public static Dictionary<string, Describe[]> receiveDesc = new Dictionary<string, Describe[]>();
        /// <summary>
        /// Command key to outgoing field descriptors. Commands with an empty send list have no
        /// entry here and send only their header.
        /// </summary>
        private static Dictionary<string, Describe[]> sendDesc = new Dictionary<string, Describe[]>();
        /// <summary>
        /// Custom type number to its ordered field descriptors.
        /// </summary>
        private static Dictionary<int, Describe[]> pTypeDesc = new Dictionary<int, Describe[]>();
        /// <summary>
        /// Commands whose receive list began with "true"; only membership is checked.
        /// </summary>
        private static Dictionary<string, bool> cryptoDic = new Dictionary<string, bool>();
        /// <summary>
        /// Custom type numbers whose description began with "true"; read by IsPtypeCrypto.
        /// </summary>
        private static Dictionary<int, bool> ptypeCryptoDic = new Dictionary<int, bool>();

        /// <summary>
        /// Looks up a custom type's descriptors by name. A name that is not a custom type resolves
        /// to -1 or to a basic code, which has no entry, so the dictionary indexer throws.
        /// </summary>
        public static Describe[] GetPTypeDesc(string typeStr)
        {
            return pTypeDesc[GetDataType(typeStr)];
        }

        /// <summary>
        /// Each inner dictionary maps a command key to two lists: send fields at index 0 and
        /// receive fields at index 1, each entry written as "name:type".
        /// </summary>
        public static void InitProtoDescride()
        {
            if (isInitedProto)
                return;

            // The flag is set before any work is done, so if the setup below throws part way, a
            // later call does not retry it.
            isInitedProto = true;
            Dictionary<int, Dictionary<string, List<List<string>>>> protoDescribe;
            Dictionary<string, List<String>> pType;
            MyXLua.GetLuaProtoDescribe(out protoDescribe, out pType);

            //先初始化了pType,因为我们同行号区分了不同的类型,所以pType的编号会从100到100+count-1
            //之后所有生成的Describe里面都有转换为编号的字段，所有pType
            InitPType(pType);

            foreach (Dictionary<string, List<List<string>>> msgDescs in protoDescribe.Values)
            {
                foreach (var key in msgDescs.Keys)
                {
                    List<List<string>> msgDesc = msgDescs[key];
                    List<string> sendList = msgDesc[0];
                    List<string> receiveList = msgDesc[1];
                    // A leading "true" entry is a flag, not a field. It marks the command for the
                    // checksum check in ReadReceiveMsg and is removed from the list in place
                    // before descriptors are built.
                    if ((receiveList.Count > 0) && (receiveList[0] == "true"))
                    {
                        cryptoDic[key] = true;
                        receiveList.RemoveAt(0);
                    }
                    // Send descriptors are stored only when there are fields. Receive descriptors
                    // are always stored, even when empty, so ReadReceiveMsg finds every described
                    // command.
                    if (sendList.Count > 0)
                    {
                        Describe[] sendDes = new Describe[sendList.Count];
                        sendDesc[key] = sendDes;
                        InitDescribe(sendDes, sendList);
                    }

                    Describe[] receiveDes = new Describe[receiveList.Count];
                    receiveDesc[key] = receiveDes;
                    InitDescribe(receiveDes, receiveList);
                }
            }
        }


        //发送协议:用SByte表示1个字节，用Byte表示1个无符号字节，当数据过多时可以用ushort
        private static int GetBasicType(string type)
        {
            // Exact, case-sensitive match of a type name to its basic DataType code; "UInt64" and
            // "ulong" share one code.
            switch (type)
            {
                    //要字节的类型
                case "sbyte":
                    return (int) DataType.SBYTE;
                case "byte":
                    return (int) DataType.BYTE;
                case "short":
                    return (int) DataType.SHORT;
                case "ushort":
                    return (int) DataType.USHORT;
                case "int":
                    return (int) DataType.INT;
                case "uint":
                    return (int) DataType.UINT;
                case "UInt64":
                case "ulong":
                    return (int) DataType.UINT64;
                case "string":
                    return (int) DataType.STRING;
                case "bool":
                    return (int) DataType.BOOL;

                case "bool[]":
                    return (int) DataType.BOOL_ARRAY;
                case "string[]":
                    return (int) DataType.STRING_ARRAY;
                case "byte[]":
                    return (int) DataType.BYTE_ARRAY;
                case "short[]":
                    return (int) DataType.SHORT_ARRAY;
                case "int[]":
                    return (int) DataType.INT_ARRAY;
                case "ushort[]":
                    return (int) DataType.USHORT_ARRAY;
                case "uint[]":
                    return (int) DataType.UINT_ARRAY;

                case "bool[][]":
                    return (int) DataType.BOOL_A_A;
                case "string[][]":
                    return (int) DataType.STRING_A_A;
                case "byte[][]":
                    return (int) DataType.BYTE_A_A;
                case "short[][]":
                    return (int) DataType.SHORT_A_A;
                case "int[][]":
                    return (int) DataType.INT_A_A;
                case "ushort[][]":
                    return (int) DataType.USHORT_A_A;
                case "uint[][]":
                    return (int) DataType.UINT_A_A;
                case "uint[][][]":
                    return (int) DataType.UINT_A_A_A;
            }
            
            // A generic list name is unwrapped and its element type resolved recursively. e.g.
            // "List<Item>" has length 10, so Substring(5, 4) gives "Item", and the result is
            // pTypeArray plus Item's number.
            if (type.StartsWith("List<"))
            {
                string subType = type.Substring(5, type.Length-6);
                return pTypeArray + GetDataType(subType);
            }
            // -1 means not basic; GetDataType then tries the custom type names.
            return -1;
        }

        /// <summary>
        /// Reads one value of a basic type from the stream's current position. A code with no case
        /// here reads nothing and returns null.
        /// </summary>
        private static object ReadBasicObject(DataType type, MemoryStream stream)
        {
            object value = null;
            switch (type)
            {
                case DataType.SBYTE:
                    value = Proto.proto_util.readByte(stream);
                    break;
                case DataType.BYTE:
                    value = Proto.proto_util.readUByte(stream);
                    break;
                case DataType.SHORT:
                    value = Proto.proto_util.readShort(stream);
                    break;
                case DataType.USHORT:
                    value = Proto.proto_util.readUShort(stream);
                    break;
                case DataType.INT:
                    value = Proto.proto_util.readInt(stream);
                    break;
                case DataType.UINT:
                    value = Proto.proto_util.readUInt(stream);
                    break;
                case DataType.UINT64:
                    value = Proto.proto_util.readULong(stream);
                    break;
                case DataType.STRING:
                    value = Proto.proto_util.readString(stream);
                    break;
                case DataType.BOOL:
                    value = Proto.proto_util.readBool(stream);
                    break;

                // Byte arrays use readBinary; every other array reader here is a DataRead_Ex loop
                // helper.
                case DataType.BYTE_ARRAY:
                    value = Proto.proto_util.readBinary(stream);
                    break;
                case DataType.BOOL_ARRAY:
                    value = DataRead_Ex.readLoopBool(stream);
                    break;
                case DataType.STRING_ARRAY:
                    value = DataRead_Ex.readLoopString(stream);
                    break;
                case DataType.SHORT_ARRAY:
                    value = DataRead_Ex.readLoopShort(stream);
                    break;
                case DataType.INT_ARRAY:
                    value = DataRead_Ex.readLoopInt(stream);
                    break;
                case DataType.USHORT_ARRAY:
                    value = DataRead_Ex.readLoopUShort(stream);
                    break;
                case DataType.UINT_ARRAY:
                    value = DataRead_Ex.readLoopUInt(stream);
                    break;

                case DataType.BOOL_A_A:
                    value = DataRead_Ex.readLoopBool2(stream);
                    break;
                case DataType.STRING_A_A:
                    value = DataRead_Ex.readLoopString2(stream);
                    break;
                case DataType.BYTE_A_A:
                    value = DataRead_Ex.readLoopByte2(stream);
                    break;
                case DataType.SHORT_A_A:
                    value = DataRead_Ex.readLoopShort2(stream);
                    break;
                case DataType.INT_A_A:
                    value = DataRead_Ex.readLoopInt2(stream);
                    break;
                case DataType.USHORT_A_A:
                    value = DataRead_Ex.readLoopUShort2(stream);
                    break;
                case DataType.UINT_A_A:
                    value = DataRead_Ex.readLoopUInt2(stream);
                    break;
                case DataType.UINT_A_A_A:
                    value = DataRead_Ex.readLoopUInt3(stream);
                    break;
            }
            return value;
        }


        /// <summary>
        /// Writes one value. When obj is a LuaTable, the value is the field called name inside it;
        /// otherwise obj itself is the value, which is how list elements arrive with a null name.
        /// The order of calls to this method is the wire order, so it must match the descriptor
        /// order the receiver reads with.
        /// </summary>
        private static void WriteObject(string name, DataType type, Object obj, MemoryStream stream)
        {
            LuaTable valueTable = null;
            // Anything else, such as a boxed number from a list, leaves valueTable null, so the
            // branches below convert obj directly.
            if (obj is LuaTable)
                valueTable = (LuaTable) obj;
            
            switch (type)    //发送不需要序列号了，不然字典的keyvalue读的时候顺序不一致
            {
                case DataType.SBYTE:
                    SByte _sbyte;
                    if (valueTable != null)
                        valueTable.Get(name, out _sbyte);
                    else
                        _sbyte = Convert.ToSByte(obj);
                    Proto.proto_util.writeByte(stream, _sbyte);
                    break;
                case DataType.BYTE:
                    byte _byte;
                    if (valueTable != null)
                        valueTable.Get(name, out _byte);
                    else
                        _byte = Convert.ToByte(obj);
                    Proto.proto_util.writeUByte(stream, _byte);
                    break;
                case DataType.SHORT:
                    short _short;
                    if (valueTable != null)
                        valueTable.Get(name, out _short);
                    else
                        _short = Convert.ToInt16(obj);
                    Proto.proto_util.writeShort(stream, _short);
                    break;
                case DataType.USHORT:
                    ushort _ushort;
                    if (valueTable != null)
                        valueTable.Get(name, out _ushort);
                    else
                        _ushort = Convert.ToUInt16(obj);
                    Proto.proto_util.writeUShort(stream, _ushort);
                    break;
                case DataType.INT:
                    int _int;
                    if (valueTable != null)
                        valueTable.Get(name, out _int);
                    else
                        _int = Convert.ToInt32(obj);
                    Proto.proto_util.writeInt(stream, _int);
                    break;
                case DataType.UINT:
                    uint _uint;
                    if (valueTable != null)
                        valueTable.Get(name, out _uint);
                    else
                        _uint = Convert.ToUInt32(obj);
                    Proto.proto_util.writeUInt(stream, _uint);
                    break;
                case DataType.UINT64:
                    ulong _uint64;
                    if (valueTable != null)
                        valueTable.Get(name, out _uint64);
                    else
                            _uint64 = Convert.ToUInt64(obj);
                    Proto.proto_util.writeULong(stream, _uint64);
                    break;
                case DataType.STRING:
                    string _string;
                    if (valueTable != null)
                        valueTable.Get(name, out _string);
                    else
                    _string = (string)obj;
                    Proto.proto_util.writeString(stream, _string);
                    break;
                case DataType.BOOL:
                    bool _bool;
                    if (valueTable != null)
                        valueTable.Get(name, out _bool);
                    else
                        _bool = (bool)obj;
                    Proto.proto_util.writeBool(stream, _bool);
                    break;
                // Only the one-level array codes have cases here; the nested array codes have none
                // and reach the default branch.
                case DataType.BOOL_ARRAY:
                    List<Boolean> _boolList;
                    if (valueTable != null)
                        valueTable.Get(name, out _boolList);
                    else
                        _boolList = (List<Boolean>) obj;
                    Proto.proto_util.writeLoopBool(stream, _boolList);
                    break;
                case DataType.STRING_ARRAY:
                    List<String> _strList;
                    if (valueTable != null)
                        valueTable.Get(name, out _strList);
                    else
                        _strList = (List<String>) obj;
                    Proto.proto_util.writeLoopString(stream, _strList);
                    break;
                case DataType.BYTE_ARRAY:
                    List<Byte> _byteList;
                    if (valueTable != null)
                        valueTable.Get(name, out _byteList);
                    else
                    _byteList = (List<byte>)obj;
                    Proto.proto_util.writeLoopUByte(stream, _byteList);
                    break;
                case DataType.SHORT_ARRAY:
                    List<Int16> _shortList;
                    if (valueTable != null)
                        valueTable.Get(name, out _shortList);
                    else
                        _shortList = (List<Int16>) obj;
                    Proto.proto_util.writeLoopShort(stream, _shortList);
                    break;
                case DataType.INT_ARRAY:
                    List<Int32> _intList;
                    if (valueTable != null)
                        valueTable.Get(name, out _intList);
                    else
                        _intList = (List<Int32>) obj;
                    Proto.proto_util.writeLoopInt(stream, _intList);
                    break;
                case DataType.USHORT_ARRAY:
                    List<UInt16> _ushortList;
                    if (valueTable != null)
                        valueTable.Get(name, out _ushortList);
                    else
                        _ushortList = (List<UInt16>) obj;
                    Proto.proto_util.writeLoopUShort(stream, _ushortList);
                    break;
                case DataType.UINT_ARRAY:
                    List<UInt32> _uintList = null;
                    if (valueTable != null)
                        valueTable.Get(name, out _uintList);
                    else
                        _uintList = (List<UInt32>) obj;
                    Proto.proto_util.writeLoopUInt(stream, _uintList);
                    break;
                default:
                    // A list is written as a short count followed by each element written with no
                    // field name. Since obj is passed, basic elements are converted from it, while
                    // table elements are read by name. The count is cast to short, so 32767
                    // is the largest count that keeps its value.
                    if ((int)type >= pTypeArray)
                    {
                        // The element code is recovered by subtracting the offset; e.g. pTypeArray
                        // plus a custom type's number gives back that number.
                        int subtype = (int) type - pTypeArray;
                        List<Object> objArray;
                        valueTable.Get(name, out objArray);
                        Proto.proto_util.writeShort(stream, (short) objArray.Count);
                        foreach (var subObj in objArray)
                        {
                            WriteObject(null, (DataType)subtype, subObj, stream);
                        }
                    }
                    else if ((int)type >= pType)
                    {
                        // For a named field, the nested table is fetched by name. For a list
                        // element (name null), the element table itself is used. Its fields are
                        // then written in the type's descriptor order.
                        LuaTable subTable = valueTable;
                        if (name != null)
                            valueTable.Get(name, out subTable);
                        foreach (Describe des in pTypeDesc[(int)type])
                        {
                            WriteObject(des.name, des.type, subTable, stream);
                        }
                    }
                    else
                    {
                        Debug.LogError("send协议异常");
                    }
                    break;
            }
        }

        /// <summary>
        /// Produces the code stored in each Describe. Because basic names are matched first, a
        /// custom type named like a basic type, e.g. "int", can never be reached. An unknown name
        /// logs an error and yields -1.
        /// </summary>
        public static int GetDataType(string type)
        {
            int basicType = GetBasicType(type);    //先判断是不是基本类型
            if (basicType == -1)
                basicType = GetPType(type);  //是不是自定义类型

            if (basicType == -1)
                Debug.LogError("receive协议异常");
            return basicType;
        }

        /// <summary>
        /// Returns the number assigned in InitPType, or -1 for an unknown name.
        /// </summary>
        private static int GetPType(string type)
        {
            int ptype = -1;
            if (!pTypeDic.TryGetValue(type, out ptype))
                ptype = -1;
            return ptype;
        }

        /// <summary>
        /// Runs in two passes. The first numbers the names 100, 101, 102 and so on, in the
        /// dictionary's enumeration order. The second builds descriptors, and it can resolve a
        /// field naming any custom type, including one listed later, only because every number
        /// already exists.
        /// </summary>
        private static void InitPType(Dictionary<string, List<string>> pType)
        {
            //以下循环必须有序
            int startType = 100;
            int i = 0;
            foreach (var key in pType.Keys)
            {
                int type = startType + i;
                pTypeDic[key] = type;
                i++;
            }

            foreach (var key in pType.Keys)
            {
                int type = GetPType(key);
                List<string> describeList = pType[key];
                // The same leading "true" flag as for commands, removed in place; it makes
                // ReadPtypeObject check the stream before reading this type.
                if ((describeList.Count>0) && (describeList [0] == "true")) {
                    ptypeCryptoDic[type] = true;
                    describeList.RemoveAt(0);
                }
                Describe[] ptypeDes = new Describe[describeList.Count];
                pTypeDesc[type] = ptypeDes;
                InitDescribe(ptypeDes, describeList);
            }
        }

        /// <summary>
        /// Fills descArr in list order from entries of the form "name:type"; e.g. "hp:int" becomes
        /// a Describe named hp with the INT code. Empty parts are dropped, so an entry without a
        /// type part makes arr[1] throw.
        /// </summary>
        private static void InitDescribe(Describe[] descArr, List<string> describeList)
        {
            char[] split = new char[] { ':' };
            for (int i = 0; i < describeList.Count; i++)
            {
                string[] arr = describeList[i].Split(split, StringSplitOptions.RemoveEmptyEntries);
                Describe desc = new Describe(arr[0], GetDataType(arr[1]));
                descArr[i] = desc;
            }
        }

        /// <summary>
        /// Writes a header first: the first two '_'-separated parts of cmd, parsed as bytes. e.g.
        /// "12_5" writes 12 then 5, and a part that is not a number from 0 to 255 makes byte.Parse
        /// throw. Fields follow in descriptor order, read by name from sendObj, which must then be
        /// a LuaTable.
        /// </summary>
        public static MemoryStream WriteSendMsg(string cmd, Object sendObj)
        {
            string[] strs = cmd.Split(split2, StringSplitOptions.RemoveEmptyEntries);
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, byte.Parse(strs[0]));
            proto_util.writeUByte(stream, byte.Parse(strs[1]));
            if (sendDesc.ContainsKey(cmd))
            {
                Describe[] desArr = sendDesc[cmd];
                LuaTable table = (LuaTable)sendObj;
                foreach (Describe des in desArr)
                {
                    WriteObject(des.name, des.type, table, stream);
                }
            }
            return stream;
        }

        /// <summary>
        /// Fills msg with one entry per receive descriptor, in order, each read from the stream's
        /// current position. An unknown cmd throws from the dictionary indexer. For a flagged
        /// command whose checksum check fails, nothing is read and msg is left unchanged.
        /// </summary>
        public static void ReadReceiveMsg(string cmd, LuaTable msg, MemoryStream stream)
        {
            Describe[] desArr = receiveDesc[cmd];
            if (IsCrypto(cmd) && !proto_util.IsChecksumValid(stream))
            {
                return;
            }
            foreach (Describe desc in desArr)
            {
                msg.Set(desc.name, ReadObject(desc.type, stream));
            }
        }
        
        /// <summary>
        /// True only for custom types whose description began with "true".
        /// </summary>
        private static bool IsPtypeCrypto(int type)
        {
            if (ptypeCryptoDic.ContainsKey (type)) {
                return true;
            }
            return false;
        }

        private static bool IsCrypto(string cmd)
        {
            if (cryptoDic.ContainsKey(cmd))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dispatches on the code's range: below pType a basic value, at or above pTypeArray a
        /// list, and anything in between a custom type.
        /// </summary>
        public static Object ReadObject(DataType type, MemoryStream stream)
        {
            if ((int)type < pType)
            {
                return ReadBasicObject(type, stream);
            }
            if ((int)type >= pTypeArray)  //ptypegroup不能与基本类型大于pType后还是基本类型!!!
            {
                return ReadListObject(type, stream);
            }
            return ReadPtypeObject(type, stream);
        }

        /// <summary>
        /// Reads a short count, then that many elements into a new Lua table at keys 1..count,
        /// matching Lua's 1-based sequences. A count of zero or less yields an empty table.
        /// </summary>
        private static Object ReadListObject(DataType type, MemoryStream stream)
        {
            LuaTable listTable = MyXLua.luaenv.NewTable();
            int subtype = (int)type - pTypeArray;
            int listcnt = Proto.proto_util.readShort(stream);
            for (int i = 1; i <= listcnt; i++)
            {
                Object value = ReadObject((DataType)subtype, stream);
                listTable.Set(i, value);
            }
            return listTable;
        }

        /// <summary>
        /// For a flagged custom type whose checksum check fails, nothing is read and null is
        /// returned, so the parent table's field is set to null. Otherwise the type's fields are
        /// read into a new table in descriptor order.
        /// </summary>
        private static Object ReadPtypeObject(DataType type, MemoryStream stream)
        {
            if (IsPtypeCrypto((int)type) && !proto_util.IsChecksumValid(stream))
            {
                return null;
            }
            Describe[] desArr = pTypeDesc[(int)type];

            LuaTable table = MyXLua.luaenv.NewTable();
            foreach (Describe desc in desArr)
            {
                table.Set(desc.name, ReadObject(desc.type, stream));
            }
            return table;
        }
    }
}

/// <summary>
/// One message or custom-type field: its key in the Lua table and its type code. Casting the int to
/// DataType accepts any value, so list and custom codes outside the enum's named members are kept
/// as they are.
/// </summary>
public class Describe
{
    public string name;
    public DataType type;
    public Describe(string name, int type)
    {
        this.name = name;
        this.type = (DataType)type;
    }
}
