/*
 * readBytes and readNumber do all the reading. Each typed reader asks readNumber for a fixed width
 * and narrows the result. Strings and binaries read a ushort length and then that many bytes. Loop
 * readers read a ushort count and then call the item reader that many times, appending to the list
 * the caller supplies. The writers mirror this through writeNumber. IsChecksumValid consumes a
 * leading four-byte value and compares it with CalcChecksum over the rest of the buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Proto
{
	/// <summary>
	/// Reads and writes message fields, big-endian. A string is a two-byte length and its UTF-8
	/// bytes; a loop is a two-byte count and its items; a bool is one byte.
	/// </summary>
	public class proto_util
	{
		private static byte[] readBytes(MemoryStream msdata, int len)
		{
			byte[] bytes = new byte[len];
			// MemoryStream.Read returns every byte still available up to len, so a short result
			// means the message is truncated. Throwing EndOfStreamException here stops zero-filled
			// fields from passing silently. With len 0, nothing is read and an empty array is
			// returned.
			if (msdata.Read(bytes, 0, len) < len)
				throw new EndOfStreamException();
			return bytes;
		}

		private static ulong readNumber(MemoryStream msdata, int len)
		{
			byte[] bytes = readBytes(msdata, len);
			// The loop folds the bytes most significant first. Bytes 0x01 0x02 give (0x01 << 8) |
			// 0x02 = 258. len may be at most 8, because a ulong holds eight bytes.
			ulong value = 0;
			for (int i = 0; i < len; i++)
				value = (value << 8) | bytes[i];
			return value;
		}

		private static void writeNumber(MemoryStream msdata, ulong value, int len)
		{
			// Writes from the highest requested byte down to the lowest. The byte cast keeps the
			// low 8 bits of each shift, so 258 with len 2 becomes 0x01 0x02, and any bits above
			// len bytes are dropped.
			for (int i = len - 1; i >= 0; i--)
				msdata.WriteByte((byte)(value >> (i * 8)));
		}

		public static byte readUByte(MemoryStream msdata)
		{
			return (byte)readNumber(msdata, 1);
		}

		public static sbyte readByte(MemoryStream msdata)
		{
			// The cast reinterprets the byte, so in the default unchecked context 0xFF reads as
			// -1.
			return (sbyte)readNumber(msdata, 1);
		}

		public static bool readBool(MemoryStream msdata)
		{
			// Any nonzero byte reads as true, not only 1.
			return readNumber(msdata, 1) != 0;
		}

		public static ushort readUShort(MemoryStream msdata)
		{
			return (ushort)readNumber(msdata, 2);
		}

		public static short readShort(MemoryStream msdata)
		{
			// 0xFFFF reads as -1 because the cast keeps the low 16 bits and treats them as signed.
			return (short)readNumber(msdata, 2);
		}

		public static uint readUInt(MemoryStream msdata)
		{
			return (uint)readNumber(msdata, 4);
		}

		public static int readInt(MemoryStream msdata)
		{
			// 0xFFFFFFFF reads as -1, and 0x80000000 reads as int.MinValue.
			return (int)readNumber(msdata, 4);
		}

		public static ulong readULong(MemoryStream msdata)
		{
			return readNumber(msdata, 8);
		}

		public static string readString(MemoryStream msdata)
		{
			// The length prefix counts UTF-8 bytes, not characters. For example, "é" has a prefix
			// of 2.
			return Encoding.UTF8.GetString(readBytes(msdata, readUShort(msdata)));
		}

		public static byte[] readBinary(MemoryStream msdata)
		{
			// The body uses the same length-prefixed framing as a string, but is returned as raw
			// bytes without decoding.
			return readBytes(msdata, readUShort(msdata));
		}

		public static void readLoopUByte(MemoryStream msdata, List<byte> p)
		{
			// A count of 0 adds nothing. Items are appended, so entries already in p stay at the
			// front.
			int len = readUShort(msdata);
			for (int i = 0; i < len; i++)
				p.Add(readUByte(msdata));
		}

		public static void readLoopUShort(MemoryStream msdata, List<ushort> p)
		{
			int len = readUShort(msdata);
			for (int i = 0; i < len; i++)
				p.Add(readUShort(msdata));
		}

		public static void readLoopUInt(MemoryStream msdata, List<uint> p)
		{
			int len = readUShort(msdata);
			for (int i = 0; i < len; i++)
				p.Add(readUInt(msdata));
		}

		public static void readLoopULong(MemoryStream msdata, List<ulong> p)
		{
			int len = readUShort(msdata);
			for (int i = 0; i < len; i++)
				p.Add(readULong(msdata));
		}

		public static void readLoopString(MemoryStream msdata, List<string> p)
		{
			int len = readUShort(msdata);
			for (int i = 0; i < len; i++)
				p.Add(readString(msdata));
		}

		public static void writeUByte(MemoryStream msdata, byte value)
		{
			writeNumber(msdata, value, 1);
		}

		public static void writeByte(MemoryStream msdata, sbyte value)
		{
			// Converting a negative sbyte to ulong sign-extends it, but writeNumber keeps only the
			// low byte. So -1 is written as 0xFF, and readByte reads it back as -1.
			writeNumber(msdata, (ulong)value, 1);
		}

		public static void writeBool(MemoryStream msdata, bool value)
		{
			writeNumber(msdata, value ? 1ul : 0ul, 1);
		}

		public static void writeUShort(MemoryStream msdata, ushort value)
		{
			writeNumber(msdata, value, 2);
		}

		public static void writeShort(MemoryStream msdata, short value)
		{
			// -2 becomes 0xFFFF...FE, and only the last two bytes, 0xFF 0xFE, are written.
			// readShort turns these back into -2.
			writeNumber(msdata, (ulong)value, 2);
		}

		public static void writeUInt(MemoryStream msdata, uint value)
		{
			writeNumber(msdata, value, 4);
		}

		public static void writeInt(MemoryStream msdata, int value)
		{
			writeNumber(msdata, (ulong)value, 4);
		}

		public static void writeULong(MemoryStream msdata, ulong value)
		{
			writeNumber(msdata, value, 8);
		}

		public static void writeString(MemoryStream msdata, string value)
		{
			// A null string is written as an empty one, with length 0. The UTF-8 byte count must
			// not exceed 65535, because the prefix is a ushort.
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			writeUShort(msdata, (ushort)bytes.Length);
			msdata.Write(bytes, 0, bytes.Length);
		}

		public static void writeLoopBool(MemoryStream msdata, List<bool> p)
		{
			// The list count must fit in a ushort, as in every loop writer here. An empty list
			// writes only the two zero bytes.
			writeUShort(msdata, (ushort)p.Count);
			foreach (bool value in p)
				writeBool(msdata, value);
		}

		public static void writeLoopString(MemoryStream msdata, List<string> p)
		{
			writeUShort(msdata, (ushort)p.Count);
			foreach (string value in p)
				writeString(msdata, value);
		}

		public static void writeLoopUByte(MemoryStream msdata, List<byte> p)
		{
			writeUShort(msdata, (ushort)p.Count);
			foreach (byte value in p)
				writeUByte(msdata, value);
		}

		public static void writeLoopShort(MemoryStream msdata, List<short> p)
		{
			writeUShort(msdata, (ushort)p.Count);
			foreach (short value in p)
				writeShort(msdata, value);
		}

		public static void writeLoopUShort(MemoryStream msdata, List<ushort> p)
		{
			writeUShort(msdata, (ushort)p.Count);
			foreach (ushort value in p)
				writeUShort(msdata, value);
		}

		public static void writeLoopInt(MemoryStream msdata, List<int> p)
		{
			writeUShort(msdata, (ushort)p.Count);
			foreach (int value in p)
				writeInt(msdata, value);
		}

		public static void writeLoopUInt(MemoryStream msdata, List<uint> p)
		{
			writeUShort(msdata, (ushort)p.Count);
			foreach (uint value in p)
				writeUInt(msdata, value);
		}

		/// <summary>
		/// Reads the four-byte checksum that opens a protected body and checks it against the bytes
		/// after it, to the end of the stream. With NetSocket.crypto 0 no checksum is kept, so any
		/// value passes.
		/// </summary>
		public static bool IsChecksumValid(MemoryStream msdata)
		{
			// The four bytes are consumed even when crypto is 0. Either way, the stream is left at
			// the start of the body, so reads that follow stay aligned.
			uint checksum = readUInt(msdata);
			if (com.net.NetSocket.crypto == 0)
				return true;
			// ToArray copies the whole buffer regardless of Position. Passing the current position
			// makes the sum start right after the checksum and run to the end.
			return checksum == CalcChecksum(msdata.ToArray(), (int)msdata.Position, com.net.NetSocket.crypto);
		}

		/// <summary>
		/// Checksum of bytes[offset..] seeded with crypto.
		/// </summary>
		public static uint CalcChecksum(byte[] bytes, int offset, uint crypto)
		{
			uint sum = crypto;
			for (int i = offset; i < bytes.Length; i++)
				sum = sum * 31 + bytes[i];
			return sum;
		}
	}
}
