/*
 * Wraps an incoming message body whose first two bytes hold a big-endian command id, and frames
 * outgoing bodies for sending. Encode copies the stream's first two bytes into head and end bytes,
 * writes a 2-byte length, a 4-byte checksum slot and a 2-byte sequence id, then head, end and the
 * rest of the body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.net.interfaces;

namespace com.net
{
	public class NetData : INetData
	{
		private byte[] bodyBuffer;
		private MemoryStream msd;
		public NetData(int leng)
		{
			msd = new MemoryStream(leng);
			msd.SetLength(leng);
			bodyBuffer = msd.GetBuffer();
		}

		public uint GetCMD()
		{
			uint aa, bb, cc;
			aa = bodyBuffer[0];
			bb = bodyBuffer[1];
			// Big-endian: bytes 0x01 and 0x2C give 300.
			cc = (aa << 8) + bb;
			return cc;
		}

		public byte[] GetBuffer()
		{
			return bodyBuffer;
		}

		public MemoryStream GetMemoryStream()
		{
			// Skips the two command bytes so readers start at the payload.
			msd.Position = 2;
			return msd;
		}

		public static byte[] Encode(MemoryStream msdata)
		{
			var data = msdata.GetBuffer();
			byte[] len = new byte[2];
			byte[] head = new byte[1];
			byte[] idh = new byte[2];
			byte[] cmdByte = new byte[4];

			head[0] = data[0];
			byte[] end = new byte[1];
			end[0] = data[1];

			// Length excludes itself: checksum 4 + id 2 + head 1 + end 1 = 8, plus the body after
			// its two leading bytes; a 10-byte stream gives 16.
			len = Proto.ByteUtil.Number2Bytes(8 + (uint)(msdata.Length - 2), 2);
			int ids = AppNet.uniq + 1;
			// Wraps past 65535 to 99, not to 0.
			if (ids > 65535)
				ids = 99;
			AppNet.uniq = ids;
			idh = Proto.ByteUtil.Number2Bytes((uint)ids, 2);

			byte[] bytes;
			bytes = new byte[len.Length + cmdByte.Length + head.Length + end.Length + msdata.Length - 2 + idh.Length];
			len.CopyTo(bytes, 0);
			cmdByte.CopyTo(bytes, len.Length);
			idh.CopyTo(bytes, len.Length + cmdByte.Length);
			head.CopyTo(bytes, len.Length + cmdByte.Length + idh.Length);
			end.CopyTo(bytes, len.Length + cmdByte.Length + idh.Length + head.Length);
			if (msdata.Length > 2)
				Array.Copy(data, 2, bytes, 0 + len.Length + cmdByte.Length + idh.Length + head.Length + end.Length, msdata.Length - 2);

			if (NetSocket.crypto != 0)
			{
				byte[] checksumArr = null;
				// Written into the four bytes right after the length; when crypto is 0 that slot
				// stays zero.
				uint checksum = Proto.proto_util.CalcChecksum(bytes, 6, NetSocket.crypto);
				checksumArr = Proto.ByteUtil.Number2Bytes(checksum, 4);
				checksumArr.CopyTo(bytes, len.Length);
			}
			return bytes;
		}
	}
}
