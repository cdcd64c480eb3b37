/*
 * Decodes a power-combine message: read takes a 16-bit code, a 32-bit powerId and a 16-bit num in
 * that order; getCode returns 14343, which is 56 * 256 + 7.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class PowerCombineMsg_56_7 : BaseProto
    {
        public ushort code;
        public uint powerId;
        public ushort num;

		public PowerCombineMsg_56_7()
		{
		}

		public static int getCode()
		{
			return 14343;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			powerId = proto_util.readUInt(msdata);
			num = proto_util.readUShort(msdata);
		}
	}
}
