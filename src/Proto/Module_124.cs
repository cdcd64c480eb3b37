/*
 * Serialises module 124 requests into new MemoryStreams: 124, the action code, then the fields in
 * parameter order. The layouts match module 118 action for action, with 124 in place of 118.
 * Actions 3 and 4 both carry an id and a flag, so only the action code separates them.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// Writers of module 124: the module code byte, the action byte, then the fields in parameter
    /// order.
    /// </summary>
    public class Module_124
    {
        public static MemoryStream write_124_1()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(124);
            stream.writeUByte(1);
            return stream;
        }

        /// <summary>
        /// id goes before lvl, so write_124_2(10, 2) produces 124, 2, the uint 10, then the byte 2.
        /// </summary>
        public static MemoryStream write_124_2(uint id, byte lvl)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(124);
            stream.writeUByte(2);
            stream.writeUInt(id);
            stream.writeUByte(lvl);
            return stream;
        }

        public static MemoryStream write_124_3(uint id, bool isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(124);
            stream.writeUByte(3);
            stream.writeUInt(id);
            stream.writeBool(isAutoBuy);
            return stream;
        }

        public static MemoryStream write_124_4(uint id, bool isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(124);
            stream.writeUByte(4);
            stream.writeUInt(id);
            stream.writeBool(isAutoBuy);
            return stream;
        }

        /// <summary>
        /// Action 5 carries just the id, with no flag after it.
        /// </summary>
        public static MemoryStream write_124_5(uint id)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(124);
            stream.writeUByte(5);
            stream.writeUInt(id);
            return stream;
        }
    }
}
