/*
 * Builds the client's module 35 buff packets as new MemoryStream objects, one static method per
 * action and no shared state. Each method fixes its field order in the body, and that order is the
 * packet layout.
 */
using System.IO;

namespace Proto {
    /// <summary>
    /// Buff requests. Each writer puts the module byte, then the action byte, then its
    /// arguments in order.
    /// </summary>
    public class Module_35 {
		//加buff
		public static MemoryStream write_35_2(byte type, ulong id, uint buffId, uint lvl, uint skillId, byte attType, ulong attId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (35);
			stream.writeUByte (2);
			// type leads the payload, ahead of the ulong id.
			stream.writeUByte(type);
			stream.writeULong(id);
			stream.writeUInt(buffId);
			stream.writeUInt(lvl);
			stream.writeUInt(skillId);
			// attType and attId close the packet, after the three uint values buffId, lvl and
			// skillId.
			stream.writeUByte(attType);
			stream.writeULong(attId);
			return stream;
		}
		//移除buff
		public static MemoryStream write_35_3(byte type, ulong id, uint buffId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (35);
			stream.writeUByte (3);
			stream.writeUByte(type);
			stream.writeULong(id);
			stream.writeUInt(buffId);
			return stream;
		}
		//伙伴加buff
		public static MemoryStream write_35_4(uint petId, ulong masterId, uint buffId, uint lvl, byte attType, ulong attId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (35);
			stream.writeUByte (4);
			// The partner variant starts with a uint petId and has no skillId, so its layout
			// differs from write_35_2 even though both add a buff.
			stream.writeUInt(petId);
			stream.writeULong(masterId);
			stream.writeUInt(buffId);
			stream.writeUInt(lvl);
			stream.writeUByte(attType);
			stream.writeULong(attId);
			return stream;
		}
		//buff加减血蓝
		public static MemoryStream write_35_7(byte type, ulong id, byte hpMp, uint value) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (35);
			stream.writeUByte (7);
			stream.writeUByte(type);
			stream.writeULong(id);
			// hpMp is a single byte written before the uint value, so write_35_7(1, 9, 0, 50)
			// sends 35, 7, 1, the id, 0, then 50.
			stream.writeUByte(hpMp);
			stream.writeUInt(value);
			return stream;
		}
	}
}
