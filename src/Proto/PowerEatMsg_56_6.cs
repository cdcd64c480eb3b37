/*
 * Decodes a power-eat message: read takes a 16-bit code, a one-byte repos and a 32-bit id in that
 * order, each through the proto_util reader for its type.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class PowerEatMsg_56_6 : BaseProto
    {
        public ushort code;
        public byte repos;
        public uint id;

		public PowerEatMsg_56_6()
		{
		}

		public static int getCode()
		{
			return 14342;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			repos = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
		}
	}
}
