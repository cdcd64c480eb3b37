/*
 * Gives the module writers a chained stream.writeX(value) call. Each method adds no logic of its
 * own, so the bytes match a direct proto_util call.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// The stream.writeX(value) form the Module_N writers use; each hands on to proto_util.
	/// </summary>
	public static class MemoryStreamExtension
	{
		/// <summary>
		/// Only the seven types defined here are available as extensions. A writer that needs
		/// another type has to call proto_util directly or add a method here.
		/// </summary>
		public static void writeUByte(this MemoryStream stream, byte value)
		{
			proto_util.writeUByte(stream, value);
		}

		public static void writeBool(this MemoryStream stream, bool value)
		{
			proto_util.writeBool(stream, value);
		}

		public static void writeUShort(this MemoryStream stream, ushort value)
		{
			proto_util.writeUShort(stream, value);
		}

		public static void writeUInt(this MemoryStream stream, uint value)
		{
			proto_util.writeUInt(stream, value);
		}

		public static void writeULong(this MemoryStream stream, ulong value)
		{
			proto_util.writeULong(stream, value);
		}

		public static void writeString(this MemoryStream stream, string value)
		{
			proto_util.writeString(stream, value);
		}

		/// <summary>
		/// Hands the whole list to proto_util.writeLoopUShort, which decides how the count and
		/// items are laid out.
		/// </summary>
		public static void writeLoopUShort(this MemoryStream stream, List<ushort> value)
		{
			proto_util.writeLoopUShort(stream, value);
		}
	}
}
