/*
 * Turns counted lists in a stream into plain arrays. Each flat reader reads a ushort count,
 * allocates an array of exactly that length and fills it item by item through proto_util. The 2
 * and 3 readers call the next flatter reader once per outer slot, so each inner array carries its
 * own count.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// List readers for the config blob and for script-described messages. A list is a ushort count
	/// followed by its items; a list of lists nests the same form.
	/// </summary>
	public class DataRead_Ex
	{
		/// <summary>
		/// The count is read before allocating, so a count of 0 gives an empty array, never null.
		/// The largest possible length is 65535.
		/// </summary>
		public static bool[] readLoopBool(MemoryStream ms)
		{
			var arr = new bool[proto_util.readUShort(ms)];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = proto_util.readBool(ms);
			}
			return arr;
		}

		public static string[] readLoopString(MemoryStream ms)
		{
			var arr = new string[proto_util.readUShort(ms)];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = proto_util.readString(ms);
			}
			return arr;
		}

		/// <summary>
		/// Reads one byte per item through readUByte rather than as a block. The stream must
		/// therefore still hold count bytes.
		/// </summary>
		public static byte[] readLoopByte(MemoryStream ms)
		{
			var arr = new byte[proto_util.readUShort(ms)];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = proto_util.readUByte(ms);
			}
			return arr;
		}

		public static short[] readLoopShort(MemoryStream ms)
		{
			var arr = new short[proto_util.readUShort(ms)];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = proto_util.readShort(ms);
			}
			return arr;
		}

		public static ushort[] readLoopUShort(MemoryStream ms)
		{
			var arr = new ushort[proto_util.readUShort(ms)];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = proto_util.readUShort(ms);
			}
			return arr;
		}

		public static int[] readLoopInt(MemoryStream ms)
		{
			var arr = new int[proto_util.readUShort(ms)];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = proto_util.readInt(ms);
			}
			return arr;
		}

		public static uint[] readLoopUInt(MemoryStream ms)
		{
			var arr = new uint[proto_util.readUShort(ms)];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = proto_util.readUInt(ms);
			}
			return arr;
		}

		/// <summary>
		/// Builds a jagged array whose rows may differ in length. For example, outer count 2, then
		/// row count 1 and one bool, then row count 0, gives a first row of one bool and an empty
		/// second row.
		/// </summary>
		public static bool[][] readLoopBool2(MemoryStream ms)
		{
			var arr = new bool[proto_util.readUShort(ms)][];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = readLoopBool(ms);
			}
			return arr;
		}

		public static string[][] readLoopString2(MemoryStream ms)
		{
			var arr = new string[proto_util.readUShort(ms)][];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = readLoopString(ms);
			}
			return arr;
		}

		public static byte[][] readLoopByte2(MemoryStream ms)
		{
			var arr = new byte[proto_util.readUShort(ms)][];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = readLoopByte(ms);
			}
			return arr;
		}

		public static short[][] readLoopShort2(MemoryStream ms)
		{
			var arr = new short[proto_util.readUShort(ms)][];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = readLoopShort(ms);
			}
			return arr;
		}

		public static ushort[][] readLoopUShort2(MemoryStream ms)
		{
			var arr = new ushort[proto_util.readUShort(ms)][];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = readLoopUShort(ms);
			}
			return arr;
		}

		public static int[][] readLoopInt2(MemoryStream ms)
		{
			var arr = new int[proto_util.readUShort(ms)][];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = readLoopInt(ms);
			}
			return arr;
		}

		/// <summary>
		/// Same nesting as the other 2 readers. Each row is a separate readLoopUInt call, so the
		/// bytes read total the outer count plus each row's count and items.
		/// </summary>
		public static uint[][] readLoopUInt2(MemoryStream ms)
		{
			var arr = new uint[proto_util.readUShort(ms)][];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = readLoopUInt(ms);
			}
			return arr;
		}

		/// <summary>
		/// Adds one more level: each outer slot is a whole readLoopUInt2 result. Outer count 1 with
		/// one row holding a single uint gives a 1×1×1 array.
		/// </summary>
		public static uint[][][] readLoopUInt3(MemoryStream ms)
		{
			var arr = new uint[proto_util.readUShort(ms)][][];
			for (int i = 0; i < arr.Length; ++i)
			{
				arr[i] = readLoopUInt2(ms);
			}
			return arr;
		}
	}
}
