/*
 * Builds the client's module 38 companion packets as new MemoryStream objects, one static method
 * per action, with no shared state or call order. Most writers send one or two ids after the
 * header. write_38_7 and write_38_24 hand their list to proto_util.writeLoopUInt, so that helper
 * decides how a list is laid out. Several actions share one payload shape and differ only in the
 * action byte.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Companion (trump) requests: the module byte 38, the action byte, then the fields in parameter order.
    /// </summary>
    public class Module_38 {
		//companion list
		public static MemoryStream write_38_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (1);
			return stream;
		}
		//summon a companion
		public static MemoryStream write_38_2(uint trumpId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (2);
			// trumpId is the only field, written as a uint.
			stream.writeUInt(trumpId);
			return stream;
		}
		//raise the star
		public static MemoryStream write_38_3(uint uid) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (3);
			// write_38_3, 4, 6 and 40 send the same single uint uid, so the action byte alone
			// selects star, quality, level or rebirth.
			stream.writeUInt(uid);
			return stream;
		}
		//raise the quality
		public static MemoryStream write_38_4(uint uid) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (4);
			stream.writeUInt(uid);
			return stream;
		}
		//level up
		public static MemoryStream write_38_6(uint uid) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (6);
			stream.writeUInt(uid);
			return stream;
		}
		//set the leading companion and its assistants
		public static MemoryStream write_38_7(uint trumpId,List<uint> assist) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (7);
			// The lead trumpId is written before the assist list, so the receiver reads the lead
			// first.
			stream.writeUInt(trumpId);
			// The list layout belongs to proto_util.writeLoopUInt, which is also used by
			// write_38_24 and by Module_5's list writers, so a change there changes every one of
			// these packets.
			proto_util.writeLoopUInt(stream, assist);
			return stream;
		}
		//activate a formation
		public static MemoryStream write_38_9(uint set,bool isActive) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (9);
			stream.writeUInt(set);
			// isActive is written with writeBool after the uint set.
			stream.writeBool(isActive);
			return stream;
		}
		//a companion's hp changed
		public static MemoryStream write_38_18(uint petId,uint hp) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (18);
			// petId precedes hp, both as uint.
			stream.writeUInt(petId);
			stream.writeUInt(hp);
			return stream;
		}
		//revive a companion
		public static MemoryStream write_38_19(uint petId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (19);
			stream.writeUInt(petId);
			return stream;
		}
		//show a companion in chat
		public static MemoryStream write_38_21(uint trumpId,byte chatType) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (21);
			stream.writeUInt(trumpId);
			// chatType is a byte that follows the uint trumpId.
			stream.writeUByte(chatType);
			return stream;
		}
		//look at a shown companion
		public static MemoryStream write_38_22(ulong roleId,uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (22);
			// This is one of the few module 38 packets with a ulong, roleId, which is written
			// before the uint id.
			stream.writeULong(roleId);
			stream.writeUInt(id);
			return stream;
		}
		//formation of a mode
		public static MemoryStream write_38_23(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (23);
			stream.writeUByte(type);
			return stream;
		}
		//change the formation of a mode
		public static MemoryStream write_38_24(byte type,List<uint> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (24);
			// The mode byte comes first, then the uint list through the shared helper.
			stream.writeUByte(type);
			proto_util.writeLoopUInt(stream, list);
			return stream;
		}
		//rename a companion
		public static MemoryStream write_38_25(uint id,string name) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (25);
			// write_38_25 and write_38_26 have the same layout, a uint id and then a string, so
			// only action byte 25 or 26 separates the rename from the check.
			stream.writeUInt(id);
			stream.writeString(name);
			return stream;
		}
		//check a companion's new name
		public static MemoryStream write_38_26(uint id,string name) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (26);
			stream.writeUInt(id);
			stream.writeString(name);
			return stream;
		}
		//call a mark
		public static MemoryStream write_38_28(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (28);
			// write_38_28, 29 and 33 each send just one uint id.
			stream.writeUInt(id);
			return stream;
		}
		//recycle marks
		public static MemoryStream write_38_29(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (29);
			stream.writeUInt(id);
			return stream;
		}
		//inlay a mark
		public static MemoryStream write_38_30(uint id,byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (30);
			// write_38_30 and write_38_31 both send a uint id and then a pos byte.
			stream.writeUInt(id);
			stream.writeUByte(pos);
			return stream;
		}
		//upgrade a mark
		public static MemoryStream write_38_31(uint id,byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (31);
			stream.writeUInt(id);
			stream.writeUByte(pos);
			return stream;
		}
		//call ten marks
		public static MemoryStream write_38_33(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (33);
			stream.writeUInt(id);
			return stream;
		}
		//wear a companion equipment
		public static MemoryStream write_38_35(uint id,uint itemId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (35);
			// write_38_35 and write_38_36 are both two uints; the second is named itemId in one
			// and goodsId in the other.
			stream.writeUInt(id);
			stream.writeUInt(itemId);
			return stream;
		}
		//take off a companion equipment
		public static MemoryStream write_38_36(uint id,uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (36);
			stream.writeUInt(id);
			stream.writeUInt(goodsId);
			return stream;
		}
		//wear all equipment at once
		public static MemoryStream write_38_37(uint id,byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (37);
			stream.writeUInt(id);
			// type here is one byte after the companion id.
			stream.writeUByte(type);
			return stream;
		}
		//upgrade an equipment
		public static MemoryStream write_38_38(uint id,uint equipId,uint upgradeId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			// The action byte is 38, the same as the module number, so the header reads 38, 38.
			stream.writeUByte (38);
			stream.writeUInt(id);
			stream.writeUInt(equipId);
			// The three uints go out in the order id, equipId, upgradeId.
			stream.writeUInt(upgradeId);
			return stream;
		}
		//level up at once
		public static MemoryStream write_38_39(uint trumpId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (39);
			stream.writeUInt(trumpId);
			return stream;
		}
		//rebirth
		public static MemoryStream write_38_40(uint uid) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (38);
			stream.writeUByte (40);
			stream.writeUInt(uid);
			return stream;
		}
	}
}
