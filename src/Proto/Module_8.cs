using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the dungeon module (8): the module byte, the action byte, then the arguments in order.
    /// </summary>
    public class Module_8 {
		//leave the copy
		public static MemoryStream write_8_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (4);
			return stream;
		}
		//ask for the result of the copy just ended (answered by 8_5)
		public static MemoryStream write_8_5(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (5);
			stream.writeUByte(type);
			return stream;
		}
		//sweep a copy count times
		public static MemoryStream write_8_15(uint mapid, byte count, bool auto) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (15);
			stream.writeUInt(mapid);
			stream.writeUByte(count);
			stream.writeBool(auto);
			return stream;
		}
		//climbing tower info
		public static MemoryStream write_8_20() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (20);
			return stream;
		}
		//climbing tower: take the reward of the floors not yet opened
		public static MemoryStream write_8_21() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (21);
			return stream;
		}
		//climbing tower: reset
		public static MemoryStream write_8_22() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (22);
			return stream;
		}
		//climbing tower: spirit soul
		public static MemoryStream write_8_23() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (23);
			return stream;
		}
		//take the copy reward: 0 normal, 2 double
		public static MemoryStream write_8_24(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (24);
			stream.writeUByte(type);
			return stream;
		}
		//reset a copy's entry count
		public static MemoryStream write_8_25(uint mapid) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (25);
			stream.writeUInt(mapid);
			return stream;
		}
		//take a chapter's star box
		public static MemoryStream write_8_26(uint groupid, byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (26);
			stream.writeUInt(groupid);
			stream.writeUByte(type);
			return stream;
		}
		//climbing tower: sweep
		public static MemoryStream write_8_27() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (27);
			return stream;
		}
		//climbing tower: open the box
		public static MemoryStream write_8_29() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (29);
			return stream;
		}
		//exploration info
		public static MemoryStream write_8_30() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (30);
			return stream;
		}
		//exploration: refresh
		public static MemoryStream write_8_31() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (31);
			return stream;
		}
		//guard the sect: times
		public static MemoryStream write_8_33() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (33);
			return stream;
		}
		//guard the sect: a page of friends
		public static MemoryStream write_8_34(byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (34);
			stream.writeUByte(page);
			return stream;
		}
		//guard the sect: enter with the chosen friends (0 for an empty place)
		public static MemoryStream write_8_35(List<ulong> ids) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (35);
			stream.writeUShort((ushort)ids.Count);
			foreach (ulong id in ids)
			{
				stream.writeULong(id);
			}
			return stream;
		}
		//five refine info
		public static MemoryStream write_8_41() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (41);
			return stream;
		}
		//five refine: take a trial reward
		public static MemoryStream write_8_43(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (43);
			stream.writeUByte(type);
			return stream;
		}
		//start the next wave of monsters
		public static MemoryStream write_8_44() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (44);
			return stream;
		}
		//survival dungeon: enter
		public static MemoryStream write_8_56() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (56);
			return stream;
		}
		//survival dungeon: rank
		public static MemoryStream write_8_57() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (57);
			return stream;
		}
		//climbing tower: help flag
		public static MemoryStream write_8_60() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (60);
			return stream;
		}
		//climbing tower: the opponent's data
		public static MemoryStream write_8_61(ulong id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (61);
			stream.writeULong(id);
			return stream;
		}
		//reset the elite and secret copies
		public static MemoryStream write_8_63() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (63);
			return stream;
		}
		//sweep several copies at once
		public static MemoryStream write_8_65(List<uint> mapids) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (8);
			stream.writeUByte (65);
			stream.writeUShort((ushort)mapids.Count);
			foreach (uint mapid in mapids)
			{
				stream.writeUInt(mapid);
			}
			return stream;
		}
    }
}
